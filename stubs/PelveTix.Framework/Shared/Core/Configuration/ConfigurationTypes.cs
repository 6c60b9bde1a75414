// Part of the stand-in for the PelveTix platform, which is not here: the core configuration
// contracts (module settings, database resolvers, environment mode and its handler, in-memory
// auth settings).
using Microsoft.Extensions.DependencyInjection;
using PelveTix.Auth.Contract.Definitions;
using PelveTix.Auth.Contract.Definitions.AppConfigs;

namespace PelveTix.Shared.Core.Configuration;

/// <summary>A module's own settings object, registered so the platform can list it.</summary>
public interface IModuleAppSettings
{
    string Name { get; set; }
    object Settings { get; set; }
}

/// <summary>Registers a module's database context; the host calls these in sort order.</summary>
public interface IDatabaseResolver : IConfigSortable
{
    void Register(IServiceCollection services, string defaultConnectionString, int dbCompatibilityLevel);
}

public enum EnvironmentMode
{
    Development,
    Test,
    Production,
    UnitTest
}

public interface IEnvironmentHandler
{
    EnvironmentMode EnvironmentMode { get; }
}

/// <summary>The host's environment mode, from the hosting environment's name.</summary>
public class EnvironmentHandler : IEnvironmentHandler
{
    public EnvironmentHandler(EnvironmentMode environmentMode)
    {
        EnvironmentMode = environmentMode;
    }

    public EnvironmentMode EnvironmentMode { get; }

    /// <summary>"UnitTest" (exactly) is UnitTest; Development and Test by name (any case); anything else is Production.</summary>
    public static EnvironmentMode FromEnvironmentName(string environmentName)
    {
        if (environmentName == nameof(EnvironmentMode.UnitTest))
        {
            return EnvironmentMode.UnitTest;
        }

        if (string.Equals(environmentName, nameof(EnvironmentMode.Development), StringComparison.OrdinalIgnoreCase))
        {
            return EnvironmentMode.Development;
        }

        return string.Equals(environmentName, nameof(EnvironmentMode.Test), StringComparison.OrdinalIgnoreCase)
            ? EnvironmentMode.Test
            : EnvironmentMode.Production;
    }
}

/// <summary>Settings of the in-memory auth store.</summary>
public class AuthInMemorySettings
{
    /// <summary>The applications whose roles and activities the platform's base data offers (all of them: RolesGetAll, GetAllActivitiesRoleClaims).</summary>
    public List<IAppConfigDefinition> AppConfigDefinitions { get; set; } = new List<IAppConfigDefinition>();
}
