using PelveTix.VendorExtraNet.Core.Definitions.TenantVendor.Types;

namespace PelveTix.VendorExtraNet.Core.Erp.Models;

/// <summary>
/// One delivery line. Weight and pallet fields may cover several pallets on the same row.
/// </summary>
public class CurrentDeliveriesErpModel
{
    public int DocumentType { get; set; }
    public string DocumentNumber { get; set; }
    public int LineNumber { get; set; }
    public DateTime RequestedReceiptDate { get; set; }
    public int Quantity { get; set; }
    public string UnitOfMeasure { get; set; }
    /// <summary>
    /// Number of base units in one unit of measure. For example, 10 units with 12 per unit gives
    /// 120 base units.
    /// </summary>
    public int QtyPerUnitOfMeasure { get; set; }
    public decimal DirectUnitCost { get; set; }
    public decimal LineVolume { get; set; }
    public string LineComment { get; set; }
    public decimal LineAmount { get; set; }
    /// <summary>
    /// The code for the unit of measure used in stockkeeping units.
    /// </summary>
    public string BaseUnitOfMeasureCode { get; set; }
    /// <summary>
    /// Unit of measure to use when ordering this item. You use units of measure to quantify how quantities of this item are handled.
    /// </summary>
    public string OrderUnitOfMeasure { get; set; }
    public string ArticleId { get; set; }
    public int OrderQuantity { get; set; }
    public string ArticleDescription { get; set; }
    /// <summary>
    /// If there are pallets on a row then gross weight will be gross weight of all pallets together
    /// </summary>
    public decimal GrossWeight { get; set; }
    /// <summary>
    /// If there are pallets on a row then net weight will be net weight of all pallets together
    /// </summary>
    public decimal NetWeight { get; set; }
    /// <summary>
    /// Currently, we do a check where we say "if any of the rows where this is set to false, then ALL pallets aren't confirmed, if in the erp this is set to than all are confirmed".
    /// </summary>
    public bool AllPalletsConfirmed { get; set; }
    /// <summary>
    /// Prod label when order was released for production
    /// </summary>
    public DateTime OrderReleasedDate { get; set; }
    /// <summary>
    /// Name of pallet for labels.
    /// /// </summary>
    public string PalletName { get; set; }
    /// <summary>
    /// Methods unit of measure is "KG"
    /// </summary>
    public bool IsWeightItem { get; set; }
    /// <summary>
    /// Pallet-level fields follow below. A row with pallets carries summed weights, as noted on
    /// GrossWeight and NetWeight.
    /// </summary>
    public int QtyOnPallet { get; set; }
    public string CultureId { get; set; }
    public string CustomerName { get; set; }
    public string CustomerId { get; set; }
    public string SellerInitials { get; set; }
    public string SellerEmail { get; set; }
    public string SellerName { get; set; }

    public LabelOrderChangeFlagEnum ChangedFlag { get; set; }
    /// <summary>
    /// Quantity before a change. Read it together with ChangedFlag to show what was altered.
    /// </summary>
    public int OriginalQuantity { get; set; }
    public string Dispatcher { get; set; }
    public string OrderLineText { get; set; }

}
