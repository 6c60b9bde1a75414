/*
 * Shared module identifiers; DefaultSortOrder is the base that the data setups add their offsets
 * to.
 */
namespace PelveTix.VendorExtraNet.Core.Configuration
{
    public class VendorExtraNetModuleConstants
    {
        public const string Name = "VendorExtraNet";

        public const double DefaultSortOrder = 60.00;

        public const string GroupName = "vendorextranet";
    }
}
