/*
 * One purchase order line, identified by OrderId with OrderLineId. It gives the quantity both in
 * the order unit and in UnitOfMeasure. TestableErpService returns the vendor's stored lines and
 * throws when the vendor is unknown.
 */
namespace PelveTix.VendorExtraNet.Core.Erp.Models;

public class PurchaseOrderErpModel
{
    public int OrderId { get; set; }
    public int OrderLineId { get; set; }
    public string ArticleId { get; set; }
    public string ArticleName { get; set; }
    public decimal UnitPrice { get; set; }
    public decimal OrderQuantity { get; set; }
    public string OrderUnitOfMeasure { get; set; }
    public decimal Quantity { get; set; }
    public string UnitOfMeasure { get; set; }
    public DateTime ExpectedReceiptDate { get; set; }
    public DateTime RequestedReceiptDate { get; set; }
    public int VATInPercentage { get; set; }
    public string RecycledPackingCode { get; set; }
    public decimal LineAmount { get; set; }
    public string Blocked { get; set; }
}
