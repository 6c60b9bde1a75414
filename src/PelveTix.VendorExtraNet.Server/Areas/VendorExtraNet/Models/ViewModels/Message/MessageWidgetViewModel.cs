/*
 * Inbox rows for a message widget; the list starts empty rather than null.
 */
namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.ViewModels.Message;

public class MessageWidgetViewModel
{
    public MessageWidgetViewModel()
    {
        this.Messages = [];
    }

    public List<MessageInboxListItem> Messages { get; set; }
}
