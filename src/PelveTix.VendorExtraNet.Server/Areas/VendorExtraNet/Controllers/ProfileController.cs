/*
 * Shows the profile page for the vendor whose id is stored in the current-vendor cookie. The
 * action is guarded by the profile policy and loads its model from ProfileWebAppService.
 */
using Microsoft.AspNetCore.Mvc;
using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.WebAppServices;
using PelveTix.VendorExtraNet.Server.Helpers;

namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Controllers
{
    #region snippet
    [Area("VendorExtraNet")]
    public class ProfileController : Controller
    {
        private readonly ProfileWebAppService _profileWebAppService;

        public ProfileController(ProfileWebAppService profileWebAppService)
        {
            this._profileWebAppService = profileWebAppService;
        }

        [Microsoft.AspNetCore.Authorization.Authorize(Policy = "Odlaportal_Policy_Profile")]
        public ActionResult VendorProfile()
        {
            var vendorId = HttpContext.GetCurrentVendorInfoCookie().VendorId;

            var model = _profileWebAppService.GetVendorProfileModel(vendorId);

            return View(model);
        }
    }
    #endregion
}
