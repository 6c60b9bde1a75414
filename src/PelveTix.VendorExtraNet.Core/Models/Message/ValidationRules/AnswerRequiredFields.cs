/*
 * Validation rule for a recipient's answer, used by MessageServiceUserAnsweredValidator.
 */
using PelveTix.Shared.Core.Helpers.Validation.Rules;

namespace PelveTix.VendorExtraNet.Core.Models.Message.ValidationRules
{
    public class AnswerRequiredFields : IValidationRule
    {
        private readonly string _answer;

        public AnswerRequiredFields(string answer)
        {
            _answer = answer;
        }
        public void Run(ICollection<string> foundErrors)
        {
            // A null or empty answer fails, while whitespace alone passes; the error is appended
            // to the shared list rather than thrown.
            if (string.IsNullOrEmpty(_answer))
            {
                foundErrors.Add("Answer is required");
            }
        }
    }
}
