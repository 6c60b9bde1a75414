/*
 * Chooses which registered contact service handles the current request and bundles it with the
 * active tenant ID and the date-time provider. GetServiceParams reads the tenant ID from a cookie
 * whenever there is an HTTP context. For an authenticated user, it reads a setting and matches its
 * value against each service's Name. When there is no context, no authenticated user or no service
 * with that name, an EmptyContactService is set instead, so the returned ContactService is never
 * null.
 */
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using System.Collections.Generic;
using System.Linq;
using PelveTix.Shared.Core.Helpers.DateTimeProvider;
using PelveTix.Shared.Server.Helpers;
using PelveTix.VendorExtraNet.Core.Configuration;
using PelveTix.VendorExtraNet.Core.Definitions;

namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Code
{
    public class ContactInformationServiceHandler : IContactInformationServiceHandler
    {
        private readonly IHttpContextAccessor _httpContextAccessor;
        private readonly IDateTimeProvider _dateTimeProvider;
        private readonly IWebHostEnvironment _hostingEnvironment;
        private readonly ILoggerFactory _logger;
        /// <summary>
        /// Every injected contact service; GetServiceParams picks one of them by its Name.
        /// </summary>
        private IEnumerable<IContactService> _contactServices;
        private readonly VendorExtraNetAppSettings _vendorExtranetAppSettings;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="httpContextAccessor"></param>
        /// <param name="dateTimeProvider"></param>
        /// <param name="hostingEnvironment"></param>
        /// <param name="logger"></param>
        /// <param name="contactServices"></param>
        /// <param name="configuration"></param>
        public ContactInformationServiceHandler(
            IHttpContextAccessor httpContextAccessor,
            IDateTimeProvider dateTimeProvider,
            IWebHostEnvironment hostingEnvironment,
            ILoggerFactory logger,
            IEnumerable<IContactService> contactServices,
            IConfiguration configuration)
        {
            _httpContextAccessor = httpContextAccessor;
            _dateTimeProvider = dateTimeProvider;
            _hostingEnvironment = hostingEnvironment;
            _logger = logger;
            _contactServices = contactServices;
            // Settings are read from configuration once, when the handler is constructed.
            _vendorExtranetAppSettings = VendorExtraNetAppSettingsHelper.GetVendorExtraNetAppSettings(configuration);
        }

        /// <summary>
        /// Get Service Params based on setting
        /// </summary>
        /// <returns></returns>
        public ContactServiceParams GetServiceParams()
        {
            // Set before any branch so every returned object carries the provider.
            var response = new ContactServiceParams()
            {
                DateTimeProvider = _dateTimeProvider
            };

            if (_httpContextAccessor.HttpContext != null)
            {
                var httpContext = _httpContextAccessor.HttpContext;
                // Read before the authentication check, so the empty-service fallback also carries
                // the tenant ID.
                response.ActiveTenantId = httpContext.GetActiveTenantIdCookie();

                if (httpContext.User != null && httpContext.User.Identity.IsAuthenticated)
                {
                    string mode = httpContext.GetSettingStringValue(VendorExtraNetSettingsDefinition.Implementation.ContactInformation.Key);
                    
                    // When two services share a name, the first one registered wins.
                    var service = _contactServices.FirstOrDefault(x => x.Name == mode);

                    if (service != null)
                    {
                        response.ContactService = service;
                        return response;
                    }
                }
            }

            // Reached when there is no HTTP context, no authenticated user or no service matching
            // the setting.
            response.ContactService = new EmptyContactService();

            return response;
        }
    }

    /// <summary>
    /// Model for Current Service and Current Service Params
    /// </summary>
    public class ContactServiceParams
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ContactServiceParams()
        {
        }

        /// <summary>
        /// Current Contact Service
        /// </summary>
        public IContactService ContactService { get; set; }

        /// <summary>
        /// Active Tenant ID for current context
        /// </summary>
        public string ActiveTenantId { get; set; }

        /// <summary>
        /// Current DateTimeProvider
        /// </summary>
        public IDateTimeProvider DateTimeProvider { get; set; }
    }
}
