/*
 * Looks up an external page's content by node id and returns it as a content view model.
 */
using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.ViewModels.ContentBase;

namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Code
{
    public interface IExternalPageService
    {
        ContentBaseViewModel GetContentById(string nodeId);
    }
}
