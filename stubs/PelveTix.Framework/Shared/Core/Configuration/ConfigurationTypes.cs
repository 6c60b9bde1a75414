// Part of the stand-in for the PelveTix platform, which is not here: the core configuration
// contracts (module settings, database resolvers, environment mode, in-memory auth settings).
using Microsoft.Extensions.DependencyInjection;
using PelveTix.Auth.Contract.Definitions;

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

/// <summary>Settings of the in-memory auth store.</summary>
public class AuthInMemorySettings
{
}
