// Part of the stand-in for the PelveTix platform, which is not here: the platform's own auth
// application (its roles, activities and policies) and what it adds to in-memory users.
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using PelveTix.Auth.Contract.ConfigEntities.Applications;
using PelveTix.Auth.Contract.Definitions.AppConfigs;
using PelveTix.Auth.Contract.Models;
using PelveTix.Shared.Core.Configuration;
using PelveTix.Shared.Core.Definitions;
using PelveTix.Shared.Core.Models.Auth.InMemory;

namespace PelveTix.Base.Core.Definitions.Master;

/// <summary>
/// The platform's own application: the system admin and tenant-migration admin roles, the
/// Impersonate activity and its policy, and which of its roles hold which of its activities.
/// </summary>
public class AppConfigDefinitionsMaster : IAppConfigDefinition
{
    public ApplicationConfig GetApplication()
    {
        return new ApplicationConfig
        {
            ApplicationId = "PelveTix_Base_Application",
            PrefixName = "PelveTix",
            Name = "PelveTix Base Application",
            Scope = "PelveTix",
            ScopeDescription = "PelveTix platform roles, activities and policies",
            Activities = new List<ActivityConfig> { SharedAppConfigDefinition.Activity_Impersonate },
            Roles = new List<RoleConfig> { SharedAppConfigDefinition.RoleSystemAdmin, SharedAppConfigDefinition.RoleTenantMigrationAdmin },
            Policies = new List<PolicyConfig>
            {
                new PolicyConfig
                {
                    PolicyId = SharedAppConfigDefinition.Policy_Impersonate,
                    Name = SharedAppConfigDefinition.Policy_Impersonate,
                    Activities = new List<ActivityConfig> { SharedAppConfigDefinition.Activity_Impersonate }
                }
            }
        };
    }

    /// <summary>The platform's own definition first, then the given ones (each once, the platform's not again).</summary>
    public static List<IAppConfigDefinition> WithPlatform(IEnumerable<IAppConfigDefinition> definitions)
    {
        var all = new List<IAppConfigDefinition> { new AppConfigDefinitionsMaster() };
        all.AddRange((definitions ?? Enumerable.Empty<IAppConfigDefinition>()).Where(x => x != null && x is not AppConfigDefinitionsMaster).Distinct());
        return all;
    }

    /// <summary>Which of the platform's roles hold which of its activities.</summary>
    public List<AddUpdateAuthInMemoryActivityRolesModel> ActivityRolesGet()
    {
        return new List<AddUpdateAuthInMemoryActivityRolesModel>
        {
            new AddUpdateAuthInMemoryActivityRolesModel(SharedAppConfigDefinition.Activity_Impersonate.ActivityId,
                new[] { SharedAppConfigDefinition.RoleSystemAdmin.RoleId })
        };
    }
}

/// <summary>What the platform adds to the in-memory users of the modules.</summary>
public class AuthInMemoryAppMasterTestData : IAuthInMemoryAppBaseData
{
    private readonly AppConfigDefinitionsMaster _appConfigDefinitionsMaster;
    private readonly ILogger _logger;
    private readonly List<ApplicationConfig> _applications;

    /// <summary>
    /// A null logger (as the module passes) or null parts are accepted. The applications are the
    /// platform's own plus those of the settings' AppConfigDefinitions (the host gives every one).
    /// </summary>
    public AuthInMemoryAppMasterTestData(AppConfigDefinitionsMaster appConfigDefinitionsMaster, ILogger logger, AuthInMemorySettings authInMemorySettings)
    {
        _appConfigDefinitionsMaster = appConfigDefinitionsMaster ?? new AppConfigDefinitionsMaster();
        _logger = logger ?? NullLogger.Instance;
        _applications = new List<ApplicationConfig> { _appConfigDefinitionsMaster.GetApplication() };
        _applications.AddRange((authInMemorySettings?.AppConfigDefinitions ?? new List<IAppConfigDefinition>())
            .Where(x => x != null && x is not AppConfigDefinitionsMaster)
            .Select(x => x.GetApplication()));
    }

    /// <summary>The claims that put a user in the tenant: "tenant" (id) followed by "tenant_name".</summary>
    public IEnumerable<AddUpdateAuthInMemoryClaimModel> GetUserClaimsTenantType(string tenantId, string tenantName)
    {
        return AuthInMemoryClaimTypes.CreateTenantClaims(tenantId, tenantName);
    }

    /// <summary>
    /// Makes the user's lists non-null and gives it, as role claims, the platform's activities
    /// that its platform roles hold (e.g. Impersonate for a system admin), each once.
    /// </summary>
    public void AddBaseBehaviourToUser(AddUpdateAuthInMemoryUserModel user)
    {
        if (user == null)
        {
            return;
        }

        user.Accounts ??= new List<AddUpdateAuthInMemoryUserAccountModel>();
        user.Roles ??= new List<AddUpdateAuthInMemoryRoleModel>();
        user.CustomFieldWithStringValueModels ??= new List<AuthSharedUserCustomFieldWithStringValueModel>();
        user.RoleClaims ??= new List<AddUpdateAuthInMemoryClaimModel>();
        foreach (AddUpdateAuthInMemoryUserAccountModel account in user.Accounts)
        {
            account.UserClaims ??= new List<AddUpdateAuthInMemoryClaimModel>();
        }

        List<ActivityConfig> activities = _appConfigDefinitionsMaster.GetApplication().Activities;
        foreach (AddUpdateAuthInMemoryActivityRolesModel activityRoles in _appConfigDefinitionsMaster.ActivityRolesGet())
        {
            if (!user.Roles.Any(role => activityRoles.RoleIds.Contains(role.Id)))
            {
                continue;
            }

            ActivityConfig activity = activities.FirstOrDefault(x => x.ActivityId == activityRoles.ActivityId);
            if (activity != null && !user.RoleClaims.Any(x => x.Type == AuthInMemoryClaimTypes.Activity && x.Value == activity.ClaimValue))
            {
                user.RoleClaims.Add(new AddUpdateAuthInMemoryClaimModel { Type = AuthInMemoryClaimTypes.Activity, Value = activity.ClaimValue });
            }
        }

        _logger.LogDebug("Base behaviour added to in-memory user {UserId}", user.UserId);
    }

    /// <summary>Every role of every known application (the platform's and the modules'), each once.</summary>
    public IEnumerable<AddUpdateAuthInMemoryRoleModel> RolesGetAll()
    {
        return _applications.SelectMany(x => x.Roles)
            .GroupBy(x => x.RoleId).Select(x => x.First())
            .Select(x => new AddUpdateAuthInMemoryRoleModel { Id = x.RoleId, Name = x.Name })
            .ToList();
    }

    /// <summary>One "activity" claim for each activity of every known application, each once.</summary>
    public IEnumerable<AddUpdateAuthInMemoryClaimModel> GetAllActivitiesRoleClaims()
    {
        return _applications.SelectMany(x => x.Activities)
            .Select(x => x.ClaimValue).Distinct()
            .Select(x => new AddUpdateAuthInMemoryClaimModel { Type = AuthInMemoryClaimTypes.Activity, Value = x })
            .ToList();
    }
}
