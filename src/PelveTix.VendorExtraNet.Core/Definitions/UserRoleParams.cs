/*
 * Holds four role switches that a caller turns on; the constructor sets each to false, so a fresh
 * instance enables no role.
 */
namespace PelveTix.VendorExtraNet.Core.Definitions
{
    public class UserRoleParams
    {
        public UserRoleParams()
        {
            UseAdmin = false;
            UseForeman = false;
            UseVendor = false;
            UseVendorEmployee = false;
        }

        public bool UseAdmin { get; set; }
        public bool UseForeman { get; set; }
        public bool UseVendor { get; set; }
        public bool UseVendorEmployee { get; set; }
    }
}
