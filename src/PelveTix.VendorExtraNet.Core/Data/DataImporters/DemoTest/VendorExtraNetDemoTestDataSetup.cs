/*
 * Seeds a tenant's in-memory storage with a named testable data set. InjectData first sets
 * VendorExtraNetSampleDataPalette's reference date from the date-time provider. GetTestableData
 * then reads the tenant's setting holding the testable data name and matches it against the
 * registered ITestableData items by Name. A matching item is initialised and its TenantData goes
 * into TenantTestableInMemoryStorage in place of the tenant's entry, and every branch logs its
 * outcome. RestoreData looks the item up and then calls InjectData, which repeats the lookup.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using PelveTix.Shared.Core.Configuration;
using PelveTix.Shared.Core.Data.Demo;
using PelveTix.Shared.Core.Helpers.DateTimeProvider;
using PelveTix.Shared.Core.Models.Settings;
using PelveTix.Shared.Core.Services;
using PelveTix.Shared.Core.Types;
using PelveTix.VendorExtraNet.Core.Data.DataPalettes;
using PelveTix.VendorExtraNet.Core.Data.InMemory;
using PelveTix.VendorExtraNet.Core.Data.TestableData;
using PelveTix.VendorExtraNet.Core.Definitions;

namespace PelveTix.VendorExtraNet.Core.Data.DataImporters.DemoTest
{
    public class VendorExtraNetDemoTestDataSetup: IDemoTestDataSetup
    {
        #region Implementation of IModuleNameConfigSortableConfigInjector
        public string GetModuleName()
        {
            return "VendorExtraNet";
        }

        public string GetName()
        {
            // Reflection yields the declaring type's name, here "VendorExtraNetDemoTestDataSetup".
            return MethodBase.GetCurrentMethod().DeclaringType.Name;
        }

        public double GetSortOrder()
        {
            // 60.1 sits just below the message setup's 60.2 in the module's sort order.
            return 60.1;
        }

        public ConfigStartModeType GetStartMode()
        {
            return ConfigStartModeType.TenantLevel;
        }

        public string GetDescription()
        {
            return "VendorExtraNet DEMO data setup";
        }

        #endregion

        #region Implementation of IModuleNameConfigInjector

        public DemoTestStatusType DemoTestStatusType
        {
            get
            {
                return DemoTestStatusType.InMemory;
            }
        }

        public void InjectData(IServiceProvider serviceProvider, string tenantId)
        {
            // Set before Init runs, so anything Init builds from that palette is dated from the
            // provider's current time rather than DateTime.MinValue.
            VendorExtraNetSampleDataPalette.ReferenceDate = serviceProvider.GetService<IDateTimeProvider>().Now();

            var storage = serviceProvider.GetService<TenantTestableInMemoryStorage>();

            var logger = serviceProvider.GetService<ILoggerFactory>().CreateLogger("VendorExtraNetDemoTestableDataSetup");

            var testableDataItem = GetTestableData(serviceProvider, tenantId);

            if (testableDataItem != null)
            {
                testableDataItem.Init();

                logger.LogInformation($"Inject data! Init executed: {testableDataItem.Name} to tenantid: {tenantId}");

                // The new data is added only when Remove reports success; when Remove returns
                // false, TryAdd is never reached and only a warning is logged.
                if (storage.Remove(tenantId))
                {
                    logger.LogInformation($"Inject data! Remove executed: {testableDataItem.Name} to tenantid: {tenantId}");

                    // TryAdd returning false leaves the tenant without an entry, since the old one
                    // was already removed.
                    if(storage.TryAdd(tenantId, testableDataItem.TenantData))
                    {
                        logger.LogInformation($"Inject data! Added testable data with name: {testableDataItem.Name} to tenantid: {tenantId}");
                    }
                    else
                    {
                        logger.LogWarning($"Inject data! Failed to add testable data with name: {testableDataItem.Name} to tenantid: {tenantId}");
                    }
                }
                else
                {
                    logger.LogWarning($"Restore data! Data removed failed with name: {testableDataItem.Name} to tenantid: {tenantId}");
                }
            }
            else
            {
                logger.LogWarning($"Inject data! No testableDataItem found for tenantid: {tenantId}");
            }
        }

        public void RestoreData(IServiceProvider serviceProvider, string tenantId)
        {
            var logger = serviceProvider.GetService<ILoggerFactory>().CreateLogger("VendorExtraNetDemoTestableDataSetup");

            var testableDataItem = GetTestableData(serviceProvider, tenantId);

            if (testableDataItem != null)
            {
                logger.LogInformation($"Restore data! Trying to inject data with name: {testableDataItem.Name} to tenantid: {tenantId}");

                // InjectData calls GetTestableData again, so the settings lookup and name match
                // run twice on a restore.
                InjectData(serviceProvider, tenantId);
            }
            else
            {
                logger.LogWarning($"Restore data! No testableDataItem found for tenantid: {tenantId}");
            }
        }

        /// <summary>
        /// Returns the registered item whose Name equals the tenant's setting value, or null when
        /// the setting is missing or empty, is not a string, or matches no item.
        /// </summary>
        private ITestableData GetTestableData(IServiceProvider serviceProvider, string tenantId)
        {
            var testableDataItems = serviceProvider.GetService<IEnumerable<ITestableData>>();
            var settingEntityService = serviceProvider.GetService<ISettingEntityService>();
            var logger = serviceProvider.GetService<ILoggerFactory>().CreateLogger("VendorExtraNetDemoTestableDataSetup");


            logger.LogInformation($"Get testable data! Trying to get settings values with highest order: Key: {VendorExtraNetSettingsDefinition.TestData.TestableDataName.Key}, TenantId: {tenantId}.");

            // Blocks synchronously on the async settings call with GetAwaiter().GetResult(), and
            // the tenant id is passed as a single-element list.
            IEnumerable<SettingEntityValueModel> settingEntityValues = settingEntityService.GetSettingValuesHigestOrder(VendorExtraNetSettingsDefinition.TestData.TestableDataName.Key, new List<string> { tenantId }).GetAwaiter().GetResult();
           
            if (settingEntityValues != null && settingEntityValues.Any())
            {
                // Only the first returned value is used, even when Count logs more than one.
                var settingEntityValue = settingEntityValues.First();

                logger.LogInformation($"Get testable data! Found settings values! Count: {settingEntityValues.Count()}. Num of testable data items: {testableDataItems.Count()}");

                if (settingEntityValue != null)
                {
                    // The as cast gives null for non-string data, which then fails the
                    // IsNullOrEmpty check and matches nothing.
                    var testableDataName = settingEntityValue.Data as string;

                    foreach (var testableDataItem in testableDataItems)
                    {
                        // string.Equals here is ordinal and case-sensitive, so a setting value
                        // "Demo" does not match an item named "demo".
                        if (!String.IsNullOrEmpty(testableDataName) && testableDataName.Equals(testableDataItem.Name))
                        {
                            return testableDataItem;
                        }
                    }
                }
            }

            return null;
        }

        
        #endregion        
    }
}
