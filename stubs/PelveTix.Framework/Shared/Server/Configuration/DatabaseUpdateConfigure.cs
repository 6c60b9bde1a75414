// Part of the stand-in for the PelveTix platform, which is not here: a module's database update
// step (e.g. migrations), run by the host at start.
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Logging;
using PelveTix.Auth.Contract.ConfigEntities;
using PelveTix.Auth.Contract.Definitions;
using PelveTix.Shared.Core.Configuration;

namespace PelveTix.Shared.Server.Configuration;

public interface IDatabaseUpdateConfigure : IConfigSortable
{
    void Update(IApplicationBuilder app, EnvironmentMode environmentMode, ILogger logger, string testTenantId, IConfigEntities configEntities);
}
