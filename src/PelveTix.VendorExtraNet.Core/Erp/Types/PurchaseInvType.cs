/*
 * Explicit codes: None is 0, Invoice is 1 and Credit is 2.
 */
namespace PelveTix.VendorExtraNet.Core.Erp.Types
{
    public enum PurchaseInvType
    {
        None = 0,
        Invoice = 1,
        Credit = 2
    }
}
