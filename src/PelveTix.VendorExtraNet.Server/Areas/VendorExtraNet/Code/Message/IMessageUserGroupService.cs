using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.ViewModels.Message;

namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Code.Message;

/// <summary>
/// The users and groups of a tenant that messages can be sent to.
/// </summary>
public interface IMessageUserGroupService
{
    IList<MessageUserListItem> GetUserList(string tenantId);
    /// <summary>(group id, user id) pairs.</summary>
    List<Tuple<string, string>> GetUserGroups(string tenantId);
    /// <summary>(user id, display name) pairs.</summary>
    List<Tuple<string, string>> GetUsers(string tenantId);
    List<MessageGroupsListItem> GetGroupsWithUsersIn(string tenantId);
    List<ViewUsersInGroupViewModel.ListItem> GetUsersListForGroup(string groupId, string tenantId);
}
