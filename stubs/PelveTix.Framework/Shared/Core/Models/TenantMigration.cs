// Part of the stand-in for the PelveTix platform, which is not here: the models of tenant
// migration (export specification, export filter, import result and log, data summary).
namespace PelveTix.Shared.Core.Models.TenantMigration;

/// <summary>Base of a module's export document.</summary>
public class TenantMigrationSpecificationBaseModel
{
    public TenantMigrationSpecificationBaseModel()
    {
    }

    public string Version { get; set; }
    public DateTime GeneratedTimeStamp { get; set; }
}

/// <summary>Which entities to export: the named ones, or all when none is named.</summary>
public class TenantMigrationExportFilter
{
    public TenantMigrationExportFilter()
    {
    }

    public TenantMigrationExportFilter(IEnumerable<string> entityNames)
    {
        if (entityNames != null)
        {
            EntityNames.AddRange(entityNames);
        }
    }

    public List<string> EntityNames { get; set; } = new List<string>();

    public bool CheckExport(string entityName)
    {
        if (EntityNames == null || EntityNames.Count == 0)
        {
            return true;
        }

        return EntityNames.Any(x => string.Equals(x, entityName, StringComparison.OrdinalIgnoreCase));
    }
}

public class TenantMigrationLogItem
{
    public string EntityName { get; set; }
    public string Message { get; set; }
    public bool IsError { get; set; }
    public string ExceptionText { get; set; }
}

public class TenantMigrationImportResult
{
    public List<TenantMigrationLogItem> LogItems { get; set; } = new List<TenantMigrationLogItem>();

    /// <summary>True when no log item is an error.</summary>
    public bool Succeeded => LogItems.All(x => !x.IsError);

    public void AddLogItems(IEnumerable<TenantMigrationLogItem> logItems)
    {
        if (logItems != null)
        {
            LogItems.AddRange(logItems);
        }
    }

    public void AddException(Exception ex, string message, string entityName)
    {
        LogItems.Add(new TenantMigrationLogItem
        {
            EntityName = entityName,
            Message = message,
            IsError = true,
            ExceptionText = ex?.ToString()
        });
    }
}

public class TenantMigrationInfo
{
    public TenantMigrationInfo(string tenantId)
    {
        TenantId = tenantId;
    }

    public string TenantId { get; set; }
    public List<TenantMigrationEntityInfo> AvailableEntities { get; set; } = new List<TenantMigrationEntityInfo>();
}

public class TenantMigrationEntityInfo
{
    public string Name { get; set; }
    public string Description { get; set; }
    public int Count { get; set; }
}
