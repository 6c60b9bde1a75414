/*
 * Checks the Home pages as signed-in growers: the contact page, the claims page, and which
 * overview boxes each role gets. Each box is recognised by its data-load URL, so the assertions
 * follow the widget route rather than its rendered content.
 */
namespace PelveTix.VendorExtraNet.Tests.Home;

[Collection("App")]
public class HomeTests
{
    private readonly AppFixture _app;

    public HomeTests(AppFixture app)
    {
        _app = app;
    }

    [Fact]
    public async Task ContactListsTheVegetableGrowerTenantsPersons()
    {
        var client = await _app.SignedIn("vgvendor");

        Assert.Contains("Nils Nilsson", await client.GetStringAsync("/VendorExtraNet/Home/Contact"));
    }

    [Fact]
    public async Task ClaimListsTheSignedInUsersClaims()
    {
        var client = await _app.SignedIn("vgvendor");

        Assert.Contains("user_vendor_id_vgtest", await client.GetStringAsync("/VendorExtraNet/Home/Claim"));
    }

    [Fact]
    public async Task OverviewShowsOnlyTheBoxesTheUserMaySee()
    {
        var vendor = await (await _app.SignedIn("vgvendor")).GetStringAsync("/VendorExtraNet/Home/Index");
        var foreman = await (await _app.SignedIn("vgforeman")).GetStringAsync("/VendorExtraNet/Home/Index");

        Assert.Contains("data-load=\"/VendorExtraNet/CurrentDeliveries/WidgetToday\"", vendor);
        Assert.Contains("data-load=\"/VendorExtraNet/Settlements/WidgetOngoing\"", vendor);
        // The foreman gets no delivery widgets at all but still gets the settlements and news
        // boxes.
        Assert.DoesNotContain("CurrentDeliveries/Widget", foreman);
        Assert.Contains("data-load=\"/VendorExtraNet/Settlements/WidgetOngoing\"", foreman);
        Assert.Contains("data-load=\"/VendorExtraNet/News/Widget\"", foreman);
    }
}
