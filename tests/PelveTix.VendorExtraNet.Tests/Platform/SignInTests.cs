/*
 * Covers sign-in and what follows from its claims: the vendor shown on pages, the
 * VendorExtraNet_CurrentVendorInfo cookie, the menu per tenant feature, and denial by role.
 * Clients come from the fixture either signed in or anonymous, and SignIn posts the login form for
 * an anonymous one.
 */
using System.Net;

namespace PelveTix.VendorExtraNet.Tests.Platform;

/// <summary>Sign-in, the vendor cookie, the menu by role and setting, and policies.</summary>
[Collection("App")]
public class SignInTests
{
    private readonly AppFixture _app;

    public SignInTests(AppFixture app)
    {
        _app = app;
    }

    [Fact]
    public async Task A_grower_signs_in_and_the_pages_show_the_vendor_of_the_claims()
    {
        var client = await _app.SignedIn("vgvendor");

        var profile = await client.GetStringAsync("/VendorExtraNet/Profile/VendorProfile");

        Assert.Contains("65000", profile);
        Assert.Contains("Grönsaks Test Odlaren", profile);
    }

    [Fact]
    public async Task A_vendor_cookie_that_the_program_did_not_encrypt_is_made_again_from_the_claims()
    {
        var client = _app.Anonymous();
        await client.SignIn("vgvendor", "vgvendor");
        var forged = new HttpRequestMessage(HttpMethod.Get, "/VendorExtraNet/Profile/VendorProfile");
        // The cookie value is plain JSON naming vendor 70000, not a value the program encrypted.
        forged.Headers.Add("Cookie", "VendorExtraNet_CurrentVendorInfo=" + Uri.EscapeDataString("{\"VendorId\":\"70000\",\"IsValid\":true}"));

        var response = await client.SendAsync(forged);
        var offSite = await client.GetAsync("/VendorExtraNet/Home/UpdateVendorCookie?ReturnUrl=https://example.com/");

        // The unreadable cookie sends the request to UpdateVendorCookie, returning to the page
        // asked for, with an empty body, so nothing is rendered for the forged vendor.
        Assert.Equal("/VendorExtraNet/Home/UpdateVendorCookie?ReturnUrl=/VendorExtraNet/Profile/VendorProfile", response.Headers.Location?.OriginalString);
        Assert.Empty(await response.Content.ReadAsStringAsync());
        // A ReturnUrl on another host is not followed; the redirect goes to "/".
        Assert.Equal("/", offSite.Headers.Location!.OriginalString);
        // A normal request afterwards shows the vendor of the claims again.
        Assert.Contains("Grönsaks Test Odlaren", await client.GetStringAsync("/VendorExtraNet/Profile/VendorProfile"));
    }

    [Fact]
    public async Task A_wrong_password_signs_nobody_in()
    {
        // Redirects are followed so that the final URL shows where an unauthenticated home request
        // ends up.
        var client = _app.Anonymous(followRedirects: true);

        var response = await client.SignIn("vgvendor", "wrong");
        var home = await client.GetAsync("/VendorExtraNet/Home/Index");

        Assert.Contains("Fel användarnamn eller lösenord", await response.Content.ReadAsStringAsync());
        Assert.Contains("/Account/Login", home.RequestMessage!.RequestUri!.AbsolutePath);
    }

    [Fact]
    public async Task The_menu_shows_the_forecast_only_where_the_tenant_has_the_feature()
    {
        var vegetableMenu = await (await _app.SignedIn("vgvendor")).GetStringAsync("/VendorExtraNet/Home/Index");
        var flowerMenu = await (await _app.SignedIn("fgvendor")).GetStringAsync("/VendorExtraNet/Home/Index");

        // The forecast link depends on the tenant's feature: missing for the vegetable tenant,
        // present for the flower tenant.
        Assert.DoesNotContain("href=\"/VendorExtraNet/Forecast\"", vegetableMenu);
        Assert.Contains("href=\"/VendorExtraNet/Forecast\"", flowerMenu);
        Assert.Contains("Vegetable Grower Test Company", vegetableMenu);
    }

    [Fact]
    public async Task An_employee_is_denied_the_settlements()
    {
        var client = await _app.SignedIn("vgemployee");

        var widget = await client.GetAsync("/VendorExtraNet/Settlements/WidgetActive");
        var home = await client.GetStringAsync("/VendorExtraNet/Home/Index");

        // The redirect ends on the access-denied page, and the next line shows that page answers
        // with 403.
        Assert.Contains("/Account/AccessDenied", widget.RequestMessage!.RequestUri!.AbsolutePath);
        Assert.Equal(HttpStatusCode.Forbidden, widget.StatusCode);
        // The employee's menu also lacks the settlements link.
        Assert.DoesNotContain("/VendorExtraNet/Settlements/Index", home);
    }
}
