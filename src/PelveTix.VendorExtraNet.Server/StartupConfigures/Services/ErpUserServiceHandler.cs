/*
 * Builds the per-request parameters an ERP caller needs. ErpUserServiceHandler receives every
 * registered IErpService through injection. When a request is in progress, it picks the one whose
 * Name equals the ApiServiceMode setting and adds the active tenant cookie and the ApiDomain
 * setting. Without a request or a match it falls back to an EmptyErpService, and
 * ErpUserServiceParams carries the result.
 */
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using PelveTix.Shared.Core.Helpers.DateTimeProvider;
using PelveTix.VendorExtraNet.Core.Configuration;
using PelveTix.VendorExtraNet.Core.Erp;
using PelveTix.VendorExtraNet.Core.Definitions;
using Microsoft.Extensions.DependencyInjection;
using PelveTix.Shared.Server.Helpers;

namespace PelveTix.VendorExtraNet.Server.StartupConfigures.Services;

public class ErpUserServiceHandler : IErpUserServiceHandler
{
    private readonly IHttpContextAccessor _httpContextAccessor;
    private readonly IDateTimeProvider _dateTimeProvider;
    private readonly IWebHostEnvironment _hostingEnvironment;
    private readonly ILoggerFactory _logger;
    /// <summary>
    /// Dependency injection supplies all registered IErpService implementations here, in
    /// registration order.
    /// </summary>
    private IEnumerable<IErpService> _erpServices;
    private readonly VendorExtraNetAppSettings _vendorextranetAppSettings;

    public ErpUserServiceHandler(IHttpContextAccessor httpContextAccessor, IDateTimeProvider dateTimeProvider, IWebHostEnvironment hostingEnvironment,
        ILoggerFactory logger, IEnumerable<IErpService> erpServices, IConfiguration configuration)
    {
        _httpContextAccessor = httpContextAccessor;
        _dateTimeProvider = dateTimeProvider;
        _hostingEnvironment = hostingEnvironment;
        _logger = logger;
        _erpServices = erpServices;
        _vendorextranetAppSettings = VendorExtraNetAppSettingsHelper.GetVendorExtraNetAppSettings(configuration);
    }

    /// <summary>
    /// ErpService is non-null on every path, holding either the matched service or a new
    /// EmptyErpService. ActiveTenantId and ApiDomain stay null when there is no HttpContext, and
    /// they keep the values read when no service matches.
    /// </summary>
    public ErpUserServiceParams GetErpUserServiceParams()
    {
        ErpUserServiceParams erpUserServiceParams = new ErpUserServiceParams();
        erpUserServiceParams.DateTimeProvider = _dateTimeProvider;

        if (_httpContextAccessor.HttpContext != null)
        {
            var httpContext = _httpContextAccessor.HttpContext;

            erpUserServiceParams.ActiveTenantId = httpContext.GetActiveTenantIdCookie();
            string erpServiceName = httpContext.GetSettingStringValue(VendorExtraNetSettingsDefinition.Erp.ApiServiceMode.Key);
            erpUserServiceParams.ApiDomain = httpContext.GetSettingStringValue(VendorExtraNetSettingsDefinition.Erp.ApiDomain.Key);

            foreach (IErpService itemErpService in _erpServices)
            {
                // The comparison is culture-sensitive and case-sensitive, and the first matching
                // service wins, so with duplicate names the earlier registration is used. A null
                // setting also matches a service whose Name is null.
                if (string.Compare(itemErpService.Name, erpServiceName) == 0)
                {
                    erpUserServiceParams.ErpService = itemErpService;
                    break;
                }
            }

            if (erpUserServiceParams.ErpService == null)
            {
                erpUserServiceParams.ErpService = new EmptyErpService();
                return erpUserServiceParams;
            }
        }
        else
        {
            erpUserServiceParams.ErpService = new EmptyErpService();
            return erpUserServiceParams;
        }

        return erpUserServiceParams;
    }
}

public class ErpUserServiceParams
{
    public IErpService ErpService { get; set; }
    public string ActiveTenantId { get; set; }
    public string ApiDomain { get; set; }
    public IDateTimeProvider DateTimeProvider { get; set; }
}
