/*
 * Serialized shape of this module's migration data. On export, VendorInfos and Countries are
 * filled from in-memory tenant storage; on import, they replace it.
 */
using System.Collections.Generic;
using PelveTix.Shared.Core.Models.TenantMigration;
using PelveTix.VendorExtraNet.Core.Data.InMemory;
using PelveTix.VendorExtraNet.Core.Erp.Models;

public class VendorExtraNetTenantMigrationSpecification : TenantMigrationSpecificationBaseModel
{
    public VendorExtraNetTenantMigrationSpecification() { }
    public List<VendorInfo> VendorInfos { get; set; }
    public List<CountryErpModel> Countries { get; set; }
}
