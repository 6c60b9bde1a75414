using System.Linq;
using PelveTix.VendorExtraNet.Core.Configuration;
using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.ViewModels.ContentBase;

namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Code.N2
{
    /// <summary>
    /// Represents a service for retrieving external pages from a CMS.
    /// </summary>
    public class N2ExternalPageService : IExternalPageService
    {
        private readonly IN2QueryHelper _queryHelper;
        private readonly VendorExtraNetAppSettings _vendorextranetAppSettings;
        private readonly IN2CmsStorage _n2CmsStorage;

        /// <summary>
        /// The implementation of IExternalPageService that collects data from the CMS.
        /// </summary>
        /// <param name="queryHelper">Helper to get items from CMS using specific conditions</param>
        /// <param name="vendorextranetAppSettings">The application settings</param>
        /// <param name="n2CmsStorage">The CMS storage</param>
        public N2ExternalPageService(IN2QueryHelper queryHelper, VendorExtraNetAppSettings vendorextranetAppSettings, IN2CmsStorage n2CmsStorage)
        {
            _queryHelper = queryHelper;
            _vendorextranetAppSettings = vendorextranetAppSettings;
            _n2CmsStorage = n2CmsStorage;
        }

        /// <summary>
        /// Retrieves a content model of general page type for AngularJS to use.
        /// </summary>
        /// <returns></returns>
        public ContentBaseViewModel GetContentById(string nodeId)
        {
            //Create a query that get's the important parts of a page...
            var query = _queryHelper.PublishedItem(int.Parse(nodeId), _n2CmsStorage);
            var model = query.Select(i => new ContentBaseViewModel()
                {
                    Heading = i.Details.FirstOrDefault(x => x.Name == "Heading").StringValue,
                    MainContent = i.Details.FirstOrDefault(x => x.Name == "MainContent").StringValue
                }).FirstOrDefault();

            if (model != null)
            {
                model.MainContent = new N2RichTextUrlFixer(_vendorextranetAppSettings.N2DocumentDownloadDomain, null).FixCmsRichTextUrls(model.MainContent);
            }

            return model;
        }
    }
}
