/*
 * One delivery statistics line as plain properties with no logic. It shares several fields with
 * CurrentDeliveryListItem, such as ChangedFlag, ChangedFlagText, OriginalQuantity, Dispatcher and
 * OrderLineText.
 */
using PelveTix.VendorExtraNet.Core.Definitions.TenantVendor.Types;

namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.ViewModels.Report
{
    /// <summary>
    /// One delivery statistics line.
    /// </summary>
    public class DeliveryStatisticListItem
    {
        public string OrderId { get; set; }
        public DateTime DeliveryDate { get; set; }
        public string DeliveryDateStr { get; set; }
        public string Description { get; set; }
        public decimal UnitPrice { get; set; }
        public decimal LineAmount { get; set; }
        public string ArticleId { get; set; }
        /// <summary>
        /// OrderQuantity is an int here but a decimal in CurrentDeliveryListItem.
        /// </summary>
        public int OrderQuantity { get; set; }
        public string OrderUnitOfMeasure { get; set; }
        public string CustomerName { get; set; }
        public string CustomerId { get; set; }
        public bool ShowCustomerName { get; set; }
        /// <summary>
        /// QuantitySt is an int count and QuantityPallets a decimal; nothing here converts between
        /// them.
        /// </summary>
        public int QuantitySt { get; set; }
        public decimal QuantityPallets { get; set; }
        public string CultureId { get; set; }
        public string CultureName { get; set; }
        public string SubCultureId { get; set; }
        public string SubCultureName { get; set; }
        public int ChangedFlag { get; set; }
        public string ChangedFlagText { get; set; }
        public int OriginalQuantity { get; set; }
        public string Dispatcher { get; set; }
        /// <summary>
        /// Status is an enum, so an unset value is the enum's default of 0.
        /// </summary>
        public CurrentDeliveryStatus Status { get; set; }
        public string OrderLineText { get; set; }
    }
}
