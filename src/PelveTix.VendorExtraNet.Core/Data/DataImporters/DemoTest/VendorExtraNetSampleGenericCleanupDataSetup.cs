/*
 * Clears the custom sample template tables for a tenant when the generic-clean status is restored,
 * and never adds data. RestoreData runs two raw SQL deletes scoped by TenantId, then calls
 * InjectData, which does nothing.
 */
using System;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using PelveTix.Auth.Contract.Definitions;
using PelveTix.Shared.Core.Configuration;
using PelveTix.Shared.Core.Data.Demo;
using PelveTix.Shared.Core.Types;
using PelveTix.VendorExtraNet.Core.Configuration;

namespace PelveTix.VendorExtraNet.Core.Data.DataImporters.DemoTest
{
    /// <summary>
    ///     Clean up this tenant's data when this test on the toggles type is executed.
    /// </summary>
    public class VendorExtraNetSampleGenericCleanupDataSetup : IDemoTestDataSetup
    {
        public string GetModuleName()
        {
            return VendorExtraNetModuleConstants.Name;
        }

        public string GetName()
        {
            return MethodBase.GetCurrentMethod().DeclaringType.Name;
        }

        public double GetSortOrder()
        {
            return VendorExtraNetModuleConstants.DefaultSortOrder + 0.10;
        }

        public ConfigStartModeType GetStartMode()
        {
            return ConfigStartModeType.Ignore;
        }

        public string GetDescription()
        {
            return "Custom sample GENERIC data setup clearing the VP Templates-tables";
        }

        public DemoTestStatusType DemoTestStatusType => DemoTestStatusType.TestGenericClean;

        public void InjectData(IServiceProvider serviceProvider, string tenantId)
        {
            // Can't inject test data when we're doing cleanup
        }

        public void RestoreData(IServiceProvider serviceProvider, string tenantId)
        {
            // The cast requires the registered IVendorExtraNetStorage to be a DbContext. With the
            // resolver's registration it is VendorExtraNetDatabaseManager.
            var context = ((DbContext)serviceProvider.GetService<IVendorExtraNetStorage>()).Database;

            // Use raw SQL to wipe the data for this tenantId
            context.ExecuteSql($"DELETE FROM [Custom.Sample].VP_Template_SimpleMvcs WHERE TenantId={tenantId}");
            // ExecuteSql takes the interpolated string as a FormattableString, so tenantId is sent
            // as a SQL parameter rather than spliced into the text. Each delete runs on its own,
            // with no transaction opened here, so if this second one fails the first table stays
            // cleared.
            context.ExecuteSql($"DELETE FROM [Custom.Sample].VP_Template_Mvcs WHERE TenantId={tenantId}");

            InjectData(serviceProvider, tenantId);
        }
    }
}
