/*
 * Handles the vendor portal's landing, claim and contact pages, and builds the vendor cookies
 * after sign-in. UpdateVendorCookie reads the active tenant from its cookie, works out which claim
 * types hold the vendor id and name for that tenant, and writes both a current-vendor and a
 * source-vendor cookie from the same values. It then sends the user back to the return URL when
 * that URL is local, and to the site root otherwise.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System.Security.Claims;
using PelveTix.Shared.Server.Configuration;
using PelveTix.Shared.Server.Helpers;
using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Code;
using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.ViewModels.Contact;
using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.WebAppServices;
using PelveTix.VendorExtraNet.Server.Helpers;

namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Controllers
{
    #region snippet
    [Area("VendorExtraNet")]
    [Authorize]
    public class HomeController : Controller
    {
        private AppSettings _appSettings;

        private readonly HomeWebAppService _homeWebAppService;

        public HomeController(AppSettings appSettings, HomeWebAppService homeWebAppService)
        {
            _appSettings = appSettings;
            _homeWebAppService = homeWebAppService;
        }

        public IActionResult Index()
        {
            return View();
        }

        public IActionResult Claim()
        {
            return View();
        }

        public IActionResult Contact()
        {
            ContactViewModel model = _homeWebAppService.GetContactViewModel();

            return View(model);
        }

        [HttpGet]
        [Authorize]
        public async Task<IActionResult> UpdateVendorCookie(string returnUrl)
        {
            // Nothing is written unless the user has claims and an active tenant cookie is set.
            // The redirect below still happens in every case.
            if (User is ClaimsPrincipal cp && cp.Claims != null)
            {
                var userClaims = cp.Claims.ToList();
                var activeTenantId = HttpContext.GetActiveTenantIdCookie();
                if (!string.IsNullOrEmpty(activeTenantId))
                {
                    var baseVendorInfo = new BaseVendorInfo();

                    var customerIdPart = AuthVendorHelper.GetCustomerIdPartFromTenantId(activeTenantId);

                    // By default the claim types have no suffix. For any tenant other than the one
                    // named below, the lowercased customer part of the tenant id is appended; for
                    // example a customer part of "ABC" gives "user_vendor_id_abc".
                    string userVendorIdClaimType = "user_vendor_id";
                    string userVendorNameClaimType = "user_vendor_name";
                    if (!activeTenantId.Equals("SG_PelveTix_Tenant_QualaTec"))
                    {
                            userVendorIdClaimType = userVendorIdClaimType + "_" + customerIdPart.ToLower();
                            userVendorNameClaimType = userVendorNameClaimType + "_" + customerIdPart.ToLower();
                    }

                    // Matching uses StartsWith, so the first claim whose type begins with the
                    // computed prefix wins. With the unsuffixed prefix, that can be any suffixed
                    // vendor claim.
                    var claimVendorId = userClaims.FirstOrDefault(x => x.Type.StartsWith(userVendorIdClaimType));
                    if (claimVendorId != null)
                    {
                        baseVendorInfo.VendorId = claimVendorId.Value;
                    }

                    var claimVendorName = userClaims.FirstOrDefault(x => x.Type.StartsWith(userVendorNameClaimType));
                    if (claimVendorName != null)
                    {
                        baseVendorInfo.VendorName = claimVendorName.Value;
                    }

                    // Both cookies get the same one-year expiry. They are built from the same
                    // BaseVendorInfo, so they start out identical. A claim that is not found
                    // leaves its field unset.
                    var cookieOptions = new CookieOptions();
                    cookieOptions.Expires = DateTimeOffset.UtcNow.AddYears(1);
                    var currentVendorInfo = new CurrentVendorInfo(baseVendorInfo);
                    HttpContext.AddCurrentVendorInfoCookie(currentVendorInfo, cookieOptions, true);

                    var sourceVendorInfo = new SourceVendorInfo(baseVendorInfo);
                    HttpContext.AddSourceVendorInfoCookie(sourceVendorInfo, cookieOptions, true);
                }
            }

            // IsLocalUrl keeps the redirect on this site; any non-local or empty returnUrl falls
            // through to the root.
            if (Url.IsLocalUrl(returnUrl))
            {
                return Redirect(returnUrl);
            }

            return LocalRedirect("~/");
        }
    }
    #endregion
}
