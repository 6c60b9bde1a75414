/*
 * Service-startup step for the VendorExtraNet module, with sort value 60.6. It reads the module's
 * app settings from configuration and then registers the ERP user and contact-information handlers
 * in the container.
 */
using Microsoft.Extensions.DependencyInjection;
using System.Reflection;
using PelveTix.Auth.Contract.Definitions;
using PelveTix.Shared.Server.StartupConfigures;
using PelveTix.VendorExtraNet.Core.Configuration;
using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Code;

namespace PelveTix.VendorExtraNet.Server.StartupConfigures.Services;

public class ErpStartupConfigureService : IStartupConfigureService, IConfigSortable
{
    public string GetModuleName()
    {
        return "VendorExtraNet";
    }

    public string GetName()
    {
        return MethodBase.GetCurrentMethod().DeclaringType.Name;
    }

    public double GetSortOrder()
    {
        return 60.6;
    }

    public void ConfigureService(StartupConfigureServiceParams startupConfigureServiceParams)
    {
        // Settings are read from the startup configuration before any of the registrations below.
        VendorExtraNetAppSettingsHelper.GetVendorExtraNetAppSettings(startupConfigureServiceParams.Configuration);

        ConfigureSharedImplementations(startupConfigureServiceParams);
        ConfigureOther(startupConfigureServiceParams);
    }

    private void ConfigureSharedImplementations(StartupConfigureServiceParams startupConfigureServiceParams)
    {
    }

    private void ConfigureOther(StartupConfigureServiceParams startupConfigureServiceParams)
    {
        // Transient lifetime means each resolution builds a new handler, and
        // ErpUserServiceHandler's constructor reads the app settings from configuration again
        // every time.
        startupConfigureServiceParams.Services.AddTransient<IErpUserServiceHandler, ErpUserServiceHandler>();
        startupConfigureServiceParams.Services.AddTransient<IContactInformationServiceHandler, ContactInformationServiceHandler>();
    }
}
