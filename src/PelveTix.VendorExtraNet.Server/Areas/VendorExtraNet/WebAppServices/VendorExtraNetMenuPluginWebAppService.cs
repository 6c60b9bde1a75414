/*
 * Builds the vendor-switching data for a menu plugin from the vendor-to-vendor connections the ERP
 * returns for the active tenant and a source vendor. Each public method gets fresh ERP parameters
 * from the injected handler, treats a missing connection list as empty, and projects each
 * connection to a name and id pair. Two methods wrap that list in view models. The third uses it
 * to decide whether a switch from one vendor to another is allowed.
 */
namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.WebAppServices;

using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Claims;
using Microsoft.Extensions.Logging;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Authentication;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.EntityFrameworkCore;
using Swashbuckle;
using System.Text.Json;

using PelveTix.VendorExtraNet.Core.Erp.Models;
using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.ViewModels.CustomMenuPlugin;
using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Code;
using PelveTix.VendorExtraNet.Server.StartupConfigures.Services;

public class VendorExtraNetMenuPluginWebAppService
{
    private readonly ILogger<VendorExtraNetMenuPluginWebAppService> _logger;
    private readonly IErpUserServiceHandler _erpUserServiceHandler;

    public VendorExtraNetMenuPluginWebAppService(
        ILogger<VendorExtraNetMenuPluginWebAppService> logger,
        IErpUserServiceHandler erpUserServiceHandler)
    {
        _logger = logger;
        _erpUserServiceHandler = erpUserServiceHandler;
    }

    /// <summary>
    /// The connection list is fetched per call for the active tenant, so the result reflects the
    /// ERP at request time. The selected vendor id and name claim types are resolved for the same
    /// tenant.
    /// </summary>
    public VendorPersonalizeViewModel GetVendorPersonalizeViewModel(string sourceVendorId, string vendorId)
    {
        var erpUserServiceParams = _erpUserServiceHandler.GetErpUserServiceParams();

        List<VendorToVendorConnectionErpModel>? connections = erpUserServiceParams.ErpService.GetVendorToVendorConnections(erpUserServiceParams.ActiveTenantId, sourceVendorId);
        // A null list from the ERP becomes empty, so the model always carries a list and no
        // connections means an empty picker.
        connections ??= [];
        var vendorConnections = connections.Select(x => new VendorConnectionItem() { Name = x.VendorName, Id = x.VendorId }).ToList();

        var activeTenantId = erpUserServiceParams.ActiveTenantId;
        // The claim type names depend on the active tenant. The cookie names below are always set
        // to empty strings.
        var fromDbUserVendorIdClaimType = AuthVendorHelper.TryGetClaimTypeUsingCurrentTenantId(activeTenantId, "user_vendor_id");
        var fromDbUserVendorNameClaimType = AuthVendorHelper.TryGetClaimTypeUsingCurrentTenantId(activeTenantId, "user_vendor_name");

        return new VendorPersonalizeViewModel()
        {
            SourceVendorId = sourceVendorId,
            VendorId = vendorId,
            VendorConnections = vendorConnections,
            SelectedVendorIdCookieName = "",
            SelectedVendorNameCookieName = "",
            SelectedVendorIdClaimType = fromDbUserVendorIdClaimType,
            SelectedVendorNameClaimType = fromDbUserVendorNameClaimType,
        };
    }

    /// <summary>
    /// Same connection lookup and projection as the method above, but the result carries no claim
    /// type or cookie settings.
    /// </summary>
    public VendorPersonalizeViewModel2 GetVendorPersonalizeViewModel2(string sourceVendorId, string vendorId)
    {
        var erpUserServiceParams = _erpUserServiceHandler.GetErpUserServiceParams();

        var connections = erpUserServiceParams.ErpService.GetVendorToVendorConnections(erpUserServiceParams.ActiveTenantId, sourceVendorId);
        if (connections == null)
        {
            connections = [];
        }
        var vendorConnections = connections.Select(x => new VendorConnectionItem() { Name = x.VendorName, Id = x.VendorId }).ToList();

        return new VendorPersonalizeViewModel2()
        {
            SourceVendorId = sourceVendorId,
            VendorId = vendorId,
            VendorConnections = vendorConnections,
        };
    }

    /// <summary>
    /// Both the current vendor and the requested vendor must be among the source vendor's
    /// connections. For example, with connections A and B, moving from A to B returns true, while
    /// moving from A to C, or from C to B, returns false.
    /// </summary>
    public bool ValidateVendorPersonalize2(string sourceVendorId, string vendorId, string newVendorId)
    {
        _logger.LogDebug($"ValidateVendorPersonalize2: {sourceVendorId}, {vendorId}, {newVendorId}");
        var erpUserServiceParams = _erpUserServiceHandler.GetErpUserServiceParams();

        List<VendorToVendorConnectionErpModel>? connections = erpUserServiceParams.ErpService.GetVendorToVendorConnections(erpUserServiceParams.ActiveTenantId, sourceVendorId);
        // If the ERP returns no list, the check runs against an empty one and always fails.
        connections ??= [];
        var vendors = connections.Select(x => new VendorConnectionItem() { Name = x.VendorName, Id = x.VendorId }).ToList();

        _logger.LogDebug("ValidateVendorPersonalize2 vendors found: " + string.Join(", ", vendors));

        // check so that vendors contains the desired vendor
        if (vendors.Any(x => x.Id == newVendorId) && vendors.Any(x => x.Id == vendorId))
        {
            // Ids are compared with ordinal string equality, so a difference in case counts as a
            // different vendor.
            return true;
        }

        // if no, then return false

        return false;
    }
}
