/*
 * Validation rule that adds "Title is required" to the shared error list when the model's Title is
 * null or empty; a title of only spaces still passes.
 */
using System.Collections.Generic;
using PelveTix.Shared.Core.Helpers.Validation.Rules;

namespace PelveTix.VendorExtraNet.Core.Services.VP_Template_SimpleMvcService.ValidationRules;

public class RequiredFields : IValidationRule
{
    private readonly IVP_Template_SimpleMvcServiceValidationModel _data;

    public RequiredFields(IVP_Template_SimpleMvcServiceValidationModel data)
    {
        _data = data;
    }

    public void Run(ICollection<string> foundErrors)
    {
        if (string.IsNullOrEmpty(_data.Title))
        {
            foundErrors.Add("Title is required");
        }
    }
}
