/*
 * Drives the platform's admin endpoints against the module: impersonation, tenant export,
 * extermination and import, demo data restore, the GDPR anonymizing hosted service and Swagger.
 * State is checked straight in TenantTestableInMemoryStorage, keyed by tenant id, to see what the
 * HTTP calls did to the in-memory tenant data. The anonymizing test instead seeds MessageItems
 * through IVendorExtraNetStorage and runs one pass of the service itself.
 */
using System.Net;
using Microsoft.Extensions.DependencyInjection;
using PelveTix.Base.Server.Services;
using PelveTix.VendorExtraNet.Core.Data;
using PelveTix.VendorExtraNet.Core.Data.Entities.Message;
using PelveTix.VendorExtraNet.Core.Data.InMemory;

namespace PelveTix.VendorExtraNet.Tests.Platform;

/// <summary>What the platform calls on the module: impersonation, tenant migration, anonymizing, Swagger.</summary>
[Collection("App")]
public class AdminTests
{
    private const string VegetableGrower = "VGTEST_PelveTix_Tenant_VegetableGrower";
    private readonly AppFixture _app;

    public AdminTests(AppFixture app)
    {
        _app = app;
    }

    [Fact]
    public async Task An_admin_impersonates_a_grower_and_sees_the_growers_vendor()
    {
        var admin = await _app.SignedIn("vgadmin");
        // The list is fetched before impersonating; it must offer the grower but not the super
        // admin.
        var list = await admin.GetStringAsync("/Admin/Impersonate");

        // After impersonation the admin's pages act as the grower, so the profile shows vendor
        // 65000.
        await admin.PostForm("/Admin/Impersonate", ("userId", "PelveTix_Auth_User_TESTVG0001"));
        var profile = await admin.GetStringAsync("/VendorExtraNet/Profile/VendorProfile");

        Assert.Contains("VendorExtraNet Vegtable Grower User", list);
        Assert.DoesNotContain("VendorExtraNet Super Admin User", list);
        Assert.Contains("65000", profile);
    }

    [Fact]
    public async Task A_grower_may_not_impersonate()
    {
        var response = await (await _app.SignedIn("vgvendor")).GetAsync("/Admin/Impersonate");

        // A grower gets a plain 403 rather than the list.
        Assert.Equal(HttpStatusCode.Forbidden, response.StatusCode);
    }

    [Fact]
    public async Task An_exported_tenant_comes_back_after_extermination()
    {
        const string service = "VendorExtraNetTenantMigrationService";
        var admin = await _app.SignedIn("vgadmin");
        var storage = _app.Services.GetRequiredService<TenantTestableInMemoryStorage>();

        // Export returns the tenant's data as JSON, which is posted back unchanged to Import after
        // extermination.
        var json = await admin.GetStringAsync($"/Admin/TenantMigration/Export?service={service}");
        await admin.PostForm("/Admin/TenantMigration/Exterminate", ("service", service));
        // Counted between the two calls, this shows that extermination emptied the vendor infos.
        var exterminated = storage.Get(VegetableGrower).VendorInfos.Count;
        await admin.PostForm("/Admin/TenantMigration/Import", ("service", service), ("json", json));

        Assert.Equal(0, exterminated);
        // Import restores both vendors in their original order.
        Assert.Equal(new[] { "65000", "70000" }, storage.Get(VegetableGrower).VendorInfos.Select(x => x.VendorId));
    }

    [Fact]
    public async Task Restoring_the_demo_data_leaves_the_tenant_as_after_the_start()
    {
        var admin = await _app.SignedIn("vgadmin");
        var storage = _app.Services.GetRequiredService<TenantTestableInMemoryStorage>();

        // Restore runs twice; the unchanged counts show a second restore adds no duplicates.
        await admin.PostForm("/Admin/DemoData/Restore");
        await admin.PostForm("/Admin/DemoData/Restore");

        Assert.Equal(new[] { "65000", "70000" }, storage.Get(VegetableGrower).VendorInfos.Select(x => x.VendorId));
        Assert.Equal(3, storage.Get(VegetableGrower).Countries.Count);
    }

    [Fact]
    public async Task Messages_deleted_long_ago_are_anonymized_and_recent_ones_are_not()
    {
        using var scope = _app.Services.CreateScope();
        var storage = scope.ServiceProvider.GetRequiredService<IVendorExtraNetStorage>();
        // Deleted 60 days ago, against 1 day for the next item, so the anonymizing cut-off must
        // lie between them.
        var old = storage.Add(new MessageItem(VegetableGrower) { Topic = "Gammalt", Message = "x", Sender = "y", CreatedUtc = DateTime.Now.AddDays(-90), ModifiedUtc = DateTime.Now, DeletedUtc = DateTime.Now.AddDays(-60) });
        var recent = storage.Add(new MessageItem(VegetableGrower) { Topic = "Nytt", Message = "x", Sender = "y", CreatedUtc = DateTime.Now, ModifiedUtc = DateTime.Now, DeletedUtc = DateTime.Now.AddDays(-1) });
        storage.SaveChanges();

        // The service is picked out of the registered hosted services and run once with no
        // cancellation, so the test does not wait for its schedule.
        await _app.Services.GetServices<Microsoft.Extensions.Hosting.IHostedService>().OfType<GdprAnonymizingService>().Single().AnonymizeAsync(default);

        // Reads through a storage from a new scope, separate from the one that added the items.
        using var check = _app.Services.CreateScope().ServiceProvider.GetRequiredService<IVendorExtraNetStorage>();
        // Anonymizing replaces the topic with "-".
        Assert.Equal("-", check.MessageItems.Single(x => x.Id == old.Id).Topic);
        Assert.Equal("Nytt", check.MessageItems.Single(x => x.Id == recent.Id).Topic);
    }

    [Fact]
    public async Task Swagger_serves_the_modules_document()
    {
        // The Swagger document is served without signing in.
        var response = await _app.Anonymous().GetAsync("/swagger/vendorextranet/swagger.json");

        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
    }
}
