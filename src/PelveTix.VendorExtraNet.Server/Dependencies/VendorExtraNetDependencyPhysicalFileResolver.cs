/*
 * Loads the VendorExtraNet app settings from configuration and registers them as singletons in two
 * ways: as the concrete settings object, and wrapped in an IModuleAppSettings entry named after
 * the settings type's full name.
 */
using System.Reflection;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using PelveTix.Auth.Contract.Definitions;
using PelveTix.Shared.Core.Configuration;
using PelveTix.Shared.Server.Dependencies;
using PelveTix.VendorExtraNet.Core.Configuration;

namespace PelveTix.VendorExtraNet.Server.Dependencies;

public class VendorExtraNetDependencyPhysicalFileResolver : IDependencyResolver, IConfigSortable
{
    public string GetModuleName()
    {
        return "VendorExtraNet";
    }

    public string GetName()
    {
        return MethodBase.GetCurrentMethod()!.DeclaringType!.Name;
    }

    public double GetSortOrder()
    {
        return 60.4;
    }

    public void Register(IServiceCollection services, EnvironmentMode environmentMode)
    {
        // A temporary provider is built from the services registered so far only to read
        // IConfiguration. GetRequiredService throws if IConfiguration has not been added yet.
        var serviceProvider = services.BuildServiceProvider();
        var configuration = serviceProvider.GetRequiredService<IConfiguration>();

        //Set vendor special configurations
        VendorExtraNetAppSettings appSettings = VendorExtraNetAppSettingsHelper.GetVendorExtraNetAppSettings(configuration);
        services.AddSingleton(appSettings);

        //module app settings:
        var moduleSetting = new VendorExtraNetModuleAppSettings();
        // Both registrations share the same appSettings instance, so the module entry and the
        // concrete singleton expose identical values.
        moduleSetting.Name = typeof(VendorExtraNetAppSettings).FullName!;
        moduleSetting.Settings = appSettings;

        services.AddSingleton<IModuleAppSettings>(moduleSetting);
    }

    public DependencyType GetDependencyType()
    {
        return DependencyType.PhysicalFile;
    }
}
