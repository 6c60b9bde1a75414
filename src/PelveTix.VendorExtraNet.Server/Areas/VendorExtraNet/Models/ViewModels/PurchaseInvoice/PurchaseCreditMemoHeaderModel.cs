/*
 * A plain credit memo header filled by PurchaseCreditMemoWebAppService.GetByVendorNo, which turns
 * null ERP strings into empty ones for every field except No.
 */
namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.ViewModels.PurchaseInvoice
{
    /// <summary>
    /// A credit memo header.
    /// </summary>
    public class PurchaseCreditMemoHeaderModel
    {
        public string No { get; set; }
        public decimal Amount { get; set; }
        public decimal AmountIncVAT { get; set; }
        public string CurrencyCode { get; set; }
        public DateTime DueDate { get; set; }
        /// <summary>
        /// Holds DueDate as yyyy-MM-dd text. It is a separate property, so changing DueDate does
        /// not update it.
        /// </summary>
        public string DueDateStr { get; set; }
        public string ReturnOrderNo { get; set; }
        public string YourReference { get; set; }
        public string PayToAddress { get; set; }
        public string PayToCity { get; set; }
        public string PayToName { get; set; }
        public string PayToPostCode { get; set; }
        public string PayToVendorNo { get; set; }
        public DateTime PostingDate { get; set; }
        public string PostingDateStr { get; set; }
        public string VendorCrMemoNo { get; set; }
    }
}
