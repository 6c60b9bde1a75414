/*
 * Checks that news and market information lists filter by year, and that product specifications
 * are open only to a user allowed every activity. Years scrapes the year of each date printed
 * inside <small>, so the tests compare the listed items' years without parsing whole dates.
 */
using System.Text.RegularExpressions;

namespace PelveTix.VendorExtraNet.Tests.News;

/// <summary>
/// News and market information through the program, with the module's Test CMS services.
/// </summary>
[Collection("App")]
public class NewsTests
{
    private readonly AppFixture _app;

    public NewsTests(AppFixture app) => _app = app;

    /// <summary>
    /// Only a four-digit group followed by "-" counts, so other &lt;small&gt; text is skipped.
    /// </summary>
    private static IEnumerable<string> Years(string html) => Regex.Matches(html, "<small>(\\d{4})-").Select(m => m.Groups[1].Value);

    [Fact]
    public async Task NewsOfAYearListsOnlyThatYear()
    {
        var client = await _app.SignedIn("vgvendor");
        Assert.Contains("<option value=\"2020\">", await client.GetStringAsync("/VendorExtraNet/News/Widget"));

        // The Test CMS news for 2020 gives exactly three items, all of that year.
        Assert.Equal(new[] { "2020", "2020", "2020" }, Years(await client.GetStringAsync("/VendorExtraNet/News/NewsList?year=2020")));
    }

    [Fact]
    public async Task MarketInformationOfAYearListsOnlyThatYearAndTheLatestAtMostFive()
    {
        var client = await _app.SignedIn("vgforeman");
        // Last year is taken relative to the clock, so the test follows the current date.
        var year = (DateTime.Now.Year - 1).ToString();
        Assert.Contains($"<option value=\"{year}\">", await client.GetStringAsync("/VendorExtraNet/MarketInformation/Index"));

        var ofYear = Years(await client.GetStringAsync("/VendorExtraNet/MarketInformation/GetMarketInformationByRequestedYear?filter=" + year));
        Assert.NotEmpty(ofYear);
        Assert.All(ofYear, x => Assert.Equal(year, x));
        // filter=0 asks for no particular year, and the list is capped at five items.
        Assert.Equal(5, Years(await client.GetStringAsync("/VendorExtraNet/MarketInformation/GetMarketInformationByRequestedYear?filter=0")).Count());
    }

    [Fact]
    public async Task ProductSpecificationsAreForTheHolderOfEveryActivityOnly()
    {
        var foreman = await (await _app.SignedIn("vgforeman")).GetAsync("/VendorExtraNet/MarketInformation/ProductSpecifications");
        var superAdmin = await _app.SignedIn("vesuperadmin");
        // The super admin must choose the vegetable tenant before the module's pages apply to it.
        await superAdmin.PostForm("/Account/ChoosedTenantSignedIn", ("tenantId", "VGTEST_PelveTix_Tenant_VegetableGrower"));

        // The foreman is redirected, so the final request URI is the access-denied page.
        Assert.Equal("/Account/AccessDenied", foreman.RequestMessage!.RequestUri!.AbsolutePath);
        Assert.Contains("<h1>Produktspecifikationer</h1>", await superAdmin.GetStringAsync("/VendorExtraNet/MarketInformation/ProductSpecifications"));
    }
}
