/*
 * Holds fixed ids for one tenant in nested classes: custom field ids, JWT claim type names, and
 * the tenant id and name. Nothing here is computed; GetTenant only wraps the two tenant constants
 * in a new TenantConfig on each call.
 */
using PelveTix.Auth.Contract.ConfigEntities;
using PelveTix.Auth.Contract.ConfigEntities.CustomFields;
using PelveTix.Auth.Contract.ConfigEntities.Tenants;
using PelveTix.Auth.Contract.Definitions;
using PelveTix.Auth.Contract.Definitions.TenantConfigs;
using PelveTix.Auth.Contract.Models;

namespace PelveTix.VendorExtraNet.Core.Definitions.TenantVendor
{
    public class AuthMGDefinitions
    {
        public  class CustomFields
        {
            public const string CustomFieldId_VendorId = "MG_Auth_CustomField_0001";
            public const string CustomFieldId_VendorName = "MG_Auth_CustomField_0002";
            public const string CustomFieldId_CustomerId = "MG_Auth_CustomField_0007";
            public const string CustomFieldId_CustomerName = "MG_Auth_CustomField_0008";
            /// <summary>
            /// Numbered 1010, whereas the dispatcher ids in the other tenant definition classes end
            /// in 0010.
            /// </summary>
            public const string CustomFieldId_DispatcherId = "MG_Auth_CustomField_1010";
        }

        public class AuthorizationConstants
        {
            public class JwtClaimTypes
            {
                /// <summary>
                /// These claim types end in _mg, so they never share a name with the unsuffixed
                /// ones in AuthSGDefinitions.
                /// </summary>
                public const string VendorId = "user_vendor_id_mg";
                public const string VendorName = "user_vendor_name_mg";

                public const string SelectedVendorId = "selected_vendor_id_mg";
                public const string SelectedVendorName = "selected_vendor_name_mg";

                public const string DispatcherId = "dispatcher_id_mg";
            }
        }

        public class TenantDefinitions
        {
            public const string TenantId = "MG_PelveTix_Tenant_MiriTec";
            public const string TenantName = "MästerGrön";

            public static TenantConfig GetTenant()
            {
                // Only id and name are set; no custom fields or groups are attached.
                return new TenantConfig
                {
                    TenantId = TenantId,
                    Name = TenantName
                };
            }
        }

    }
}
