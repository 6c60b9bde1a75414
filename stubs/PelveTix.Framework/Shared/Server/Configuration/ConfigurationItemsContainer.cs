// Part of the stand-in for the PelveTix platform, which is not here: the container that startup
// instructions fill with the modules' parts, and the instruction contract.
using System.Reflection;
using PelveTix.Auth.Contract.Definitions.AppConfigs;
using PelveTix.Auth.Contract.Definitions.TenantConfigs;
using PelveTix.Shared.Core.Configuration;
using PelveTix.Shared.Core.Data.Demo;
using PelveTix.Shared.Core.Models.Auth.InMemory;
using PelveTix.Shared.Server.Dependencies;
using PelveTix.Shared.Server.Services.Menu;
using PelveTix.Shared.Server.StartupConfigures;

namespace PelveTix.Shared.Server.Configuration;

public interface IStartupInstruction
{
    void Execute(ConfigurationItemsContainer container);
}

/// <summary>Every part the modules plug into the host; all lists are non-null.</summary>
public class ConfigurationItemsContainer
{
    /// <summary>Assemblies with controllers and views (MVC application parts).</summary>
    public List<Assembly> ServerAssemblies { get; } = new List<Assembly>();

    /// <summary>Assemblies searched for IAnonymizingService implementations.</summary>
    public List<Assembly> GdprAssemblies { get; } = new List<Assembly>();

    public List<IDatabaseResolver> DatabaseResolvers { get; } = new List<IDatabaseResolver>();
    public List<IDatabaseUpdateConfigure> DatabaseUpdateConfigure { get; } = new List<IDatabaseUpdateConfigure>();
    public List<IDependencyResolver> DependencyResolvers { get; } = new List<IDependencyResolver>();
    public List<MenuLayerBase> MenuLayers { get; } = new List<MenuLayerBase>();
    public List<IAppConfigDefinition> AppConfigDefinitions { get; } = new List<IAppConfigDefinition>();
    public List<IAuthInMemoryTestData> AuthInMemoryTestDataList { get; } = new List<IAuthInMemoryTestData>();
    public List<IRoutingDefinition> RoutingDefinitions { get; } = new List<IRoutingDefinition>();
    public List<IDemoTestDataSetup> DemoTestDataSetups { get; } = new List<IDemoTestDataSetup>();
    public List<INetCoreTenantConfigDefinition> TenantConfigDefinitions { get; } = new List<INetCoreTenantConfigDefinition>();
    public List<IStartupConfigure> StartupConfigure { get; } = new List<IStartupConfigure>();
    public List<IFoundationDataInjector> FoundationDataInjectors { get; } = new List<IFoundationDataInjector>();
    public List<ISettingSetup> SettingSetups { get; } = new List<ISettingSetup>();
}
