/*
 * Validator that MessageService.Add uses: its rule list holds only RequiredFields, so Sender,
 * Topic and Message must each be non-empty.
 */
using PelveTix.Shared.Core.Data.Entities;
using PelveTix.Shared.Core.Helpers.Validation.Rules;
using PelveTix.VendorExtraNet.Core.Models.Message;
using PelveTix.VendorExtraNet.Core.Services.Message.ValidationRules;

namespace PelveTix.VendorExtraNet.Core.Services.Message
{
    public class MessageServiceAddValidator : RuleValidator
    {
        public MessageServiceAddValidator(IMessageValidationModel data)
        {
            _rules = new List<IValidationRule>
            {
                new RequiredFields(data),
            };
        }
    }
}
