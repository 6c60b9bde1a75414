/*
 * Hands a content request for one node id straight to the injected external page service and
 * returns its view model unchanged, so the page lookup itself happens entirely in that service.
 */
using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Code;
using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.ViewModels.ContentBase;

namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.WebAppServices;

public class ContentBaseWebAppService
{
    private readonly IExternalPageService _externalPageService;

    public ContentBaseWebAppService(IExternalPageService externalPageService)
    {
        _externalPageService = externalPageService;
    }

    public ContentBaseViewModel GetContentById(string nodeId)
    {
        return _externalPageService.GetContentById(nodeId);
    }
}
