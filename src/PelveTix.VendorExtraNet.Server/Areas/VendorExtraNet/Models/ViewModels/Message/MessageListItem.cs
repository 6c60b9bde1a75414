/*
 * One message list row whose raw values (creation flag, acceptance time, date added) sit beside
 * string fields for display; nothing here derives the text from the values.
 */
namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.ViewModels.Message;

/// <summary>
/// MessageList item
/// </summary>
public class MessageListItem
{
    public int MessageItemId { get; set; }
    public string Topic { get; set; }
    public string Message { get; set; }
    public bool CreatedBySystem { get; set; }
    public DateTime? UserAccepted { get; set; }
    public DateTime DateAdded { get; set; }
    public string FormattedCreatedDate { get; set; }
    public string CreatedBySystemText { get; set; }
    public string UserAcceptedText { get; set; }
}
