/*
 * One vendor's test ERP data inside a tenant's TenantData. VendorId is the vendor's Id; the lists
 * start empty, so an unknown vendor's VendorInfo can be read like any other.
 */
using System.Collections.Generic;
using PelveTix.VendorExtraNet.Core.Erp.Models;

namespace PelveTix.VendorExtraNet.Core.Data.InMemory
{
    public class VendorInfo
    {
        public VendorInfo()
        {
            PricesPerDayAndCulture = new List<PricePerDayAndCultureErpModel>();
            ReturnShipments = new List<ReturnShipmentsErpModel>();
        }

        public string VendorId => Vendor?.Id;

        public VendorErpModel Vendor { get; set; }
        public List<PricePerDayAndCultureErpModel> PricesPerDayAndCulture { get; set; }
        public List<ReturnShipmentsErpModel> ReturnShipments { get; set; }
    }
}
