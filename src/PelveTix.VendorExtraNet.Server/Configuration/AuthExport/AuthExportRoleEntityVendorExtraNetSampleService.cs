/*
 * Role-entity export hook for the sample configuration. It exports no entities and names the
 * sample custom user role as the one entities would be attached to. The injected storage is kept
 * but not read by the members shown.
 */
using PelveTix.Shared.Server.Code.Exporting;
using PelveTix.VendorExtraNet.Core.Data;
using PelveTix.VendorExtraNet.Core.Definitions;
using System.Collections.Generic;

namespace PelveTix.VendorExtraNet.Server.Configuration.AuthExport;

public class AuthExportRoleEntityVendorExtraNetSampleService : IAuthExportRoleEntityService
{
    private readonly IVendorExtraNetStorage _storage;
        
    public AuthExportRoleEntityVendorExtraNetSampleService(IVendorExtraNetStorage storage)
    {
        this._storage = storage;
    }

    public List<RoleEntityModel> GetRoleEntitiesToExport()
    {
        return new List<RoleEntityModel>();
    }

    /// <summary>
    /// Read from the sample app config definition, so it always points at the sample custom user
    /// role.
    /// </summary>
    public string RoleIdToConnectTheEntitiesTo => VendorExtraNetSampleAppConfigDefinition.RoleCustomSampleUser.RoleId;
}
