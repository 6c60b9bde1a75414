/*
 * Applies pending Entity Framework Core migrations to the VendorExtraNet database when Update is
 * called. It also reports a fixed module name, its own class name and a sort key of 60.1 through
 * IDatabaseUpdateConfigure and IConfigSortable.
 */
using System.Reflection;
using Microsoft.AspNetCore.Builder;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using PelveTix.Auth.Contract.ConfigEntities;
using PelveTix.Auth.Contract.Definitions;
using PelveTix.Shared.Core.Configuration;
using PelveTix.Shared.Server.Configuration;
using PelveTix.VendorExtraNet.Core.Data;

namespace PelveTix.VendorExtraNet.Server.Configuration;

public class VendorExtraNetDatabaseUpdateConfigure : IDatabaseUpdateConfigure, IConfigSortable
{
    public string GetModuleName()
    {
        return "VendorExtraNet";
    }

    public string GetName()
    {
        // Reflection returns the class that declares this method, so the result stays
        // "VendorExtraNetDatabaseUpdateConfigure" even when called on a subclass.
        return MethodBase.GetCurrentMethod()!.DeclaringType!.Name;
    }

    public double GetSortOrder()
    {
        return 60.1;
    }

    public void Update(IApplicationBuilder app, EnvironmentMode environmentMode, ILogger logger, string testTenantId, IConfigEntities configEntities)
    {
        IServiceScopeFactory serviceScopeFactory = app.ApplicationServices.GetRequiredService<IServiceScopeFactory>();
        using IServiceScope scope = serviceScopeFactory.CreateScope();
        using VendorExtraNetDatabaseManager vendorExtraNetDatabaseManager = scope.ServiceProvider.GetService<VendorExtraNetDatabaseManager>()!;

        vendorExtraNetDatabaseManager.Database.Migrate();
    }
}
