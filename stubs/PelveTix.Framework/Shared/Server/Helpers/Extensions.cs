// Part of the stand-in for the PelveTix platform, which is not here: helpers on the request and
// the signed-in user (active tenant cookie, settings, name, user id, roles).
using System.Security.Claims;
using Microsoft.AspNetCore.Http;
using PelveTix.Auth.Contract.ConfigEntities.Applications;
using PelveTix.Shared.Server.Configuration;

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

    // Placeholder (phase 2): the user's value, else the active tenant's, else the default.
    public static string GetSettingStringValue(this HttpContext context, string key)
    {
        return null;
    }

    // Placeholder (phase 2): as GetSettingStringValue, read as a boolean.
    public static bool GetSettingBooleanValue(this HttpContext context, string key)
    {
        return false;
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
