/*
 * Validator that MessageService.UserAnsweredMessage runs before looking up the recipient: its
 * single AnswerRequiredFields rule rejects a null or empty answer, and the service then returns
 * that error without touching storage.
 */
using PelveTix.Shared.Core.Data.Entities;
using PelveTix.Shared.Core.Helpers.Validation.Rules;
using PelveTix.VendorExtraNet.Core.Models.Message;
using PelveTix.VendorExtraNet.Core.Models.Message.ValidationRules;
using PelveTix.VendorExtraNet.Core.Services.Message.ValidationRules;

namespace PelveTix.VendorExtraNet.Core.Services.Message
{
    public class MessageServiceUserAnsweredValidator : RuleValidator
    {
        public MessageServiceUserAnsweredValidator(string answer)
        {
            _rules = new List<IValidationRule>
            {
                new AnswerRequiredFields(answer),
            };
        }
    }
}
