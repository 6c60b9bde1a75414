/*
 * Explicit, non-contiguous codes; 0 has no name, so a default value matches none.
 */
namespace PelveTix.VendorExtraNet.Core.Definitions.TenantVendor.Types
{
    public enum SupplyChainType
    {
        Other = 10,
        Member = 15,
        MemberMG = 16,
        AppleKingdom = 17,
        Hibma = 18,
        EU = 20,
        KoncernSG = 99,
        Error = 9999
    }
}
