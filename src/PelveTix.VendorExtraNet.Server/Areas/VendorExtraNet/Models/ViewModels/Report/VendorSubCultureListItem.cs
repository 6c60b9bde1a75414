/*
 * A sub-culture code and description; CultureCode holds the code of a VendorCultureListItem
 * culture.
 */
namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.ViewModels.Report
{
    public class VendorSubCultureListItem
    {
        public string SubCultureCode { get; set; }
        public string Description { get; set; }
        public string CultureCode { get; set; }
    }
}
