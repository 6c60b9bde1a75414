/*
 * Input for MessageService.Update: the message is found by Id within the tenant, its fields are
 * overwritten, and each id in MessageUserIds is appended as a new recipient row, leaving existing
 * recipients in place.
 */
using PelveTix.VendorExtraNet.Core.Data.Entities.Message;
using PelveTix.VendorExtraNet.Core.Services.Message;

namespace PelveTix.VendorExtraNet.Core.Models.Message
{
    public class UpdateMessageModel : IMessageValidationModel
    {
        public UpdateMessageModel()
        {
            MessageUserIds = new List<string>();
        }
        public int Id { get; set; }
        public string Message { get; set; }
        public string Sender { get; set; }
        public string Topic { get; set; }
        public MessageLevel MessageLevel { get; set; }
        public DateTime? UserAnsweredUtc { get; set; }
        public bool CreatedBySystem { get; set; }

        public MessageType MessageType { get; set; }
        public List<string> MessageUserIds { get; set; }
    }
}
