/*
 * Registers the test-status sample setup, which only records the current time as the sample
 * palette's reference date. RestoreData simply repeats InjectData, so each restore just refreshes
 * that date.
 */
using System;
using System.Reflection;
using Microsoft.Extensions.DependencyInjection;
using PelveTix.Auth.Contract.Definitions;
using PelveTix.Shared.Core.Configuration;
using PelveTix.Shared.Core.Data.Demo;
using PelveTix.Shared.Core.Types;
using PelveTix.VendorExtraNet.Core.Configuration;
using PelveTix.VendorExtraNet.Core.Data.DataPalettes;

namespace PelveTix.VendorExtraNet.Core.Data.DataImporters.DemoTest
{
    /// <summary>
    ///     Sample implementation of IDemoTestDataSetup.
    /// </summary>
    public class VendorExtraNetSampleTestDataSetup : IDemoTestDataSetup
    {
        /// <summary>
        ///     Set the max number of fake items to be generated.
        /// </summary>
        private const int NumOf_VP_Template_SimpleMvc_MaxItems = 50;

        private const int NumOf_VP_Template_Mvc_MaxItems = 50;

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
            // 60.00 + 0.2 gives 60.20, above the 60.10 of the demo and cleanup setups.
            return VendorExtraNetModuleConstants.DefaultSortOrder + 0.2;
        }

        public ConfigStartModeType GetStartMode()
        {
            return ConfigStartModeType.Ignore;
        }

        public string GetDescription()
        {
            return "Custom sample TEST data setup using the VP Templates";
        }

        public DemoTestStatusType DemoTestStatusType => DemoTestStatusType.Test;

        public void InjectData(IServiceProvider serviceProvider, string tenantId)
        {
            // GetService returns null when no IDateTimeProvider is registered, and the Now call
            // then throws. The date goes into the same static field the demo setup writes, so
            // whichever setup runs last wins.
            VendorExtraNetSampleDataPalette.ReferenceDate = serviceProvider.GetService<PelveTix.Shared.Core.Helpers.DateTimeProvider.IDateTimeProvider>().Now();
        }

        public void RestoreData(IServiceProvider serviceProvider, string tenantId)
        {
            // Nothing is removed before re-injecting, since the only state touched is the
            // reference date, which is overwritten.
            InjectData(serviceProvider, tenantId);
        }
    }
}
