/*
 * Input for MessageService.Add: Sender, Topic and Message must be non-empty, and each id in
 * MessageUserIds becomes one recipient row of the new message.
 */
using PelveTix.VendorExtraNet.Core.Data.Entities.Message;
using PelveTix.VendorExtraNet.Core.Services.Message;

namespace PelveTix.VendorExtraNet.Core.Models.Message
{
    public class AddMessageModel : IMessageValidationModel
    {
        public AddMessageModel()
        {
            // Starts empty, so a message with no recipients can be added.
            MessageUserIds = new List<string>();
        }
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
