/*
 * Validation rule for message selection models, shared by the add and update selection models
 * through their common interface.
 */
using PelveTix.Shared.Core.Helpers.Validation.Rules;
using PelveTix.VendorExtraNet.Core.Models.Message;

namespace PelveTix.VendorExtraNet.Core.Services.Message.ValidationRules
{
    public class MessageSelectionRequiredFields : IValidationRule
    {
        private readonly IMessageSelectionValidationModel _data;

        public MessageSelectionRequiredFields(IMessageSelectionValidationModel data)
        {
            _data = data;
        }
        public void Run(ICollection<string> foundErrors)
        {
            // Only Name is checked; null or empty fails, while the description and id lists may be
            // empty.
            if (string.IsNullOrEmpty(_data.Name))
            {
                foundErrors.Add("Name is required");
            }
        }
    }
}
