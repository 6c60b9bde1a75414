// Part of the stand-in for the PelveTix platform, which is not here: the base of impersonate
// filters and what the Impersonate page passes to them.
using System.Security.Claims;
using PelveTix.Auth.Contract.Models;

namespace PelveTix.Base.Server.Code.Impersonate;

public class ImpersonateBaseFilter
{
    /// <summary>The user's display name (empty when it has none).</summary>
    public string GetImpersonateDisplayOutputString(AuthSharedUserBaseModel user, IEnumerable<AuthCustomFieldModel> availableUserCustomFields)
    {
        return user?.DisplayName ?? string.Empty;
    }
}

public class ImpersonateFilterParams
{
    /// <summary>The users that may be impersonated, before filtering.</summary>
    public List<AuthSharedUserBaseModel> ActiveUsers { get; set; } = new List<AuthSharedUserBaseModel>();

    /// <summary>The signed-in user who impersonates.</summary>
    public ClaimsPrincipal User { get; set; }
}
