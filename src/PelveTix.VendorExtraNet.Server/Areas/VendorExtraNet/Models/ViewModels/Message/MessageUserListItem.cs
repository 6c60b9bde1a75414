/*
 * One user in a recipient picker, with roles and a display text for them.
 */
namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.ViewModels.Message;

public class MessageUserListItem
{
    public string DisplayName { get; set; }
    public string UserId { get; set; }
    public List<string> Roles { get; set; }
    public string UserRoleText { get; set; }
}
