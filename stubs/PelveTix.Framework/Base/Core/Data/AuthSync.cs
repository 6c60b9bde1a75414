// Part of the stand-in for the PelveTix platform, which is not here: the synchronized auth
// entities (users, roles, tenants, groups) reached through IStorage.
namespace PelveTix.Base.Core.Data.Entities.AuthSync;

public class AuthUser
{
    public string UserId { get; set; }
    public string DisplayName { get; set; }
    public string FirstName { get; set; }
    public DateTime? DeletedUtc { get; set; }
    public virtual ICollection<AuthUserRole> AuthUserRoles { get; set; } = new List<AuthUserRole>();
}

public class AuthRole
{
    public string RoleId { get; set; }
    public string Name { get; set; }
}

public class AuthUserRole
{
    public string AuthUserId { get; set; }
    public string AuthRoleId { get; set; }
    public virtual AuthRole AuthRole { get; set; }
}

public class AuthUserTenant
{
    public string AuthTenantId { get; set; }
    public string AuthUserId { get; set; }
}

public class AuthGroup
{
    public string GroupId { get; set; }
    public string Name { get; set; }
    public string TenantId { get; set; }
    public DateTime? DeletedUtc { get; set; }
    public virtual ICollection<AuthUserGroup> AuthUserGroups { get; set; } = new List<AuthUserGroup>();
}

public class AuthUserGroup
{
    public string AuthGroupId { get; set; }
    public string AuthUserId { get; set; }
    public virtual AuthGroup AuthGroup { get; set; }
    public virtual AuthUser AuthUser { get; set; }
}
