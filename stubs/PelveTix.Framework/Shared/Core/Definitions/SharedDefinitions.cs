// Part of the stand-in for the PelveTix platform, which is not here: the platform's own settings
// (theme) and auth definitions (impersonate activity, system and tenant-migration admin roles).
using PelveTix.Auth.Contract.ConfigEntities.Applications;

namespace PelveTix.Shared.Core.Definitions;

/// <summary>A setting: its key, description, an example value and where it is listed.</summary>
public class SharedSetting
{
    public string Key { get; set; }
    public string Description { get; set; }
    public object ExampleValue { get; set; }
    public string CategoryName { get; set; }
    public string ModuleName { get; set; }
    public string SubCategoryName { get; set; }
}

public static class SharedAppConfigDefinition
{
    /// <summary>The platform's policy for the Impersonate page; requires <see cref="Activity_Impersonate"/>.</summary>
    public const string Policy_Impersonate = "PelveTix_Base_Policy_Impersonate";

    public static readonly ActivityConfig Activity_Impersonate = new ActivityConfig
    {
        ActivityId = "PelveTix_Base_Activity_Impersonate",
        ClaimValue = "PelveTix_Base_Impersonate"
    };

    public static readonly RoleConfig RoleSystemAdmin = new RoleConfig
    {
        RoleId = "PelveTix_Base_Role_SystemAdmin",
        Name = "System Admin"
    };

    public static readonly RoleConfig RoleTenantMigrationAdmin = new RoleConfig
    {
        RoleId = "PelveTix_Base_Role_TenantMigrationAdmin",
        Name = "Tenant Migration Admin"
    };
}

public static class SharedSettingsDefinition
{
    private const string ModuleName = "PelveTix";

    public static class Theme
    {
        private const string CategoryName = "Theme";

        public static readonly SharedSetting MenuBackgroundColor = new SharedSetting
        {
            Key = "PelveTix_Theme_MenuBackgroundColor",
            Description = "Background colour of the menu",
            ExampleValue = "#2F4F4F",
            CategoryName = CategoryName,
            ModuleName = ModuleName,
            SubCategoryName = "Menu"
        };

        public static readonly SharedSetting MenuLogoTypePath = new SharedSetting
        {
            Key = "PelveTix_Theme_MenuLogoTypePath",
            Description = "Path of the logo shown in the menu",
            ExampleValue = "",
            CategoryName = CategoryName,
            ModuleName = ModuleName,
            SubCategoryName = "Menu"
        };

        public static readonly SharedSetting MenuSystemName = new SharedSetting
        {
            Key = "PelveTix_Theme_MenuSystemName",
            Description = "System name shown in the menu",
            ExampleValue = "PelveTix",
            CategoryName = CategoryName,
            ModuleName = ModuleName,
            SubCategoryName = "Menu"
        };
    }
}
