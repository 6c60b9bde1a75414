/*
 * One delivery line as plain properties with no logic. Many numbers and dates come in pairs with a
 * Str twin holding display text, and the two are set independently. AggregatedLines is an int that
 * stays 0 unless a producer sets it.
 */
namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.ViewModels.Report
{
    /// <summary>
    /// One delivery line; AggregatedLines counts the lines an aggregated row stands for.
    /// </summary>
    public class CurrentDeliveryListItem
    {
        public int DocumentType { get; set; }
        public string DocumentNo { get; set; }
        public int LineNo { get; set; }
        public DateTime RequestedReceiptDate { get; set; }
        /// <summary>
        /// An unset DateTime property stays DateTime.MinValue, and its Str twin stays null.
        /// </summary>
        public string RequestedReceiptDateStr { get; set; }
        public string Description { get; set; }
        public decimal Quantity { get; set; }
        public string QuantityStr { get; set; }
        public string UnitOfMeasure { get; set; }
        /// <summary>
        /// QtyPerUnitOfMeasure is decimal here, while YourPricesPerDayAndCultureListItem uses int
        /// for it.
        /// </summary>
        public decimal QtyPerUnitOfMeasure { get; set; }
        public decimal UnitPrice { get; set; }
        public string UnitPriceStr { get; set; }
        public decimal LineVolume { get; set; }
        public string LineVolumeStr { get; set; }
        public string LineComment { get; set; }
        public decimal LineAmount { get; set; }
        public string LineAmountStr { get; set; }
        public string No { get; set; }
        public decimal OrderQuantity { get; set; }
        public string OrderQuantityStr { get; set; }
        public string PalletType { get; set; }
        public string UnitOfMeasureCode { get; set; }
        public string OrderUnitOfMeasure { get; set; }
        public bool WeightItem { get; set; }
        public decimal GrossWeight { get; set; }
        public string GrossWeightStr { get; set; }
        public decimal NetWeight { get; set; }
        public string NetWeightStr { get; set; }
        public bool ReCycledPacking { get; set; }
        public bool AllPalletsConfirmed { get; set; }
        public string CustomerName { get; set; }
        public string CustomerId { get; set; }
        public DateTime OrderReleaseDate { get; set; }
        public string OrderReleaseDateStr { get; set; }
        /// <summary>
        /// A per-line flag: each item carries its own value rather than the list holding one.
        /// </summary>
        public bool ShowCustomerName { get; set; }
        public decimal QuantityPerPallet { get; set; }
        public string QuantityPerPalletStr { get; set; }
        public string Blocked { get; set; }
        public string SellerInitials { get; set; }
        public string SellerEmail { get; set; }
        public string SellerName { get; set; }
        /// <summary>
        /// ChangedFlag is a raw int kept beside its text in ChangedFlagText;
        /// DeliveryStatisticListItem has the same pair.
        /// </summary>
        public int ChangedFlag { get; set; }
        public string ChangedFlagText { get; set; }
        /// <summary>
        /// OriginalQuantity is an int while Quantity is decimal, so comparing them needs a
        /// conversion.
        /// </summary>
        public int OriginalQuantity { get; set; }
        public string Dispatcher { get; set; }
        public string OrderLineText { get; set; }
        public int AggregatedLines { get; set; }
    }
}
