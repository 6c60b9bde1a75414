namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Code.N2;

/// <summary>
/// The grower web's N2 CMS database (news, market information, external pages).
/// </summary>
public interface IN2CmsStorage : IBaseCmsStorage
{
}

/// <summary>
/// The public website's N2 CMS database (contact persons).
/// </summary>
public interface IWebsiteN2CmsStorage : IBaseCmsStorage
{
}

/// <summary>
/// The publishing state stored in n2Item.State.
/// </summary>
public enum ContentState
{
    Published = 16
}
