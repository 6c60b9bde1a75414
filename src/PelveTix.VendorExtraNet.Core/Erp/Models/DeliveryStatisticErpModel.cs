/*
 * One delivered order line, flattened with its article, culture, sub-culture, customer and seller.
 * TestableErpService.GetDeliveryStatistics returns the stored lines whose DeliveryDate falls in
 * the range. Without getHistoricData, lines dated before the clock's today are dropped.
 */
using PelveTix.VendorExtraNet.Core.Definitions.TenantVendor.Types;

namespace PelveTix.VendorExtraNet.Core.Erp.Models;

public class DeliveryStatisticErpModel
{
    public string OrderId { get; set; }
    /// <summary>
    /// Only the day part is compared when filtering. A line at 23:00 on the toDate day is still
    /// included.
    /// </summary>
    public DateTime DeliveryDate { get; set; }
    public decimal DirectUnitCost { get; set; }
    public decimal LineAmount { get; set; }
    public string UnitOfMeasure { get; set; }
    public string ArticleId { get; set; }
    public int OrderQuantity { get; set; }
    public string ArticleDescription { get; set; }
    public string CultureId { get; set; }
    public string CultureName { get; set; }
    public string CustomerName { get; set; }
    public string CustomerId { get; set; }
    public string SellerInitials { get; set; }
    public string SellerName { get; set; }
    public string SellerEmail { get; set; }
    public decimal QuantityPallets { get; set; }
    public int OriginalQuantity { get; set; }
    public int QuantitySt { get; set; }
    public string SubCultureId { get; set; }
    public string SubCultureName { get; set; }
    /// <summary>
    /// Uses the same LabelOrderChangeFlagEnum as CurrentDeliveriesErpModel, which also carries
    /// OriginalQuantity beside the current quantity.
    /// </summary>
    public LabelOrderChangeFlagEnum ChangedFlag { get; set; }
    public string Dispatcher { get; set; }
    public string OrderLineText { get; set; }
    public CurrentDeliveryStatus Status { get; set; }
}
