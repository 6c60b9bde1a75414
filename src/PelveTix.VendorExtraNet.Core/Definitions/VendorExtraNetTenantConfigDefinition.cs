/*
 * Builds this module's tenant configuration: GetTenant wraps the static tenant id and name
 * together with two vendor custom fields and an empty group list. The id and name are read from
 * the shared tenant definitions when the class is first used, and both custom fields are created
 * for that tenant id. Each call creates new field and list objects.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using PelveTix.Auth.Contract.ConfigEntities;
using PelveTix.Auth.Contract.ConfigEntities.CustomFields;
using PelveTix.Auth.Contract.ConfigEntities.Tenants;
using PelveTix.Auth.Contract.Definitions;
using PelveTix.Auth.Contract.Definitions.TenantConfigs;
using PelveTix.Auth.Contract.Models;
using static PelveTix.VendorExtraNet.Core.Definitions.TenantVendor.AuthSGDefinitions;

namespace PelveTix.VendorExtraNet.Core.Definitions
{
    public class VendorExtraNetTenantConfigDefinition : INetCoreTenantConfigDefinition, IConfigSortable
    {
        /// <summary>
        /// Static initializers run once, on first use of the class; the tenant lookup is called
        /// twice, once for each value.
        /// </summary>
        public static string TenantId = TenantDefinitions.GetTenant().TenantId;
        public static string TenantName = TenantDefinitions.GetTenant().Name;
        const string TenantIdPrefix = "SG";

        public string GetModuleName()
        {
            return GlobalModuleName.VendorExtraNet;
        }

        public string GetName()
        {
            return MethodBase.GetCurrentMethod().DeclaringType.Name;
        }

        public double GetSortOrder()
        {
            return 60.2;
        }

        public TenantConfig GetTenant()
        {
            return new TenantConfig
            {
                TenantId = TenantId,
                Name = TenantName,
                CustomFields = GetAllCustomFields(),
                Groups = GetAllGroups()
            };
        }



        /// <summary>
        /// The field id and claim type repeat, as literals,
        /// AuthSGDefinitions.CustomFields.CustomFieldId_VendorId and
        /// AuthorizationConstants.JwtClaimTypes.VendorId; change both places together or they stop
        /// matching.
        /// </summary>
        public static CustomFieldConfig GetVendorIdCustomField()
        {
            return new CustomFieldConfig(TenantId)
            {
                CustomFieldId = "SG_Auth_CustomField_0001",
                CustomFieldEntityId = AuthDefinitions.GetCustomFieldUserDefinitionId(),
                Title = "Id",
                TabName = "Vendor",
                DataType = CustomFieldDataConfigType.SingleText,
                FieldNeedToBeAnonymized = true,
                ClaimType = "user_vendor_id",
            };
        }
        /// <summary>
        /// Same pattern as the id field with the next field number and the vendor name claim,
        /// matching AuthSGDefinitions CustomFieldId_VendorName and JwtClaimTypes.VendorName.
        /// </summary>
        public static CustomFieldConfig GetVendorNameCustomField()
        {
            return new CustomFieldConfig(TenantId)
            {
                CustomFieldId = "SG_Auth_CustomField_0002",
                CustomFieldEntityId = AuthDefinitions.GetCustomFieldUserDefinitionId(),
                Title = "Name",
                TabName = "Vendor",
                DataType = CustomFieldDataConfigType.SingleText,
                FieldNeedToBeAnonymized = true,
                ClaimType = "user_vendor_name",
            };
        }

        public static List<CustomFieldConfig> GetAllCustomFields()
        {
            return new List<CustomFieldConfig>()
            {
                GetVendorIdCustomField(),
                GetVendorNameCustomField()
            };
        }

        /// <summary>
        /// Returns an empty list that is never null, so the tenant is set up with no groups.
        /// </summary>
        public static List<GroupConfig> GetAllGroups()
        {
            return new List<GroupConfig>
            {
            };
        }
    }
}
