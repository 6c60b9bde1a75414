// Part of the stand-in for the PelveTix platform, which is not here: the configuration entities
// handed to database update steps.
namespace PelveTix.Auth.Contract.ConfigEntities;

/// <summary>The platform's configuration entities as a whole; passed to IDatabaseUpdateConfigure.Update.</summary>
public interface IConfigEntities
{
}
