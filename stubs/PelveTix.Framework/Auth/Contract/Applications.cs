// Part of the stand-in for the PelveTix platform, which is not here: an application's auth
// configuration (clients, activities, roles, policies).
using PelveTix.Auth.Contract.ConfigEntities.CustomFields;

namespace PelveTix.Auth.Contract.ConfigEntities.Applications;

public class ApplicationConfig
{
    public string ApplicationId { get; set; }
    public string PrefixName { get; set; }
    public string Name { get; set; }
    public string Scope { get; set; }
    public string ScopeDescription { get; set; }
    public List<CustomFieldEntityConfigDefinition> CustomFieldEntityDefinitions { get; set; } = new List<CustomFieldEntityConfigDefinition>();
    public List<ApplicationClientConfig> ApplicationClients { get; set; } = new List<ApplicationClientConfig>();
    public List<ActivityConfig> Activities { get; set; } = new List<ActivityConfig>();
    public List<string> ActivityIdsToRemove { get; set; } = new List<string>();
    public List<RoleConfig> Roles { get; set; } = new List<RoleConfig>();
    public List<PolicyConfig> Policies { get; set; } = new List<PolicyConfig>();
}

public class ApplicationClientConfig
{
    public string ClientId { get; set; }
    public string ClientName { get; set; }
    public List<string> AllowedGrantTypes { get; set; } = new List<string>();
    public List<string> AllowedScopes { get; set; } = new List<string>();
    public string ProtocolType { get; set; }
    public string Secret { get; set; }
    public bool RequireConsent { get; set; }
}

/// <summary>Something a user may do; a user holding it carries an "activity" claim with <see cref="ClaimValue"/>.</summary>
public class ActivityConfig
{
    public string ActivityId { get; set; }
    public string ClaimValue { get; set; }
}

public class RoleConfig
{
    public string RoleId { get; set; }
    public string Name { get; set; }
}

/// <summary>
/// An authorization policy named <see cref="Name"/> (the name used in [Authorize(Policy = ...)]
/// and in menu items). The host builds it as: the user has an "activity" claim with the
/// ClaimValue of one of <see cref="Activities"/>.
/// </summary>
public class PolicyConfig
{
    public string PolicyId { get; set; }
    public string Name { get; set; }
    public List<ActivityConfig> Activities { get; set; } = new List<ActivityConfig>();
}
