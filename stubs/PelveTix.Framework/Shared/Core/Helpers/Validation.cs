// Part of the stand-in for the PelveTix platform, which is not here: rule-based validation (each
// rule adds its errors to one list) and the rule that guards against editing a changed entity.
using PelveTix.Shared.Core.Data;

namespace PelveTix.Shared.Core.Helpers.Validation.Rules;

public interface IValidationRule
{
    void Run(ICollection<string> foundErrors);
}

/// <summary>Derived validators fill <see cref="_rules"/>; <see cref="Run"/> returns every error found.</summary>
public abstract class RuleValidator
{
    protected List<IValidationRule> _rules = new List<IValidationRule>();

    public List<string> Run()
    {
        var foundErrors = new List<string>();
        if (_rules == null)
        {
            return foundErrors;
        }

        foreach (IValidationRule rule in _rules)
        {
            rule?.Run(foundErrors);
        }

        return foundErrors;
    }
}

/// <summary>
/// Fails when the stored entity is missing, deleted, or was modified after the modification time
/// the edit was based on (someone else changed it in between).
/// </summary>
public class BaseEntityEditRule : IValidationRule
{
    private readonly BaseEntity _storedEntity;
    private readonly DateTime _modifiedUtc;

    public BaseEntityEditRule(BaseEntity storedEntity, DateTime modifiedUtc)
    {
        _storedEntity = storedEntity;
        _modifiedUtc = modifiedUtc;
    }

    public void Run(ICollection<string> foundErrors)
    {
        if (_storedEntity == null || _storedEntity.DeletedUtc != null)
        {
            foundErrors.Add("The item does not exist.");
            return;
        }

        if (_storedEntity.ModifiedUtc > _modifiedUtc)
        {
            foundErrors.Add("The item has been changed by someone else since it was opened.");
        }
    }
}
