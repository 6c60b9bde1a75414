/*
 * Two validators that both run the single rule MessageSelectionRequiredFields.
 * MessageSelectionService runs one before Add and the other before Update, and returns any
 * messages as the response errors.
 */
using System.Collections.Generic;
using PelveTix.Shared.Core.Helpers.Validation.Rules;
using PelveTix.VendorExtraNet.Core.Services.Message.ValidationRules;

namespace PelveTix.VendorExtraNet.Core.Services.Message
{
    public class MessageSelectionServiceAddValidator : RuleValidator
    {
        public MessageSelectionServiceAddValidator(IMessageSelectionValidationModel data)
        {
            _rules = new List<IValidationRule>()
            {
                new MessageSelectionRequiredFields(data)
            };
        }
    }

    public class MessageSelectionServiceUpdateValidator : RuleValidator
    {
        /// <summary>
        /// Unlike the template update validators, this one takes no stored entity, so no
        /// BaseEntityEditRule runs.
        /// </summary>
        public MessageSelectionServiceUpdateValidator(IMessageSelectionValidationModel data)
        {
            _rules = new List<IValidationRule>()
            {
                new MessageSelectionRequiredFields(data)
            };
        }
    }
}
