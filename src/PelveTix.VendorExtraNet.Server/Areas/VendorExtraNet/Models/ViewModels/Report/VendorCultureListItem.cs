/*
 * A culture code and its description, as listed in the report page models.
 */
namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.ViewModels.Report
{
    public class VendorCultureListItem
    {
        public string CultureCode { get; set; }
        public string Description { get; set; }
    }
}
