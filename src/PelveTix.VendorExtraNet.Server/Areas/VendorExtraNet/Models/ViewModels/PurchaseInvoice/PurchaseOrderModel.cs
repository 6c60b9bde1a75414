/*
 * Purchase order data for display: PurchaseOrderLineModel holds one line, with several values
 * paired with preformatted string copies (dates, unit price, line amount), and PurchaseOrderModel
 * groups the lines with totals, vendor, period numbers and a date range kept as strings. Nothing
 * here computes the totals or the string forms, so whoever fills the model must keep them in step
 * with the lines.
 */
namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.ViewModels.PurchaseInvoice
{
    public class PurchaseOrderLineModel
    {
        public DateTime RequestedReceiptDate { get; set; }
        public string RequestedReceiptDateStr { get; set; }
        public string Description { get; set; }
        public decimal OrderQuantity { get; set; }
        public string OrderUnitOfMeasure { get; set; }
        public string No { get; set; }
        public int DocumentType { get; set; }
        public string DocumentNo { get; set; }
        public int LineNo { get; set; }
        public string UnitOfMeasure { get; set; }
        public decimal UnitPrice { get; set; }
        public string UnitPriceStr { get; set; }
        public decimal LineAmount { get; set; }
        public string LineAmountStr { get; set; }
        public decimal Quantity { get; set; }
        public decimal VAT { get; set; }
        public string RecycledPackingCode { get; set; }
        public string Blocked { get; set; }
        public DateTime ExpectedReceiptDate { get; set; }
        public string ExpectedReceiptDateStr { get; set; }
    }

    public class PurchaseOrderModel
    {
        /// <summary>
        /// No constructor sets this list, so it is null until assigned.
        /// </summary>
        public List<PurchaseOrderLineModel> PurchaseOrderLines { get; set; }
        public decimal TotalCratesAmount { get; set; }
        public decimal TotalProductsAmount { get; set; }
        public decimal TotalAmount { get; set; }
        public string Vendor { get; set; }
        public int CurrentPeriod { get; set; }
        public int PreviousPeriod { get; set; }
        public string StartDate { get; set; }
        public string EndDate { get; set; }
        public bool IsNoneAccountable { get; set; }
    }
}
