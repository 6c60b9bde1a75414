/*
 * Small settlements widget with a numeric count. LabelType is a public field that starts as
 * "primary", and System.Text.Json skips public fields unless configured to include them.
 */
namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.ViewModels.CurrentDeliveries
{
    public class SettlementsSmallWidgetViewModel
    {
        public int Count { get; set; }
        public string Title { get; set; }
        public string Url { get; set; }
        public string LabelType = "primary";
    }
}
