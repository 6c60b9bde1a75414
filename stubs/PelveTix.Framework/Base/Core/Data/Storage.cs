// Part of the stand-in for the PelveTix platform, which is not here: the platform's storage of
// synchronized auth data (users, their tenants, groups), as queryables.
using PelveTix.Base.Core.Data.Entities.AuthSync;

namespace PelveTix.Base.Core.Data;

public interface IStorage
{
    IQueryable<AuthUserTenant> AuthUserTenants { get; }
    IQueryable<AuthUser> AuthUsers { get; }
    IQueryable<AuthUserGroup> AuthUserGroups { get; }
    IQueryable<AuthGroup> AuthGroups { get; }
}
