/*
 * Registers the VendorExtraNet module with the shared startup pipeline. It adds a Swagger document
 * and a UI endpoint for the module and supplies one application step, the cookie-check middleware
 * registration, and one service step, the ERP service registration.
 */
using Microsoft.AspNetCore.Builder;
using Swashbuckle.AspNetCore.SwaggerGen;
using Swashbuckle.AspNetCore.SwaggerUI;
using PelveTix.Shared.Server.StartupConfigures;
using PelveTix.Shared.Server.Code.Api;
using PelveTix.VendorExtraNet.Server.StartupConfigures.Applications;
using PelveTix.VendorExtraNet.Server.StartupConfigures.Services;
using Microsoft.Extensions.DependencyInjection;

namespace PelveTix.VendorExtraNet.Server.StartupConfigures;

public class StartupVendorExtraNetConfigureInstruction : IStartupConfigure
{
    private const string ModuleName = "VendorExtraNet";

    public void ApplySwaggerGenOptions(SwaggerGenOptions options)
    {
        options.SwaggerDoc(ModuleName.ToLower(), SwaggerHelper.GetOpenApiModuleInfo(ModuleName));
    }

    public void ApplySwaggerUiOptions(SwaggerUIOptions options)
    {
        // The path uses the same lowercased name as the document registered above,
        // "vendorextranet", which matches Swashbuckle's default
        // swagger/{documentName}/swagger.json route. Changing one without the other breaks the UI
        // link.
        options.SwaggerEndpoint($"/swagger/{ModuleName.ToLower()}/swagger.json", "PelveTix6 VendorExtraNet API");
    }

    public IEnumerable<IStartupConfigureApplication> GetConfigureApplications()
    {
        List<IStartupConfigureApplication> list = new List<IStartupConfigureApplication>();

        list.Add(new RegisterGrowersPortalMiddleWareStartupConfigureApplication());

        return list;
    }

    public IEnumerable<IStartupConfigureService> GetConfigureServices()
    {
        List<IStartupConfigureService> list = new List<IStartupConfigureService>();

        list.Add(new ErpStartupConfigureService());

        return list;
    }
}
