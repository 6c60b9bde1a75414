/*
 * One price line of an order as plain properties. Decimal and date values have Str twins that are
 * set separately.
 */
namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.ViewModels.Report
{
    /// <summary>
    /// One price line of a day and culture.
    /// </summary>
    public class YourPricesPerDayAndCultureListItem
    {
        public string ArticleId { get; set; }
        public string ArticleDescription { get; set; }
        public decimal DirectUnitCost { get; set; }
        public string DirectUnitCostStr { get; set; }
        public DateTime ExpectedReceiptDate { get; set; }
        public string ExpectedReceiptDateStr { get; set; }
        /// <summary>
        /// LineAmountLCY is stored, not computed from Quantity and DirectUnitCost.
        /// </summary>
        public decimal LineAmountLCY { get; set; }
        public string LineAmountLCYStr { get; set; }
        public int LineNo { get; set; }
        public string OrderNo { get; set; }
        public string OrderUnitOfMeasure { get; set; }
        public int OrderQuantity { get; set; }
        public string PalletTypeDescription { get; set; }
        /// <summary>
        /// QtyPerUnitOfMeasure, Quantity and OrderQuantity are ints here, so fractional quantities
        /// do not fit.
        /// </summary>
        public int QtyPerUnitOfMeasure { get; set; }
        public int Quantity { get; set; }
        public string UnitOfMeasureCode { get; set; }
        public string CustomerId { get; set; }
        public string CustomerName { get; set; }
        public string SortName { get; set; }
    }
}
