/*
 * Connects ASP.NET Core startup to the shared base startup code. ConfigureServices feeds the base
 * instructions and then the VendorExtraNet ones into one ConfigurationItemsContainer. It then
 * hands that container, with the configuration and environment, to BaseStartup.ConfigureServices.
 * Configure passes its injected services on to BaseStartup.Configure.
 */
using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using PelveTix.Auth.Contract.ConfigEntities;
using PelveTix.Auth.Contract.ConfigEntities.Applications;
using PelveTix.Base.Server.Configuration;
using PelveTix.Base.Server;
using PelveTix.Shared.Server.Configuration;
using PelveTix.VendorExtraNet.Server.Configuration;

namespace PelveTix.VendorExtraNet.Server;

public class Startup
{
    public IConfiguration Configuration { get; set; }
    public IWebHostEnvironment Environment { get; set; }

    public Startup(IConfiguration configuration, IWebHostEnvironment environment)
    {
        Environment = environment;
        Configuration = configuration;
    }

    public void ConfigureServices(IServiceCollection services)
    {
        // The base instruction is added before the module's, and this is the order in which
        // ExecuteStartupInstructions receives them.
        List<IStartupInstruction> startupInstructions = new List<IStartupInstruction>();
        startupInstructions.Add(new BaseStartupInstruction());
        startupInstructions.Add(new VendorExtraNetStartupInstruction());

        ConfigurationItemsContainer configurationItemsContainer = new ConfigurationItemsContainer();

        AssemblyBootstrap.ExecuteStartupInstructions(configurationItemsContainer, startupInstructions);

        BaseStartup.ConfigureServices(services, Configuration, Environment, configurationItemsContainer);
    }

    /// <summary>
    /// ASP.NET Core resolves each extra parameter from the service container, so ConfigHandler,
    /// ConfigurationItemsContainer and ApplicationConfig must be registered there or startup fails.
    /// </summary>
    public void Configure(IApplicationBuilder app, IWebHostEnvironment environment, ConfigHandler configHandler, ConfigurationItemsContainer configurationItemsContainer, ApplicationConfig authApplication)
    {
        BaseStartup.Configure(app, environment, configHandler, Configuration, configurationItemsContainer, authApplication);
    }
}
