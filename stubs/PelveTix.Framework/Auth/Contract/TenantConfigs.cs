// Part of the stand-in for the PelveTix platform, which is not here: the definition of a tenant's
// configuration, one per module.
using PelveTix.Auth.Contract.ConfigEntities.Tenants;

namespace PelveTix.Auth.Contract.Definitions.TenantConfigs;

public interface INetCoreTenantConfigDefinition
{
    TenantConfig GetTenant();
}
