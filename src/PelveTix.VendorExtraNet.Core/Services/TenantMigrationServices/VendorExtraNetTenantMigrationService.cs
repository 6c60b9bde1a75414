/*
 * Moves this module's tenant data in and out of JSON during tenant migration. Export fills a
 * VendorExtraNetTenantMigrationSpecification with countries and vendor infos from the in-memory
 * tenant storage. It then lets each injected ITenantMigrationEntityService add its own entities to
 * the same object, serializes it and applies the shared tenant replacement. Import reverses the
 * replacement, deserializes, overwrites the in-memory countries and vendor infos, and hands the
 * same JSON to each entity service, gathering all log items into one result. Exterminate and
 * GetInfo walk the same services plus the custom field value service.
 */
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using PelveTix.Auth.Contract.AuthContractEntityHelpers.Definitions;
using PelveTix.Auth.Contract.Definitions;
using PelveTix.Shared.Core.Data;
using PelveTix.Shared.Core.Data.CustomFieldValue;
using PelveTix.Shared.Core.Helpers;
using PelveTix.Shared.Core.Helpers.DateTimeProvider;
using PelveTix.Shared.Core.Models.TenantMigration;
using PelveTix.Shared.Core.SharedImplementations.AuthContract;
using PelveTix.Shared.Core.Services;
using PelveTix.VendorExtraNet.Core.Data;
using PelveTix.VendorExtraNet.Core.Data.InMemory;
using PelveTix.VendorExtraNet.Core.Erp.Models;



namespace PelveTix.VendorExtraNet.Core.Services.TenantMigrationServices;

public class VendorExtraNetTenantMigrationService : ITenantMigrationService, IConfigSortable
{
    private IVendorExtraNetStorage _customStorage;
    private readonly IDateTimeProvider _dateTimeProvider;
    private readonly IEnumerable<ITenantMigrationEntityService> _tenantMigrationServices;
    private readonly SharedIdHelper _idHelper;
    private readonly ICustomFieldValueTenantMigrationService _customFieldValueTenantMigrationService;
    private readonly TenantTestableInMemoryStorage _tenantTestableInMemoryStorage;

    public VendorExtraNetTenantMigrationService(
        IVendorExtraNetStorage customStorage,
        IDateTimeProvider dateTimeProvider,
        IEnumerable<ITenantMigrationEntityService> tenantMigrationEntityServices,
        SharedIdHelper idHelper,
        ICustomFieldValueTenantMigrationService customFieldValueTenantMigrationService,
        TenantTestableInMemoryStorage tenantTestableInMemoryStorage)
    {
        _customStorage = customStorage;
        _dateTimeProvider = dateTimeProvider;
        _tenantMigrationServices = tenantMigrationEntityServices;
        _idHelper = idHelper;
        _customFieldValueTenantMigrationService = customFieldValueTenantMigrationService;
        _tenantTestableInMemoryStorage = tenantTestableInMemoryStorage;
    }
    public string GetModuleName() => "VendorExtraNet";

    /// <summary>
    /// Reflection yields the declaring type's name, VendorExtraNetTenantMigrationService.
    /// </summary>
    public string GetName() => MethodBase.GetCurrentMethod().DeclaringType.Name;

    public double GetSortOrder() => 60.1;

    /// <summary>
    /// The export filter is checked per entity name, both for the two in-memory lists and for each
    /// entity service. The two lists stay null when the filter rejects them or the tenant has no
    /// in-memory data.
    /// </summary>
    public string Export(string tenantId, TenantMigrationExportFilter tenantMigrationExportFilter)
    {
        var specification = new VendorExtraNetTenantMigrationSpecification()
        {
            Version = "0.1",
            GeneratedTimeStamp = _dateTimeProvider.Now(),
        };

        var tenantData = _tenantTestableInMemoryStorage.Get(tenantId);
        if (tenantData != null)
        {
            if (tenantMigrationExportFilter.CheckExport("Country"))
            {
                specification.Countries = tenantData.Countries;
            }

            if(tenantMigrationExportFilter.CheckExport("VendorInfo"))
            {
                specification.VendorInfos = tenantData.VendorInfos;
            }
        }

        // Every entity service writes into the shared specification object, so the single
        // serialization below contains all of them.
        foreach (var item in _tenantMigrationServices)
        {
            if(tenantMigrationExportFilter.CheckExport(item.EntityName))
            {
                item.Export(tenantId, specification);
            }
        }

        var result = SerializeSpecificationToJson(specification);
        // Applied to the finished JSON text with the tenant id; Import undoes it with
        // GetImportJsonReplacement before deserializing.
        return SharedTenantMigrationHelper.GetExportJsonReplacement(result, tenantId);
    }

    /// <summary>
    /// Import consults no filter: whatever lists the JSON carries replace the tenant's current
    /// in-memory data. A failure caught in the vendor info or country import is logged, and the
    /// later steps still run.
    /// </summary>
    public TenantMigrationImportResult Import(string tenantId, string jsonData)
    {
        var result = new TenantMigrationImportResult();

        DateTime currentTime = _dateTimeProvider.Now();
        jsonData = SharedTenantMigrationHelper.GetImportJsonReplacement(jsonData, tenantId);
        var specification = DeserializeJsonToSpecification(jsonData);

        var vendorInfoResult = ImportVendorInfos(specification.VendorInfos, tenantId, currentTime);
        result.AddLogItems(vendorInfoResult.LogItems);

        var countryResult = ImportCountries(specification.Countries, tenantId, currentTime);
        result.AddLogItems(countryResult.LogItems);

        foreach (var item in _tenantMigrationServices)
        {
            // Entity services get the whole replaced JSON string, not the deserialized
            // specification.
            var importResult = item.Import(tenantId, jsonData);
            result.AddLogItems(importResult.LogItems);
        }

        return result;
    }

    /// <summary>
    /// Removes the tenant's in-memory data, then asks each entity service and the custom field
    /// value service to delete the tenant's data. The same false argument goes to every Delete
    /// call.
    /// </summary>
    public void Exterminate(string tenantId)
    {
        _tenantTestableInMemoryStorage.Remove(tenantId);

        foreach (var item in _tenantMigrationServices)
        {
            item.Delete(tenantId, false);
        }
        _customFieldValueTenantMigrationService.Delete(tenantId, false);
    }

    

    /// <summary>
    /// Reports the two in-memory entities, with counts of 0 when the tenant has no in-memory data,
    /// then one entry per entity service and one for custom field values. The names Country and
    /// VendorInfo match the keys Export checks.
    /// </summary>
    public TenantMigrationInfo GetInfo(string tenantId)
    {
        var tenantMigrationInfo = new TenantMigrationInfo(tenantId);

        var tenantData = _tenantTestableInMemoryStorage.Get(tenantId);

        tenantMigrationInfo.AvailableEntities.Add(new TenantMigrationEntityInfo()
        {
            Name = "Country",
            Description = "Countries",
            Count = tenantData?.Countries.Count() ?? 0
        }
        );

        tenantMigrationInfo.AvailableEntities.Add(new TenantMigrationEntityInfo()
        {
            Name = "VendorInfo",
            Description = "VendorInfos",
            Count = tenantData?.VendorInfos.Count() ?? 0
        }
        );


        foreach (var item in _tenantMigrationServices)
        {
            tenantMigrationInfo.AvailableEntities.Add(item.GetMigrationEntity(tenantId));
        }

        tenantMigrationInfo.AvailableEntities.Add(_customFieldValueTenantMigrationService.GetMigrationEntity(tenantId));


        return tenantMigrationInfo;
    }

    /// <summary>
    /// Export and Import use this pair, and each direction builds its converter through
    /// AuthContractJsonConverterFactory.Create().
    /// </summary>
    public string SerializeSpecificationToJson(VendorExtraNetTenantMigrationSpecification specification)
    {
        return AuthContractJsonConverterFactory.Create().SerializeObject(specification);
    }

    public VendorExtraNetTenantMigrationSpecification DeserializeJsonToSpecification(string jsonData)
    {
        return AuthContractJsonConverterFactory.Create().DeserializeObject<VendorExtraNetTenantMigrationSpecification>(jsonData);
    }


    /// <summary>
    /// Replaces rather than merges: the tenant's list is cleared first, so null or empty models
    /// leave it empty. If the tenant has no in-memory data, dereferencing tenantData throws, and
    /// the catch records the exception under VendorInfo instead of ending the whole import.
    /// </summary>
    private TenantMigrationImportResult ImportVendorInfos(IEnumerable<VendorInfo> models, string tenantId, DateTime currentTime)
    {
        var result = new TenantMigrationImportResult();
        var entityName = $"VendorInfo";
        try
        {
            var tenantData = _tenantTestableInMemoryStorage.Get(tenantId);
            tenantData.VendorInfos.Clear();

            if (models != null && models.Any())
            {
                tenantData.VendorInfos.AddRange(models);
            }
        }
        catch (Exception ex)
        {
            result.AddException(ex, ex.Message, entityName);
        }
        return result;
    }

    /// <summary>
    /// Same clear-then-add replacement as ImportVendorInfos, for countries, with errors logged
    /// under Country.
    /// </summary>
    private TenantMigrationImportResult ImportCountries(IEnumerable<CountryErpModel> models, string tenantId, DateTime currentTime)
    {
        var result = new TenantMigrationImportResult();
        var entityName = $"Country";
        try
        {
            var tenantData = _tenantTestableInMemoryStorage.Get(tenantId);
            tenantData.Countries.Clear();

            if (models != null && models.Any())
            {
                tenantData.Countries.AddRange(models);
            }
        }
        catch (Exception ex)
        {
            result.AddException(ex, ex.Message, entityName);
        }
        return result;
    }
}
