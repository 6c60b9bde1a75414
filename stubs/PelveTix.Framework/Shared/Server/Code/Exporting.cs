// Part of the stand-in for the PelveTix platform, which is not here: a module's entities exported
// together with a role in the auth export.
namespace PelveTix.Shared.Server.Code.Exporting;

public interface IAuthExportRoleEntityService
{
    List<RoleEntityModel> GetRoleEntitiesToExport();
    string RoleIdToConnectTheEntitiesTo { get; }
}

public class RoleEntityModel
{
}
