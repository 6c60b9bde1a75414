/*
 * Explicit codes 0, 1, 2 and 9; any other stored number has no name.
 */
namespace PelveTix.VendorExtraNet.Core.Definitions.TenantVendor.Types
{
    public enum CurrentDeliveryStatus
    {
        Active = 0,
        Reserved = 1,
        AvailableForPackaging = 2,
        Canceled = 9
    }
}
