namespace PelveTix.VendorExtraNet.Server.StartupConfigures.Services;

/// <summary>
/// Gives the ERP service, active tenant and API domain of the current request.
/// </summary>
public interface IErpUserServiceHandler
{
    ErpUserServiceParams GetErpUserServiceParams();
}
