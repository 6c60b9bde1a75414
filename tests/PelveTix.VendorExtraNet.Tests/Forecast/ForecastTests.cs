/*
 * Integration tests of the forecast pages, run against the shared App fixture as fgvendor. One
 * test posts a forecast as JSON and reads it back in the filtered table. Another checks the week
 * headings across a year end, and a third checks that an export reports no errors. Week holds the
 * current ISO week as year times 100 plus week; for example, week 11 of 2026 gives 202611.
 */
using System.Globalization;
using System.Net.Http.Json;
using System.Text.Json;

namespace PelveTix.VendorExtraNet.Tests.Forecast;

/// <summary>
/// Prognos as fgvendor (75000, culture BL with the articles BL13 and BL14, EAN 7350000000001/2),
/// whose forecasts run six weeks from the current one.
/// </summary>
[Collection("App")]
public class ForecastTests(AppFixture app)
{
    private static readonly int Week = ISOWeek.GetYear(DateTime.Today) * 100 + ISOWeek.GetWeekOfYear(DateTime.Today);

    [Fact]
    public async Task SavedForecastShowsInTheTableWithItsLeft()
    {
        var client = await app.SignedIn("fgvendor");

        var index = await client.GetStringAsync("/VendorExtraNet/Forecast/Index");
        // The left value returned by the save is later matched against the table row.
        var saved = await client.PostAsJsonAsync("/VendorExtraNet/Forecast/SaveForecast", new { ForecastId = "7350000000002", Week, Forecast = 987 });
        var left = (await saved.Content.ReadFromJsonAsync<JsonElement>()).GetProperty("left").GetInt32();
        var table = await client.GetStringAsync($"/VendorExtraNet/Forecast/DataTable?weekNr={Week}&cultureId=BL&subCultureId=BL14");

        Assert.Contains("<option value=\"BL\">Blommor</option>", index);
        Assert.Contains("<option value=\"BL14\" data-culture=\"BL\">Blomma 7kg TO05</option>", index);
        // Ties the input holding 987 for this week to the row's third numeric cell, which must
        // equal the returned left value. \s* allows for the line break between cells.
        Assert.Matches($"data-week=\"{Week}\" value=\"987\" /></td>\\s*<td>\\d+</td><td>\\d+</td><td>{left}</td>", table);
        // The BL14 filter leaves out the row of the other EAN.
        Assert.DoesNotContain("7350000000001", table);
        Assert.Contains("/VendorExtraNet/Forecast/Index", await client.GetStringAsync("/VendorExtraNet/Forecast/Widget"));
    }

    [Fact]
    public async Task ThreeWeeksRunIntoTheNewYear()
    {
        var client = await app.SignedIn("fgvendor");

        // A table starting at week 52 of 2026 shows three weeks. ISO 8601 gives 2026 a week 53, so
        // the third heading is week 1 of 2027.
        var table = await client.GetStringAsync("/VendorExtraNet/Forecast/DataTable?weekNr=202652");

        Assert.Contains("Vecka 52 (2026)</th>", table);
        Assert.Contains("Vecka 53 (2026)</th>", table);
        Assert.Contains("Vecka 1 (2027)</th>", table);
    }

    [Fact]
    public async Task ExportAnswersWithoutErrors()
    {
        var client = await app.SignedIn("fgvendor");

        // Posts a form with a recipient and a range of two weeks, from the current week to the
        // next.
        var response = await client.PostForm("/VendorExtraNet/Forecast/ExportForecast", ("email", "odlare@example.com"), ("from", Week.ToString()), ("to", (Week + 1).ToString()));

        // A successful export answers with an empty errors array.
        Assert.Equal(0, (await response.Content.ReadFromJsonAsync<JsonElement>()).GetProperty("errors").GetArrayLength());
    }
}
