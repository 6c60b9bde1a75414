/*
 * Drives the freight-document, quality-report and PDF endpoints over HTTP as the signed-in
 * vgvendor, and checks the HTML, JSON and PDF bytes they return. Each test asks the shared
 * AppFixture for a fresh signed-in client, but all tests share the fixture's data.
 * SavedPalletCountsAreFetchedAgain writes pallet counts onto FS6500004, so any other reader of
 * that document sees 11, 12 and 13. Date-bound assertions compare against Today, a yyyy-MM-dd
 * string fixed once when the class is first used.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;

namespace PelveTix.VendorExtraNet.Tests.Freight;

/// <summary>
/// Fraktsedlar, Kvalitet and Ändra fraktsedel as vgvendor (65000) on the Test ERP data, whose
/// freight documents FS6500001..06 fall two a day on the last three days.
/// </summary>
[Collection("App")]
public class FreightDocumentTests(AppFixture app)
{
    /// <summary>
    /// The yyyy-MM-dd form is the one the list pages print in their options and accept in
    /// shipmentDate and selectedDate, so one string serves both the query and the assertions.
    /// </summary>
    private static readonly string Today = DateTime.Today.ToString("yyyy-MM-dd");

    [Fact]
    public async Task DocumentsOfADateAreListedAndOpenAsPdf()
    {
        var client = await app.SignedIn("vgvendor");

        // Without shipmentDate the page still offers today as an option, but it must carry no
        // data-load attribute, so no item list loads before a date is chosen.
        var empty = await client.GetStringAsync("/VendorExtraNet/FreightDocument/List");
        // With shipmentDate the same option comes back selected, and the page points data-load at
        // DocumentItems for that date, which is then fetched directly.
        var page = await client.GetStringAsync("/VendorExtraNet/FreightDocument/List?shipmentDate=" + Today);
        var list = await client.GetStringAsync("/VendorExtraNet/FreightDocument/DocumentItems?selectedDate=" + Today);
        var pdf = await client.GetAsync("/VendorExtraNet/OpenPdfFile/Index?documentType=1&documentNo=FS6500001");

        Assert.Contains($"<option>{Today}</option>", empty);
        Assert.DoesNotContain("data-load", empty);
        Assert.Contains($"<option selected=\"selected\">{Today}</option>", page);
        Assert.Contains("data-load=\"/VendorExtraNet/FreightDocument/DocumentItems?selectedDate=" + Today, page);
        // Two adjacent cells pin both the pairing of document and transport number and their
        // column order.
        Assert.Contains("<td>FS6500002</td><td>T6500002</td>", list);
        Assert.Contains("Sample Warehouse</td><td>GR4101</td>", list);
        // The data has two documents a day, so FS6500003 belongs to another day and its absence
        // shows that the date filter holds.
        Assert.DoesNotContain("FS6500003", list);
        Assert.Equal("application/pdf", pdf.Content.Headers.ContentType!.MediaType);
        // The %PDF header proves that real PDF bytes came back, not just a PDF content type.
        Assert.StartsWith("%PDF", await pdf.Content.ReadAsStringAsync());
    }

    [Fact]
    public async Task QualityReportsOfADateAreListedAndDownloaded()
    {
        var client = await app.SignedIn("vgvendor");
        // Yesterday's date, the day on which KR6500001 is expected and KR6500004 is not.
        var date = DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd");

        var list = await client.GetStringAsync("/VendorExtraNet/Quality/DocumentItems?selectedDate=" + date);
        // With download=true the response must name the file in Content-Disposition, which is
        // asserted below.
        var pdf = await client.GetAsync("/VendorExtraNet/OpenPdfFile/Index?documentType=4&download=true&documentNo=KR6500001");

        Assert.Contains("<td>KR6500001</td><td>" + date, list);
        Assert.DoesNotContain("KR6500004", list);
        Assert.Equal("KR6500001.pdf", pdf.Content.Headers.ContentDisposition!.FileName);
        Assert.StartsWith("%PDF", await pdf.Content.ReadAsStringAsync());
    }

    [Fact]
    public async Task UnknownPdfAnswersWithoutAFile()
    {
        var client = await app.SignedIn("vgvendor");

        // An unknown number must give 404 rather than an empty or broken file.
        var response = await client.GetAsync("/VendorExtraNet/OpenPdfFile/Index?documentType=1&documentNo=FS7000001");

        Assert.Equal(HttpStatusCode.NotFound, response.StatusCode);
    }

    [Fact]
    public async Task SavedPalletCountsAreFetchedAgain()
    {
        var client = await app.SignedIn("vgvendor");

        // The save answers with JSON whose errors array is empty when the counts are accepted.
        var saved = await client.PostForm("/VendorExtraNet/FreightDocument/SaveChangeFreightDocument", ("freight", "FS6500004"), ("eur", "11"), ("gray", "12"), ("seats", "13"));
        // The fetch renders the edit form, whose inputs must hold the stored values.
        var fetched = await client.GetStringAsync("/VendorExtraNet/FreightDocument/FetchChangeFreightDocument?freight=FS6500004");

        Assert.Equal(0, (await saved.Content.ReadFromJsonAsync<JsonElement>()).GetProperty("errors").GetArrayLength());
        Assert.Contains("name=\"eur\" value=\"11\"", fetched);
        Assert.Contains("name=\"gray\" value=\"12\"", fetched);
        Assert.Contains("name=\"seats\" value=\"13\"", fetched);
    }

    [Fact]
    public async Task UnknownOrForeignDocumentIsRefused()
    {
        var client = await app.SignedIn("vgvendor");

        // FS0 matches no document; the page must give a not-found text naming vendor 65000 and
        // must not render the eur input.
        var unknown = await client.GetStringAsync("/VendorExtraNet/FreightDocument/FetchChangeFreightDocument?freight=FS0");
        // FS7000001 gets a different refusal from FS0: the error names the signed-in vendor as not
        // allowed to change it.
        var foreign = await client.PostForm("/VendorExtraNet/FreightDocument/SaveChangeFreightDocument", ("freight", "FS7000001"), ("eur", "1"), ("gray", "1"), ("seats", "1"));

        Assert.Contains("Kunde inte hitta någon fraktsedel för 65000 med nr FS0", unknown);
        Assert.DoesNotContain("name=\"eur\"", unknown);
        var errors = (await foreign.Content.ReadFromJsonAsync<JsonElement>()).GetProperty("errors");
        Assert.Equal("Inloggad leverantör (65000) får inte lov att ändra på FS7000001", errors[0].GetString());
    }
}
