// Part of the stand-in for the PelveTix platform, which is not here: custom field configuration
// (extra fields on users, per tenant).
namespace PelveTix.Auth.Contract.ConfigEntities.CustomFields;

public class CustomFieldEntityConfigDefinition
{
    public string CustomFieldEntityId { get; set; }
    public string Name { get; set; }
}

public class CustomFieldConfig
{
    public CustomFieldConfig(string tenantId)
    {
        TenantId = tenantId;
    }

    public string TenantId { get; set; }
    public string CustomFieldId { get; set; }
    public string CustomFieldEntityId { get; set; }
    public string Title { get; set; }
    public string TabName { get; set; }
    public CustomFieldDataConfigType DataType { get; set; }
    public bool FieldNeedToBeAnonymized { get; set; }
    public string ClaimType { get; set; }
}

public enum CustomFieldDataConfigType
{
    SingleText
}
