/*
 * Checks the program as assembled: anonymous users are sent to login, migrations have run at
 * startup, demo data is set up for a tenant, and every controller of the VendorExtraNet area can
 * be built from the DI container. The demo-data test removes the vegetable grower tenant from
 * TenantTestableInMemoryStorage and injects it again, so it ends with the two vendors other tests
 * expect.
 */
using System.Net;
using System.Reflection;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using PelveTix.VendorExtraNet.Core.Data;
using PelveTix.VendorExtraNet.Core.Data.DataImporters.DemoTest;
using PelveTix.VendorExtraNet.Core.Data.InMemory;
using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Controllers;

namespace PelveTix.VendorExtraNet.Tests.Platform;

/// <summary>The program as Program and Startup join it: start, database, demo data, its controllers.</summary>
[Collection("App")]
public class StartTests
{
    private readonly AppFixture _app;

    public StartTests(AppFixture app)
    {
        _app = app;
    }

    [Fact]
    public async Task Serves_the_sign_in_form_and_sends_anonymous_users_there()
    {
        var client = _app.Anonymous();

        var login = await client.GetStringAsync("/Account/Login");
        var home = await client.GetAsync("/VendorExtraNet/Home/Index");

        Assert.Contains("name=\"Password\"", login);
        // The anonymous client does not follow the redirect, so the 302 and its Location stay
        // visible.
        Assert.Equal(HttpStatusCode.Redirect, home.StatusCode);
        Assert.Contains("/Account/Login", home.Headers.Location!.ToString());
    }

    [Fact]
    public void Start_has_created_the_message_tables()
    {
        using var scope = _app.Services.CreateScope();
        var database = scope.ServiceProvider.GetRequiredService<VendorExtraNetDatabaseManager>().Database;

        // No pending migrations and at least one applied one show that start brought the database
        // up to date.
        Assert.Empty(database.GetPendingMigrations());
        Assert.NotEmpty(database.GetAppliedMigrations());
    }

    [Fact]
    public void Demo_data_setup_stores_the_vegetable_growers_two_vendors()
    {
        const string tenantId = "VGTEST_PelveTix_Tenant_VegetableGrower";
        using var scope = _app.Services.CreateScope();
        var storage = _app.Services.GetRequiredService<TenantTestableInMemoryStorage>();
        storage.Remove(tenantId);

        new VendorExtraNetDemoTestDataSetup().InjectData(scope.ServiceProvider, tenantId);

        Assert.Equal(new[] { "65000", "70000" }, storage.Get(tenantId).VendorInfos.Select(x => x.VendorId));
    }

    [Fact]
    public void Every_controller_of_the_area_is_built_from_the_programs_container()
    {
        // Reflection over the server assembly finds every Controller subclass whose Area attribute
        // is VendorExtraNet.
        var controllers = typeof(HomeController).Assembly.GetTypes()
            .Where(x => typeof(Controller).IsAssignableFrom(x) && x.GetCustomAttribute<AreaAttribute>()?.RouteValue == "VendorExtraNet")
            .ToList();
        using var scope = _app.Services.CreateScope();

        // More than ten controllers keeps Assert.All from passing on an empty list if the filter
        // matched nothing.
        Assert.True(controllers.Count > 10);
        // ActivatorUtilities resolves each constructor parameter from the scope and throws if one
        // is not registered.
        Assert.All(controllers, x => Assert.NotNull(ActivatorUtilities.CreateInstance(scope.ServiceProvider, x)));
    }
}
