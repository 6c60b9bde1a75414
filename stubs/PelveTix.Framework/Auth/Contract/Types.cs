// Part of the stand-in for the PelveTix platform, which is not here: the auth contract's enums
// for custom field values.
namespace PelveTix.Auth.Contract.Types;

public enum CustomFieldDataType
{
    String
}

public enum CustomFieldType
{
    FreeText
}
