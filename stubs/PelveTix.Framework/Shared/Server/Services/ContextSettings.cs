// Part of the stand-in for the PelveTix platform, which is not here: the settings store (defaults,
// tenant values and user values from every ISettingSetup) and the setting values of a request's
// context (user, then active tenant, then default).
using System.Collections.Concurrent;
using PelveTix.Shared.Core.Configuration;
using PelveTix.Shared.Core.Models.Settings;
using PelveTix.Shared.Core.Services;
using PelveTix.Shared.Server.Configuration;

namespace PelveTix.Shared.Server.Services.ContextSettings;

public interface IContextSettingService
{
    /// <summary>The user's value, else the tenant's, else the default; null when there is none.</summary>
    object GetValue(string key, string userId, string tenantId);
}

/// <summary>The platform's settings in memory (one store per host, filled at start).</summary>
public class SettingStore : IContextSettingService
{
    private readonly ConcurrentDictionary<string, object> _defaults = new ConcurrentDictionary<string, object>();
    private readonly ConcurrentDictionary<(string Key, string EntityId), object> _entityValues = new ConcurrentDictionary<(string Key, string EntityId), object>();

    /// <summary>Reads the defaults, then the tenant values, then the user values of every setup, in the order given.</summary>
    public void Load(IEnumerable<ISettingSetup> settingSetups, IServiceProvider serviceProvider, IEnvironmentHandler environmentHandler)
    {
        foreach (ISettingSetup setup in settingSetups)
        {
            foreach (SharedSettingWithDefaultValue setting in setup.GetSharedSettingsWithDefaultObjectValue(serviceProvider) ?? Enumerable.Empty<SharedSettingWithDefaultValue>())
            {
                _defaults[setting.SharedSetting.Key] = setting.DefaultValue;
            }

            foreach (SharedSettingWithValue value in setup.GetTenantSharedSettings(serviceProvider, environmentHandler) ?? Enumerable.Empty<SharedSettingWithValue>())
            {
                SetValue(value);
            }

            foreach (SharedSettingWithValue value in setup.GetUserSharedSettings(serviceProvider, environmentHandler) ?? Enumerable.Empty<SharedSettingWithValue>())
            {
                SetValue(value);
            }
        }
    }

    /// <summary>Stores a value for a user or tenant: AddIfNotExists keeps a value already there, AddOrUpdate replaces it.</summary>
    public void SetValue(SharedSettingWithValue value)
    {
        var key = (value.SettingName, value.EntityId);
        if (value.ActionType == SharedSettingActionType.AddIfNotExists)
        {
            _entityValues.TryAdd(key, value.Value);
        }
        else
        {
            _entityValues[key] = value.Value;
        }
    }

    public bool TryGetEntityValue(string key, string entityId, out object value)
    {
        value = null;
        return key != null && entityId != null && _entityValues.TryGetValue((key, entityId), out value);
    }

    public object GetDefault(string key)
    {
        return key != null && _defaults.TryGetValue(key, out object value) ? value : null;
    }

    public object GetValue(string key, string userId, string tenantId)
    {
        if (TryGetEntityValue(key, userId, out object userValue))
        {
            return userValue;
        }

        return TryGetEntityValue(key, tenantId, out object tenantValue) ? tenantValue : GetDefault(key);
    }
}

/// <summary>The values stored for given users or tenants.</summary>
public class SettingEntityService : ISettingEntityService
{
    private readonly SettingStore _settingStore;

    public SettingEntityService(SettingStore settingStore)
    {
        _settingStore = settingStore;
    }

    /// <summary>The stored values of the setting for those entity ids that have one, in the order of the ids.</summary>
    public Task<IEnumerable<SettingEntityValueModel>> GetSettingValuesHigestOrder(string key, IEnumerable<string> entityIds)
    {
        var values = new List<SettingEntityValueModel>();
        foreach (string entityId in entityIds ?? Enumerable.Empty<string>())
        {
            if (_settingStore.TryGetEntityValue(key, entityId, out object value))
            {
                values.Add(new SettingEntityValueModel { Key = key, EntityId = entityId, Data = value });
            }
        }

        return Task.FromResult<IEnumerable<SettingEntityValueModel>>(values);
    }
}
