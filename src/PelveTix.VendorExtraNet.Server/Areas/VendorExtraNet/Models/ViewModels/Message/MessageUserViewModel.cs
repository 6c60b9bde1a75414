/*
 * One recipient's status for a message; Seen and Answered stay null until those times are set.
 */
namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.ViewModels.Message;

public class MessageUserViewModel
{
    public string UserId { get; set; }
    public DateTime? Seen { get; set; }
    public DateTime? Answered { get; set; }
    public string Answer { get; set; }
    public string Name { get; set; }
}
