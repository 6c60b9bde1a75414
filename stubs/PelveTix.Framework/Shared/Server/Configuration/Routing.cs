// Part of the stand-in for the PelveTix platform, which is not here: a module's routes, mapped by
// the host.
using Microsoft.AspNetCore.Routing;

namespace PelveTix.Shared.Server.Configuration;

public interface IRoutingDefinition
{
    void MapRoutes(IEndpointRouteBuilder endpoints);
}
