/*
 * Unit tests of the rules in TestableErpService, run without the web host. The constructor builds
 * the vegetable and flower grower test data on a clock fixed at ten o'clock on a set day. It
 * stores that data in in-memory storage under the tenant keys "veg" and "flower". Each test then
 * calls the service with a tenant key and a vendor number. xUnit creates a new instance for every
 * test, so the forecasts posted and the freight quantities updated here do not carry over into
 * other tests.
 */
using PelveTix.Shared.Core.Helpers.DateTimeProvider;
using PelveTix.VendorExtraNet.Core.Data.InMemory;
using PelveTix.VendorExtraNet.Core.Data.TestableData;
using PelveTix.VendorExtraNet.Core.Erp;
using PelveTix.VendorExtraNet.Core.Erp.Types;

namespace PelveTix.VendorExtraNet.Tests.Erp;

/// <summary>
/// The rules the pages rest on, through TestableErpService with the test tenants' data built as
/// the program builds it, on a fixed clock.
/// </summary>
public class TestableErpServiceTests
{
    /// <summary>
    /// Vendor numbers. Apple's freight documents are read from the "veg" tenant.
    /// </summary>
    private const string Vegetable = "65000", Apple = "70000", Flower = "75000";
    private static readonly DateTime Today = new DateTime(2026, 3, 12);
    private readonly TestableErpService _erp;

    public TestableErpServiceTests()
    {
        // The data builders and the service share one clock, so "today" in the data and in the
        // queries is the same day.
        var clock = new Clock();
        var storage = new TenantTestableInMemoryStorage();
        var vegetable = new TestableVegetableGrowerData(clock);
        var flower = new TestableFlowerGrowerData(clock);
        vegetable.Init();
        flower.Init();
        storage.TryAdd("veg", vegetable.TenantData);
        storage.TryAdd("flower", flower.TenantData);
        _erp = new TestableErpService(storage, clock);
    }

    [Fact]
    public void DateRangeReturnsOnlyItsDays()
    {
        // Both ends of the range are inclusive: the two days asked for are expected, and no
        // others.
        var lines = _erp.GetDeliveryStatistics("veg", Vegetable, Today.AddDays(2), Today.AddDays(3));
        var prices = _erp.GetPricesPerDayAndCulture("veg", Vegetable, Today.AddDays(-9), Today.AddDays(-8), null, null);

        Assert.Equal(new[] { Today.AddDays(2), Today.AddDays(3) }, lines.Select(x => x.DeliveryDate.Date).Distinct().Order());
        Assert.Equal(new[] { Today.AddDays(-9), Today.AddDays(-8) }, prices.Select(x => x.ExpectedReceiptDate.Date).Distinct().Order());
    }

    [Fact]
    public void CultureFilterReturnsOnlyThatCulture()
    {
        var all = _erp.GetPricesPerDayAndCulture("veg", Vegetable, Today.AddDays(-30), Today, null, null);
        var cucumbers = _erp.GetPricesPerDayAndCulture("veg", Vegetable, Today.AddDays(-30), Today, "GU", null);

        Assert.Contains(all, x => x.CultureId == "TO");
        Assert.NotEmpty(cucumbers);
        Assert.All(cucumbers, x => Assert.Equal("GU", x.CultureId));
    }

    [Fact]
    public void PostedForecastIsReadBackWithItsLeft()
    {
        // Takes the current week in the form TestErpData.YearWeek produces, and uses the first
        // forecast row as the baseline.
        var week = TestErpData.YearWeek(Today);
        var before = _erp.GetForecast("flower", Flower, week, null, null).First();

        // Raising Forecast1 by 50 must raise Left1 by the same 50. The Left value returned by the
        // post must equal what is read back afterwards.
        var posted = _erp.PostForecast("flower", Flower, week, before.Ean, before.Forecast1 + 50);
        var after = _erp.GetForecast("flower", Flower, week, null, null).Single(x => x.Ean == before.Ean);

        Assert.Equal(before.Forecast1 + 50, after.Forecast1);
        Assert.Equal(before.Left1 + 50, after.Left1);
        Assert.Equal(after.Left1, posted.Left);
    }

    [Fact]
    public void FreightDocumentOfAnotherVendorCannotBeUpdated()
    {
        var own = _erp.GetFreightDocumentsPdf("veg", Vegetable, Today)[0].DocumentNo;
        var others = _erp.GetFreightDocumentsPdf("veg", Apple, Today)[0].DocumentNo;

        // Updating another vendor's document throws "Fel leverantör". The vendor's own document
        // stores the three quantities in the order given.
        var error = Assert.ThrowsAny<Exception>(() => _erp.UpdateQuantityFreightDocument("veg", Vegetable, others, 1, 2, 3));
        _erp.UpdateQuantityFreightDocument("veg", Vegetable, own, 7, 8, 9);

        Assert.Contains("Fel leverantör", error.Message);
        var document = _erp.GetFreightDocument("veg", Vegetable, own);
        Assert.Equal((7m, 8m, 9m), (document.QtyEURPallets, document.QtyGreyPlasticPallets, document.QtyPalletsOnTruck));
    }

    [Fact]
    public void FreightDocumentNotOfTheVendorIsMissing()
    {
        var others = _erp.GetFreightDocumentsPdf("veg", Apple, Today)[0].DocumentNo;

        // Another vendor's document and a number with no document behind it, FS0, give the same
        // "Saknas" answer.
        Assert.Contains("Saknas", Assert.ThrowsAny<Exception>(() => _erp.GetFreightDocument("veg", Vegetable, others)).Message);
        Assert.Contains("Saknas", Assert.ThrowsAny<Exception>(() => _erp.GetFreightDocument("veg", Vegetable, "FS0")).Message);
    }

    [Fact]
    public void HistoricDataOnlyWhenAskedFor()
    {
        // Without the flag, a range starting seven days back returns only today's lines. Passing
        // true brings in the earlier days.
        Assert.All(_erp.GetDeliveryStatistics("veg", Vegetable, Today.AddDays(-7), Today), x => Assert.Equal(Today, x.DeliveryDate.Date));
        Assert.Contains(_erp.GetDeliveryStatistics("veg", Vegetable, Today.AddDays(-7), Today, true), x => x.DeliveryDate < Today);
    }

    [Fact]
    public void InvoiceLinesOnlyOfTheHeadersAsked()
    {
        // Restricts the lines to the listed header ids. The unfiltered call must return more lines
        // than this.
        var lines = _erp.GetPurchaseInvOrderLines("veg", Vegetable, PurchaseInvType.Invoice, new List<string> { "1001" });

        Assert.NotEmpty(lines);
        Assert.All(lines, x => Assert.Equal("1001", x.HeaderId));
        Assert.True(_erp.GetPurchaseInvOrderLines("veg", Vegetable, PurchaseInvType.Invoice).Count > lines.Count);
    }

    [Fact]
    public void UnknownVendorGetsNothing()
    {
        // A vendor with no data in the tenant gets empty lists from statistics and connections,
        // while purchase orders throw "Leverantör saknas" instead.
        Assert.Empty(_erp.GetDeliveryStatistics("veg", Flower, Today.AddDays(-7), Today.AddDays(14), true));
        Assert.Empty(_erp.GetVendorToVendorConnections("flower", Vegetable));
        Assert.Contains("Leverantör saknas", Assert.ThrowsAny<Exception>(() => _erp.GetPurchaseOrders("veg", Flower)).Message);
    }

    private class Clock : IDateTimeProvider
    {
        /// <summary>
        /// Now is ten o'clock on Today, so the date part of Now is Today.
        /// </summary>
        public DateTime Now() => Today.AddHours(10);
    }
}
