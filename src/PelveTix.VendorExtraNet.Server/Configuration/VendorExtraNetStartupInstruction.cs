/*
 * Registers the VendorExtraNet module with the shared startup container by appending items to the
 * container's lists: its assemblies, database resolver and updater, dependency resolvers, menu
 * layer, config and routing definitions, test and foundation data setups, and setting setup.
 * Execute adds the infrastructure items first and then calls ExecuteModuleInstructions for the
 * rest. Within each list, entries therefore appear in that call order.
 */
using System.Reflection;
using PelveTix.Custom.Server.Code.Settings;
using PelveTix.Shared.Server.Configuration;
using PelveTix.VendorExtraNet.Core.Configuration;
using PelveTix.VendorExtraNet.Core.Data;
using PelveTix.VendorExtraNet.Core.Data.DataImporters.DemoTest;
using PelveTix.VendorExtraNet.Core.Data.DataImporters.Foundation;
using PelveTix.VendorExtraNet.Core.Definitions;
using PelveTix.VendorExtraNet.Server.Configuration.MenuLayers;
using PelveTix.VendorExtraNet.Server.Dependencies;
using PelveTix.VendorExtraNet.Server.StartupConfigures;

namespace PelveTix.VendorExtraNet.Server.Configuration;

public class VendorExtraNetStartupInstruction : IStartupInstruction
{
    public void Execute(ConfigurationItemsContainer container)
    {
        // The server list gets the assembly holding this class, while the GDPR list gets the
        // assembly that contains VendorExtraNetDatabaseManager.
        container.ServerAssemblies.Add(Assembly.GetAssembly(typeof(VendorExtraNetStartupInstruction))!);
        container.GdprAssemblies.Add(Assembly.GetAssembly(typeof(VendorExtraNetDatabaseManager))!);

        container.DatabaseResolvers.Add(new VendorExtraNetDatabaseResolver());
        container.DatabaseUpdateConfigure.Add(new VendorExtraNetDatabaseUpdateConfigure());

        // This physical-file resolver is appended before VendorExtraNetDependencyResolver,
        // although its own sort key is 60.4 against that resolver's 60.3.
        container.DependencyResolvers.Add(new VendorExtraNetDependencyPhysicalFileResolver());

        ExecuteModuleInstructions(container);
    }

    // Local methods
    private void ExecuteModuleInstructions(ConfigurationItemsContainer container)
    {
        container.DependencyResolvers.Add(new VendorExtraNetDependencyResolver());
        container.MenuLayers.Add(new VendorExtraNet_MainMenuLayer());

        container.AppConfigDefinitions.Add(new VendorExtraNetAppConfigDefinition());
        container.AuthInMemoryTestDataList.Add(new VendorExtraNetAuthInMemoryTestData());

        container.RoutingDefinitions.Add(new VendorExtraNetRoutingDefinition());

        container.DemoTestDataSetups.Add(new VendorExtraNetDemoTestDataSetup());
        container.DemoTestDataSetups.Add(new VendorExtraNetDemoTestMessageDataSetup());

        container.TenantConfigDefinitions.Add(new VendorExtraNetTenantConfigDefinition());
        container.StartupConfigure.Add(new StartupVendorExtraNetConfigureInstruction());

        container.FoundationDataInjectors.Add(new VendorExtraNetGeneralDataInjector());
        container.SettingSetups.Add(new VendorExtraNetSettingSetup());
    }
}
