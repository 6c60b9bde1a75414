/*
 * Stands in for the ERP link with fixed placeholder answers and holds no state, so every call is
 * independent and tenantId is never read. GetVendor is the only read that fills a model: it echoes
 * vendorId and puts "?" in every text field. Most other reads return a new empty list or a
 * default-constructed model. The two PDF byte methods return null. The two writes store nothing.
 * Because each call builds a fresh object, a caller may change a result without affecting later
 * calls.
 */
using PelveTix.VendorExtraNet.Core.Erp.Models;
using PelveTix.VendorExtraNet.Core.Erp.Types;

namespace PelveTix.VendorExtraNet.Core.Erp;

public class EmptyErpService : IErpService
{
    /// <summary>
    /// Name returns this constant, so code can compare a service's Name with
    /// EmptyErpService.ServiceMode without creating an instance.
    /// </summary>
    public const string ServiceMode = "Empty";
    public string Name => ServiceMode;
    public bool IsTestable => true;


    /// <summary>
    /// Each call gives a new VendorErpModel. Id is the vendorId passed in, every string is "?",
    /// both flags are false and EditFreightDocument is 0, so a vendor page renders without empty or
    /// null text.
    /// </summary>
    public VendorErpModel GetVendor(string tenantId, string vendorId)
    {
        return new VendorErpModel
        {
            Id = vendorId,
            Name = "?",
            Address = "?",
            Address2 = "?",
            SendLabelInformation = false,
            ShowCustomerName = false,
            City = "?",
            Contact = "?",
            CountryRegionCode = "?",
            PostCode = "?",
            EditFreightDocument = 0,
            Email = "?",
            FaxNumber = "?",
            GlobalGAPNumber = "?",
            IpNumber = "?",
            OrganisationNumber = "?",
            PhoneNumber = "?",
            VatRegistrationNumber = "?",
            CertifiedByOrganisationCode = "?",
            CertifiedByOrganisationCodeText = "?"
        };    
    }

    /// <summary>
    /// Unlike the vendor, the country comes back with Id and Name null, because CountryErpModel
    /// sets no defaults; countryCode is not copied into it.
    /// </summary>
    public CountryErpModel GetCountry(string tenantId, string countryCode)
    {
        return new CountryErpModel();
    }

    /// <summary>
    /// Every list-returning read in this class returns a new empty list whatever the dates, codes
    /// or flags are; nothing is filtered or cached.
    /// </summary>
    public List<PricePerDayAndCultureErpModel> GetPricesPerDayAndCulture(string tenantId, string vendorId, DateTime fromDate, DateTime toDate, string cultureCode, string subCultureCode)
    {
        return new List<PricePerDayAndCultureErpModel>();
    }


    public List<ReturnShipmentsErpModel> GetReturnShipmentsByVendorAndDates(string tenantId, string vendorId, DateTime fromDate, DateTime toDate, string cultureCode)
    {
        return new List<ReturnShipmentsErpModel>();
    }

    public List<CurrentDeliveriesErpModel> GetAggregatedCurrentDeliveries(string tenantId, string vendorId, DateTime fromDate, DateTime toDate, bool getHistoricData = false)
    {
        return new List<CurrentDeliveriesErpModel>();
    }

    public List<CurrentDeliveriesErpModel> GetCurrentDeliveries(string tenantId, string vendorId, DateTime fromDate, DateTime toDate, bool getHistoricData = false)
    {
        return new List<CurrentDeliveriesErpModel>();
    }

    /// <summary>
    /// All strings are null, the pallet quantities are 0 and ShipmentDate is DateTime.MinValue.
    /// Unlike TestableErpService, an unknown document number does not throw.
    /// </summary>
    public FreightDocumentErpModel GetFreightDocument(string tenantId, string vendorId, string freightDocument)
    {
        return new FreightDocumentErpModel();
    }

    public List<FreightDocumentPdfErpModel> GetFreightDocumentsPdf(string tenantId, string vendorId, DateTime date)
    {
        return new List<FreightDocumentPdfErpModel>();
    }

    /// <summary>
    /// Returns a non-null empty header, whereas TestableErpService returns null for a number the
    /// vendor lacks. A caller that tests for null will therefore treat any number as found here.
    /// </summary>
    public FreightHeaderErpModel GetFreightHeaderByNo(string tenantId, string vendorId, string freightDocumentId)
    {
        return new FreightHeaderErpModel();
    }

    /// <summary>
    /// Null is also what TestableErpService returns for an unknown document, so callers must
    /// already handle a missing PDF.
    /// </summary>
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

    /// <summary>
    /// Null for every document number, as with the freight PDF.
    /// </summary>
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

    public List<DeliveryStatisticErpModel> GetDeliveryStatistics(string tenantId, string vendorId, DateTime fromDate, DateTime toDate, bool getHistoricData = false)
    {
        return new List<DeliveryStatisticErpModel>();
    }

    public List<ForecastLineErpModel> GetForecast(string tenantId, string vendorId, int startWeek, string cultureId, string subCultureId)
    {
        return new List<ForecastLineErpModel>();
    }

    /// <summary>
    /// Nothing is stored, and the answer does not echo its inputs: Week is 0, Ean is null and every
    /// count is 0.
    /// </summary>
    public ForecastResponseErpModel PostForecast(string tenantId, string vendorId, int week, string ean, int forecast)
    {
        return new ForecastResponseErpModel();
    }

    /// <summary>
    /// The model initialises Forecasts to a new list, so callers get an empty list rather than
    /// null.
    /// </summary>
    public ForecastExportResponseErpModel ExportForecast(string tenantId, string vendorId, int weekFrom, int weekTo, string email)
    {
        return new ForecastExportResponseErpModel();
    }

    /// <summary>
    /// Nothing is stored, and no exception is raised for any vendor or document number;
    /// TestableErpService throws on an unknown or foreign document.
    /// </summary>
    public void UpdateQuantityFreightDocument(string tenantId, string vendorId, string freightDocument, int eur, int gray, int seats)
    {
    }
}
