namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.ViewModels.Report
{
    /// <summary>
    /// The Dina priser dag/kultur page: cultures, sub-cultures and dates.
    /// </summary>
    public class YourPricesPerDayAndCultureViewModel
    {
        public List<VendorCultureListItem> VendorCultureListItems { get; set; }
        public List<VendorSubCultureListItem> VendorSubCultureListItems { get; set; }
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
    }
}
