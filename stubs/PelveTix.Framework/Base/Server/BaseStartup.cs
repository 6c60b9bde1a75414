// Part of the stand-in for the PelveTix platform, which is not here: the host's service
// registration and request pipeline (phase 2 fills these in; see DESIGN.md, "The platform stand-in").
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using PelveTix.Auth.Contract.ConfigEntities.Applications;
using PelveTix.Base.Server.Configuration;
using PelveTix.Shared.Server.Configuration;

namespace PelveTix.Base.Server;

public static class BaseStartup
{
    // Placeholder (phase 2): settings, container, clock, settings store, in-memory auth, MVC with
    // the container's ServerAssemblies, cookie sign-in, policies, resolvers, IStartupConfigure
    // services, Swagger.
    public static void ConfigureServices(IServiceCollection services, IConfiguration configuration, IWebHostEnvironment environment, ConfigurationItemsContainer container)
    {
    }

    // Placeholder (phase 2): static files, routing, authentication, authorization, configure
    // applications, database updates, settings, demo data, routes, Swagger UI.
    public static void Configure(IApplicationBuilder app, IWebHostEnvironment environment, ConfigHandler configHandler, IConfiguration configuration, ConfigurationItemsContainer container, ApplicationConfig authApplication)
    {
    }
}
