// Part of the stand-in for the PelveTix platform, which is not here: the in-memory auth store (the
// test users of every module with their tenants, roles, activities and groups), the sign-in that
// builds a user's principal, IStorage over that data and the tenant migration of the users'
// custom field values.
using System.Security.Claims;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authentication.Cookies;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using PelveTix.Auth.Contract.Definitions.AppConfigs;
using PelveTix.Auth.Contract.Models;
using PelveTix.Base.Core.Data;
using PelveTix.Base.Core.Data.Entities.AuthSync;
using PelveTix.Base.Core.Definitions.Master;
using PelveTix.Shared.Core.Configuration;
using PelveTix.Shared.Core.Data.CustomFieldValue;
using PelveTix.Shared.Core.Models.Auth.InMemory;
using PelveTix.Shared.Core.Models.TenantMigration;
using PelveTix.Shared.Server.Configuration;
using PelveTix.Shared.Server.Helpers;
using PelveTix.Shared.Server.Services;

namespace PelveTix.Base.Server.Auth;

/// <summary>A group of users of one tenant (from the tenant configurations and "PlatformStandIn:Groups").</summary>
public class InMemoryGroup
{
    public string GroupId { get; set; }
    public string Name { get; set; }
    public string TenantId { get; set; }
    public List<string> UserIds { get; set; } = new List<string>();
    public List<string> UserNames { get; set; } = new List<string>();
}

/// <summary>The users of every IAuthInMemoryTestData of the container (one store per host).</summary>
public class InMemoryAuthStore
{
    public const string GroupsSectionName = "PlatformStandIn:Groups";

    private readonly List<IAuthInMemoryTestData> _testDataList;
    private readonly List<AddUpdateAuthInMemoryActivityRolesModel> _activityRoles;
    private readonly Dictionary<string, string> _activityClaimValues;

    public InMemoryAuthStore(ConfigurationItemsContainer container, IConfiguration configuration, ILogger<InMemoryAuthStore> logger)
    {
        var master = new AppConfigDefinitionsMaster();
        List<IAppConfigDefinition> definitions = AppConfigDefinitionsMaster.WithPlatform(container.AppConfigDefinitions);
        var baseData = new AuthInMemoryAppMasterTestData(master, logger, new AuthInMemorySettings { AppConfigDefinitions = definitions });

        _testDataList = container.AuthInMemoryTestDataList.ToList();
        _activityRoles = master.ActivityRolesGet();
        foreach (IAuthInMemoryTestData testData in _testDataList)
        {
            testData.Init(baseData);
            Users.AddRange(testData.UsersGet());
            _activityRoles.AddRange(testData.ActivityRolesGet());
        }

        _activityClaimValues = definitions.SelectMany(x => x.GetApplication().Activities)
            .GroupBy(x => x.ActivityId).ToDictionary(x => x.Key, x => x.First().ClaimValue);

        TenantIds = container.TenantConfigDefinitions.Select(x => x.GetTenant().TenantId)
            .Concat(Users.SelectMany(user => GetTenants(user).Select(x => x.TenantId)))
            .Where(x => !string.IsNullOrEmpty(x)).Distinct().ToList();

        Groups = container.TenantConfigDefinitions.Select(x => x.GetTenant())
            .SelectMany(tenant => tenant.Groups.Select(x => new InMemoryGroup { GroupId = x.GroupId, Name = x.Name, TenantId = tenant.TenantId, UserIds = x.UserIds.ToList() }))
            .ToList();
        foreach (InMemoryGroup group in configuration.GetSection(GroupsSectionName).Get<List<InMemoryGroup>>() ?? new List<InMemoryGroup>())
        {
            group.UserIds.AddRange(group.UserNames.Select(name => FindUserByUserName(name)?.UserId).Where(x => x != null));
            Groups.Add(group);
        }
    }

    public List<AddUpdateAuthInMemoryUserModel> Users { get; } = new List<AddUpdateAuthInMemoryUserModel>();

    /// <summary>Every tenant known from the tenant configurations and the users.</summary>
    public List<string> TenantIds { get; }

    public List<InMemoryGroup> Groups { get; }

    /// <summary>The user and account with this user name (any case) and password; (null, null) when none.</summary>
    public (AddUpdateAuthInMemoryUserModel User, AddUpdateAuthInMemoryUserAccountModel Account) FindAccount(string userName, string password)
    {
        foreach (AddUpdateAuthInMemoryUserModel user in Users)
        {
            AddUpdateAuthInMemoryUserAccountModel account = user.Accounts.FirstOrDefault(x =>
                string.Equals(x.UserName, userName, StringComparison.OrdinalIgnoreCase) && x.TestPassword != null && x.TestPassword == password);
            if (account != null)
            {
                return (user, account);
            }
        }

        return (null, null);
    }

    public AddUpdateAuthInMemoryUserModel FindUser(string userId)
    {
        return Users.FirstOrDefault(x => x.UserId == userId);
    }

    public AddUpdateAuthInMemoryUserModel FindUserByUserName(string userName)
    {
        return Users.FirstOrDefault(user => user.Accounts.Any(x => string.Equals(x.UserName, userName, StringComparison.OrdinalIgnoreCase)));
    }

    /// <summary>The user's tenants, from the tenant claims of its accounts and role claims.</summary>
    public List<AuthTenantModel> GetTenants(AddUpdateAuthInMemoryUserModel user, AddUpdateAuthInMemoryUserAccountModel account = null)
    {
        IEnumerable<AddUpdateAuthInMemoryUserAccountModel> accounts = account != null ? new[] { account } : user.Accounts;
        return AuthInMemoryClaimTypes.ReadTenants(accounts.SelectMany(x => x.UserClaims ?? new List<AddUpdateAuthInMemoryClaimModel>()).Concat(user.RoleClaims ?? new List<AddUpdateAuthInMemoryClaimModel>()));
    }

    /// <summary>The user custom fields of the tenant, from every IAuthInMemoryTestData.</summary>
    public List<AuthCustomFieldModel> GetUserCustomFields(string tenantId)
    {
        return _testDataList.SelectMany(x => x.UserCustomFieldsGet(tenantId) ?? new List<AuthCustomFieldModel>()).ToList();
    }

    /// <summary>
    /// The user as signed in with the account: user id and name, the account's claims, the role
    /// claims, a "role" claim per role and an "activity" claim per activity one of its roles holds.
    /// </summary>
    public ClaimsPrincipal CreatePrincipal(AddUpdateAuthInMemoryUserModel user, AddUpdateAuthInMemoryUserAccountModel account)
    {
        var claims = new List<Claim>();
        void Add(string type, string value)
        {
            if (!string.IsNullOrEmpty(type) && !string.IsNullOrEmpty(value) && !claims.Any(x => x.Type == type && x.Value == value))
            {
                claims.Add(new Claim(type, value));
            }
        }

        Add(ClaimTypes.NameIdentifier, user.UserId);
        Add(ClaimTypes.Name, user.DisplayName ?? account.UserName);
        foreach (AddUpdateAuthInMemoryClaimModel claim in (account.UserClaims ?? new()).Concat(user.RoleClaims ?? new()))
        {
            Add(claim.Type, claim.Value);
        }

        List<string> roleIds = user.Roles.Select(x => x.Id).ToList();
        foreach (AddUpdateAuthInMemoryRoleModel role in user.Roles)
        {
            Add(AuthInMemoryClaimTypes.Role, role.Name);
        }

        foreach (AddUpdateAuthInMemoryActivityRolesModel activityRoles in _activityRoles.Where(x => x.RoleIds.Any(roleIds.Contains)))
        {
            if (_activityClaimValues.TryGetValue(activityRoles.ActivityId, out string claimValue))
            {
                Add(AuthInMemoryClaimTypes.Activity, claimValue);
            }
        }

        return new ClaimsPrincipal(new ClaimsIdentity(claims, CookieAuthenticationDefaults.AuthenticationScheme, ClaimTypes.Name, AuthInMemoryClaimTypes.Role));
    }

    /// <summary>Signs the user in (cookie); with one tenant that becomes the active tenant, with several none is active until one is chosen.</summary>
    public async Task<AccountSignInResult> SignInAsync(HttpContext httpContext, AddUpdateAuthInMemoryUserModel user, AddUpdateAuthInMemoryUserAccountModel account)
    {
        ClaimsPrincipal principal = CreatePrincipal(user, account);
        await httpContext.SignInAsync(CookieAuthenticationDefaults.AuthenticationScheme, principal);

        List<AuthTenantModel> tenants = GetTenants(user, account);
        if (tenants.Count == 1)
        {
            httpContext.SetActiveTenantIdCookie(tenants[0].TenantId);
        }
        else
        {
            httpContext.DeleteActiveTenantIdCookie();
        }

        return AccountSignInResult.Success(principal, tenants.Select(x => x.TenantId));
    }
}

/// <summary>The in-memory users, their tenants and roles, and the groups, as the platform's synchronized auth data.</summary>
public class InMemoryAuthStorage : IStorage
{
    private readonly List<AuthUser> _users;
    private readonly List<AuthUserTenant> _userTenants;
    private readonly List<AuthGroup> _groups;
    private readonly List<AuthUserGroup> _userGroups;

    public InMemoryAuthStorage(InMemoryAuthStore store)
    {
        _users = store.Users.Select(user => new AuthUser
        {
            UserId = user.UserId,
            DisplayName = user.DisplayName,
            FirstName = user.FirstName,
            AuthUserRoles = user.Roles.Select(role => new AuthUserRole
            {
                AuthUserId = user.UserId,
                AuthRoleId = role.Id,
                AuthRole = new AuthRole { RoleId = role.Id, Name = role.Name }
            }).ToList()
        }).ToList();
        _userTenants = store.Users.SelectMany(user => store.GetTenants(user)
            .Select(tenant => new AuthUserTenant { AuthTenantId = tenant.TenantId, AuthUserId = user.UserId })).ToList();

        _groups = new List<AuthGroup>();
        _userGroups = new List<AuthUserGroup>();
        foreach (InMemoryGroup group in store.Groups)
        {
            var authGroup = new AuthGroup { GroupId = group.GroupId, Name = group.Name, TenantId = group.TenantId };
            foreach (AuthUser user in group.UserIds.Distinct().Select(id => _users.FirstOrDefault(x => x.UserId == id)).Where(x => x != null))
            {
                var userGroup = new AuthUserGroup { AuthGroupId = group.GroupId, AuthUserId = user.UserId, AuthGroup = authGroup, AuthUser = user };
                authGroup.AuthUserGroups.Add(userGroup);
                _userGroups.Add(userGroup);
            }

            _groups.Add(authGroup);
        }
    }

    public IQueryable<AuthUserTenant> AuthUserTenants => _userTenants.AsQueryable();
    public IQueryable<AuthUser> AuthUsers => _users.AsQueryable();
    public IQueryable<AuthUserGroup> AuthUserGroups => _userGroups.AsQueryable();
    public IQueryable<AuthGroup> AuthGroups => _groups.AsQueryable();
}

/// <summary>The users' custom field values live in the in-memory test data: nothing to delete, only counted.</summary>
public class InMemoryCustomFieldValueTenantMigrationService : ICustomFieldValueTenantMigrationService
{
    private readonly InMemoryAuthStore _store;

    public InMemoryCustomFieldValueTenantMigrationService(InMemoryAuthStore store)
    {
        _store = store;
    }

    public void Delete(string tenantId, bool saveChanges)
    {
    }

    public TenantMigrationEntityInfo GetMigrationEntity(string tenantId)
    {
        return new TenantMigrationEntityInfo
        {
            Name = "CustomFieldValue",
            Description = "The users' custom field values (in memory)",
            Count = _store.Users.SelectMany(x => x.CustomFieldWithStringValueModels).Count(x => x.TenantId == tenantId)
        };
    }
}
