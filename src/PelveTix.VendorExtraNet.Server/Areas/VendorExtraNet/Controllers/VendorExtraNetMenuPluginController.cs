/*
 * Lets a user see and change which vendor they are acting as, using vendor ids kept in cookies.
 * VendorPersonalize reads the current and source vendor ids and asks the web app service for the
 * view model. VendorPersonalizeSelect checks the requested switch against the source vendor
 * through the same service, writes the new current-vendor cookie and then redirects.
 */
using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.WebAppServices;
using PelveTix.VendorExtraNet.Server.Helpers;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.AspNetCore.Http.HttpResults;
using Microsoft.AspNetCore.Mvc;
using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.ViewModels.CustomMenuPlugin;

namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Controllers;

/// <summary>
/// VendorExtraNetMenuPluginController
/// </summary>
[Area("VendorExtraNet")]
public class VendorExtraNetMenuPluginController : Controller
{
    private readonly VendorExtraNetMenuPluginWebAppService _customMenuPluginWebAppService;

    public VendorExtraNetMenuPluginController(VendorExtraNetMenuPluginWebAppService customMenuPluginWebAppService)
    {
        _customMenuPluginWebAppService = customMenuPluginWebAppService;
    }
    
    /// <summary>
    /// VendorPersonalize
    /// </summary>
    /// <returns></returns>
    public IActionResult VendorPersonalize()
    {
        string currentVendorId = HttpContext.GetCurrentVendorInfoCookie().VendorId;
        string sourceVendorId = HttpContext.GetSourceVendorInfoCookie().VendorId;
        VendorPersonalizeViewModel2 vendorPersonalizeViewModel2 = _customMenuPluginWebAppService.GetVendorPersonalizeViewModel2(sourceVendorId, currentVendorId);
        
        return View(vendorPersonalizeViewModel2);
    }

    /// <summary>
    /// VendorPersonalizeSelect
    /// </summary>
    /// <param name="returnUrl"></param>
    /// <param name="vendorId"></param>
    /// <param name="newVendorId"></param>
    /// <returns></returns>
    public IActionResult VendorPersonalizeSelect(string returnUrl, string vendorId, string newVendorId)
    {
        BaseVendorInfo baseVendorInfo = new BaseVendorInfo();
        var sourceVendorId = HttpContext.GetSourceVendorInfoCookie().VendorId;
        // The switch goes ahead only if the service accepts the source, old and new vendor ids
        // together. Otherwise a general exception is thrown and no cookie is written.
        if (_customMenuPluginWebAppService.ValidateVendorPersonalize2(sourceVendorId, vendorId, newVendorId))
        {
            // The new cookie expires one year after the current UTC time.
            var cookieOptions = new CookieOptions
            {
                Expires = DateTimeOffset.UtcNow.AddYears(1)
            };
            
            // Only VendorId is set on the base info before it is wrapped in CurrentVendorInfo.
            baseVendorInfo.VendorId = newVendorId;
            CurrentVendorInfo currentVendorInfo = new CurrentVendorInfo(baseVendorInfo);
            
            HttpContext.AddCurrentVendorInfoCookie(currentVendorInfo, cookieOptions, true);
            // A returnUrl that is not local to this site, including a null or empty one, is
            // ignored and the user goes to the app root instead.
            if (Url.IsLocalUrl(returnUrl))
            {
                return Redirect(returnUrl);
            }

            return LocalRedirect("~/");
        }

        throw new Exception("Error");
    }
}
