// Part of the stand-in for the PelveTix platform, which is not here: shared enums (edit mode,
// when demo/test data runs, what kind of data a setup injects).
namespace PelveTix.Shared.Core.Types;

public enum CrudMode
{
    Add,
    Update,
    Delete
}

/// <summary>When the host runs a demo/test data setup: per tenant at start, or not by itself.</summary>
public enum ConfigStartModeType
{
    Ignore,
    TenantLevel
}

public enum DemoTestStatusType
{
    InMemory,
    Demo,
    Test,
    TestGenericClean
}
