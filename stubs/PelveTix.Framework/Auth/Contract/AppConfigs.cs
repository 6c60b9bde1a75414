// Part of the stand-in for the PelveTix platform, which is not here: the definition of an
// application's auth configuration (roles, activities, policies), one per module.
using PelveTix.Auth.Contract.ConfigEntities.Applications;

namespace PelveTix.Auth.Contract.Definitions.AppConfigs;

public interface IAppConfigDefinition
{
    ApplicationConfig GetApplication();
}
