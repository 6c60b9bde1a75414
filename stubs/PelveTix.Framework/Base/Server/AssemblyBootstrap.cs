// Part of the stand-in for the PelveTix platform, which is not here: runs the startup
// instructions (platform's and modules') that fill the configuration container.
using PelveTix.Shared.Server.Configuration;

namespace PelveTix.Base.Server;

public static class AssemblyBootstrap
{
    public static void ExecuteStartupInstructions(ConfigurationItemsContainer container, List<IStartupInstruction> instructions)
    {
        foreach (IStartupInstruction instruction in instructions)
        {
            instruction.Execute(container);
        }
    }
}
