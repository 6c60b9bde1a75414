/*
 * Checks that the price and return reports' DataTable endpoints filter by date range and culture
 * code. Day gives a date offset from today in the form the endpoints take and print.
 */
using System.Text.RegularExpressions;

namespace PelveTix.VendorExtraNet.Tests.Reports;

/// <summary>
/// Dina priser dag/kultur and Returer/reklamationer as vgvendor (65000: tomato TO13/TO14 and
/// cucumber GU13; three return lines, two today with reason Övermoget, one tomorrow with Viktfel).
/// </summary>
[Collection("App")]
public class ReportTests(AppFixture app)
{
    private static string Day(int days) => DateTime.Today.AddDays(days).ToString("yyyy-MM-dd");

    [Fact]
    public async Task PricesOfARangeAndCultureHoldOnlyThoseDays()
    {
        var client = await app.SignedIn("vgvendor");

        var table = await client.GetStringAsync($"/VendorExtraNet/YourPrices/DataTable?fromDate={Day(-9)}&toDate={Day(-8)}&cultureCode=GU");
        // Distinct dates from the table cells, in order, must be exactly the two days asked for.
        var days = Regex.Matches(table, @"<td>(\d{4}-\d\d-\d\d)</td>").Select(x => x.Groups[1].Value).Distinct().Order();

        Assert.Equal(new[] { Day(-9), Day(-8) }, days);
        Assert.Contains("<td>GU13</td>", table);
        // The GU filter must exclude tomato rows.
        Assert.DoesNotContain("<td>TO13</td>", table);
    }

    [Fact]
    public async Task ReturnLinesCarryTheirReason()
    {
        var client = await app.SignedIn("vgvendor");

        // Today only with culture TO: only today's tomato lines remain, and none of them carries
        // the Viktfel reason.
        var today = await client.GetStringAsync($"/VendorExtraNet/ReturnShipments/DataTable?fromDate={Day(0)}&toDate={Day(0)}&cultureCode=TO");

        Assert.Contains("<td>Tomat RB filmad x6kg pp</td>", today);
        Assert.Contains("<td>Övermoget</td>", today);
        Assert.DoesNotContain("Viktfel", today);
    }
}
