using System.Globalization;
using PdfSharpCore.Drawing;
using PdfSharpCore.Pdf;
using PelveTix.Shared.Core.Helpers.DateTimeProvider;
using PelveTix.VendorExtraNet.Core.Data.InMemory;
using PelveTix.VendorExtraNet.Core.Data.TestableData;
using PelveTix.VendorExtraNet.Core.Definitions.TenantVendor.Types;
using PelveTix.VendorExtraNet.Core.Erp.Models;
using PelveTix.VendorExtraNet.Core.Erp.Types;

namespace PelveTix.VendorExtraNet.Core.Erp;

/// <summary>
/// Process-wide, unsynchronised list shared by every tenant and request. Concurrent writers need
/// their own locking. TestableFlowerGrowerData seeds it on Init and gives its vendor copies.
/// </summary>
public static class TestErpData
{
    public static List<ForecastTestModel> Forecasts = new();

    /// <summary>
    /// Weeks are kept as ISO year and week in one number, yyyyww, as the forecast page sends them.
    /// </summary>
    public static int YearWeek(DateTime date) => ISOWeek.GetYear(date) * 100 + ISOWeek.GetWeekOfYear(date);

    public class ForecastTestModel : IEntityCloneable
    {
        public string Ean { get; set; }
        public string ArticleDescription { get; set; }
        public int Week { get; set; }
        public int Forecast { get; set; }
        public int Booked { get; set; }
        public int Ordered { get; set; }

        public string SubCultureId { get; set; }
        public string CultureId { get; set; }
        /// <summary>
        /// Remaining quantity. It can go negative when bookings and orders exceed the forecast, for
        /// example 10 - (6 + 7) = -3.
        /// </summary>
        public int Left => Forecast - (Booked + Ordered);

        public object Clone()
        {
            return MemberwiseClone();
        }
    }

}

/// <summary>
/// Test link. Every read comes from the tenant's in-memory TenantData, per vendor through
/// VendorInfo, filtered by the call's arguments; the freight and forecast writes change that data.
/// An unknown tenant or vendor gives empty results, except GetPurchaseOrders, which throws
/// "Leverantör saknas" as the ERP does.
/// </summary>
public class TestableErpService : IErpService
{
    private readonly TenantTestableInMemoryStorage _testableInMemoryStorage;
    private readonly IDateTimeProvider _dateTimeProvider;
    public const string ServiceName = "Test";

    public TestableErpService (TenantTestableInMemoryStorage testableInMemoryStorage, IDateTimeProvider dateTimeProvider)
    {
        _testableInMemoryStorage = testableInMemoryStorage;
        _dateTimeProvider = dateTimeProvider;
    }

    public string Name => ServiceName;
    public bool IsTestable => true;

    public VendorErpModel GetVendor(string tenantId, string vendorId)
    {
        var info = VendorData(tenantId, vendorId);
        return info.Vendor;
    }

    public CountryErpModel GetCountry(string tenantId, string countryCode)
    {
        return CountryData(tenantId, countryCode);
    }

    /// <summary>
    /// Lines whose receipt day lies between the two dates' days; an empty culture or sub-culture
    /// code does not filter. A sub-culture is an article in the test data, so it is matched against
    /// ArticleId. The lines are the stored instances, so a caller that changes one changes the test
    /// data.
    /// </summary>
    public List<PricePerDayAndCultureErpModel> GetPricesPerDayAndCulture(string tenantId, string vendorId, DateTime fromDate, DateTime toDate, string cultureCode, string subCultureCode)
    {
        var info = VendorData(tenantId, vendorId);
        return info.PricesPerDayAndCulture.Where(x => InRange(x.ExpectedReceiptDate, fromDate, toDate) && Matches(x.CultureId, cultureCode) && Matches(x.ArticleId, subCultureCode)).ToList();
    }


    /// <summary>
    /// Lines whose delivery day lies between the two dates' days. Return lines carry no culture, so
    /// an article belongs to the culture its number starts with (TO13 to TO); an empty culture code
    /// does not filter.
    /// </summary>
    public List<ReturnShipmentsErpModel> GetReturnShipmentsByVendorAndDates(string tenantId, string vendorId, DateTime fromDate, DateTime toDate, string cultureCode)
    {
        var info = VendorData(tenantId, vendorId);
        return info.ReturnShipments.Where(x => InRange(x.RequestedDeliveryDate, fromDate, toDate) && (string.IsNullOrEmpty(cultureCode) || x.No.StartsWith(cultureCode))).ToList();
    }

    /// <summary>
    /// The ERP mails the export; here it answers with the stored forecasts of the weeks from weekFrom
    /// to weekTo. The email is not used.
    /// </summary>
    public ForecastExportResponseErpModel ExportForecast(string tenantId, string vendorId, int weekFrom, int weekTo, string email)
    {
        var info = VendorData(tenantId, vendorId);
        lock (info.Forecasts)
        {
            return new ForecastExportResponseErpModel { Forecasts = info.Forecasts.Where(x => x.Week >= weekFrom && x.Week <= weekTo).Select(ToResponse).ToList() };
        }
    }

    /// <summary>
    /// The same lines as GetCurrentDeliveries; the page joins them itself.
    /// </summary>
    public List<CurrentDeliveriesErpModel> GetAggregatedCurrentDeliveries(string tenantId, string vendorId, DateTime fromDate, DateTime toDate, bool getHistoricData = false)
    {
        return GetCurrentDeliveries(tenantId, vendorId, fromDate, toDate, getHistoricData);
    }

    /// <summary>
    /// Lines whose receipt day lies between the two dates' days; without getHistoricData the days
    /// before the clock's today are left out.
    /// </summary>
    public List<CurrentDeliveriesErpModel> GetCurrentDeliveries(string tenantId, string vendorId, DateTime fromDate, DateTime toDate, bool getHistoricData = false)
    {
        return VendorData(tenantId, vendorId).CurrentDeliveries.Where(x => InPeriod(x.RequestedReceiptDate, fromDate, toDate, getHistoricData)).ToList();
    }

    /// <summary>
    /// Filtered by delivery day as GetCurrentDeliveries is.
    /// </summary>
    public List<DeliveryStatisticErpModel> GetDeliveryStatistics(string tenantId, string vendorId, DateTime fromDate, DateTime toDate, bool getHistoricData = false)
    {
        return VendorData(tenantId, vendorId).DeliveryStatistics.Where(x => InPeriod(x.DeliveryDate, fromDate, toDate, getHistoricData)).ToList();
    }

    /// <summary>
    /// One line per article of the culture and sub-culture (empty does not filter), with the stored
    /// forecasts of startWeek and the two weeks after it; a week without a forecast shows zeros.
    /// </summary>
    public List<ForecastLineErpModel> GetForecast(string tenantId, string vendorId, int startWeek, string cultureId, string subCultureId)
    {
        var info = VendorData(tenantId, vendorId);
        var monday = ISOWeek.ToDateTime(startWeek / 100, startWeek % 100, DayOfWeek.Monday);
        var weeks = new[] { startWeek, TestErpData.YearWeek(monday.AddDays(7)), TestErpData.YearWeek(monday.AddDays(14)) };
        lock (info.Forecasts)
        {
            return info.Forecasts.Where(x => Matches(x.CultureId, cultureId) && Matches(x.SubCultureId, subCultureId)).GroupBy(x => x.Ean).Select(g =>
            {
                var w = weeks.Select(week => g.FirstOrDefault(x => x.Week == week) ?? new TestErpData.ForecastTestModel { Week = week }).ToArray();
                return new ForecastLineErpModel
                {
                    Ean = g.Key, ArticleDescription = g.First().ArticleDescription,
                    Week1 = w[0].Week, Forecast1 = w[0].Forecast, Booked1 = w[0].Booked, Ordered1 = w[0].Ordered, Left1 = w[0].Left,
                    Week2 = w[1].Week, Forecast2 = w[1].Forecast, Booked2 = w[1].Booked, Ordered2 = w[1].Ordered, Left2 = w[1].Left,
                    Week3 = w[2].Week, Forecast3 = w[2].Forecast, Booked3 = w[2].Booked, Ordered3 = w[2].Ordered, Left3 = w[2].Left,
                };
            }).ToList();
        }
    }

    /// <summary>
    /// The vendor's document; another vendor's number or an unknown one throws with "Saknas", as
    /// the ERP does.
    /// </summary>
    public FreightDocumentErpModel GetFreightDocument(string tenantId, string vendorId, string freightDocument)
    {
        var x = FreightHeader(tenantId, vendorId, freightDocument) ?? throw new InvalidOperationException($"Fraktsedel {freightDocument} Saknas för leverantör {vendorId}");
        return new FreightDocumentErpModel
        {
            No = x.FreightDocumentNumber, Sender = x.Sender, SenderNo = x.SenderNo, SenderAddress = x.SenderAddress, SenderPostCode = x.SenderPostCode, SenderCity = x.SenderCity,
            ShipToName = x.ShipToName, ShipToAddress = x.ShipToAddress, ShipToPostCode = x.ShipToPostCode, ShipToCity = x.ShipToCity, ShippingAgentCode = x.ShippingAgentCode,
            QtyEURPallets = x.QtyEURPallets, QtyGreyPlasticPallets = x.QtyGreyPlasticPallets, QtyPalletsOnTruck = x.QtyPalletsOnTruck, ShipmentDate = x.RequestedShipmentDate,
        };
    }

    public List<FreightDocumentPdfErpModel> GetFreightDocumentsPdf(string tenantId, string vendorId, DateTime date)
    {
        return VendorData(tenantId, vendorId).FreightHeaders.Where(x => x.RequestedShipmentDate.Date == date.Date)
            .Select(x => new FreightDocumentPdfErpModel { DocumentNo = x.FreightDocumentNumber, ShipmentDate = x.RequestedShipmentDate, ShipToName = x.ShipToName }).ToList();
    }

    /// <summary>
    /// Null when the vendor has no document with that number.
    /// </summary>
    public FreightHeaderErpModel GetFreightHeaderByNo(string tenantId, string vendorId, string freightDocumentId)
    {
        return FreightHeader(tenantId, vendorId, freightDocumentId);
    }

    public byte[] GetFreightPdfBytes(string tenantId, string vendorId, string documentNo)
    {
        var x = FreightHeader(tenantId, vendorId, documentNo);
        return x == null ? null : Pdf($"Fraktsedel {x.FreightDocumentNumber}", $"Datum: {x.RequestedShipmentDate:yyyy-MM-dd}",
            $"Avsändare: {x.SenderNo} {x.Sender}, {x.SenderAddress}, {x.SenderPostCode} {x.SenderCity}",
            $"Mottagare: {x.ShipToName}, {x.ShipToAddress}, {x.ShipToPostCode} {x.ShipToCity}", $"Speditör: {x.ShippingAgentCode}",
            $"EUR-pallar: {x.QtyEURPallets}", $"Grå plastpallar: {x.QtyGreyPlasticPallets}", $"Pallplatser på bilen: {x.QtyPalletsOnTruck}");
    }

    /// <summary>
    /// Invoice or credit headers; PurchaseInvType.None gives none.
    /// </summary>
    public List<PurchaseInvoiceOrderHeaderErpModel> GetPurchaseInvOrderHeaders(string tenantId, string vendorId, PurchaseInvType type)
    {
        return Purchases(VendorData(tenantId, vendorId), type).Headers.ToList();
    }

    /// <summary>
    /// Invoice or credit lines, only those of the given header numbers when a list is passed.
    /// </summary>
    public List<PurchaseInvoiceOrderLineErpModel> GetPurchaseInvOrderLines(string tenantId, string vendorId, PurchaseInvType type, List<string> headers = null)
    {
        return Purchases(VendorData(tenantId, vendorId), type).Lines.Where(x => headers == null || headers.Contains(x.HeaderId)).ToList();
    }

    public List<PurchaseOrderErpModel> GetPurchaseOrders(string tenantId, string vendorId)
    {
        var info = VendorData(tenantId, vendorId);
        if (info.Vendor == null)
        {
            throw new InvalidOperationException($"Leverantör saknas: {vendorId}");
        }

        return info.PurchaseOrders.ToList();
    }

    public List<QualityPdfErpModel> GetQualityListPdf(string tenantId, string vendorId, DateTime date)
    {
        return VendorData(tenantId, vendorId).QualityReports.Where(x => x.ShipmentDate.Date == date.Date).ToList();
    }

    public byte[] GetQualityPdfBytes(string tenantId, string vendorId, string documentNo)
    {
        var x = VendorData(tenantId, vendorId).QualityReports.FirstOrDefault(r => r.DocumentNo == documentNo);
        return x == null ? null : Pdf($"Kvalitetsrapport {x.DocumentNo}", $"Datum: {x.ShipmentDate:yyyy-MM-dd}", $"Mottagare: {x.ShipToName}", $"Artikel: {x.ArticleId} {x.ArticleDescription}");
    }

    /// <summary>
    /// The reasons of the tenant's vendors, each code once.
    /// </summary>
    public List<ReturnReasonErpModel> GetReturnReasons(string tenantId)
    {
        return TenantData(tenantId)?.VendorInfos.SelectMany(x => x.ReturnReasons).GroupBy(x => x.Code).Select(x => x.First()).ToList() ?? new List<ReturnReasonErpModel>();
    }

    public List<DateTime> GetUniqueDatesForFreightDocuments(string tenantId, string vendorId)
    {
        return VendorData(tenantId, vendorId).FreightHeaders.Select(x => x.RequestedShipmentDate.Date).Distinct().OrderByDescending(x => x).ToList();
    }

    public List<DateTime> GetUniqueDatesForQuality(string tenantId, string vendorId)
    {
        return VendorData(tenantId, vendorId).QualityReports.Select(x => x.ShipmentDate.Date).Distinct().OrderByDescending(x => x).ToList();
    }

    /// <summary>
    /// Without a vendor, the cultures of all the tenant's vendors, each once.
    /// </summary>
    public List<VendorCultureConnectionErpModel> GetVendorCultureConnections(string tenantId, string vendorId = null, string cultureId = null)
    {
        var infos = TenantData(tenantId)?.VendorInfos.Where(x => vendorId == null || x.VendorId == vendorId) ?? Enumerable.Empty<VendorInfo>();
        return infos.SelectMany(x => x.CultureConnections).Where(x => Matches(x.CultureId, cultureId)).DistinctBy(x => x.CultureId).ToList();
    }

    public List<VendorSubCultureConnectionErpModel> GetVendorSubCultureConnections(string tenantId, string vendorId)
    {
        return VendorData(tenantId, vendorId).SubCultureConnections.ToList();
    }

    public List<VendorToVendorConnectionErpModel> GetVendorToVendorConnections(string tenantId, string vendorId)
    {
        return VendorData(tenantId, vendorId).VendorToVendorConnections.ToList();
    }

    /// <summary>
    /// Stores the forecast for the article (by EAN) and week, adding the week when it has none yet,
    /// and answers with what is stored. An article the vendor has no forecasts for gives an empty
    /// answer.
    /// </summary>
    public ForecastResponseErpModel PostForecast(string tenantId, string vendorId, int week, string ean, int forecast)
    {
        var info = VendorData(tenantId, vendorId);
        lock (info.Forecasts)
        {
            var article = info.Forecasts.FirstOrDefault(x => x.Ean == ean);
            if (article == null)
            {
                return new ForecastResponseErpModel();
            }

            var item = info.Forecasts.FirstOrDefault(x => x.Ean == ean && x.Week == week);
            if (item == null)
            {
                item = new TestErpData.ForecastTestModel { Ean = ean, ArticleDescription = article.ArticleDescription, Week = week, CultureId = article.CultureId, SubCultureId = article.SubCultureId };
                info.Forecasts.Add(item);
            }

            item.Forecast = forecast;
            return ToResponse(item);
        }
    }

    /// <summary>
    /// Sets the document's EUR, grey and on-truck pallet counts. Another vendor's document throws
    /// with "Fel leverantör", an unknown number with "Saknas".
    /// </summary>
    public void UpdateQuantityFreightDocument(string tenantId, string vendorId, string freightDocument, int eur, int gray, int seats)
    {
        var header = FreightHeader(tenantId, vendorId, freightDocument);
        if (header == null)
        {
            var otherVendors = TenantData(tenantId)?.VendorInfos.Any(v => v.FreightHeaders.Any(x => x.FreightDocumentNumber == freightDocument)) == true;
            throw new InvalidOperationException(otherVendors ? $"Fel leverantör för fraktsedel {freightDocument}" : $"Fraktsedel {freightDocument} Saknas");
        }

        header.QtyEURPallets = eur;
        header.QtyGreyPlasticPallets = gray;
        header.QtyPalletsOnTruck = seats;
    }

    private static bool InRange(DateTime date, DateTime fromDate, DateTime toDate) => date.Date >= fromDate.Date && date.Date <= toDate.Date;

    private bool InPeriod(DateTime date, DateTime fromDate, DateTime toDate, bool getHistoricData) => InRange(date, fromDate, toDate) && (getHistoricData || date.Date >= _dateTimeProvider.Now().Date);

    /// <summary>
    /// An empty filter matches every value.
    /// </summary>
    private static bool Matches(string value, string filter) => string.IsNullOrEmpty(filter) || value == filter;

    private static ForecastResponseErpModel ToResponse(TestErpData.ForecastTestModel x) => new() { Week = x.Week, Ean = x.Ean, Forecast = x.Forecast, Booked = x.Booked, Ordered = x.Ordered, Left = x.Left };

    private static PurchaseInvoiceHeaderAndLines Purchases(VendorInfo info, PurchaseInvType type) =>
        type == PurchaseInvType.Invoice ? info.Invoices : type == PurchaseInvType.Credit ? info.Credits : new PurchaseInvoiceHeaderAndLines();

    private FreightHeaderErpModel FreightHeader(string tenantId, string vendorId, string documentNo)
    {
        return VendorData(tenantId, vendorId).FreightHeaders.FirstOrDefault(x => x.FreightDocumentNumber == documentNo);
    }

    /// <summary>
    /// A one-page PDF with a title and one line per field, in DejaVu Sans encoded as WinAnsi and
    /// left uncompressed as the iText stand-in writes it, so the text can be found in the bytes.
    /// </summary>
    private static byte[] Pdf(string title, params string[] lines)
    {
        var document = new PdfDocument();
        document.Options.CompressContentStreams = false;
        document.Options.NoCompression = true;
        using (var graphics = XGraphics.FromPdfPage(document.AddPage()))
        {
            var options = new XPdfFontOptions(PdfFontEncoding.WinAnsi);
            graphics.DrawString(title, new XFont("DejaVu Sans", 16, XFontStyle.Bold, options), XBrushes.Black, 50, 60);
            var font = new XFont("DejaVu Sans", 11, XFontStyle.Regular, options);
            for (var i = 0; i < lines.Length; i++)
            {
                graphics.DrawString(lines[i], font, XBrushes.Black, 50, 90 + 18 * i);
            }
        }

        using var stream = new MemoryStream();
        document.Save(stream, false);
        return stream.ToArray();
    }

    private TenantData TenantData(string tenantId)
    {
        return _testableInMemoryStorage.Get(tenantId);
    }
    /// <summary>
    /// This never returns null. An unknown tenant or vendor yields a fresh VendorInfo, so callers
    /// may see its default members instead of an error. If several entries share a vendor id, the
    /// first one wins.
    /// </summary>
    private VendorInfo VendorData(string tenantId, string vendorId)
    {
        var tenant = TenantData(tenantId);
        if (tenant != null)
        {
            var result = tenant.VendorInfos.FirstOrDefault(x => x.VendorId == vendorId);
            if (result != null)
            {
                return result;
            }
        }

        return new VendorInfo();
    }

    /// <summary>
    /// An unknown tenant or country code gives an empty CountryErpModel with null Id and Name,
    /// never null.
    /// </summary>
    private CountryErpModel CountryData(string tenantId, string countryCode)
    {
        var tenant = TenantData(tenantId);
        var result = tenant?.Countries.FirstOrDefault(x => x.Id == countryCode);
        if (result != null)
        {
            return result;
        }

        return new CountryErpModel();
    }
}
