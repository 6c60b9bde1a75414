using Microsoft.AspNetCore.Http;
using PelveTix.Shared.Server.Authorization;
using PelveTix.VendorExtraNet.Server.Helpers;

namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Code.AuthLoginLogoutBehaviour
{
    /// <summary>
    /// On sign-out the chosen vendor cookies go, so the next user does not inherit the vendor.
    /// </summary>
    public class VendorExtraNetAuthLogoutBehaviour : IAuthLogoutBehaviour
    {
        public void Logout(HttpContext httpContext)
        {
            httpContext.DeleteCurrentVendorInfoCookie();
            httpContext.DeleteSourceVendorInfoCookie();
        }
    }
}
