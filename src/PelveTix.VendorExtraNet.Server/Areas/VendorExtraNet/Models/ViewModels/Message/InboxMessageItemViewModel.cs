/*
 * Single inbox message for display, with an HTML form of its text produced by
 * TextAreaToHtmlRenderer, which MessageInfoViewModel also uses.
 */
using PelveTix.VendorExtraNet.Core.Data.Entities;

namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.ViewModels.Message;

public class InboxMessageItemViewModel
{
    public string Topic { get; set; }
    public string Message { get; set; }
    public string MessageAsHtml => TextAreaToHtmlRenderer.Transform(this.Message);
    public string Sender { get; set; }
    public Core.Data.Entities.Message.MessageLevel MessageLevel { get; set; }
    public DateTime Created { get; set; }
    public int MessageItemId { get; set; }
    public bool UserAnsweredMessage { get; set; }
    public Core.Data.Entities.Message.MessageType MessageType { get; set; }
    public string Answer { get; set; }
    public string CreatedText { get; set; }
}

public static class TextAreaToHtmlRenderer
{
    public static string Transform(string text)
    {
        // Encoding runs before the replacement so the inserted <br/> tags are not themselves
        // encoded; "a<b\nc" becomes "a&lt;b<br/>c", and \r is left as is.
        return System.Net.WebUtility.HtmlEncode(text).Replace("\n", "<br/>");
    }
}
