/*
 * Popup notification content; the HTML is required at construction, and Show defaults to true
 * unless passed.
 */
namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.ViewModels.Message;

/// <summary>
/// Notification popup
/// </summary>
public class NotificationViewModel
{
    public NotificationViewModel(string html, bool show = true)
    {
        this.Html = html;
        this.Show = show;
    }

    public string Html { get; set; }
    public bool Show { get; set; }
}
