/*
 * Explicit codes 0 and 9; any other stored number has no name.
 */
namespace PelveTix.VendorExtraNet.Core.Definitions.TenantVendor.Types
{
    public enum CurrentDeliveryStatus
    {
        Active = 0,
        Canceled = 9
    }
}
