/*
 * One compact message entry for the navigation bar, holding topic, text, level and creation time,
 * with UserSeenMessage null until a seen time is set.
 */
using PelveTix.VendorExtraNet.Core.Data.Entities;

namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.ViewModels.Message;

public class MessageNavbarListItem
{
    public int MessageItemId { get; set; }
    public string Topic { get; set; }
    public string Message { get; set; }
    public Core.Data.Entities.Message.MessageLevel MessageLevel { get; set; }
    public DateTime Created { get; set; }
    public DateTime? UserSeenMessage { get; set; }
    public string CreatedText { get; set; }
}
