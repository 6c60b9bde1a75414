/*
 * Contract for reading a vendor's ERP data: vendor and country lookups, prices, returns, current
 * deliveries, freight and quality documents, purchase invoices and orders, delivery statistics and
 * forecasts. It also writes freight quantities and forecast values. Every call takes the tenant id
 * first, then the vendor and other identifiers.
 */
using System;
using System.Collections.Generic;
using PelveTix.VendorExtraNet.Core.Erp.Models;
using PelveTix.VendorExtraNet.Core.Erp.Types;

namespace PelveTix.VendorExtraNet.Core.Erp
{
    public interface IErpService
    {
        string Name { get; }
        bool IsTestable { get; }

        VendorErpModel GetVendor(string tenantId, string vendorId);
        CountryErpModel GetCountry(string tenantId, string countryCode);
        List<PricePerDayAndCultureErpModel> GetPricesPerDayAndCulture(string tenantId, string vendorId, DateTime fromDate, DateTime toDate, string cultureCode, string subCultureCode);
        List<ReturnShipmentsErpModel> GetReturnShipmentsByVendorAndDates(string tenantId, string vendorId, DateTime fromDate, DateTime toDate, string cultureCode);
        /// <summary>
        /// Both filters are optional and default to null.
        /// </summary>
        List<VendorCultureConnectionErpModel> GetVendorCultureConnections(string tenantId, string vendorId = null, string cultureId = null);
        List<VendorSubCultureConnectionErpModel> GetVendorSubCultureConnections(string tenantId, string vendorId);
        List<ReturnReasonErpModel> GetReturnReasons(string tenantId);
        /// <summary>
        /// Callers that omit getHistoricData pass false, here and in the aggregated and statistics
        /// variants.
        /// </summary>
        List<CurrentDeliveriesErpModel> GetCurrentDeliveries(string tenantId, string vendorId, DateTime fromDate, DateTime toDate, bool getHistoricData = false);
        List<CurrentDeliveriesErpModel> GetAggregatedCurrentDeliveries(string tenantId, string vendorId, DateTime fromDate, DateTime toDate, bool getHistoricData = false);
        List<DateTime> GetUniqueDatesForFreightDocuments(string tenantId, string vendorId);
        /// <summary>
        /// Takes one date, the same element type that GetUniqueDatesForFreightDocuments returns.
        /// GetQualityListPdf pairs the same way with GetUniqueDatesForQuality.
        /// </summary>
        List<FreightDocumentPdfErpModel> GetFreightDocumentsPdf(string tenantId, string vendorId, DateTime date);
        FreightHeaderErpModel GetFreightHeaderByNo(string tenantId, string vendorId, string freightDocumentId);
        /// <summary>
        /// Documents come back as raw byte arrays, as they do from GetQualityPdfBytes.
        /// </summary>
        byte[] GetFreightPdfBytes(string tenantId, string vendorId, string documentNo);
        List<DateTime> GetUniqueDatesForQuality(string tenantId, string vendorId);
        byte[] GetQualityPdfBytes(string tenantId, string vendorId, string documentNo);
        List<QualityPdfErpModel> GetQualityListPdf(string tenantId, string vendorId, DateTime date);
        FreightDocumentErpModel GetFreightDocument(string tenantId, string vendorId, string freightDocument);
        void UpdateQuantityFreightDocument(string tenantId, string vendorId, string freightDocument, int eur, int gray, int seats);
        List<PurchaseInvoiceOrderHeaderErpModel> GetPurchaseInvOrderHeaders(string tenantId, string vendorId, PurchaseInvType type);
        /// <summary>
        /// The header list is optional and defaults to null; PurchaseInvType also has a None value
        /// besides Invoice and Credit.
        /// </summary>
        List<PurchaseInvoiceOrderLineErpModel> GetPurchaseInvOrderLines(string tenantId, string vendorId, PurchaseInvType type, List<string> headers = null);
        List<PurchaseOrderErpModel> GetPurchaseOrders(string tenantId, string vendorId);
        List<VendorToVendorConnectionErpModel> GetVendorToVendorConnections(string tenantId, string vendorId);
        List<DeliveryStatisticErpModel> GetDeliveryStatistics(string tenantId, string vendorId, DateTime fromDate, DateTime toDate, bool getHistoricData = false);
        /// <summary>
        /// Weeks are passed as plain integers here and in PostForecast and ExportForecast.
        /// </summary>
        List<ForecastLineErpModel> GetForecast(string tenantId, string vendorId, int startWeek, string cultureId, string subCultureId);
        ForecastResponseErpModel PostForecast(string tenantId, string vendorId, int week, string ean, int forecast);
        ForecastExportResponseErpModel ExportForecast(string tenantId, string vendorId, int weekFrom, int weekTo, string email);
    }
}
