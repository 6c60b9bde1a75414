/*
 * One saved recipient selection in a list: id, name and description.
 */
namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.ViewModels.Message;

public class MessageSelectionListItem
{
    public int Id { get; set; }
    public string Name { get; set; }
    public string Description { get; set; }
}
