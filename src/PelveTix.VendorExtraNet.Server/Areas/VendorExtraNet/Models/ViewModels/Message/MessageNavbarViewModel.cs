namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.ViewModels.Message;

/// <summary>
/// Message navbar. Show top unseen messages
/// </summary>
public class MessageNavbarViewModel
{
    public MessageNavbarViewModel()
    {
        this.Messages = new List<MessageNavbarListItem>();
    }

    public List<MessageNavbarListItem> Messages { get; set; }
    public int UnSeenMessages { get; set; }
}
