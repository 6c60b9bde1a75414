/*
 * Decides which users a vendor extranet administrator may impersonate, and how each candidate is
 * labelled in the impersonation list. Filter lets only holders of the module's admin role see
 * candidates, minus system administrators and role-less accounts. The display string appends
 * vendor id and name pairs taken from the user's custom field values. After an impersonated login
 * it clears both vendor cookies, so the session starts without a vendor carried over from the
 * impersonating user.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using PelveTix.Auth.Contract.Models;
using PelveTix.Auth.Contract.Services;
using PelveTix.Base.Server.Code.Impersonate;
using PelveTix.Shared.Core.Definitions;
using PelveTix.Shared.Server.Helpers;
using PelveTix.Shared.Server.Services;
using PelveTix.VendorExtraNet.Core.Definitions;
using PelveTix.VendorExtraNet.Server.Helpers;
using Microsoft.AspNetCore.Http;

namespace PelveTix.VendorExtraNet.Server.Code.Impersonate
{
    public class ImpersonateVendorExtraNetFilter : ImpersonateBaseFilter, IImpersonateFilter
    {
        public string GetModuleName()
        {
            return "VendorExtraNet";
        }

        /// <summary>
        /// Reflection yields the declaring type's name, here "ImpersonateVendorExtraNetFilter", so
        /// the name follows a class rename.
        /// </summary>
        public string GetName()
        {
            return MethodBase.GetCurrentMethod().DeclaringType.Name;
        }

        /// <summary>
        /// Ordering key among impersonation filters; this filter reports 20, while the sample
        /// filter in this module reports 60.1.
        /// </summary>
        public double GetSortOrder()
        {
            return 20d;
        }

        /// <summary>
        /// Callers without the admin role get an empty list, not null, so they see no one to
        /// impersonate.
        /// </summary>
        public List<AuthSharedUserBaseModel> Filter(ImpersonateFilterParams impersonateFilterParams)
        {
            if (impersonateFilterParams.User.HasRole(VendorExtraNetAppConfigDefinition.RoleAdmin))
            {
                var ret = impersonateFilterParams.ActiveUsers;
                // Drops anyone holding the system admin role, matched by role id.
                ret = ret.Where(x => x.Roles.Any(y => y.RoleId == SharedAppConfigDefinition.RoleSystemAdmin.RoleId) == false).ToList();
                // Drops accounts with no roles at all. Example: three active users, one system
                // admin and one with zero roles, leave one candidate.
                ret = ret.Where(x => x.Roles.Count >= 1).ToList();
                return ret;
            }

            return new List<AuthSharedUserBaseModel>();
        }

        /// <summary>
        /// Builds a label such as "Demo (101 - Farm A)". A null display name becomes "". The SG
        /// pair is appended before the MG pair, so a user with both gets two bracketed suffixes.
        /// </summary>
        public string GetImpersonateDisplayOutputString(AuthSharedUserBaseModel user , IEnumerable<AuthCustomFieldModel> availableUserCustomFields)
        {
            var userName = user.DisplayName ?? "";
            if (availableUserCustomFields != null && availableUserCustomFields.Any())
            {
                var vendorIdSGCustomField = availableUserCustomFields.FirstOrDefault(x => x.CustomFieldId == "SG_Auth_CustomField_0001");
                var vendorNameSGCustomField = availableUserCustomFields.FirstOrDefault(x => x.CustomFieldId == "SG_Auth_CustomField_0002");

                var vendorIdMGCustomField = availableUserCustomFields.FirstOrDefault(x => x.CustomFieldId == "MG_Auth_CustomField_0001");
                var vendorNameMGCustomField = availableUserCustomFields.FirstOrDefault(x => x.CustomFieldId == "MG_Auth_CustomField_0002");

                AuthSharedUserCustomFieldWithStringValueModel vendorIdSGCustomFieldValue = null;
                AuthSharedUserCustomFieldWithStringValueModel vendorNameSGCustomFieldValue = null;
                // Values are only looked up when both the id field and the name field of a pair
                // are defined. With half a pair defined, that pair contributes nothing.
                if (vendorIdSGCustomField != null && vendorNameSGCustomField != null)
                {
                    vendorIdSGCustomFieldValue = user.CustomFieldWithStringValueModels.FirstOrDefault(x => x.CustomFieldId == vendorIdSGCustomField.CustomFieldId);
                    vendorNameSGCustomFieldValue = user.CustomFieldWithStringValueModels.FirstOrDefault(x => x.CustomFieldId == vendorNameSGCustomField.CustomFieldId);
                }

                AuthSharedUserCustomFieldWithStringValueModel vendorIdMGCustomFieldValue = null;
                AuthSharedUserCustomFieldWithStringValueModel vendorNameMGCustomFieldValue = null;
                if (vendorIdMGCustomField != null && vendorNameMGCustomField != null)
                {
                    vendorIdMGCustomFieldValue = user.CustomFieldWithStringValueModels.FirstOrDefault(x => x.CustomFieldId == vendorIdMGCustomField.CustomFieldId);
                    vendorNameMGCustomFieldValue = user.CustomFieldWithStringValueModels.FirstOrDefault(x => x.CustomFieldId == vendorNameMGCustomField.CustomFieldId);
                }
                
                var addString = string.Empty;
                // A suffix needs both the id value and the name value. A user missing either one
                // keeps the bare display name for that pair.
                if (vendorIdSGCustomFieldValue != null && vendorNameSGCustomFieldValue != null)
                {
                    addString += $" ({vendorIdSGCustomFieldValue.Value} - {vendorNameSGCustomFieldValue.Value})";
                }

                if (vendorIdMGCustomFieldValue != null && vendorNameMGCustomFieldValue != null)
                {
                    addString += $" ({vendorIdMGCustomFieldValue.Value} - {vendorNameMGCustomFieldValue.Value})";
                }
                
                if (string.IsNullOrEmpty(addString) == false)
                {
                    userName += addString;
                    return userName;
                }
            }
            
            return userName;
        }

        public void AfterSuccessLogin(string userId, HttpContext httpContext)
        {
            // Delete the current and source vendor cookies, do not use any inherited information..
            httpContext.DeleteCurrentVendorInfoCookie();
            // The source vendor cookie is removed together with the current one, so neither
            // survives into the impersonated session.
            httpContext.DeleteSourceVendorInfoCookie();
        }
    }
}
