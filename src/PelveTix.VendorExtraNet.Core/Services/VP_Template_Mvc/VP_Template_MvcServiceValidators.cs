/*
 * Builds the rule lists for the VP_Template_Mvc add and update validators; both check that Title
 * is present and no longer than 30 characters.
 */
using System.Collections.Generic;
using PelveTix.Shared.Core.Data;
using PelveTix.Shared.Core.Helpers.Validation.Rules;
using PelveTix.VendorExtraNet.Core.Models.VP_Template_Mvc;
using PelveTix.VendorExtraNet.Core.Services.VP_Template_Mvc.ValidationRules;

namespace PelveTix.VendorExtraNet.Core.Services.VP_Template_Mvc;

public class VP_Template_MvcServiceAddValidator : RuleValidator
{
    public VP_Template_MvcServiceAddValidator(IVP_Template_MvcValidationModel data)
    {
        _rules = new List<IValidationRule>
        {
            new RequiredFields(data),
            new TitleMaxLength(data)
        };
    }
}

public class VP_Template_MvcServiceUpdateValidator : RuleValidator
{
    /// <summary>
    /// Update also takes the stored entity and puts BaseEntityEditRule, fed that entity and the
    /// model's ModifiedUtcDate, in front of the two field rules.
    /// </summary>
    public VP_Template_MvcServiceUpdateValidator(VP_Template_MvcUpdateModel data, BaseEntity storedEntity)
    {
        _rules = new List<IValidationRule>
        {
            new BaseEntityEditRule(storedEntity, data.ModifiedUtcDate),
            new RequiredFields(data),
            new TitleMaxLength(data)
        };
    }
}
