/*
 * Defines two test tenants with the same layout: each has ten custom field ids, five JWT claim
 * type names, and a fixed tenant id and name. The two differ only in prefix and suffix, FGTEST and
 * _fgtest versus VGTEST and _vgtest, so no id or claim type repeats between them or with the other
 * tenant classes. Each tenant class offers its id and name in two shapes, a TenantConfig and an
 * AuthTenantModel, both built new on every call.
 */
using PelveTix.Auth.Contract.ConfigEntities;
using PelveTix.Auth.Contract.ConfigEntities.CustomFields;
using PelveTix.Auth.Contract.ConfigEntities.Tenants;
using PelveTix.Auth.Contract.Definitions;
using PelveTix.Auth.Contract.Definitions.TenantConfigs;
using PelveTix.Auth.Contract.Models;

namespace PelveTix.VendorExtraNet.Core.Definitions.TenantVendor
{
    /// <summary>
    /// Field ids follow the pattern prefix, _Auth_CustomField_, then a number from 0001 to 0010;
    /// the vendor id field is therefore FGTEST_Auth_CustomField_0001.
    /// </summary>
    public class FlowerGrowerAuthDefinitions
    {
        public class CustomFields
        {
            public const string CustomFieldId_VendorId = "FGTEST_Auth_CustomField_0001";
            public const string CustomFieldId_VendorName = "FGTEST_Auth_CustomField_0002";
            public const string CustomFieldId_CompanyId = "FGTEST_Auth_CustomField_0003";
            public const string CustomFieldId_CompanyName = "FGTEST_Auth_CustomField_0004";
            public const string CustomFieldId_ContactId = "FGTEST_Auth_CustomField_0005";
            public const string CustomFieldId_ContactPassword = "FGTEST_Auth_CustomField_0006";
            public const string CustomFieldId_CustomerId = "FGTEST_Auth_CustomField_0007";
            public const string CustomFieldId_CustomerName = "FGTEST_Auth_CustomField_0008";
            public const string CustomFieldId_RelationId = "FGTEST_Auth_CustomField_0009";
            public const string CustomFieldId_DispatcherId = "FGTEST_Auth_CustomField_0010";
        }

        public class AuthorizationConstants
        {
            public class JwtClaimTypes
            {
                public const string VendorId = "user_vendor_id_fgtest";
                public const string VendorName = "user_vendor_name_fgtest";

                public const string SelectedVendorId = "selected_vendor_id_fgtest";
                public const string SelectedVendorName = "selected_vendor_name_fgtest";

                public const string DispatcherId = "dispatcher_id_fgtest";
            }
        }

        public class TenantDefinitions
        {
            /// <summary>
            /// Ends with FlowerGrower, one of the two names the test data setting gives as example
            /// values.
            /// </summary>
            public const string TenantTestId = "FGTEST_PelveTix_Tenant_FlowerGrower";
            public const string TenantTestName = "Flower Grower Test Company";

            /// <summary>
            /// Both builders read TenantTestId and TenantTestName, so changing a constant updates
            /// both shapes at once.
            /// </summary>
            public static TenantConfig GetTestTenant()
            {
                return new TenantConfig
                {
                    TenantId = TenantTestId,
                    Name = TenantTestName
                };
            }

            public static AuthTenantModel GetTestAuthTenant()
            {
                return new AuthTenantModel
                {
                    TenantId = TenantTestId,
                    Name = TenantTestName,
                };
            }
        }
    }

    /// <summary>
    /// Mirrors FlowerGrowerAuthDefinitions member for member; only the VGTEST prefix, the _vgtest
    /// suffix, and the tenant id and name differ.
    /// </summary>
    public class VegetableGrowerAuthDefinitions
    {
        public class CustomFields
        {
            public const string CustomFieldId_VendorId = "VGTEST_Auth_CustomField_0001";
            public const string CustomFieldId_VendorName = "VGTEST_Auth_CustomField_0002";
            public const string CustomFieldId_CompanyId = "VGTEST_Auth_CustomField_0003";
            public const string CustomFieldId_CompanyName = "VGTEST_Auth_CustomField_0004";
            public const string CustomFieldId_ContactId = "VGTEST_Auth_CustomField_0005";
            public const string CustomFieldId_ContactPassword = "VGTEST_Auth_CustomField_0006";
            public const string CustomFieldId_CustomerId = "VGTEST_Auth_CustomField_0007";
            public const string CustomFieldId_CustomerName = "VGTEST_Auth_CustomField_0008";
            public const string CustomFieldId_RelationId = "VGTEST_Auth_CustomField_0009";
            public const string CustomFieldId_DispatcherId = "VGTEST_Auth_CustomField_0010";
        }

        public class AuthorizationConstants
        {
            public class JwtClaimTypes
            {
                public const string VendorId = "user_vendor_id_vgtest";
                public const string VendorName = "user_vendor_name_vgtest";

                public const string SelectedVendorId = "selected_vendor_id_vgtest";
                public const string SelectedVendorName = "selected_vendor_name_vgtest";

                public const string DispatcherId = "dispatcher_id_vgtest";
            }
        }

        public class TenantDefinitions
        {
            /// <summary>
            /// Ends with VegetableGrower, the same word the settings use as a test data example and
            /// as a contact information mode.
            /// </summary>
            public const string TenantTestId = "VGTEST_PelveTix_Tenant_VegetableGrower";
            public const string TenantTestName = "Vegetable Grower Test Company";

            public static TenantConfig GetTestTenant()
            {
                return new TenantConfig
                {
                    TenantId = TenantTestId,
                    Name = TenantTestName
                };
            }
            /// <summary>
            /// Returns a new object on each call, so a caller may change it without affecting other
            /// callers.
            /// </summary>
            public static AuthTenantModel GetTestAuthTenant()
            {
                return new AuthTenantModel
                {
                    TenantId = TenantTestId,
                    Name = TenantTestName,
                };
            }
        }

    }
}
