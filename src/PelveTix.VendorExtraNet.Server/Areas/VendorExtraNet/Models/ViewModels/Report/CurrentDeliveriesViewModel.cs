namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.ViewModels.Report
{
    /// <summary>
    /// The Aktuella leveranser page: its dates, and whether the table loads at once.
    /// </summary>
    public class CurrentDeliveriesViewModel
    {
        public bool InitialLoad { get; set; }
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
    }
}
