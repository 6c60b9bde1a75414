/*
 * Small deliveries widget: Count is text while NumberOfPallets is numeric, and Title and Url are
 * set by the caller.
 */
namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.ViewModels.CurrentDeliveries
{
    public class CurrentDeliveriesSmallWidgetViewModel
    {
        public string Count { get; set; }
        public string Title { get; set; }
        public string Url { get; set; }
        public int NumberOfPallets { get; set; }
    }
}
