/*
 * Validation rule that adds "Title is required" to the shared error list when the model's Title is
 * null or empty; a whitespace-only title passes.
 */
using System.Collections.Generic;
using PelveTix.Shared.Core.Helpers.Validation.Rules;

namespace PelveTix.VendorExtraNet.Core.Services.VP_Template_Mvc.ValidationRules;

public class RequiredFields : IValidationRule
{
    private readonly IVP_Template_MvcValidationModel _data;

    public RequiredFields(IVP_Template_MvcValidationModel data)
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
