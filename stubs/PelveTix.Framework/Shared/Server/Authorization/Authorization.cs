// Part of the stand-in for the PelveTix platform, which is not here: what a module does when a
// user signs out (e.g. deleting its own cookies).
using Microsoft.AspNetCore.Http;

namespace PelveTix.Shared.Server.Authorization;

public interface IAuthLogoutBehaviour
{
    void Logout(HttpContext httpContext);
}
