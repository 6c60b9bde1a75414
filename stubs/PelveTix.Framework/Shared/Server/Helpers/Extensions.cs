// Part of the stand-in for the PelveTix platform, which is not here: helpers on the request and
// the signed-in user (active tenant cookie, settings, name, user id, roles).
using System.Security.Claims;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using PelveTix.Auth.Contract.ConfigEntities.Applications;
using PelveTix.Shared.Server.Configuration;
using PelveTix.Shared.Server.Services.ContextSettings;

namespace PelveTix.Shared.Server.Helpers;

public static class SharedHttpContextExtensions
{
    public const string ActiveTenantIdCookieName = "ActiveTenantId";

    /// <summary>The name of the active tenant cookie: the configured cookie prefix + "ActiveTenantId".</summary>
    public static string GetActiveTenantIdCookieName(this HttpContext context)
    {
        return AppSettingsHelper.GetAppSettings().CookiesSettings.Prefix + ActiveTenantIdCookieName;
    }

    /// <summary>The id of the tenant the user works in; null when none is chosen.</summary>
    public static string GetActiveTenantIdCookie(this HttpContext context)
    {
        return context?.Request.Cookies[context.GetActiveTenantIdCookieName()];
    }

    /// <summary>Makes the tenant the active one (cookie, path /, lifetime of the sign-in).</summary>
    public static void SetActiveTenantIdCookie(this HttpContext context, string tenantId)
    {
        CookiesSettings cookiesSettings = AppSettingsHelper.GetAppSettings().CookiesSettings;
        var options = new CookieOptions { Path = "/", HttpOnly = true, Expires = DateTimeOffset.UtcNow.AddMinutes(cookiesSettings.ExpirationInMinutes) };
        if (!string.IsNullOrEmpty(cookiesSettings.Domain))
        {
            options.Domain = cookiesSettings.Domain;
        }

        context.Response.Cookies.Append(context.GetActiveTenantIdCookieName(), tenantId, options);
    }

    public static void DeleteActiveTenantIdCookie(this HttpContext context)
    {
        CookiesSettings cookiesSettings = AppSettingsHelper.GetAppSettings().CookiesSettings;
        var options = new CookieOptions { Path = "/" };
        if (!string.IsNullOrEmpty(cookiesSettings.Domain))
        {
            options.Domain = cookiesSettings.Domain;
        }

        context.Response.Cookies.Delete(context.GetActiveTenantIdCookieName(), options);
    }

    /// <summary>The setting's value for the signed-in user, else for the active tenant, else its default (as text; null when none).</summary>
    public static string GetSettingStringValue(this HttpContext context, string key)
    {
        return GetSettingValue(context, key)?.ToString();
    }

    /// <summary>As GetSettingStringValue, read as a boolean (false when missing or not a boolean).</summary>
    public static bool GetSettingBooleanValue(this HttpContext context, string key)
    {
        object value = GetSettingValue(context, key);
        return value is bool boolean ? boolean : bool.TryParse(value?.ToString(), out bool parsed) && parsed;
    }

    // Local methods
    private static object GetSettingValue(HttpContext context, string key)
    {
        IContextSettingService settings = context?.RequestServices?.GetService<IContextSettingService>();
        return settings?.GetValue(key, context.User.UserId(), context.GetActiveTenantIdCookie());
    }
}

public static class SharedClaimsPrincipalExtensions
{
    public const string RoleClaimType = "role";

    /// <summary>The user's name (claim ClaimTypes.Name); null when not signed in.</summary>
    public static string Name(this ClaimsPrincipal user)
    {
        return user?.FindFirst(ClaimTypes.Name)?.Value;
    }

    /// <summary>The user's id (claim ClaimTypes.NameIdentifier); null when not signed in.</summary>
    public static string UserId(this ClaimsPrincipal user)
    {
        return user?.FindFirst(ClaimTypes.NameIdentifier)?.Value;
    }

    /// <summary>
    /// Whether the user has a "role" (or ClaimTypes.Role) claim for the role: its RoleId, or its
    /// Name (the module's own in-memory users carry role names in their role claims).
    /// </summary>
    public static bool HasRole(this ClaimsPrincipal user, RoleConfig role)
    {
        if (user == null || role == null)
        {
            return false;
        }

        return user.Claims.Any(claim =>
            (claim.Type == RoleClaimType || claim.Type == ClaimTypes.Role)
            && ((!string.IsNullOrEmpty(role.RoleId) && claim.Value == role.RoleId)
                || (!string.IsNullOrEmpty(role.Name) && claim.Value == role.Name)));
    }
}
