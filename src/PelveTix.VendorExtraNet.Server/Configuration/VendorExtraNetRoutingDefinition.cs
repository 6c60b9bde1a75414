/*
 * Maps the VendorExtraNet area route, where missing segments default to Home and Index. For
 * example, /VendorExtraNet reaches HomeController.Index and /VendorExtraNet/YourPrices reaches
 * YourPricesController.Index.
 */
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Routing;
using PelveTix.Shared.Server.Configuration;

namespace PelveTix.VendorExtraNet.Server.Configuration;

/// <summary>
/// The VendorExtraNet area's route: /VendorExtraNet/{controller}/{action}/{id?}.
/// </summary>
public class VendorExtraNetRoutingDefinition : IRoutingDefinition
{
    public void MapRoutes(IEndpointRouteBuilder endpoints)
    {
        endpoints.MapAreaControllerRoute(
            name: "VendorExtraNet",
            areaName: "VendorExtraNet",
            pattern: "VendorExtraNet/{controller=Home}/{action=Index}/{id?}");
    }
}
