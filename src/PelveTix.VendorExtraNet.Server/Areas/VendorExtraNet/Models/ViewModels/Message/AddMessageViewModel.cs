using System.ComponentModel.DataAnnotations;
using Microsoft.AspNetCore.Mvc.Rendering;
using PelveTix.VendorExtraNet.Core.Data.Entities;

namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.ViewModels.Message;

public class AddMessageViewModel
{
    public AddMessageViewModel()
    {
        this.UserIds = [];
        this.GroupIds = [];
        this.Errors = [];
    }

    /// <summary>
    /// Users included in message recipients
    /// </summary>
    /// <remarks>
    /// Comma separated value
    /// </remarks>
    public List<string> UserIds { get; set; }

    /// <summary>
    /// Groups included in message recipients
    /// </summary>
    /// <remarks>
    /// Comma separated value
    /// </remarks>
    public List<string> GroupIds { get; set; }

    /// <summary>
    /// Message
    /// </summary>
    [Required(ErrorMessage = "Message is required")]
    public string Message { get; set; }

    /// <summary>
    /// Subject
    /// </summary>
    [Required(ErrorMessage = "Subject is required")]
    public string Subject { get; set; }

    /// <summary>
    /// Sender
    /// </summary>
    [Required(ErrorMessage = "Sender is required")]
    public string Sender { get; set; }

    public Core.Data.Entities.Message.MessageType MessageType { get; set; }
    public Core.Data.Entities.Message.MessageLevel MessageLevel { get; set; }

    public IList<SelectListItem> MessageTypeList
    {
        get
        {
            return Code.Message.StaticListService.GetMessageTypes();
        }
    }

    public IList<SelectListItem> MessageLevelList
    {
        get
        {
            return Code.Message.StaticListService.GetMessageLevels();
        }
    }

    /// <summary>
    /// Errors
    /// </summary>
    public ICollection<string> Errors { get; set; }
}
