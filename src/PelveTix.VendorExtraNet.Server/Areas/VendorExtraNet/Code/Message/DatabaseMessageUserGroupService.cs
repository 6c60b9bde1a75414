/*
 * Reads a tenant's users, groups and group memberships from the shared storage and turns them into
 * message view items. User queries first load the tenant's user ids from the user-tenant links,
 * then filter users by that list. Group counts reuse the membership pairs from GetUserGroups
 * instead of querying again for each group.
 */
using System.Linq.Expressions;
using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.ViewModels.Message;
using PelveTix.Base.Core.Data.Entities.AuthSync;
using PelveTix.Base.Core.Data;

namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Code.Message;

public class DatabaseMessageUserGroupService : IMessageUserGroupService
{
    private readonly IStorage _storage;

    public DatabaseMessageUserGroupService(IStorage storage)
    {
        _storage = storage;
    }

    /// <summary>
    /// Leaves out users with DeletedUtc set; Roles holds each user's role names.
    /// </summary>
    public IList<MessageUserListItem> GetUserList(string tenantId)
    {
        var userTenantIds = _storage.AuthUserTenants
            .Where(x => x.AuthTenantId == tenantId)
            .Select(x => x.AuthUserId)
            .ToList();
        return _storage.AuthUsers
            .Where(user => user.DeletedUtc == null && userTenantIds.Contains(user.UserId))
            .Select(user => 
                new MessageUserListItem
                {
                    UserId = user.UserId,
                    DisplayName = user.DisplayName,
                    Roles = user.AuthUserRoles.Select(x => x.AuthRole.Name).ToList()
                })
            .ToList();
    }
    /// <summary>
    /// Each tuple is (group id, user id), one per membership row in groups of this tenant.
    /// </summary>
    public List<Tuple<string, string>> GetUserGroups(string tenantId)
    {
        return _storage.AuthUserGroups
            .Where(x => x.AuthGroup.TenantId == tenantId)
            .Select(x => new Tuple<string,string>(x.AuthGroupId, x.AuthUserId))
            .ToList();
    }
    /// <summary>
    /// Unlike GetUserList, users with DeletedUtc set stay in the result.
    /// </summary>
    public List<Tuple<string, string>> GetUsers(string tenantId)
    {
        var userTenantIds = _storage.AuthUserTenants
            .Where(x => x.AuthTenantId == tenantId)
            .Select(x => x.AuthUserId)
            .ToList();
        return _storage.AuthUsers
            .Where(x => userTenantIds.Contains(x.UserId))
            .Select(x => new Tuple<string, string>(x.UserId, x.DisplayName))
            .ToList();
    }

    public List<MessageGroupsListItem> GetGroupsWithUsersIn(string tenantId)
    {
        var userGroups = GetUserGroups(tenantId);
        // Only groups that are not deleted and have at least one membership row are returned.
        var groupsWithUsers = _storage.AuthGroups
            .Where(groups => groups.DeletedUtc == null && groups.TenantId == tenantId && groups.AuthUserGroups.Count > 0)
            .Select(groups => new MessageGroupsListItem() {GroupId = groups.GroupId, Name = groups.Name})
            .ToList();

        // Each iteration writes only its own item and only reads userGroups. For example, with
        // pairs (g1,u1), (g1,u2) and (g2,u1), g1 gets 2.
        Parallel.ForEach(groupsWithUsers, item =>
        {
            item.CountOfUsers = userGroups.Count(x => x.Item1 == item.GroupId);
        });

        return groupsWithUsers;
    }


    public List<ViewUsersInGroupViewModel.ListItem> GetUsersListForGroup(string groupId, string tenantId)
    {
        // The tenant check returns an empty list for a group of another tenant. Rows are sorted by
        // FirstName, though DisplayName is shown.
        return _storage.AuthUserGroups.Where(ug => ug.AuthGroupId == groupId && ug.AuthGroup.TenantId == tenantId)
            .OrderBy(ug => ug.AuthUser.FirstName)
            .Select(ug => new ViewUsersInGroupViewModel.ListItem() { UserId = ug.AuthUserId, FullName = ug.AuthUser.DisplayName})
            .ToList();
    }


}
