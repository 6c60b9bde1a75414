// Part of the stand-in for the PelveTix platform, which is not here: the host's service
// registration and request pipeline, joining the parts the modules put in the container (see
// DESIGN.md, "The platform stand-in").
using System.Reflection;
using System.Text.Encodings.Web;
using System.Text.Unicode;
using Microsoft.AspNetCore.Authentication.Cookies;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc.ApplicationParts;
using Microsoft.AspNetCore.Routing;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.WebEncoders;
using PelveTix.Auth.Contract.ConfigEntities.Applications;
using PelveTix.Auth.Contract.Definitions;
using PelveTix.Auth.Contract.Definitions.AppConfigs;
using PelveTix.Base.Core.Data;
using PelveTix.Base.Core.Definitions.Master;
using PelveTix.Base.Server.Auth;
using PelveTix.Base.Server.Configuration;
using PelveTix.Base.Server.Services;
using PelveTix.Shared.Core.Configuration;
using PelveTix.Shared.Core.Data.CustomFieldValue;
using PelveTix.Shared.Core.Data.Demo;
using PelveTix.Shared.Core.Definitions;
using PelveTix.Shared.Core.Helpers;
using PelveTix.Shared.Core.Helpers.DateTimeProvider;
using PelveTix.Shared.Core.Models.Auth.InMemory;
using PelveTix.Shared.Core.Services;
using PelveTix.Shared.Core.Types;
using PelveTix.Shared.Server.Configuration;
using PelveTix.Shared.Server.Dependencies;
using PelveTix.Shared.Server.Helpers;
using PelveTix.Shared.Server.Services;
using PelveTix.Shared.Server.Services.ContextSettings;
using PelveTix.Shared.Server.StartupConfigures;

namespace PelveTix.Base.Server;

public static class BaseStartup
{
    /// <summary>The policy of the tenant admin pages: tenant-migration admin or system admin role, or the Impersonate activity.</summary>
    public const string Policy_TenantAdmin = "PelveTix_Base_Policy_TenantAdmin";
    public const string DefaultConnectionName = "DefaultConnection";
    public const int DbCompatibilityLevel = 150;
    public const string StartPath = "/VendorExtraNet/Home/Index";

    public static void ConfigureServices(IServiceCollection services, IConfiguration configuration, IWebHostEnvironment environment, ConfigurationItemsContainer container)
    {
        AppSettings appSettings = configuration.GetSection(AppSettings.SectionName).Get<AppSettings>() ?? new AppSettings();
        appSettings.CookiesSettings ??= new CookiesSettings();
        appSettings.AuthSettings ??= new AuthSettings();
        EnvironmentMode environmentMode = EnvironmentHandler.FromEnvironmentName(environment.EnvironmentName);
        List<IAppConfigDefinition> appConfigDefinitions = AppConfigDefinitionsMaster.WithPlatform(container.AppConfigDefinitions);

        services.AddSingleton(appSettings);
        services.AddSingleton(container);
        services.AddSingleton(appConfigDefinitions.Skip(1).FirstOrDefault()?.GetApplication() ?? appConfigDefinitions[0].GetApplication());
        services.AddSingleton<ConfigHandler>();
        services.AddSingleton<IDateTimeProvider, SystemDateTimeProvider>();
        services.AddSingleton<IEnvironmentHandler>(new EnvironmentHandler(environmentMode));
        services.AddSingleton<SettingStore>();
        services.AddSingleton<IContextSettingService>(x => x.GetRequiredService<SettingStore>());
        services.AddTransient<ISettingEntityService, SettingEntityService>();
        services.AddSingleton<InMemoryAuthStore>();
        services.AddSingleton<IStorage, InMemoryAuthStorage>();
        services.AddSingleton<SharedIdHelper>();
        services.AddTransient<ICustomFieldValueTenantMigrationService, InMemoryCustomFieldValueTenantMigrationService>();
        services.AddHttpContextAccessor();
        services.AddTransient<MenuService>();
        // The platform's sign-in comes first, so a module's registration (made later) is the one used.
        services.AddTransient<IAccountWebAppService, AccountLocalWebAppService>();

        // Pages keep Swedish letters as they are instead of as character references.
        services.Configure<WebEncoderOptions>(options => options.TextEncoderSettings = new TextEncoderSettings(UnicodeRanges.All));
        // A property without ? is not required for that alone; [Required] says what is.
        IMvcBuilder mvc = services.AddControllersWithViews(options => options.SuppressImplicitRequiredAttributeForNonNullableReferenceTypes = true);
        mvc.ConfigureApplicationPartManager(manager =>
        {
            foreach (Assembly assembly in container.ServerAssemblies.Append(typeof(BaseStartup).Assembly).Distinct())
            {
                if (!manager.ApplicationParts.OfType<AssemblyPart>().Any(x => x.Assembly == assembly))
                {
                    foreach (ApplicationPart part in ApplicationPartFactory.GetApplicationPartFactory(assembly).GetApplicationParts(assembly))
                    {
                        manager.ApplicationParts.Add(part);
                    }
                }
            }
        });

        services.AddAuthentication(CookieAuthenticationDefaults.AuthenticationScheme).AddCookie(options =>
        {
            options.LoginPath = "/Account/Login";
            options.AccessDeniedPath = "/Account/AccessDenied";
            options.LogoutPath = "/Account/Logout";
            options.ExpireTimeSpan = TimeSpan.FromMinutes(appSettings.CookiesSettings.ExpirationInMinutes);
            options.SlidingExpiration = true;
        });

        services.AddAuthorization(options =>
        {
            foreach (PolicyConfig policy in appConfigDefinitions.SelectMany(x => x.GetApplication().Policies))
            {
                options.AddPolicy(policy.Name, builder => builder.RequireClaim(AuthInMemoryClaimTypes.Activity, policy.Activities.Select(x => x.ClaimValue)));
            }

            options.AddPolicy(Policy_TenantAdmin, builder => builder.RequireAssertion(context =>
                context.User.HasRole(SharedAppConfigDefinition.RoleTenantMigrationAdmin)
                || context.User.HasRole(SharedAppConfigDefinition.RoleSystemAdmin)
                || context.User.HasClaim(AuthInMemoryClaimTypes.Activity, SharedAppConfigDefinition.Activity_Impersonate.ClaimValue)));
        });

        string connectionString = configuration.GetConnectionString(DefaultConnectionName);
        foreach (IDatabaseResolver databaseResolver in container.DatabaseResolvers.OrderBy(x => x.GetSortOrder()))
        {
            databaseResolver.Register(services, connectionString, DbCompatibilityLevel);
        }

        foreach (IDependencyResolver dependencyResolver in container.DependencyResolvers
                     .OrderBy(x => x.GetDependencyType() == DependencyType.PhysicalFile ? 0 : 1).ThenBy(x => x.GetSortOrder()))
        {
            dependencyResolver.Register(services, environmentMode);
        }

        foreach (IStartupConfigureService configureService in container.StartupConfigure.SelectMany(x => x.GetConfigureServices()).OrderBy(x => x.GetSortOrder()))
        {
            configureService.ConfigureService(new StartupConfigureServiceParams { Services = services, Configuration = configuration });
        }

        services.AddSwaggerGen(options =>
        {
            foreach (IStartupConfigure startupConfigure in container.StartupConfigure)
            {
                startupConfigure.ApplySwaggerGenOptions(options);
            }

            // A document holds the actions of its own group, or explicitly routed ones without a
            // group; the MVC page actions (conventional routes) are left out.
            options.DocInclusionPredicate((documentName, api) => api.HttpMethod != null
                && (string.Equals(api.GroupName, documentName, StringComparison.OrdinalIgnoreCase)
                    || (api.GroupName == null && api.ActionDescriptor.AttributeRouteInfo != null)));
        });

        services.AddHostedService<GdprAnonymizingService>();
    }

    public static void Configure(IApplicationBuilder app, IWebHostEnvironment environment, ConfigHandler configHandler, IConfiguration configuration, ConfigurationItemsContainer container, ApplicationConfig authApplication)
    {
        IServiceProvider services = app.ApplicationServices;
        ILogger logger = services.GetRequiredService<ILoggerFactory>().CreateLogger(typeof(BaseStartup).FullName!);
        IEnvironmentHandler environmentHandler = services.GetRequiredService<IEnvironmentHandler>();
        InMemoryAuthStore authStore = services.GetRequiredService<InMemoryAuthStore>();

        if (environment.IsDevelopment())
        {
            app.UseDeveloperExceptionPage();
        }

        app.UseStaticFiles();
        app.UseSwagger();
        app.UseSwaggerUI(options =>
        {
            foreach (IStartupConfigure startupConfigure in container.StartupConfigure)
            {
                startupConfigure.ApplySwaggerUiOptions(options);
            }
        });
        // The platform serves every request in Swedish: dates, day names and amounts as sv-SE.
        app.UseRequestLocalization("sv-SE");
        app.UseRouting();
        app.UseAuthentication();
        app.UseAuthorization();

        foreach (IStartupConfigureApplication configureApplication in container.StartupConfigure.SelectMany(x => x.GetConfigureApplications()).OrderBy(x => x.GetSortOrder()))
        {
            configureApplication.Configure(new StartupConfigureApplicationParams { ApplicationBuilder = app });
        }

        foreach (IDatabaseUpdateConfigure databaseUpdate in container.DatabaseUpdateConfigure.OrderBy(x => x.GetSortOrder()))
        {
            databaseUpdate.Update(app, environmentHandler.EnvironmentMode, logger, authStore.TenantIds.FirstOrDefault(), null);
        }

        using (IServiceScope scope = services.CreateScope())
        {
            services.GetRequiredService<SettingStore>().Load(container.SettingSetups.OrderBy(x => x.GetSortOrder()), scope.ServiceProvider, environmentHandler);
        }

        foreach (string tenantId in authStore.TenantIds)
        {
            RunDemoTestDataSetups(services, container, tenantId, restore: false, logger);
        }

        app.UseEndpoints(endpoints =>
        {
            foreach (IRoutingDefinition routingDefinition in container.RoutingDefinitions)
            {
                routingDefinition.MapRoutes(endpoints);
            }

            endpoints.MapAreaControllerRoute("PelveTix_Admin", "Admin", "Admin/{controller}/{action=Index}/{id?}");
            endpoints.MapControllerRoute("default", "{controller=Home}/{action=Index}/{id?}");
            endpoints.MapGet("/", context =>
            {
                context.Response.Redirect(StartPath);
                return Task.CompletedTask;
            }).ExcludeFromDescription();
        });
    }

    /// <summary>
    /// Injects (at start: only the TenantLevel setups) or restores the tenant's demo data, each setup
    /// in its own scope; a failing setup is logged and the others still run. Returns the errors.
    /// </summary>
    public static List<string> RunDemoTestDataSetups(IServiceProvider services, ConfigurationItemsContainer container, string tenantId, bool restore, ILogger logger)
    {
        var errors = new List<string>();
        foreach (IDemoTestDataSetup setup in container.DemoTestDataSetups.OrderBy(x => x.GetSortOrder()))
        {
            if (!restore && setup.GetStartMode() != ConfigStartModeType.TenantLevel)
            {
                continue;
            }

            try
            {
                using IServiceScope scope = services.CreateScope();
                if (restore)
                {
                    setup.RestoreData(scope.ServiceProvider, tenantId);
                }
                else
                {
                    setup.InjectData(scope.ServiceProvider, tenantId);
                }
            }
            catch (Exception ex)
            {
                logger.LogError(ex, "Demo data {Setup} failed for tenant {TenantId}", setup.GetName(), tenantId);
                errors.Add(setup.GetName() + ": " + ex.Message);
            }
        }

        return errors;
    }
}
