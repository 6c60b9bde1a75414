// Part of the stand-in for the PelveTix platform, which is not here: the contracts of impersonate
// filters, and the sign-in service the Account pages use (in-memory users).
using System.Security.Claims;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authentication.Cookies;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using PelveTix.Auth.Contract.Definitions;
using PelveTix.Auth.Contract.Models;
using PelveTix.Base.Server.Auth;
using PelveTix.Base.Server.Code.Impersonate;

namespace PelveTix.Shared.Server.Services;

/// <summary>Narrows and describes the users offered on the Impersonate page.</summary>
public interface IImpersonateFilter : IConfigSortable
{
    List<AuthSharedUserBaseModel> Filter(ImpersonateFilterParams impersonateFilterParams);
    string GetImpersonateDisplayOutputString(AuthSharedUserBaseModel user, IEnumerable<AuthCustomFieldModel> availableUserCustomFields);
    void AfterSuccessLogin(string userId, HttpContext httpContext);
}

/// <summary>Checks a user name and password and signs the user in or out (cookie sign-in).</summary>
public interface IAccountWebAppService
{
    Task<AccountSignInResult> SignInAsync(HttpContext httpContext, string userName, string password);
    Task SignOutAsync(HttpContext httpContext);
}

public class AccountSignInResult
{
    public bool Succeeded { get; set; }

    /// <summary>Why the sign-in failed; null when it succeeded.</summary>
    public string Error { get; set; }

    /// <summary>The signed-in user; null when the sign-in failed.</summary>
    public ClaimsPrincipal Principal { get; set; }

    /// <summary>The tenants the user belongs to (one: it becomes the active tenant; several: the user chooses).</summary>
    public List<string> TenantIds { get; set; } = new List<string>();

    public static AccountSignInResult Success(ClaimsPrincipal principal, IEnumerable<string> tenantIds)
    {
        return new AccountSignInResult
        {
            Succeeded = true,
            Principal = principal,
            TenantIds = tenantIds?.ToList() ?? new List<string>()
        };
    }

    public static AccountSignInResult Failed(string error)
    {
        return new AccountSignInResult { Succeeded = false, Error = error };
    }
}

/// <summary>
/// The platform's sign-in of the in-memory test users (AuthModeType.InMemory): user name and test
/// password of the users of every IAuthInMemoryTestData; modules derive from it to add their own
/// sign-in behaviour.
/// </summary>
public class AccountLocalWebAppService : IAccountWebAppService
{
    public const string SignInFailedMessage = "Fel användarnamn eller lösenord.";

    protected readonly IServiceProvider _serviceProvider;

    public AccountLocalWebAppService(IServiceProvider serviceProvider)
    {
        _serviceProvider = serviceProvider;
    }

    /// <summary>Signs the user in (cookie) and, when it has exactly one tenant, makes that the active tenant.</summary>
    public virtual async Task<AccountSignInResult> SignInAsync(HttpContext httpContext, string userName, string password)
    {
        InMemoryAuthStore store = _serviceProvider.GetRequiredService<InMemoryAuthStore>();
        var (user, account) = store.FindAccount(userName, password);
        if (user == null)
        {
            return AccountSignInResult.Failed(SignInFailedMessage);
        }

        return await store.SignInAsync(httpContext, user, account);
    }

    public virtual Task SignOutAsync(HttpContext httpContext)
    {
        return httpContext.SignOutAsync(CookieAuthenticationDefaults.AuthenticationScheme);
    }
}
