/*
 * Application-startup step for the VendorExtraNet module with sort value 0.2. Configure opens a
 * service scope, resolves the context setting service and the module's app settings, and passes
 * both to InjectDefaultSettingToStaticMemory.
 */
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using System.Reflection;
using PelveTix.Auth.Contract.Definitions;
using PelveTix.Shared.Server.Services.ContextSettings;
using PelveTix.Shared.Server.StartupConfigures;
using PelveTix.VendorExtraNet.Core.Configuration;
using PelveTix.VendorExtraNet.Core.Definitions;
using PelveTix.VendorExtraNet.Core.Erp;

namespace PelveTix.VendorExtraNet.Server.StartupConfigures.Applications;

public class DefaultSettingSampleStartupConfigureApplication : IStartupConfigureApplication, IConfigSortable
{
    public string GetModuleName()
    {
        return "VendorExtraNet";
    }

    public string GetName()
    {
        // Reflection yields the declaring class's name, so renaming the class changes the value
        // returned.
        return MethodBase.GetCurrentMethod().DeclaringType.Name;
    }

    public double GetSortOrder()
    {
        return 0.2;
    }

    public void Configure(StartupConfigureApplicationParams startupConfigureApplicationParams)
    {
        // A scope is needed to resolve scoped services outside a request. The scope and every
        // disposable service it created are disposed when the using block ends, so nothing
        // resolved here should be kept past it.
        using (IServiceScope scope = startupConfigureApplicationParams.ApplicationBuilder.ApplicationServices.GetRequiredService<IServiceScopeFactory>().CreateScope())
        {

            var serviceProvider = scope.ServiceProvider;
            // GetService returns null for an unregistered service, and that null is passed on as
            // is.
            IContextSettingService contextSettingService = serviceProvider.GetService<IContextSettingService>();
            VendorExtraNetAppSettings vendorextranetAppSettings = serviceProvider.GetService<VendorExtraNetAppSettings>();
            InjectDefaultSettingToStaticMemory(contextSettingService, vendorextranetAppSettings);
        }
    }

    public void InjectDefaultSettingToStaticMemory(IContextSettingService contextSettingService, VendorExtraNetAppSettings vendorextranetAppSettings)
    {
    }
}
