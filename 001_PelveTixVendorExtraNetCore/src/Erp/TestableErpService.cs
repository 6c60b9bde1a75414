using PelveTix.VendorExtraNet.Core.Data.InMemory;
using PelveTix.VendorExtraNet.Core.Definitions.TenantVendor.Types;
using PelveTix.VendorExtraNet.Core.Erp.Models;
using PelveTix.VendorExtraNet.Core.Erp.Types;
using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.ErpModels;

namespace PelveTix.VendorExtraNet.Core.Erp;

/// <summary>
/// Process-wide, unsynchronised list shared by every tenant and request. Concurrent writers need
/// their own locking.
/// </summary>
public static class TestErpData
{
    public static List<ForecastTestModel> Forecasts = new();

    public class ForecastTestModel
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
    }

}

/// <summary>
/// Test link. Vendor, country, price and return-shipment reads come from per-tenant in-memory
/// storage. Every other call returns the same empty results as the placeholder service.
/// </summary>
public class TestableErpService : IErpService
{
    private readonly TenantTestableInMemoryStorage _testableInMemoryStorage;
    public const string ServiceName = "Test";

    public TestableErpService (TenantTestableInMemoryStorage testableInMemoryStorage)
    {
        _testableInMemoryStorage = testableInMemoryStorage;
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
        var result = CountryData(tenantId, countryCode);
        return result;
    }

    /// <summary>
    /// The date, culture and sub-culture arguments are ignored; the stored list is returned whole.
    /// It is the stored instance, so a caller that changes it changes the test data.
    /// </summary>
    public List<PricePerDayAndCultureErpModel> GetPricesPerDayAndCulture(string tenantId, string vendorId, DateTime fromDate, DateTime toDate, string cultureCode, string subCultureCode)
    {
        var info = VendorData(tenantId, vendorId);
        var result = info.PricesPerDayAndCulture;
        return result; 
    }


    /// <summary>
    /// The date and culture filters are ignored here as well.
    /// </summary>
    public List<ReturnShipmentsErpModel> GetReturnShipmentsByVendorAndDates(string tenantId, string vendorId, DateTime fromDate, DateTime toDate, string cultureCode)
    {
        var info = VendorData(tenantId, vendorId);
        var result = info.ReturnShipments;
        return result;
    }

    public ForecastExportResponseErpModel ExportForecast(string tenantId, string vendorId, int weekFrom, int weekTo, string email)
    {
        return new ForecastExportResponseErpModel();
    }

    public List<CurrentDeliveriesErpModel> GetAggregatedCurrentDeliveries(string tenantId, string vendorId, DateTime fromDate, DateTime toDate, bool getHistoricData = false)
    {
        return new List<CurrentDeliveriesErpModel>();
    }

    public List<CurrentDeliveriesErpModel> GetCurrentDeliveries(string tenantId, string vendorId, DateTime fromDate, DateTime toDate, bool getHistoricData = false)
    {
        return new List<CurrentDeliveriesErpModel>();
    }

    public List<DeliveryStatisticErpModel> GetDeliveryStatistics(string tenantId, string vendorId, DateTime fromDate, DateTime toDate, bool getHistoricData = false)
    {
        return new List<DeliveryStatisticErpModel>();
    }

    public List<ForecastLineErpModel> GetForecast(string tenantId, string vendorId, int startWeek, string cultureId, string subCultureId)
    {
        return new List<ForecastLineErpModel>();
    }

    public FreightDocumentErpModel GetFreightDocument(string tenantId, string vendorId, string freightDocument)
    {
        return new FreightDocumentErpModel();
    }

    public List<FreightDocumentPdfErpModel> GetFreightDocumentsPdf(string tenantId, string vendorId, DateTime date)
    {
        return new List<FreightDocumentPdfErpModel>();
    }

    public FreightHeaderErpModel GetFreightHeaderByNo(string tenantId, string vendorId, string freightDocumentId)
    {
        return new FreightHeaderErpModel();
    }

    public byte[] GetFreightPdfBytes(string tenantId, string vendorId, string documentNo)
    {
        return null;
    }

    public List<PurchaseInvoiceOrderHeaderErpModel> GetPurchaseInvOrderHeaders(string tenantId, string vendorId, PurchaseInvType type)
    {
        return new List<PurchaseInvoiceOrderHeaderErpModel>();
    }

    public List<PurchaseInvoiceOrderLineErpModel> GetPurchaseInvOrderLines(string tenantId, string vendorId, PurchaseInvType type, List<string> headers = null)
    {
        return new List<PurchaseInvoiceOrderLineErpModel>();
    }

    public List<PurchaseOrderErpModel> GetPurchaseOrders(string tenantId, string vendorId)
    {
        return new List<PurchaseOrderErpModel>();
    }

    public List<QualityPdfErpModel> GetQualityListPdf(string tenantId, string vendorId, DateTime date)
    {
        return new List<QualityPdfErpModel>();
    }

    public byte[] GetQualityPdfBytes(string tenantId, string vendorId, string documentNo)
    {
        return null;
    }

    public List<ReturnReasonErpModel> GetReturnReasons(string tenantId)
    {
        return new List<ReturnReasonErpModel>();
    }

    public List<DateTime> GetUniqueDatesForFreightDocuments(string tenantId, string vendorId)
    {
        return new List<DateTime>();
    }

    public List<DateTime> GetUniqueDatesForQuality(string tenantId, string vendorId)
    {
        return new List<DateTime>();
    }

    public List<VendorCultureConnectionErpModel> GetVendorCultureConnections(string tenantId, string vendorId = null, string cultureId = null)
    {
        return new List<VendorCultureConnectionErpModel>();
    }

    public List<VendorSubCultureConnectionErpModel> GetVendorSubCultureConnections(string tenantId, string vendorId)
    {
        return new List<VendorSubCultureConnectionErpModel>();
    }

    public List<VendorToVendorConnectionErpModel> GetVendorToVendorConnections(string tenantId, string vendorId)
    {
        return new List<VendorToVendorConnectionErpModel>();
    }

    public ForecastResponseErpModel PostForecast(string tenantId, string vendorId, int week, string ean, int forecast)
    {
        return new ForecastResponseErpModel();
    }

    public void UpdateQuantityFreightDocument(string tenantId, string vendorId, string freightDocument, int eur, int gray, int seats)
    {
    }

    private TenantData TenantData(string tenantId)
    {
        var result = _testableInMemoryStorage.Get(tenantId);
        return result;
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
