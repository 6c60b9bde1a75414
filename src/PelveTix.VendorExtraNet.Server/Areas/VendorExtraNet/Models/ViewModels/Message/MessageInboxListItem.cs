/*
 * One inbox list row: identifiers, level and timing of a message, plus nullable seen and accepted
 * times that stay null until set, and preformatted text fields.
 */
using PelveTix.VendorExtraNet.Core.Data.Entities;

namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.ViewModels.Message;

public class MessageInboxListItem
{
    public int MessageItemId { get; set; }
    public string Topic { get; set; }
    public Core.Data.Entities.Message.MessageLevel MessageLevel { get; set; }
    public DateTime Created { get; set; }
    public DateTime? UserSeenMessage { get; set; }
    public DateTime? UserAccepted { get; set; }
    public string CreatedText { get; set; }
    public bool UserAnsweredMessage { get; set; }
    public string Sender { get; set; }
    public string CreatedTimeAgo { get; set; }
}
