using System.Collections.Generic;
using System.Linq;
using PelveTix.VendorExtraNet.Core.Configuration;
using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.N2;

namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Code.N2
{
    /// <summary>
    /// Represents a service for retrieving contact information from a CMS.
    /// </summary>
    public class N2ContactService : IContactService
    {
        private readonly IN2QueryHelper _queryHelper;
        private readonly VendorExtraNetAppSettings _vendorextranetAppSettings;
        private readonly IWebsiteN2CmsStorage _websiteN2CmsStorage;
        public const string ServiceName = "N2Cms";

        /// <summary>
        /// The implementation of IContactService that collects data from the CMS.
        /// </summary>
        /// <param name="queryHelper">Helper to get items from CMS using specific conditions</param>
        /// <param name="vendorextranetAppSettings">The application settings</param>
        /// <param name="websiteN2CmsStorage">The website CMS storage</param>
        public N2ContactService(IN2QueryHelper queryHelper, VendorExtraNetAppSettings vendorextranetAppSettings, IWebsiteN2CmsStorage websiteN2CmsStorage)
        {
            _queryHelper = queryHelper;
            _vendorextranetAppSettings = vendorextranetAppSettings;
            _websiteN2CmsStorage = websiteN2CmsStorage;
        }

        public string Name { get { return ServiceName; } }

        /// <summary>
        /// Retrieves a list of contact categories and their associated contacts from a contact container in the CMS.
        /// </summary>
        /// <returns></returns>
        public List<ContactCategoryItemModel> GetContactCategories()
        {
            var roleDirectories = _queryHelper.PublishedItems(_vendorextranetAppSettings.WebsiteSettings.ContactPageId, _websiteN2CmsStorage, "RoleDirectory");

            var result = GetContactCategoriesFromCmsQuery(roleDirectories);

            return result.ToList();
        }

        /// <summary>
        /// Sync method for validation sake... Private because we only need one method in the interface
        /// </summary>
        /// <returns>List of N2ContactCategories</returns>
        private IEnumerable<ContactCategoryItemModel> GetContactCategoriesFromCmsQuery(IQueryable<n2Item> query)
        {
            var categoryQuery = query.OrderBy(i => i.SortOrder).Select(i => new ContactCategoryItemModel()
            {
                Title = i.Title,
                AncestralTrail = i.AncestralTrail ,
                NodeId = i.ID,
                Type = i.Type
            });

            var model = categoryQuery.ToList();

            if (model.Count > 0)
            {
                int originalSortOrder = 0;
                foreach (var modelItem in model)
                {
                    modelItem.OriginalSortOrder = originalSortOrder++;

                    modelItem.NodeTrail = modelItem.AncestralTrail + modelItem.NodeId.ToString() + "/";

                    var contactsQuery = _queryHelper.PublishedItems(modelItem.NodeId, _websiteN2CmsStorage, "ContactPersonItem");

                    var contactsList = contactsQuery.OrderBy(i => i.SortOrder).Select(i => new ContactItemModel()
                    {
                        PersonName = i.Details.FirstOrDefault(x => x.Name == "PersonName").StringValue,
                        Email = i.Details.FirstOrDefault(x => x.Name == "Email").StringValue,
                        MobilePhone = i.Details.FirstOrDefault(x => x.Name == "MobilePhone").StringValue,
                        Phone = i.Details.FirstOrDefault(x => x.Name == "Phone").StringValue,
                        Photo = _vendorextranetAppSettings.WebsiteSettings.Url + i.Details.FirstOrDefault(x => x.Name == "Photo").StringValue,
                        Role = i.Details.FirstOrDefault(x => x.Name == "Role").StringValue

                    }).ToList();

                    modelItem.Children = contactsList;

                }
                
                model = model.OrderBy(x => x.AncestralTrail).ToList();

                return model;
            }
            else 
                return new List<ContactCategoryItemModel>();
        }
    }
}
