// Part of the stand-in for the PelveTix platform, which is not here: the in-memory auth store's
// models (users, accounts, roles, claims, activity-role maps) and the contracts of its test data.
using PelveTix.Auth.Contract.Models;

namespace PelveTix.Shared.Core.Models.Auth.InMemory;

/// <summary>A module's in-memory users and which of its roles may do which activity.</summary>
public interface IAuthInMemoryTestData
{
    void Init(IAuthInMemoryAppBaseData authInMemoryAppBaseData);
    List<AddUpdateAuthInMemoryActivityRolesModel> ActivityRolesGet();
    List<AddUpdateAuthInMemoryUserModel> UsersGet();
    List<AuthCustomFieldModel> UserCustomFieldsGet(string tenantId);
}

/// <summary>What the platform itself contributes to in-memory users: its roles, activities and tenant claims.</summary>
public interface IAuthInMemoryAppBaseData
{
    IEnumerable<AddUpdateAuthInMemoryClaimModel> GetUserClaimsTenantType(string tenantId, string tenantName);
    void AddBaseBehaviourToUser(AddUpdateAuthInMemoryUserModel user);
    IEnumerable<AddUpdateAuthInMemoryRoleModel> RolesGetAll();
    IEnumerable<AddUpdateAuthInMemoryClaimModel> GetAllActivitiesRoleClaims();
}

public class AddUpdateAuthInMemoryUserModel
{
    public string UserId { get; set; }
    public string DisplayName { get; set; }
    public string FirstName { get; set; }
    public string LastName { get; set; }

    /// <summary>Non-null after construction, so it can be filled with <c>Accounts = { ... }</c>.</summary>
    public List<AddUpdateAuthInMemoryUserAccountModel> Accounts { get; set; } = new List<AddUpdateAuthInMemoryUserAccountModel>();
    public List<AddUpdateAuthInMemoryRoleModel> Roles { get; set; } = new List<AddUpdateAuthInMemoryRoleModel>();
    public List<AuthSharedUserCustomFieldWithStringValueModel> CustomFieldWithStringValueModels { get; set; } = new List<AuthSharedUserCustomFieldWithStringValueModel>();
    public List<AddUpdateAuthInMemoryClaimModel> RoleClaims { get; set; } = new List<AddUpdateAuthInMemoryClaimModel>();
}

/// <summary>A login of a user: user name, the test password that signs in, and the account's own claims.</summary>
public class AddUpdateAuthInMemoryUserAccountModel
{
    public string AccountId { get; set; }
    public string UserName { get; set; }
    public string TestPassword { get; set; }
    public List<AddUpdateAuthInMemoryClaimModel> UserClaims { get; set; } = new List<AddUpdateAuthInMemoryClaimModel>();
}

public class AddUpdateAuthInMemoryClaimModel
{
    public string Type { get; set; }
    public string Value { get; set; }
}

public class AddUpdateAuthInMemoryRoleModel
{
    public string Id { get; set; }
    public string Name { get; set; }
}

/// <summary>The roles that may do one activity.</summary>
public class AddUpdateAuthInMemoryActivityRolesModel
{
    public AddUpdateAuthInMemoryActivityRolesModel(string activityId, IEnumerable<string> roleIds)
    {
        ActivityId = activityId;
        RoleIds = roleIds?.ToList() ?? new List<string>();
    }

    public string ActivityId { get; set; }
    public IEnumerable<string> RoleIds { get; set; }
}

/// <summary>What a template user gets: roles, tenants, custom field values and claims.</summary>
public class UserTemplateAttributes
{
    public List<AddUpdateAuthInMemoryRoleModel> Roles { get; set; } = new List<AddUpdateAuthInMemoryRoleModel>();
    public List<AuthTenantModel> TenantIds { get; set; } = new List<AuthTenantModel>();
    public List<AuthSharedUserCustomFieldWithStringValueModel> CustomFields { get; set; } = new List<AuthSharedUserCustomFieldWithStringValueModel>();
    public List<AddUpdateAuthInMemoryClaimModel> Claims { get; set; } = new List<AddUpdateAuthInMemoryClaimModel>();
}

/// <summary>
/// The claim types of the in-memory auth store. A user belongs to a tenant through a "tenant"
/// claim (the tenant id), directly followed by a "tenant_name" claim (its name).
/// </summary>
public static class AuthInMemoryClaimTypes
{
    public const string Role = "role";
    public const string Activity = "activity";
    public const string Tenant = "tenant";
    public const string TenantName = "tenant_name";

    public static List<AddUpdateAuthInMemoryClaimModel> CreateTenantClaims(string tenantId, string tenantName)
    {
        return new List<AddUpdateAuthInMemoryClaimModel>
        {
            new AddUpdateAuthInMemoryClaimModel { Type = Tenant, Value = tenantId },
            new AddUpdateAuthInMemoryClaimModel { Type = TenantName, Value = tenantName ?? tenantId }
        };
    }

    /// <summary>The tenants (id, name) the claims give, each once, in order.</summary>
    public static List<AuthTenantModel> ReadTenants(IEnumerable<AddUpdateAuthInMemoryClaimModel> claims)
    {
        var tenants = new List<AuthTenantModel>();
        if (claims == null)
        {
            return tenants;
        }

        AuthTenantModel last = null;
        foreach (AddUpdateAuthInMemoryClaimModel claim in claims)
        {
            if (claim == null)
            {
                continue;
            }

            if (claim.Type == Tenant && !string.IsNullOrEmpty(claim.Value))
            {
                last = tenants.FirstOrDefault(x => x.TenantId == claim.Value);
                if (last == null)
                {
                    last = new AuthTenantModel { TenantId = claim.Value, Name = claim.Value };
                    tenants.Add(last);
                }
            }
            else if (claim.Type == TenantName && last != null && !string.IsNullOrEmpty(claim.Value))
            {
                last.Name = claim.Value;
                last = null;
            }
        }

        return tenants;
    }
}
