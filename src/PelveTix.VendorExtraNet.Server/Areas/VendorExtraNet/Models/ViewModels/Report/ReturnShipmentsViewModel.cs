namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.ViewModels.Report
{
    /// <summary>
    /// The Returer/reklamationer page: the vendor's cultures and the dates.
    /// </summary>
    public class ReturnShipmentsViewModel
    {
        public List<VendorCultureListItem> VendorCultureListItems { get; set; }
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
    }
}
