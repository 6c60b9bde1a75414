// Part of the stand-in for the PelveTix platform, which is not here: the settings of the current
// request's context (user, then active tenant, then default).
namespace PelveTix.Shared.Server.Services.ContextSettings;

// Placeholder (phase 2): the settings store defines what this service offers.
public interface IContextSettingService
{
}
