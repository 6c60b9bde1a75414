/*
 * Input for changing a message selection found by Id; like the add model it carries a name and
 * user and group id lists, and MessageSelectionRequiredFields checks only Name.
 */
using PelveTix.VendorExtraNet.Core.Services.Message;

namespace PelveTix.VendorExtraNet.Core.Models.Message
{
    public class UpdateMessageSelectionModel : IMessageSelectionValidationModel
    {
        public UpdateMessageSelectionModel()
        {
            MessageUserIds = new List<string>();
            MessageGroupIds = new List<string>();
        }
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public List<string> MessageUserIds { get; set; }
        public List<string> MessageGroupIds { get; set; }
    }
}
