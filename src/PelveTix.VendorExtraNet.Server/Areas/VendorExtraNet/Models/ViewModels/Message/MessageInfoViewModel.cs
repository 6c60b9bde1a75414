/*
 * Detail of one message with per-recipient status in Users; the body is HTML-encoded with line
 * breaks through TextAreaToHtmlRenderer, and Users is null until assigned since nothing
 * initialises it.
 */
using System.ComponentModel.DataAnnotations;
using PelveTix.VendorExtraNet.Core.Data.Entities;

namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.ViewModels.Message;

/// <summary>
/// MessageInfo view model
/// </summary>
public class MessageInfoViewModel
{
    public string Topic { get; set; }
    public string Message { get; set; }
    public string MessageAsHtml => TextAreaToHtmlRenderer.Transform(this.Message);
    public string Sender { get; set; }
    public int MessageItemId { get; set; }
    public Core.Data.Entities.Message.MessageType MessageType { get; set; }
    public List<MessageUserViewModel> Users { get; set; }
}
