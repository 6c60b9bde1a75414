/*
 * Holds a tenant's vendors and countries; the constructor starts both as empty lists, so
 * subclasses can AddRange straight away, and the setters allow replacing them.
 */
using System.Collections.Generic;
using PelveTix.VendorExtraNet.Core.Erp.Models;

namespace PelveTix.VendorExtraNet.Core.Data.InMemory
{
    public class TenantData
    {
        public TenantData()
        {
            VendorInfos = new List<VendorInfo>();
            Countries = new List<CountryErpModel>();
        }

        public List<VendorInfo> VendorInfos { get; set; }
        public List<CountryErpModel> Countries { get; set; }
    }
}
