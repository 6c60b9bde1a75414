/*
 * The module's foundation data injector, handed to the platform at start. The module's data comes
 * through its demo and test setups, so there is no general data to inject.
 */
using System;
using System.Reflection;
using PelveTix.Shared.Core.Data.Demo;
using PelveTix.VendorExtraNet.Core.Configuration;

namespace PelveTix.VendorExtraNet.Core.Data.DataImporters.Foundation
{
    public class VendorExtraNetGeneralDataInjector : IFoundationDataInjector
    {
        public string GetModuleName()
        {
            return "VendorExtraNet";
        }

        public string GetName()
        {
            return MethodBase.GetCurrentMethod().DeclaringType.Name;
        }

        public double GetSortOrder()
        {
            return VendorExtraNetModuleConstants.DefaultSortOrder;
        }

        public void InjectData(IServiceProvider serviceProvider, string tenantId)
        {
        }
    }
}
