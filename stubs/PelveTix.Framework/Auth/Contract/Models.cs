// Part of the stand-in for the PelveTix platform, which is not here: the auth contract's user,
// tenant and custom field models.
using PelveTix.Auth.Contract.Types;

namespace PelveTix.Auth.Contract.Models;

public class AuthTenantModel
{
    public string TenantId { get; set; }
    public string Name { get; set; }
}

public class AuthCustomFieldModel
{
    public string CustomFieldId { get; set; }
}

public class AuthSharedUserCustomFieldWithStringValueModel
{
    public string CustomFieldId { get; set; }
    public string CustomFieldEntityId { get; set; }
    public string CustomFieldValueId { get; set; }
    public CustomFieldDataType DataType { get; set; }
    public CustomFieldType FieldType { get; set; }
    public string TenantId { get; set; }
    public string Value { get; set; }
}

/// <summary>A user as the platform lists it (e.g. for impersonation).</summary>
public class AuthSharedUserBaseModel
{
    public string UserId { get; set; }
    public string DisplayName { get; set; }
    public List<AuthSharedUserRoleModel> Roles { get; set; } = new List<AuthSharedUserRoleModel>();
    public List<AuthSharedUserCustomFieldWithStringValueModel> CustomFieldWithStringValueModels { get; set; } = new List<AuthSharedUserCustomFieldWithStringValueModel>();
}

public class AuthSharedUserRoleModel
{
    public string RoleId { get; set; }
    public string Name { get; set; }
}
