/*
 * One vendor's test ERP data inside a tenant's TenantData. VendorId is the vendor's Id; the lists
 * start empty, so an unknown vendor's VendorInfo can be read like any other.
 */
using System.Collections.Generic;
using PelveTix.VendorExtraNet.Core.Data.TestableData;
using PelveTix.VendorExtraNet.Core.Erp;
using PelveTix.VendorExtraNet.Core.Erp.Models;

namespace PelveTix.VendorExtraNet.Core.Data.InMemory
{
    public class VendorInfo
    {
        public VendorInfo()
        {
            PricesPerDayAndCulture = new List<PricePerDayAndCultureErpModel>();
            ReturnShipments = new List<ReturnShipmentsErpModel>();
            ReturnReasons = new List<ReturnReasonErpModel>();
            CurrentDeliveries = new List<CurrentDeliveriesErpModel>();
            DeliveryStatistics = new List<DeliveryStatisticErpModel>();
            FreightHeaders = new List<FreightHeaderErpModel>();
            QualityReports = new List<QualityPdfErpModel>();
            CultureConnections = new List<VendorCultureConnectionErpModel>();
            SubCultureConnections = new List<VendorSubCultureConnectionErpModel>();
            VendorToVendorConnections = new List<VendorToVendorConnectionErpModel>();
            PurchaseOrders = new List<PurchaseOrderErpModel>();
            Invoices = new PurchaseInvoiceHeaderAndLines();
            Credits = new PurchaseInvoiceHeaderAndLines();
            Forecasts = new List<TestErpData.ForecastTestModel>();
        }

        public string VendorId => Vendor?.Id;

        public VendorErpModel Vendor { get; set; }
        public List<PricePerDayAndCultureErpModel> PricesPerDayAndCulture { get; set; }
        public List<ReturnShipmentsErpModel> ReturnShipments { get; set; }
        /// <summary>
        /// The reasons the vendor's return lines give, kept with the vendor so that a tenant
        /// migration carries them.
        /// </summary>
        public List<ReturnReasonErpModel> ReturnReasons { get; set; }
        public List<CurrentDeliveriesErpModel> CurrentDeliveries { get; set; }
        public List<DeliveryStatisticErpModel> DeliveryStatistics { get; set; }
        /// <summary>
        /// The freight documents; their lists, single documents and PDFs are all read from these.
        /// </summary>
        public List<FreightHeaderErpModel> FreightHeaders { get; set; }
        public List<QualityPdfErpModel> QualityReports { get; set; }
        public List<VendorCultureConnectionErpModel> CultureConnections { get; set; }
        public List<VendorSubCultureConnectionErpModel> SubCultureConnections { get; set; }
        public List<VendorToVendorConnectionErpModel> VendorToVendorConnections { get; set; }
        public List<PurchaseOrderErpModel> PurchaseOrders { get; set; }
        public PurchaseInvoiceHeaderAndLines Invoices { get; set; }
        public PurchaseInvoiceHeaderAndLines Credits { get; set; }
        public List<TestErpData.ForecastTestModel> Forecasts { get; set; }
    }
}
