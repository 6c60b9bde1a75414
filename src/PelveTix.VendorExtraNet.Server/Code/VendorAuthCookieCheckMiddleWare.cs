/*
 * Middleware that keeps signed-in users with an active tenant cookie away from normal pages until
 * a valid current vendor cookie exists. Such requests are redirected to the vendor-selection
 * action with the original path as return target. Anonymous requests, users without a tenant, and
 * requests with a valid vendor cookie go on to the next delegate.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using PelveTix.Shared.Server.Helpers;
using PelveTix.VendorExtraNet.Server.Helpers;

namespace PelveTix.VendorExtraNet.Server.Code;

public class VendorAuthCookieCheckMiddleWare
{
    private readonly RequestDelegate _next;

    public VendorAuthCookieCheckMiddleWare(RequestDelegate next)
    {
        _next = next;
    }

    public async Task InvokeAsync(HttpContext context)
    {
        // Check if user has selected a vendor that is still valid in this context..
        if (context.User != null && context.User.Identity != null)
        {
            var isSignedIn = context.User.Identity.IsAuthenticated;
            if (isSignedIn)
            {
                var path = context.Request.Path.Value;
                var vendorCookie = context.GetCurrentVendorInfoCookie();
                var currentTenantId = context.GetActiveTenantIdCookie();
                // Both conditions must hold. A user who has not chosen a tenant yet is left alone
                // here, so tenant selection can run first.
                if (vendorCookie.IsValid == false && !string.IsNullOrEmpty(currentTenantId))
                {
                    // Letting "/UpdateVendorCookie" through stops the redirect below from looping
                    // onto itself. Tenant and error pages, plus static assets matched by
                    // extension, also pass. The checks are case-sensitive substring and suffix
                    // tests on the path.
                    if
                    (
                        path!.Contains("/ChooseTenantSignedIn") ||
                        path.Contains("/ChoosedTenantSignedIn")
                        || path.Contains("/AccessDenied") ||
                        path.Contains("/TenantNotActive") ||
                        path.Contains("/UpdateVendorCookie") ||
                        path.EndsWith(".js") ||
                        path.EndsWith(".css") ||
                        path.EndsWith(".js.map") ||
                        path.EndsWith(".png") ||
                        path.EndsWith(".woff") ||
                        path.EndsWith(".woff2") ||
                        path.EndsWith(".ico")
                    )
                    {
                        // These are already ok, or static files which can be loaded anyway..
                    }
                    else
                    {
                        // Not ok
                        var afterLoginUrl = path;
                        // Only the path goes into ReturnUrl, not the query string. Example:
                        // "/VendorExtraNet/Settlements" redirects to
                        // "/VendorExtraNet/Home/UpdateVendorCookie?ReturnUrl=/VendorExtraNet/Settlements".
                        context.Response.Redirect($"/VendorExtraNet/Home/UpdateVendorCookie?ReturnUrl=" + afterLoginUrl);
                        // Returning here ends the pipeline for this request, so no later
                        // middleware or controller runs.
                        return;
                    }
                }
            }
        }

        await _next.Invoke(context);
    }
}
