/*
 * One message recipient group in a list, with its user count.
 */
namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.ViewModels.Message;

public class MessageGroupsListItem
{
    public string GroupId { get; set; }
    public string Name { get; set; }
    public int CountOfUsers { get; set; }
}
