// Part of the stand-in for the PelveTix platform, which is not here: tenant configuration
// (a tenant, its user custom fields and its user groups).
using PelveTix.Auth.Contract.ConfigEntities.CustomFields;

namespace PelveTix.Auth.Contract.ConfigEntities.Tenants;

public class TenantConfig
{
    public string TenantId { get; set; }
    public string Name { get; set; }
    public List<CustomFieldConfig> CustomFields { get; set; } = new List<CustomFieldConfig>();
    public List<GroupConfig> Groups { get; set; } = new List<GroupConfig>();
}

/// <summary>A group of users within a tenant (messages can be sent to groups).</summary>
public class GroupConfig
{
    public string GroupId { get; set; }
    public string Name { get; set; }
    public List<string> UserIds { get; set; } = new List<string>();
}
