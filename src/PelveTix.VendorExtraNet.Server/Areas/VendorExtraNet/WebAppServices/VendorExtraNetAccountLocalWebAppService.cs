using PelveTix.Shared.Server.Services;
using PelveTix.VendorExtraNet.Server.Helpers;

namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.WebAppServices;

/// <summary>
/// The platform's in-memory sign-in; a new sign-in drops the previous user's vendor cookies, so
/// the vendor is taken again from the new user's claims.
/// </summary>
public class VendorExtraNetAccountLocalWebAppService : AccountLocalWebAppService
{
    public VendorExtraNetAccountLocalWebAppService(IServiceProvider serviceProvider) : base(serviceProvider)
    {
    }

    public override async Task<AccountSignInResult> SignInAsync(HttpContext httpContext, string userName, string password)
    {
        var result = await base.SignInAsync(httpContext, userName, password);
        if (result.Succeeded)
        {
            httpContext.DeleteCurrentVendorInfoCookie();
            httpContext.DeleteSourceVendorInfoCookie();
        }

        return result;
    }
}
