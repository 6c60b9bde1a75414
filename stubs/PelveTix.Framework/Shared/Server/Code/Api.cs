// Part of the stand-in for the PelveTix platform, which is not here: the Swagger document
// description of a module's API.
using Microsoft.OpenApi;

namespace PelveTix.Shared.Server.Code.Api;

public static class SwaggerHelper
{
    public static OpenApiInfo GetOpenApiModuleInfo(string moduleName)
    {
        return new OpenApiInfo
        {
            Title = "PelveTix " + moduleName + " API",
            Version = moduleName?.ToLowerInvariant(),
            Description = "The " + moduleName + " module's API."
        };
    }
}
