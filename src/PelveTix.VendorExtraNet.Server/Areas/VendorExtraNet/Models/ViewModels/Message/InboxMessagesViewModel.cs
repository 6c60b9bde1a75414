namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.ViewModels.Message;

/// <summary>
/// Inbox messages view model
/// </summary>
public class InboxMessagesViewModel
{
    public InboxMessagesViewModel()
    {
        this.Messages = [];
    }

    /// <summary>
    /// Pre selected message id
    /// </summary>
    /// <remarks>
    /// Used when user should be redirected from dashboard to current message
    /// </remarks>
    public int PreSelectedMessageId { get; set; }

    /// <summary>
    /// Messages
    /// </summary>
    public List<MessageInboxListItem> Messages { get; set; }
}
