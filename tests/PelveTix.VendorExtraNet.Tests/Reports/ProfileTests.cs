/*
 * Checks the profile page and switching vendors through the menu plugin as vgvendor. A switch is a
 * GET to VendorPersonalizeSelect carrying the current and the new vendor id; afterwards the
 * profile page shows whichever vendor is current.
 */
using System.Text.RegularExpressions;

namespace PelveTix.VendorExtraNet.Tests.Reports;

/// <summary>
/// Profil and the vendor switch as vgvendor (65000), who may switch to the apple grower 70000.
/// </summary>
[Collection("App")]
public class ProfileTests(AppFixture app)
{
    [Fact]
    public async Task ProfileShowsTheVendorAndItsCountry()
    {
        var client = await app.SignedIn("vgvendor");

        var profile = await client.GetStringAsync("/VendorExtraNet/Profile/VendorProfile");

        // Each value sits in its own dd cell: name, country with code, and the last field.
        Assert.Contains("<dd>Grönsaks Test Odlaren</dd>", profile);
        Assert.Contains("<dd>Sverige (SE)</dd>", profile);
        Assert.Contains("<dd>Test</dd>", profile);
    }

    [Fact]
    public async Task SwitchToAConnectedVendorShowsItsData()
    {
        var client = await app.SignedIn("vgvendor");

        var home = await client.GetStringAsync("/VendorExtraNet/Home/Index");
        // The switch page's URL is taken from the home menu link, found by its text, so the test
        // follows the menu's own route.
        var page = await client.GetStringAsync(Regex.Match(home, "<a href=\"([^\"]+)\">Byt leverantör</a>").Groups[1].Value);
        await client.GetAsync("/VendorExtraNet/VendorExtraNetMenuPlugin/VendorPersonalizeSelect?returnUrl=/&vendorId=65000&newVendorId=70000");
        var profile = await client.GetStringAsync("/VendorExtraNet/Profile/VendorProfile");

        Assert.Contains("newVendorId=70000\">70000 – Äppel Test Odlaren</a>", page);
        Assert.Contains("<dd>Äppel Test Odlaren</dd>", profile);
    }

    [Fact]
    public async Task SwitchToAnUnconnectedVendorIsRefused()
    {
        var client = await app.SignedIn("vgvendor");

        // Vendor 75000 is not connected to this user, so the switch must fail and the profile keep
        // vendor 65000.
        var response = await client.GetAsync("/VendorExtraNet/VendorExtraNetMenuPlugin/VendorPersonalizeSelect?returnUrl=/&vendorId=65000&newVendorId=75000");
        var profile = await client.GetStringAsync("/VendorExtraNet/Profile/VendorProfile");

        Assert.False(response.IsSuccessStatusCode);
        Assert.Contains("<dd>Grönsaks Test Odlaren</dd>", profile);
    }
}
