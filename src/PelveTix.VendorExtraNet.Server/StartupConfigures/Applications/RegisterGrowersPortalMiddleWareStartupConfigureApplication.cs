/*
 * Application-startup step for the VendorExtraNet module, with sort value 1.6, that adds
 * VendorAuthCookieCheckMiddleWare to the request pipeline.
 */
using Microsoft.AspNetCore.Builder;
using System.Reflection;
using PelveTix.Auth.Contract.Definitions;
using PelveTix.Shared.Server.StartupConfigures;
using PelveTix.VendorExtraNet.Server.Code;

namespace PelveTix.VendorExtraNet.Server.StartupConfigures.Applications;

public class RegisterGrowersPortalMiddleWareStartupConfigureApplication : IStartupConfigureApplication, IConfigSortable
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
        return 1.6;
    }

    public void Configure(StartupConfigureApplicationParams startupConfigureApplicationParams)
    {
        // Middleware runs in registration order, so this middleware's place among the others
        // depends on when this Configure is called.
        startupConfigureApplicationParams.ApplicationBuilder.UseMiddleware<VendorAuthCookieCheckMiddleWare>();

    }
}
