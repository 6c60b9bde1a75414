// Part of the stand-in for the PelveTix platform, which is not here: the auth contract's
// definitions (sortable config parts, deterministic config ids, grant types, module names).
namespace PelveTix.Auth.Contract.Definitions;

/// <summary>A configuration part that the host orders by <see cref="GetSortOrder"/>.</summary>
public interface IConfigSortable
{
    string GetModuleName();
    string GetName();
    double GetSortOrder();
}

public enum ConfigEntityType
{
    Application,
    Client,
    Role,
    User,
    UserLogin
}

public enum ConfigModuleType
{
    Admin
}

/// <summary>Builds ids from their parts: the same parts always give the same id.</summary>
public static class ConfigIdHelper
{
    private const string Separator = "_";

    public static string GetId(string customerId, string moduleName, ConfigEntityType type, string key)
    {
        return string.Join(Separator, customerId, moduleName, type.ToString(), key);
    }

    public static string GetId(string customerId, ConfigModuleType module, ConfigEntityType type, string key)
    {
        return GetId(customerId, module.ToString(), type, key);
    }
}

public static class AuthDefinitions
{
    private const string CustomFieldUserDefinitionId = "PelveTix_Auth_CustomFieldEntity_User";

    /// <summary>The id of the custom field entity "user", to which user custom fields belong.</summary>
    public static string GetCustomFieldUserDefinitionId()
    {
        return CustomFieldUserDefinitionId;
    }
}

public static class GlobalAppDefinitions
{
    /// <summary>A new list on each read, so a client cannot change another client's grant types.</summary>
    public static List<string> GrantTypesImplicit => new List<string> { "implicit" };

    public static List<string> GrantTypesClientCredentials => new List<string> { "client_credentials" };
}

public static class GlobalModuleName
{
    public const string VendorExtraNet = "VendorExtraNet";
}
