// Part of the stand-in for the PelveTix platform, which is not here: the contracts of impersonate
// filters and of the sign-in service the Account pages use.
using System.Security.Claims;
using Microsoft.AspNetCore.Http;
using PelveTix.Auth.Contract.Definitions;
using PelveTix.Auth.Contract.Models;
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
/// The platform's sign-in of the in-memory test users (AuthModeType.InMemory); modules derive
/// from it to add their own sign-in behaviour.
/// </summary>
public class AccountLocalWebAppService : IAccountWebAppService
{
    protected readonly IServiceProvider _serviceProvider;

    public AccountLocalWebAppService(IServiceProvider serviceProvider)
    {
        _serviceProvider = serviceProvider;
    }

    public virtual Task<AccountSignInResult> SignInAsync(HttpContext httpContext, string userName, string password)
    {
        return Task.FromResult(AccountSignInResult.Failed("Not implemented yet"));
    }

    public virtual Task SignOutAsync(HttpContext httpContext)
    {
        return Task.CompletedTask;
    }
}
