/*
 * Builds the rule lists for the VP_Template_SimpleMvc add and update validators. Both check that
 * Title is present and no longer than 30 characters, using the rule classes from this service's
 * own ValidationRules namespace.
 */
using System.Collections.Generic;
using PelveTix.Shared.Core.Data;
using PelveTix.Shared.Core.Helpers.Validation.Rules;
using PelveTix.VendorExtraNet.Core.Models.VP_Template_SimpleMvc;
using PelveTix.VendorExtraNet.Core.Services.VP_Template_SimpleMvcService.ValidationRules;

namespace PelveTix.VendorExtraNet.Core.Services.VP_Template_SimpleMvcService;

public class VP_Template_SimpleMvcServiceAddValidator : RuleValidator
{
    public VP_Template_SimpleMvcServiceAddValidator(IVP_Template_SimpleMvcServiceValidationModel data)
    {
        _rules = new List<IValidationRule>
        {
            new RequiredFields(data),
            new TitleMaxLength(data)
        };
    }
}

public class VP_Template_SimpleMvcServiceUpdateValidator : RuleValidator
{
    /// <summary>
    /// Update also takes the stored entity and puts BaseEntityEditRule, fed that entity and the
    /// model's ModifiedUtcDate, ahead of the two field rules.
    /// </summary>
    public VP_Template_SimpleMvcServiceUpdateValidator(VP_Template_SimpleMvcUpdateModel data, BaseEntity storedEntity)
    {
        _rules = new List<IValidationRule>
        {
            new BaseEntityEditRule(storedEntity, data.ModifiedUtcDate),
            new RequiredFields(data),
            new TitleMaxLength(data)
        };
    }
}
