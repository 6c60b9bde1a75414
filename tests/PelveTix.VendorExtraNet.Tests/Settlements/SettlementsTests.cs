/*
 * Checks settlements as vgvendor sees them: invoice headers with their total, invoice details with
 * merged freight lines, credit details, order lines without a unit price, widget counts, page
 * routes and an exported PDF. HTML is scraped with regexes tied to the markup's cell order.
 * Amounts are parsed and formatted with sv-SE, which uses a comma decimal and a non-breaking-space
 * group separator. The PDF test runs its own KestrelApp on a real port instead of using the shared
 * fixture's client.
 */
using System.Globalization;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using PelveTix.VendorExtraNet.Server;

namespace PelveTix.VendorExtraNet.Tests.Settlements;

/// <summary>
/// Settlements as vgvendor (vendor 65000) sees them on the Test ERP data: five invoices 1000..1004,
/// each with two 4410 freight lines (-100 and -85 pallets), and four order lines without a price.
/// </summary>
[Collection("App")]
public class SettlementsTests(AppFixture app)
{
    private const string Url = "/VendorExtraNet/Settlements/";

    private static readonly CultureInfo Swedish = new("sv-SE");

    /// <summary>
    /// Entities are decoded first, then the number is parsed as sv-SE; for example "9 480,00"
    /// becomes 9480.00.
    /// </summary>
    private static decimal Number(string text) => decimal.Parse(WebUtility.HtmlDecode(text), NumberStyles.Number, Swedish);

    [Fact]
    public async Task InvoiceHeadersListTheVendorsInvoicesWithTheSumOfTheirAmounts()
    {
        var html = await (await app.SignedIn("vgvendor")).GetStringAsync(Url + "GetPurchaseInvoiceHeaders?accounting=false");

        // Captures the document number from the first cell and the vendor from the fourth.
        var rows = Regex.Matches(html, @"<td>(\d+)</td><td>[^<]*</td><td>[^<]*</td><td>(\d+)</td>");
        // Invoices are listed newest number first.
        Assert.Equal(new[] { "1004", "1003", "1002", "1001", "1000" }, rows.Select(m => m.Groups[1].Value));
        Assert.All(rows, m => Assert.Equal("65000", m.Groups[2].Value));
        var amounts = Regex.Matches(html, "class=\"amount\">([^<]+)<").Select(m => Number(m.Groups[1].Value)).ToList();
        Assert.Equal(5, amounts.Count);
        // The total cell must equal the sum of the five row amounts in N2 sv-SE form.
        Assert.Equal(amounts.Sum().ToString("N2", Swedish), WebUtility.HtmlDecode(Regex.Match(html, "class=\"total\">([^<]+)<").Groups[1].Value));
    }

    [Fact]
    public async Task InvoiceDetailsMergeTheFreightLinesIntoOneLinePerDirection()
    {
        var html = await (await app.SignedIn("vgvendor")).GetStringAsync(Url + "GetPurchaseInvoiceDetails?documentNo=1000&accountingPresentation=false");

        // The lazy .*? stops at the first </tr>, and Singleline lets it cross lines, so each match
        // is one row holding a 4410 cell.
        var freight = Regex.Matches(html, @">4410</td>.*?</tr>", RegexOptions.Singleline);
        Assert.Single(freight);
        Assert.Contains("Fraktkostnad per pall", freight[0].Value);
        // The two freight lines of -100 and -85 pallets merge into one line of -185; "0.##" prints
        // it without decimals.
        Assert.Contains($">{(-185m).ToString("0.##", Swedish)} ST<", freight[0].Value);
    }

    [Fact]
    public async Task CreditDetailsShowTheVendorsDocumentNumber()
    {
        var html = await (await app.SignedIn("vgvendor")).GetStringAsync(Url + "GetCreditInvoiceDetails?documentNo=1000&accountingPresentation=false");

        // The invoice-number cell of the credit shows the vendor's number, 65000.
        Assert.Matches("Fakturanr</td><td[^>]*>65000<", html);
    }

    [Fact]
    public async Task NotAccountableSettlementsListExactlyTheLinesWithoutAUnitPrice()
    {
        var client = await app.SignedIn("vgvendor");
        var html = await client.GetStringAsync(Url + "GetOngoingSettlements?requestedPeriod=1&noneAccountableRows=true");
        var json = await client.GetStringAsync(Url + "GetOngoingSettlementsStatus?requestedPeriod=1&noneAccountableRows=true");

        var rows = Regex.Matches(html, @"<tr>\s*<td>[^<]*</td><td>(\d+)</td>").Select(m => m.Groups[1].Value);
        // The four priceless order lines each show 300 in their second cell.
        Assert.Equal(new[] { "300", "300", "300", "300" }, rows);
        var lines = JsonDocument.Parse(json).RootElement.GetProperty("purchaseOrderLines").EnumerateArray().ToList();
        Assert.Equal(4, lines.Count);
        // The status JSON carries the same four lines, each with unit price 0.
        Assert.All(lines, line => Assert.Equal(0m, line.GetProperty("unitPrice").GetDecimal()));
    }

    [Fact]
    public async Task WidgetsCountAndLinkToTheirPanel()
    {
        var html = await (await app.SignedIn("vgvendor")).GetStringAsync(Url + "WidgetNotDeductible");

        // The widget links to panel2 of the settlements page and shows the count 4 in bold.
        Assert.Matches(@"href=""/VendorExtraNet/Settlements/Index\?openPanel=panel2""[\s\S]*>4</b>\s*Ej avräkningsbara", html);
    }

    /// <summary>
    /// Each URL must render HTML matching its pattern: an opened panel, the settlements part from
    /// both controllers, and the PDF export page loading it.
    /// </summary>
    [Theory]
    [InlineData(Url + "Index?openPanel=panel3", "<details open=\"open\">\\s*<summary>Avräkningar")]
    [InlineData(Url + "ShowSettlements", "<h2>Avräkningar</h2>")]
    [InlineData("/VendorExtraNet/PurchaseInvoice/ShowSettlements", "<h2>Avräkningar</h2>")]
    [InlineData("/VendorExtraNet/Export/Pdf?load=/VendorExtraNet/Settlements/ShowSettlements", "data-load=\"/VendorExtraNet/Settlements/ShowSettlements\"")]
    public async Task PagesShow(string url, string pattern)
    {
        Assert.Matches(pattern, await (await app.SignedIn("vgvendor")).GetStringAsync(url));
    }

    [Fact]
    public async Task PdfButtonOfAnInvoiceGivesAPdfWithTheInvoiceAndTheFooter()
    {
        // The server is disposed at the end of the test through using.
        using var server = new KestrelApp();
        server.StartServer();
        var client = server.CreateClient();
        await client.SignIn("vgvendor", "vgvendor");
        var list = await client.GetStringAsync(Url + "GetPurchaseInvoiceHeaders?accounting=false");
        // documentNo%3d1000 is the URL-encoded documentNo=1000 inside the link's query, picking
        // invoice 1000's PDF link.
        var pdfLink = Regex.Match(list, "href=\"(/VendorExtraNet/Export/DownloadPdf[^\"]*documentNo%3d1000[^\"]*)\"").Groups[1].Value;

        // Latin1 maps each byte to one character, so the PDF's text can be searched as a string.
        var pdf = Encoding.Latin1.GetString(await client.GetByteArrayAsync(pdfLink));

        Assert.StartsWith("%PDF", pdf);
        Assert.Contains("Avräkning 1000", pdf);
        Assert.Contains("(-185 LD)", pdf);
        // The amount uses the non-breaking space that sv-SE puts between thousands.
        Assert.Contains("(9\u00A0480,00)", pdf);
        Assert.Contains("Exempelhandeln Norden", pdf);
    }

    /// <summary>The program on a free real port (DownloadPdf fetches its page over the network), on the fixture's database.</summary>
    private class KestrelApp : WebApplicationFactory<Program>
    {
        /// <summary>
        /// Port 0 lets the system pick a free port.
        /// </summary>
        public KestrelApp() => UseKestrel(0);

        protected override void ConfigureWebHost(IWebHostBuilder builder) => builder.UseEnvironment("Development");
    }
}
