// Part of the stand-in for the PelveTix platform, which is not here: shared helpers (ids, tenant
// id placeholders in migration JSON, template users for the in-memory auth store).
using Newtonsoft.Json;
using PelveTix.Auth.Contract.Definitions;
using PelveTix.Auth.Contract.Models;
using PelveTix.Shared.Core.Models.Auth.InMemory;

namespace PelveTix.Shared.Core.Helpers;

/// <summary>Creates new unique ids.</summary>
public class SharedIdHelper
{
    public string NewId()
    {
        return Guid.NewGuid().ToString();
    }
}

/// <summary>
/// Makes migration JSON tenant-neutral: on export every occurrence of the tenant id becomes a
/// placeholder, on import the placeholder becomes the target tenant's id.
/// </summary>
public static class SharedTenantMigrationHelper
{
    public const string TenantIdPlaceholder = "__PELVETIX_TENANT_ID__";

    public static string GetExportJsonReplacement(string json, string tenantId)
    {
        if (string.IsNullOrEmpty(json) || string.IsNullOrEmpty(tenantId))
        {
            return json;
        }

        return json.Replace(EscapeForJsonString(tenantId), TenantIdPlaceholder, StringComparison.Ordinal);
    }

    public static string GetImportJsonReplacement(string json, string tenantId)
    {
        if (string.IsNullOrEmpty(json) || tenantId == null)
        {
            return json;
        }

        return json.Replace(TenantIdPlaceholder, EscapeForJsonString(tenantId), StringComparison.Ordinal);
    }

    // Local methods

    /// <summary>The id as it appears inside a JSON string (quotes and backslashes escaped).</summary>
    private static string EscapeForJsonString(string value)
    {
        string quoted = JsonConvert.ToString(value);
        return quoted.Substring(1, quoted.Length - 2);
    }
}

public static class SharedAuthTestDataHelper
{
    private const string IdCustomerId = "PelveTix";

    /// <summary>
    /// A user with one account per user name (the test password is the user name), the template's
    /// roles and custom field values, and on every account the template's claims plus a tenant
    /// claim pair per template tenant.
    /// </summary>
    public static AddUpdateAuthInMemoryUserModel CreateTemplateUser(List<string> userNames, string displayName, string userId, UserTemplateAttributes attributes)
    {
        if (userNames == null || userNames.Count == 0) throw new ArgumentException("At least one user name is needed.", nameof(userNames));
        if (string.IsNullOrEmpty(userId)) throw new ArgumentNullException(nameof(userId));

        attributes ??= new UserTemplateAttributes();

        var user = new AddUpdateAuthInMemoryUserModel
        {
            UserId = userId,
            DisplayName = displayName,
            FirstName = displayName,
            LastName = string.Empty,
            Roles = (attributes.Roles ?? new List<AddUpdateAuthInMemoryRoleModel>())
                .Select(x => new AddUpdateAuthInMemoryRoleModel { Id = x.Id, Name = x.Name }).ToList(),
            CustomFieldWithStringValueModels = new List<AuthSharedUserCustomFieldWithStringValueModel>(attributes.CustomFields ?? new List<AuthSharedUserCustomFieldWithStringValueModel>()),
            RoleClaims = new List<AddUpdateAuthInMemoryClaimModel>()
        };

        foreach (string userName in userNames)
        {
            var account = new AddUpdateAuthInMemoryUserAccountModel
            {
                AccountId = ConfigIdHelper.GetId(IdCustomerId, ConfigModuleType.Admin, ConfigEntityType.UserLogin, userName),
                UserName = userName,
                TestPassword = userName,
                UserClaims = new List<AddUpdateAuthInMemoryClaimModel>()
            };

            foreach (AddUpdateAuthInMemoryClaimModel claim in attributes.Claims ?? new List<AddUpdateAuthInMemoryClaimModel>())
            {
                account.UserClaims.Add(new AddUpdateAuthInMemoryClaimModel { Type = claim.Type, Value = claim.Value });
            }

            foreach (AuthTenantModel tenant in attributes.TenantIds ?? new List<AuthTenantModel>())
            {
                account.UserClaims.AddRange(AuthInMemoryClaimTypes.CreateTenantClaims(tenant.TenantId, tenant.Name));
            }

            user.Accounts.Add(account);
        }

        return user;
    }
}
