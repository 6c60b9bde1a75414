using System.ComponentModel.DataAnnotations;

namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.ViewModels.Message;

public class AddMessageSelectionViewModel
{
    /// <summary>
    /// HideLayout value of a selection edited in a popup window (query hideLayout=1).
    /// </summary>
    public const int EditSelectionDivInPopupWindow = 1;

    public AddMessageSelectionViewModel()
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

    [Required(ErrorMessage = "Name is required")]
    public string Name { get; set; }

    /// <summary>
    /// Description
    /// </summary>
    public string Description { get; set; }

    /// <summary>
    /// Errors
    /// </summary>
    public ICollection<string> Errors { get; set; }

    public int Id { get; set; }
    public int HideLayout { get; set; }
}
