/*
 * Integration tests of the delivery pages and widgets, run against the shared App fixture and its
 * database. Each request signs in as vgvendor through the fixture's SignedIn helper. It then reads
 * an HTML fragment of the CurrentDeliveries controller for a range of days counted from today. The
 * tests check that fragment with regular expressions, so they depend on the exact markup of cells
 * and headings. Day offsets keep the expectations in step with the test data, which is also dated
 * from the clock.
 */
using System.Globalization;
using System.Text.RegularExpressions;

namespace PelveTix.VendorExtraNet.Tests.CurrentDeliveries;

/// <summary>
/// The Leveranser pages and the Home deliveries widgets, signed in as vgvendor, on the vegetable
/// grower's Test ERP data (dated from the clock).
/// </summary>
[Collection("App")]
public class CurrentDeliveriesTests
{
    private readonly AppFixture _app;

    public CurrentDeliveriesTests(AppFixture app)
    {
        _app = app;
    }

    /// <summary>
    /// Formats the local date the given number of days from today as yyyy-MM-dd, the form used both
    /// in the query string and in the date cells. For example, Day(-1) is yesterday's date.
    /// </summary>
    private static string Day(int days) => DateTime.Today.AddDays(days).ToString("yyyy-MM-dd");

    /// <summary>
    /// Signs in again on every call and returns the body as a string. The extra query text is
    /// appended as it is, so it must begin with "&amp;".
    /// </summary>
    private async Task<string> Get(string action, int from, int to, string more = "")
    {
        var client = await _app.SignedIn("vgvendor");
        return await client.GetStringAsync($"/VendorExtraNet/CurrentDeliveries/{action}?fromDate={Day(from)}&toDate={Day(to)}{more}");
    }

    /// <summary>
    /// Counts the opening row tags and subtracts one for the header row. For example, a header row
    /// plus three data rows gives 4 matches and therefore 3.
    /// </summary>
    private static int Rows(string html) => Regex.Matches(html, "<tr").Count - 1;

    [Fact]
    public async Task DataTableListsTheLinesOfTheChosenDaysOnly()
    {
        var html = await Get("DataTable", 1, 2);
        var outside = await Get("DataTable", 30, 31);

        // Duplicate and out-of-order dates are folded away, so the assertion requires both chosen
        // days to be present and no other day.
        var dates = Regex.Matches(html, @"<td>(\d{4}-\d\d-\d\d)</td>").Select(m => m.Groups[1].Value).Distinct().Order();
        Assert.Equal(new[] { Day(1), Day(2) }, dates);
        Assert.DoesNotContain("<th>Kund</th>", html);
        Assert.Contains("Inga leveranser", outside);
        Assert.DoesNotContain("<td>", outside);
    }

    [Fact]
    public async Task PageOpenedWithBothDatesLoadsTheTableAtOnce()
    {
        var client = await _app.SignedIn("vgvendor");

        Assert.Contains("data-autoload", await client.GetStringAsync($"/VendorExtraNet/CurrentDeliveries/Index?fromDate={Day(0)}&toDate={Day(1)}"));
        Assert.DoesNotContain("data-autoload", await client.GetStringAsync("/VendorExtraNet/CurrentDeliveries/Index"));
    }

    [Fact]
    public async Task AggregatedTableJoinsTwoLinesOfOneArticleDayAndPalletType()
    {
        var lines = await Get("DataTable", 1, 1);
        var aggregated = await Get("AggregatedDataTable", 1, 1);

        // Picks an aggregated row whose last cell, the number of joined lines, is 2. Group 1
        // captures the article and group 2 the summed quantity in LD.
        var row = Regex.Match(aggregated, @"<td>(\w+)</td><td>[^<]*</td><td>[^<]*</td>\s*<td>[^<]*</td><td>(\d+) LD</td><td>2</td>");
        Assert.True(row.Success, aggregated);
        // Finds that article's rows in the line table. The invariant culture is used because the
        // quantities are written with a dot as the decimal separator.
        var quantities = Regex.Matches(lines, $@"<td>{row.Groups[1].Value}</td><td>[^<]*</td>\s*<td>[^<]*</td><td>([\d.]+) LD</td>")
            .Select(m => decimal.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture)).ToList();
        Assert.Equal(2, quantities.Count);
        Assert.Equal(quantities.Sum(), decimal.Parse(row.Groups[2].Value));
        // Every line must fall into exactly one aggregated row, so the counts in the last cells of
        // the aggregated rows add up to the number of line rows.
        Assert.Equal(Rows(lines), Regex.Matches(aggregated, @"<td>(\d+)</td>\s*</tr>").Sum(m => int.Parse(m.Groups[1].Value)));
    }

    [Fact]
    public async Task HidingCrossedOutLinesDropsTheReservedLines()
    {
        var all = await Get("StatisticsDataTable", 0, 6, "&hideCrossedOutLines=false");
        var shown = await Get("StatisticsDataTable", 0, 6, "&hideCrossedOutLines=true");

        Assert.Contains("line-through", all);
        Assert.DoesNotContain("line-through", shown);
        // Each crossed-out row is expected to carry exactly one line-through mark, so hiding them
        // removes that many rows.
        Assert.Equal(Rows(all) - Regex.Matches(all, "line-through").Count, Rows(shown));
        Assert.Contains("Already printed<br>Quantity of pallets changed", shown);
    }

    [Fact]
    public async Task ArticleOverviewHasOneHeadingPerArticle()
    {
        var html = await Get("ArticleDeliveriesDataTable", 0, 2, "&hideCrossedOutLines=true");

        // Each article heading is a th element with a colspan, and its code is read up to the
        // first space. The expected list fixes both the articles and their order.
        var articles = Regex.Matches(html, @"<th colspan=""\d"">(\w+) ").Select(m => m.Groups[1].Value).ToList();
        Assert.Equal(new[] { "GU13", "TO13", "TO14" }, articles);
        Assert.Contains("Date has changed", html);
    }

    [Fact]
    public async Task WidgetTodayCountsTheDaysPalletsAvailableForPackaging()
    {
        var shown = await Get("StatisticsDataTable", 0, 0, "&hideCrossedOutLines=true");
        var client = await _app.SignedIn("vgvendor");
        var widget = await client.GetStringAsync("/VendorExtraNet/CurrentDeliveries/WidgetToday");

        // Adds up the second numeric cell of each of today's shown rows, which holds the pallets.
        // The widget must show the same total.
        var pallets = Regex.Matches(shown, @"<td>\d+</td><td>(\d+)</td><td>\d+ LD</td>").Sum(m => int.Parse(m.Groups[1].Value));
        Assert.True(pallets > 0);
        Assert.Contains($"<strong>{pallets}</strong> pallar", widget);
        // The link appears HTML-encoded in the markup, which is why the ampersand is written as
        // &amp;.
        Assert.Contains($"Statistics?fromDate={Day(0)}&amp;toDate={Day(0)}", widget);
    }

    [Fact]
    public async Task WidgetNextTwoWeeksHasARowForEachOfTheFourteenDays()
    {
        var client = await _app.SignedIn("vgvendor");
        var widget = await client.GetStringAsync("/VendorExtraNet/CurrentDeliveries/WidgetNextTwoWeeks");

        // Day(0) through Day(13), in order. The widget's date cells must be exactly these dates,
        // with no gaps and no extra days.
        Assert.Equal(Enumerable.Range(0, 14).Select(Day), Regex.Matches(widget, @"<td>(\d{4}-\d\d-\d\d)</td>").Select(m => m.Groups[1].Value));
        Assert.Contains($"Statistics?fromDate={Day(0)}&amp;toDate={Day(13)}", widget);
    }
}
