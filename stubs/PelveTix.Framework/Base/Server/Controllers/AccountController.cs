// Part of the stand-in for the PelveTix platform, which is not here: the sign-in pages (log in,
// choose the active tenant, log out, access denied).
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using PelveTix.Auth.Contract.Models;
using PelveTix.Shared.Core.Models.Auth.InMemory;
using PelveTix.Shared.Server.Authorization;
using PelveTix.Shared.Server.Helpers;
using PelveTix.Shared.Server.Services;

namespace PelveTix.Base.Server.Controllers;

public class LoginViewModel
{
    public string UserName { get; set; }
    public string Password { get; set; }
    public string ReturnUrl { get; set; }
    public string Error { get; set; }
}

public class ChooseTenantViewModel
{
    public List<AuthTenantModel> Tenants { get; set; } = new List<AuthTenantModel>();
    public string ActiveTenantId { get; set; }
    public string ReturnUrl { get; set; }
}

public class AccountController : Controller
{
    private readonly IAccountWebAppService _accountWebAppService;
    private readonly IEnumerable<IAuthLogoutBehaviour> _logoutBehaviours;

    public AccountController(IAccountWebAppService accountWebAppService, IEnumerable<IAuthLogoutBehaviour> logoutBehaviours)
    {
        _accountWebAppService = accountWebAppService;
        _logoutBehaviours = logoutBehaviours;
    }

    [HttpGet]
    [AllowAnonymous]
    public IActionResult Login(string returnUrl)
    {
        return View(new LoginViewModel { ReturnUrl = returnUrl });
    }

    /// <summary>Signs in; a user with several tenants goes on to choose one, the others to the return URL (local) or the start page.</summary>
    [HttpPost]
    [AllowAnonymous]
    public async Task<IActionResult> Login(LoginViewModel model)
    {
        AccountSignInResult result = await _accountWebAppService.SignInAsync(HttpContext, model.UserName, model.Password);
        if (!result.Succeeded)
        {
            return View(new LoginViewModel { UserName = model.UserName, ReturnUrl = model.ReturnUrl, Error = result.Error });
        }

        if (result.TenantIds.Count > 1)
        {
            return RedirectToAction(nameof(ChooseTenantSignedIn), new { returnUrl = model.ReturnUrl });
        }

        return RedirectToLocal(model.ReturnUrl);
    }

    [HttpGet]
    [Authorize]
    public IActionResult ChooseTenantSignedIn(string returnUrl)
    {
        return View(new ChooseTenantViewModel { Tenants = GetUserTenants(), ActiveTenantId = HttpContext.GetActiveTenantIdCookie(), ReturnUrl = returnUrl });
    }

    /// <summary>Makes one of the user's tenants the active tenant.</summary>
    [HttpPost]
    [Authorize]
    public IActionResult ChoosedTenantSignedIn(string tenantId, string returnUrl)
    {
        if (!GetUserTenants().Any(x => x.TenantId == tenantId))
        {
            return RedirectToAction(nameof(ChooseTenantSignedIn), new { returnUrl });
        }

        HttpContext.SetActiveTenantIdCookie(tenantId);
        return RedirectToLocal(returnUrl);
    }

    [HttpGet]
    [HttpPost]
    [AllowAnonymous]
    public async Task<IActionResult> Logout()
    {
        foreach (IAuthLogoutBehaviour logoutBehaviour in _logoutBehaviours)
        {
            logoutBehaviour.Logout(HttpContext);
        }

        await _accountWebAppService.SignOutAsync(HttpContext);
        HttpContext.DeleteActiveTenantIdCookie();
        return RedirectToAction(nameof(Login));
    }

    [AllowAnonymous]
    public IActionResult AccessDenied()
    {
        Response.StatusCode = StatusCodes.Status403Forbidden;
        return View();
    }

    // Local methods
    private List<AuthTenantModel> GetUserTenants()
    {
        return AuthInMemoryClaimTypes.ReadTenants(User.Claims.Select(x => new AddUpdateAuthInMemoryClaimModel { Type = x.Type, Value = x.Value }));
    }

    private IActionResult RedirectToLocal(string returnUrl)
    {
        return LocalRedirect(Url.IsLocalUrl(returnUrl) ? returnUrl : BaseStartup.StartPath);
    }
}
