/*
 * Header of a purchase invoice or credit. TestableErpService keeps a separate header-and-line set
 * for PurchaseInvType.Invoice and Credit, and returns none for other types.
 * GetPurchaseInvOrderLines narrows lines by their HeaderId.
 */
using PelveTix.VendorExtraNet.Core.Definitions.TenantVendor.Types;

namespace PelveTix.VendorExtraNet.Core.Erp.Models;

public class PurchaseInvoiceOrderHeaderErpModel
{
    public string Id { get; set; }
    public string OrderId { get; set; }

    public decimal Amount { get; set; }
    /// <summary>
    /// Both amounts are stored as received; nothing here derives one from the other.
    /// </summary>
    public decimal AmountWithVAT { get; set; }
    public string CurrencyId { get; set; }
    public DateTime DueDate { get; set; }
    public string PayToVendorId { get; set; }
    public string PayToName { get; set; }

    public string PayToAddress { get; set; }
    public string PayToPostCode { get; set; }
    public string PayToCity { get; set; }
    public DateTime PostingDate { get; set; }
    public string VendorInvoiceId { get; set; }
    public string YourReference { get; set; }
    public string ReturnOrderId { get; set; }
    public SupplyChainType SupplyChainType { get; set; }
}
