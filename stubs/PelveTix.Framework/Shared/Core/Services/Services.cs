// Part of the stand-in for the PelveTix platform, which is not here: core service contracts
// (setting values per entity, GDPR anonymizing, tenant migration).
using PelveTix.Shared.Core.Models.Settings;
using PelveTix.Shared.Core.Models.TenantMigration;

namespace PelveTix.Shared.Core.Services;

public interface ISettingEntityService
{
    /// <summary>The values stored for the setting <paramref name="key"/> on the given entities (users, tenants).</summary>
    Task<IEnumerable<SettingEntityValueModel>> GetSettingValuesHigestOrder(string key, IEnumerable<string> entityIds);
}

/// <summary>Anonymizes a module's items older than the given number of days (GDPR).</summary>
public interface IAnonymizingService
{
    Task AnonymizeItemsAsync(int itemShouldBeAnonymousAfterTheseDays, CancellationToken cancellationToken = default);
}

/// <summary>A module's export, import, removal and summary of one tenant's data.</summary>
public interface ITenantMigrationService
{
    string Export(string tenantId, TenantMigrationExportFilter tenantMigrationExportFilter);
    TenantMigrationImportResult Import(string tenantId, string jsonData);
    void Exterminate(string tenantId);
    TenantMigrationInfo GetInfo(string tenantId);
}

/// <summary>Tenant migration of one kind of entity.</summary>
public interface ITenantMigrationEntityService
{
    string EntityName { get; }
    void Export(string tenantId, TenantMigrationSpecificationBaseModel specification);
    TenantMigrationImportResult Import(string tenantId, string jsonData);
    void Delete(string tenantId, bool saveChanges);
    TenantMigrationEntityInfo GetMigrationEntity(string tenantId);
}
