namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.ViewModels.Report
{
    /// <summary>
    /// The aggregated, statistics and article pages: their dates, and whether the table loads at once.
    /// </summary>
    public class AggregatedCurrentDeliveriesViewModel
    {
        public bool InitialLoad { get; set; }
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
    }
}
