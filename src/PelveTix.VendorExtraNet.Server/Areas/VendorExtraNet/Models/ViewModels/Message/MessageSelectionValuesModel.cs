namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.ViewModels.Message;

public class MessageSelectionValuesModel
{
    public MessageSelectionValuesModel()
    {
        this.UserIds = new List<string>();
        this.GroupIds = new List<string>();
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
}
