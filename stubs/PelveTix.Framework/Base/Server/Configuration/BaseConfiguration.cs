// Part of the stand-in for the PelveTix platform, which is not here: the platform's own startup
// instruction and the configuration handler the host hands to Startup.Configure.
using PelveTix.Shared.Server.Configuration;

namespace PelveTix.Base.Server.Configuration;

/// <summary>Adds the platform's own parts to the container.</summary>
public class BaseStartupInstruction : IStartupInstruction
{
    // Placeholder (phase 2): the platform's assembly, app config definition, settings etc.
    public void Execute(ConfigurationItemsContainer container)
    {
    }
}

/// <summary>The host's configuration handler (registered in DI by BaseStartup).</summary>
public class ConfigHandler
{
}
