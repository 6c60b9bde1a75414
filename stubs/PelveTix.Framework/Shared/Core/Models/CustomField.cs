// Part of the stand-in for the PelveTix platform, which is not here: custom field value models of
// the item templates.
namespace PelveTix.Shared.Core.Models.CustomField;

public class AddCustomFieldValueModel
{
}

public class CustomFieldInDataTableBaseModel
{
}
