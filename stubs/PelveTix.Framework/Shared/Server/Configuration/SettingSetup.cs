// Part of the stand-in for the PelveTix platform, which is not here: a module's settings (their
// defaults and the values it sets for users and tenants), read by the host's settings store.
using PelveTix.Auth.Contract.Definitions;
using PelveTix.Shared.Core.Configuration;
using PelveTix.Shared.Core.Definitions;

namespace PelveTix.Shared.Server.Configuration;

public interface ISettingSetup : IConfigSortable
{
    IEnumerable<SharedSettingWithDefaultValue> GetSharedSettingsWithDefaultObjectValue(IServiceProvider serviceProvider);
    IEnumerable<SharedSettingWithValue> GetUserSharedSettings(IServiceProvider serviceProvider, IEnvironmentHandler environmentHandler);
    IEnumerable<SharedSettingWithValue> GetTenantSharedSettings(IServiceProvider serviceProvider, IEnvironmentHandler environmentHandler);
}

public class SharedSettingWithDefaultValue
{
    public SharedSetting SharedSetting { get; set; }
    public object DefaultValue { get; set; }
    public bool AddDirectlyToMemory { get; set; }
}

/// <summary>A value of the setting <see cref="SettingName"/> for one entity (a user or tenant id).</summary>
public class SharedSettingWithValue
{
    public string SettingName { get; set; }
    public string EntityId { get; set; }
    public object Value { get; set; }
    public SharedSettingActionType ActionType { get; set; }
}

public enum SharedSettingActionType
{
    AddIfNotExists,
    AddOrUpdate
}
