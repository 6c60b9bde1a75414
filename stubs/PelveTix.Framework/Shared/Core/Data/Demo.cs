// Part of the stand-in for the PelveTix platform, which is not here: the contracts of demo/test
// data setups and of foundation data injectors, both run by the host.
using PelveTix.Auth.Contract.Definitions;
using PelveTix.Shared.Core.Types;

namespace PelveTix.Shared.Core.Data.Demo;

public interface IDemoTestDataSetup : IConfigSortable
{
    ConfigStartModeType GetStartMode();
    string GetDescription();
    DemoTestStatusType DemoTestStatusType { get; }
    void InjectData(IServiceProvider serviceProvider, string tenantId);
    void RestoreData(IServiceProvider serviceProvider, string tenantId);
}

/// <summary>Injects a module's base data for a tenant.</summary>
public interface IFoundationDataInjector
{
    string GetModuleName();
    string GetName();
    double GetSortOrder();
    void InjectData(IServiceProvider serviceProvider, string tenantId);
}
