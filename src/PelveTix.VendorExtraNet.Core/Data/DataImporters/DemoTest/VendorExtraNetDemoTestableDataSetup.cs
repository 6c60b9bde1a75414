/*
 * Loads in-memory demo data for one tenant. A tenant setting names which registered ITestableData
 * loader to use. The matching loader is initialised and its TenantData is stored under the tenant
 * id. The sample palette's static reference date is then stamped with the current time.
 * RestoreData drops the tenant's stored data and runs InjectData again, so both paths end in the
 * same state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using PelveTix.Auth.Contract.Definitions;
using PelveTix.Shared.Core.Configuration;
using PelveTix.Shared.Core.Data.Demo;
using PelveTix.Shared.Core.Services;
using PelveTix.Shared.Core.Types;
using PelveTix.VendorExtraNet.Core.Configuration;
using PelveTix.VendorExtraNet.Core.Data.InMemory;
using PelveTix.VendorExtraNet.Core.Data.TestableData;
using PelveTix.VendorExtraNet.Core.Definitions;
using PelveTix.VendorExtraNet.Core.Data.DataPalettes;

namespace PelveTix.VendorExtraNet.Core.Data.DataImporters.DemoTest
{
    /// <summary>
    ///     Data setup for demo/test data. It is possible to toggle between demo/test data per tenant level
    /// </summary>
    public class VendorExtraNetDemoTestableDataSetup : IDemoTestDataSetup
    {
        public string GetModuleName()
        {
            return VendorExtraNetModuleConstants.Name;
        }

        public string GetName()
        {
            // Reflection yields the declaring class's own name, here
            // VendorExtraNetDemoTestableDataSetup.
            return MethodBase.GetCurrentMethod().DeclaringType.Name;
        }

        public double GetSortOrder()
        {
            // 60.00 + 0.10 gives 60.10, the same order the generic cleanup setup returns.
            return VendorExtraNetModuleConstants.DefaultSortOrder + 0.10;
        }

        public ConfigStartModeType GetStartMode()
        {
            return ConfigStartModeType.Ignore;
        }

        public string GetDescription()
        {
            return "VendorExtraNet DEMO data setup";
        }

        public DemoTestStatusType DemoTestStatusType => DemoTestStatusType.Demo; 

        public void InjectData(IServiceProvider serviceProvider, string tenantId)
        {
            var dateTimeProvider = serviceProvider.GetService<PelveTix.Shared.Core.Helpers.DateTimeProvider.IDateTimeProvider>();
            var tenantTestableInMemoryStorage = serviceProvider.GetService<TenantTestableInMemoryStorage>();
            var testableDataLoaders = serviceProvider.GetService<IEnumerable<ITestableData>>();
            var settingsEntityService = serviceProvider.GetService<ISettingEntityService>();

            var loggerFactory = serviceProvider.GetService<Microsoft.Extensions.Logging.ILoggerFactory>();
            var logger = loggerFactory.CreateLogger("VendorExtraNetDemoTestableDataSetup");

            // The async settings lookup is waited on synchronously because this method is not
            // async, and only this tenant's id is passed.
            var setting =
                    settingsEntityService.GetSettingValuesHigestOrder(VendorExtraNetSettingsDefinition.TestData.TestableDataName.Key, new[] { tenantId })
                        .GetAwaiter().GetResult();

            // If the tenant has no setting, nothing is loaded, but the reference date below is
            // still set.
            if (setting != null && setting.Any())
            {
                // Only the first value returned is used. Its Data must be a string; otherwise the
                // cast yields null and no loader matches.
                var item = setting.First();
                if (item != null)
                {
                    var testableName = item.Data as string;
                    // Every loader is checked rather than stopping at the first hit. Each loader
                    // whose Name equals the setting exactly, case-sensitively, is initialised and
                    // offered to the tenant storage.
                    foreach (var testableItem in testableDataLoaders)
                    {
                        if (!string.IsNullOrEmpty(testableName) && testableName.Equals(testableItem.Name))
                        {
                            testableItem.Init();
                            tenantTestableInMemoryStorage.TryAdd(tenantId, testableItem.TenantData);
                            logger.LogInformation("Added testable data with name: " + testableItem.Name + " to tenantid: " + tenantId);
                        }
                    }
                }
            }

            // Save a reference date to the static field
            VendorExtraNetSampleDataPalette.ReferenceDate = dateTimeProvider.Now();
        }

        public void RestoreData(IServiceProvider serviceProvider, string tenantId)
        {
            var tenantTestableInMemoryStorage = serviceProvider.GetService<TenantTestableInMemoryStorage>();
            // The tenant's entry is removed first, so the reload below starts from an empty slot
            // for this tenant.
            tenantTestableInMemoryStorage.Remove(tenantId);
            InjectData(serviceProvider, tenantId);
        }


    }
}
