/*
 * Holds fixed ids for one tenant: ten custom field ids numbered 0001 to 0010, five JWT claim type
 * names, and the tenant id and name. GetTenant wraps the two tenant constants in a new
 * TenantConfig with nothing else set.
 */
using PelveTix.Auth.Contract.ConfigEntities;
using PelveTix.Auth.Contract.ConfigEntities.CustomFields;
using PelveTix.Auth.Contract.ConfigEntities.Tenants;
using PelveTix.Auth.Contract.Definitions;
using PelveTix.Auth.Contract.Definitions.TenantConfigs;
using PelveTix.Auth.Contract.Models;

namespace PelveTix.VendorExtraNet.Core.Definitions.TenantVendor
{
    public class AuthSGDefinitions
    {
        public class CustomFields
        {
            /// <summary>
            /// The first two ids also appear as literals in VendorExtraNetTenantConfigDefinition,
            /// which creates those fields; keep the two places equal.
            /// </summary>
            public const string CustomFieldId_VendorId = "SG_Auth_CustomField_0001";
            public const string CustomFieldId_VendorName = "SG_Auth_CustomField_0002";
            public const string CustomFieldId_CompanyId = "SG_Auth_CustomField_0003";
            public const string CustomFieldId_CompanyName = "SG_Auth_CustomField_0004";
            public const string CustomFieldId_ContactId = "SG_Auth_CustomField_0005";
            public const string CustomFieldId_ContactPassword = "SG_Auth_CustomField_0006";
            public const string CustomFieldId_CustomerId = "SG_Auth_CustomField_0007";
            public const string CustomFieldId_CustomerName = "SG_Auth_CustomField_0008";
            public const string CustomFieldId_RelationId = "SG_Auth_CustomField_0009";
            public const string CustomFieldId_DispatcherId = "SG_Auth_CustomField_0010";
        }

        public class AuthorizationConstants
        {
            public class JwtClaimTypes
            {
                /// <summary>
                /// Unsuffixed names, also used as literals for the vendor field claims in
                /// VendorExtraNetTenantConfigDefinition; the other tenant classes add a suffix.
                /// </summary>
                public const string VendorId = "user_vendor_id";
                public const string VendorName = "user_vendor_name";

                /// <summary>
                /// Selected vendor claims use type names separate from VendorId and VendorName, so
                /// the two pairs never collide.
                /// </summary>
                public const string SelectedVendorId = "selected_vendor_id";
                public const string SelectedVendorName = "selected_vendor_name";

                public const string DispatcherId = "dispatcher_id";
            }
        }

        public class TenantDefinitions
        {
            public const string TenantSGId = "SG_PelveTix_Tenant_QualaTec";
            public const string TenantSGName = "SydGrönt";

            public static TenantConfig GetTenant()
            {
                return new TenantConfig
                {
                    TenantId = TenantSGId,
                    Name = TenantSGName
                };
            }
        }

    }
}
