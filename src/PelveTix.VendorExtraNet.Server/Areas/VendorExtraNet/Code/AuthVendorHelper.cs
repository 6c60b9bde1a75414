/*
 * Builds a tenant-specific claim type from a tenant ID and reads that claim from a principal. The
 * customer part is the first segment of a tenant ID that splits into exactly four
 * underscore-separated segments. That part is lowercased and appended to the claim type, so tenant
 * "AB_x_y_z" with claim type "role" gives "role_ab". One hard-coded tenant ID keeps the plain
 * claim type, and a tenant ID without four segments yields an empty string.
 */
using System.Linq;
using System.Security.Claims;

namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Code
{
    public class AuthVendorHelper
    {
        public static string TryGetClaimValueUsingCurrentTenantId(string tenantId, ClaimsPrincipal claimsPrincipal, string sgClaimType)
        {
            var newClaimType = TryGetClaimTypeUsingCurrentTenantId(tenantId, sgClaimType);

            if (!string.IsNullOrEmpty(newClaimType))
            {
                // Returns null, not an empty string, when the principal has no claim of that type.
                return claimsPrincipal.Claims.FirstOrDefault(x => x.Type == newClaimType)?.Value;
            }
            return string.Empty;
        }

        public static string TryGetClaimTypeUsingCurrentTenantId(string tenantId, string claimType)
        {
            var customerIdPart = GetCustomerIdPartFromTenantId(tenantId);

            if (!string.IsNullOrEmpty(customerIdPart))
            {
                if(tenantId.Equals("SG_PelveTix_Tenant_QualaTec"))
                {
                    return claimType;
                }
                else
                {
                    return CreateNewClaimType(customerIdPart, claimType);
                }
            }
            return string.Empty;
        }

        public static string GetCustomerIdPartFromTenantId(string tenantId)
        {
            if (!string.IsNullOrEmpty(tenantId))
            {
                var arr = tenantId.Split("_", System.StringSplitOptions.None);
                // Empty segments still count, so "a__b_c" also splits into four.
                if (arr.Length == 4)
                {
                    return arr[0];
                }
            }
            return string.Empty;
        }

        public static string CreateNewClaimType(string customerIdPart, string claimType)
        {
            if (!string.IsNullOrEmpty(customerIdPart) && !string.IsNullOrEmpty(claimType))
            {
                return claimType + "_" + customerIdPart.ToLower();
            }
            return claimType;
        }
    }
}
