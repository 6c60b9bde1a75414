// Part of the stand-in for the PelveTix platform, which is not here: a module's service
// registrations, run by the host in sort order.
using Microsoft.Extensions.DependencyInjection;
using PelveTix.Auth.Contract.Definitions;
using PelveTix.Shared.Core.Configuration;

namespace PelveTix.Shared.Server.Dependencies;

public interface IDependencyResolver : IConfigSortable
{
    void Register(IServiceCollection services, EnvironmentMode environmentMode);
    DependencyType GetDependencyType();
}

/// <summary>Whether a resolver registers file/settings-based parts only, or everything.</summary>
public enum DependencyType
{
    PhysicalFile,
    All
}
