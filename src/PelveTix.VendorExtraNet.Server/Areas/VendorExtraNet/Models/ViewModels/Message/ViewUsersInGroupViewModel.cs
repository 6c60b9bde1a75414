/*
 * Lists the users of one group as id and full-name pairs in a nested item type, starting empty.
 */
namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.ViewModels.Message;

public class ViewUsersInGroupViewModel
{
    public ViewUsersInGroupViewModel()
    {
        this.Users = new();
    }

    public string GroupId { get; set; }
    public List<ListItem> Users { get; set; }

    public class ListItem
    {
        public string UserId { get; set; }
        public string FullName { get; set; }
    }
}
