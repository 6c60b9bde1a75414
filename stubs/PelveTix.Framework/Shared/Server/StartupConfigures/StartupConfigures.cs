// Part of the stand-in for the PelveTix platform, which is not here: a module's additions to the
// host's services, pipeline and Swagger setup.
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using PelveTix.Auth.Contract.Definitions;
using Swashbuckle.AspNetCore.SwaggerGen;
using Swashbuckle.AspNetCore.SwaggerUI;

namespace PelveTix.Shared.Server.StartupConfigures;

public interface IStartupConfigure
{
    void ApplySwaggerGenOptions(SwaggerGenOptions options);
    void ApplySwaggerUiOptions(SwaggerUIOptions options);
    IEnumerable<IStartupConfigureApplication> GetConfigureApplications();
    IEnumerable<IStartupConfigureService> GetConfigureServices();
}

/// <summary>A step in the request pipeline (e.g. a middleware), added by the host in sort order.</summary>
public interface IStartupConfigureApplication : IConfigSortable
{
    void Configure(StartupConfigureApplicationParams startupConfigureApplicationParams);
}

/// <summary>Service registrations, run by the host in sort order.</summary>
public interface IStartupConfigureService : IConfigSortable
{
    void ConfigureService(StartupConfigureServiceParams startupConfigureServiceParams);
}

public class StartupConfigureApplicationParams
{
    public IApplicationBuilder ApplicationBuilder { get; set; }
}

public class StartupConfigureServiceParams
{
    public IServiceCollection Services { get; set; }
    public IConfiguration Configuration { get; set; }
}
