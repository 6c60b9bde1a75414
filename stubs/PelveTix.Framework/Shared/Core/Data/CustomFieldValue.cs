// Part of the stand-in for the PelveTix platform, which is not here: tenant migration of the
// custom field values the platform stores.
using PelveTix.Shared.Core.Models.TenantMigration;

namespace PelveTix.Shared.Core.Data.CustomFieldValue;

public interface ICustomFieldValueTenantMigrationService
{
    void Delete(string tenantId, bool saveChanges);
    TenantMigrationEntityInfo GetMigrationEntity(string tenantId);
}
