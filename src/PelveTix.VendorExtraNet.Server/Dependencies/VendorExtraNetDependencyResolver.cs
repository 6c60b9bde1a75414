/*
 * Registers the VendorExtraNet services with the dependency container. The account web app service
 * and the message user group service are chosen by the configured authentication mode. Contact,
 * news, market information, message, web app, PDF, auth, impersonation, tenant migration, ERP and
 * testable data services are then added. Several interfaces get more than one implementation: with
 * Microsoft.Extensions.DependencyInjection, a single resolution returns the last one registered,
 * while resolving IEnumerable returns all of them in registration order. Most services are
 * transient; the HTTP context accessor and the testable data types are singletons.
 */
using System.Reflection;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using PelveTix.Auth.Contract.Definitions;
using PelveTix.Shared.Core.Configuration;
using PelveTix.Shared.Core.Services;
using PelveTix.Shared.Server.Authorization;
using PelveTix.Shared.Server.Configuration;
using PelveTix.Shared.Server.Dependencies;
using PelveTix.Shared.Server.Services;
using PelveTix.VendorExtraNet.Core.Configuration;
using PelveTix.VendorExtraNet.Core.Data.InMemory;
using PelveTix.VendorExtraNet.Core.Data.TestableData;
using PelveTix.VendorExtraNet.Core.Erp;
using PelveTix.VendorExtraNet.Core.Services.Message;
using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Code;
using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Code.AuthLoginLogoutBehaviour;
using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Code.Message;
using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.WebAppServices;
using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.WebAppServices.Message;
using PelveTix.VendorExtraNet.Server.Code.Impersonate;

namespace PelveTix.VendorExtraNet.Server.Dependencies;

public class VendorExtraNetDependencyResolver : IDependencyResolver, IConfigSortable
{
    public double GetSortOrder()
    {
        return 60.3;
    }

    public string GetName()
    {
        return MethodBase.GetCurrentMethod()!.DeclaringType!.Name;
    }

    public string GetModuleName()
    {
        return "VendorExtraNet";
    }

    public void Register(IServiceCollection services, EnvironmentMode environmentMode)
    {
        // Settings come from the "AppSettings" section. Get returns null when that section has no
        // values, and then every mode check below is false through the null-conditional operator.
        IConfigurationSection appSettings = SettingsHelper.GetConfigurationSection("AppSettings");
        AppSettings? settings = appSettings.Get<AppSettings?>();

        // Only the InMemory mode gets the local account web app service; External mode and missing
        // settings register no account web app service.
        if (settings?.AuthSettings.AuthModeType == AuthModeType.InMemory)
        {
            //Set vendor base account service (for authentication)
            //webApp services
            services.AddTransient<IAccountWebAppService, VendorExtraNetAccountLocalWebAppService>();
        }

        // External mode uses the in-memory message user group service, created by a factory. Any
        // other mode, including InMemory or missing settings, uses the database-backed service.
        if (settings?.AuthSettings.AuthModeType == AuthModeType.External)
        {
            services.AddTransient<IMessageUserGroupService, InMemoryMessageUserGroupService>(provider => new InMemoryMessageUserGroupService());
        }
        else
        {
            //DbMessage
            services.AddTransient<IMessageUserGroupService, DatabaseMessageUserGroupService>();
        }

        //Set vendor special services
        //Contact Service
        services.AddTransient<IContactService, TestVegetableGrowerContactService>();
        services.AddTransient<IContactService, TestFlowerGrowerContactService>();
        // Resolving a single IContactService yields EmptyContactService, the last registration.
        // The two test grower services are reached only by resolving all IContactService entries.
        services.AddTransient<IContactService, EmptyContactService>();

        //News Service
        services.AddTransient<INewsService, TestNewsService>();

        //Market information and external pages
        services.AddTransient<IMarketInformationService, TestMarketInformationService>();
        services.AddTransient<IExternalPageService, TestExternalPageService>();

        //Message
        services.AddTransient<MessageService>();
        services.AddTransient<MessageSelectionService>();

        //set vendor special web app services
        services.AddTransient<ReturnShipmentsWebAppService>();
        services.AddTransient<ProfileWebAppService>();
        services.AddTransient<FreightWebAppService>();
        services.AddTransient<QualityWebAppService>();
        services.AddTransient<MarketInformationWebAppService>();
        services.AddTransient<ContentBaseWebAppService>();
        services.AddTransient<SettlementsWebAppService>();
        services.AddTransient<PurchaseInvoiceOrderWebAppService>();
        services.AddTransient<PurchaseCreditMemoWebAppService>();
        services.AddTransient<PurchaseOrderWebAppService>();
        services.AddTransient<YourPricesWebAppService>();
        services.AddTransient<CurrentDeliveriesWebAppService>();
        services.AddTransient<VendorExtraNetMenuPluginWebAppService>();
        services.AddTransient<MessageWebAppService>();
        services.AddTransient<NewsWebAppService>();
        services.AddTransient<ForecastWebAppService>();
        services.AddTransient<HomeWebAppService>();

        if (settings?.AuthSettings.AuthModeType == AuthModeType.InMemory)
        {
            //Set vendor base account service (for authentication)
            //webApp services
            services.AddTransient<IAccountWebAppService, VendorExtraNetAccountLocalWebAppService>();
        }

        // Registered as a singleton; the accessor reads the current request's context on each
        // access, so one instance serves all requests.
        services.AddSingleton<IHttpContextAccessor, HttpContextAccessor>();

        //Printer
        services.AddTransient<PdfPrinter>();
        // Both PDF modifiers are reachable as IEnumerable<IPdfModifier>, in SG then MG order; a
        // single resolution returns the MG one.
        services.AddTransient<IPdfModifier, SGCompanyFooterPdfModifier>();
        services.AddTransient<IPdfModifier, MGCompanyFooterPdfModifier>();

        //Auth
        services.AddTransient<IAuthLogoutBehaviour, VendorExtraNetAuthLogoutBehaviour>();

        //impersonate
        services.AddTransient<IImpersonateFilter, ImpersonateVendorExtraNetFilter>();

        services.AddTransient<ITenantMigrationService, Core.Services.TenantMigrationServices.VendorExtraNetTenantMigrationService>();

        //Erp service
        services.AddTransient<IErpService, EmptyErpService>();
        // A single IErpService resolution returns TestableErpService because it is registered
        // after EmptyErpService.
        services.AddTransient<IErpService, TestableErpService>();

        //testable data
        services.AddSingleton<TenantTestableInMemoryStorage>();
        services.AddSingleton<ITestableData, TestableVegetableGrowerData>();
        services.AddSingleton<ITestableData, TestableFlowerGrowerData>();
    }

    public DependencyType GetDependencyType()
    {
        // Returns All, whereas VendorExtraNetDependencyPhysicalFileResolver returns PhysicalFile.
        return DependencyType.All;
    }
}
