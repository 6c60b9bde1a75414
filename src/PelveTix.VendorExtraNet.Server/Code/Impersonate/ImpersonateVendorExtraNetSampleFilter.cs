/*
 * Impersonation filter for the sample setup. It passes every active user through unfiltered and
 * uses the base class label. It does nothing after login, and sorts after the main vendor extranet
 * filter at 60.1.
 */
using System.Collections.Generic;
using System.Reflection;
using PelveTix.Auth.Contract.Models;
using PelveTix.Auth.Contract.Services;
using PelveTix.Base.Server.Code.Impersonate;
using PelveTix.Shared.Core.Definitions;
using PelveTix.Shared.Server.Helpers;
using PelveTix.Shared.Server.Services;
using PelveTix.VendorExtraNet.Core.Definitions;
using Microsoft.AspNetCore.Http;

namespace PelveTix.VendorExtraNet.Server.Code.Impersonate;

public class ImpersonateVendorExtraNetSampleFilter : ImpersonateBaseFilter, IImpersonateFilter
{
    public string GetModuleName()
    {
        return "VendorExtraNet";
    }

    public string GetName()
    {
        return MethodBase.GetCurrentMethod().DeclaringType.Name;
    }

    public double GetSortOrder()
    {
        return 60.1;
    }

    public List<AuthSharedUserBaseModel> Filter(ImpersonateFilterParams impersonateFilterParams)
    {
        // Returns the incoming active-user list itself, with no role check, unlike the vendor
        // extranet filter.
        return impersonateFilterParams.ActiveUsers;
    }

    public string GetImpersonateDisplayOutputString(AuthSharedUserBaseModel user , IEnumerable<AuthCustomFieldModel> availableUserCustomFields)
    {
        // Defers to the shared labelling in ImpersonateBaseFilter, so no vendor suffixes are added
        // here.
        return base.GetImpersonateDisplayOutputString(user, availableUserCustomFields);
    }

    public void AfterSuccessLogin(string userId, HttpContext httpContext)
    {
        // Nothing needed in this module, at the moment
    }
}
