// Part of the stand-in for the PelveTix platform, which is not here: the platform's own startup
// instruction (its theme settings), and the configuration handler the host hands to
// Startup.Configure.
using PelveTix.Shared.Core.Configuration;
using PelveTix.Shared.Core.Definitions;
using PelveTix.Shared.Server.Configuration;

namespace PelveTix.Base.Server.Configuration;

/// <summary>Adds the platform's own parts to the container.</summary>
public class BaseStartupInstruction : IStartupInstruction
{
    public void Execute(ConfigurationItemsContainer container)
    {
        container.SettingSetups.Add(new BaseSettingSetup());
    }
}

/// <summary>The platform's theme settings, each defaulting to its example value.</summary>
public class BaseSettingSetup : ISettingSetup
{
    public string GetModuleName() => "PelveTix";

    public string GetName() => nameof(BaseSettingSetup);

    public double GetSortOrder() => 1;

    public IEnumerable<SharedSettingWithDefaultValue> GetSharedSettingsWithDefaultObjectValue(IServiceProvider serviceProvider)
    {
        return new[] { SharedSettingsDefinition.Theme.MenuBackgroundColor, SharedSettingsDefinition.Theme.MenuLogoTypePath, SharedSettingsDefinition.Theme.MenuSystemName }
            .Select(x => new SharedSettingWithDefaultValue { SharedSetting = x, DefaultValue = x.ExampleValue, AddDirectlyToMemory = true });
    }

    public IEnumerable<SharedSettingWithValue> GetUserSharedSettings(IServiceProvider serviceProvider, IEnvironmentHandler environmentHandler)
    {
        return Enumerable.Empty<SharedSettingWithValue>();
    }

    public IEnumerable<SharedSettingWithValue> GetTenantSharedSettings(IServiceProvider serviceProvider, IEnvironmentHandler environmentHandler)
    {
        return Enumerable.Empty<SharedSettingWithValue>();
    }
}

/// <summary>The host's configuration handler (registered in DI by BaseStartup).</summary>
public class ConfigHandler
{
}
