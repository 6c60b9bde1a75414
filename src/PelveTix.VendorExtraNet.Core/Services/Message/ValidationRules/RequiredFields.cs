/*
 * Validation rule shared by the message add and update validators, checking the three text fields
 * every message needs.
 */
using PelveTix.Shared.Core.Helpers.Validation.Rules;
using PelveTix.VendorExtraNet.Core.Models.Message;

namespace PelveTix.VendorExtraNet.Core.Services.Message.ValidationRules
{
    public class RequiredFields : IValidationRule
    {
        private readonly IMessageValidationModel _data;

        public RequiredFields(IMessageValidationModel data)
        {
            _data = data;
        }
        public void Run(ICollection<string> foundErrors)
        {
            // Checks run independently, so a model missing all three gets three errors in the
            // order Sender, Topic, Message; whitespace-only values pass.
            if (string.IsNullOrEmpty(_data.Sender))
            {
                foundErrors.Add("Sender is required");
            }
            if (string.IsNullOrEmpty(_data.Topic))
            {
                foundErrors.Add("Topic is required");
            }
            if (string.IsNullOrEmpty(_data.Message))
            {
                foundErrors.Add("Message is required");
            }
        }
    }
}
