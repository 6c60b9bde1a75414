/*
 * Holds one vendor's invoice or credit headers, the vendor's identity and report settings as plain
 * properties with no logic; callers fill it.
 */
namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.ViewModels.PurchaseInvoice
{
    /// <summary>
    /// The invoice or credit headers of a vendor with their totals.
    /// </summary>
    public class InvoiceHeadersModel
    {
        public bool IsCreditInvoices { get; set; }
        public string UniqueReportId { get; set; }
        public string Vendor { get; set; }
        public string VendorId { get; set; }
        public string VatRegNo { get; set; }
        public string GLOBALGAPNo { get; set; }
        public List<PurchaseInvoiceHeaderModel> PurchaseHeaders { get; set; }
        public List<PurchaseCreditMemoHeaderModel> CreditHeaders { get; set; }
        /// <summary>
        /// Both totals are stored values, not computed from the header lists, so whoever fills the
        /// lists must set them too.
        /// </summary>
        public decimal TotalAmount { get; set; }
        public decimal TotalAmountIncludingVat { get; set; }
        public bool IsAccountingPresentation { get; set; }
        public string ReportHeading { get; set; }
    }
}
