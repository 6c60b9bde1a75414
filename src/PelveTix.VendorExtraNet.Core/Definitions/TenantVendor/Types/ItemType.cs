/*
 * The kind of a purchase line's number: an account, an item, a resource and so on.
 */
namespace PelveTix.VendorExtraNet.Core.Definitions.TenantVendor.Types
{
    public enum ItemType
    {
        None = 0,
        Account = 1,
        Item = 2,
        Resource = 3,
        FixedAsset = 4,
        ChargeItem = 5
    }
}
