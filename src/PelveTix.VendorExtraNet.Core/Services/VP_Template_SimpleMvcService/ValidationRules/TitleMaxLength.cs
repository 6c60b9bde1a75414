/*
 * Validation rule that adds an error when Title is longer than 30 characters; a null title returns
 * early, since RequiredFields reports that case.
 */
using System.Collections.Generic;
using PelveTix.Shared.Core.Helpers.Validation.Rules;

namespace PelveTix.VendorExtraNet.Core.Services.VP_Template_SimpleMvcService.ValidationRules;

public class TitleMaxLength : IValidationRule
{
    private readonly IVP_Template_SimpleMvcServiceValidationModel _data;

    public TitleMaxLength(IVP_Template_SimpleMvcServiceValidationModel data)
    {
        _data = data;
    }

    public void Run(ICollection<string> foundErrors)
    {
        if(_data.Title == null) return;

        int maxLength = 30;
        // Exactly 30 characters passes; 31 adds the error.
        if (_data.Title.Length > maxLength)
        {
            foundErrors.Add($"Title must be shorter than {maxLength} characters");
        }
    }
}
