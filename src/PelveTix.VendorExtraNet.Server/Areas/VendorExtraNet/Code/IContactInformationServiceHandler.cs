namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Code
{
    /// <summary>
    /// Gives the contact service of the current request's tenant.
    /// </summary>
    public interface IContactInformationServiceHandler
    {
        ContactServiceParams GetServiceParams();
    }
}
