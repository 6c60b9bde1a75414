using System;
using System.Collections.Generic;
using System.Linq;
using PelveTix.VendorExtraNet.Core.Configuration;
using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.MarketInformation;
using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.N2;

namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Code.N2
{
    /// <summary>
    /// Represents a service for retrieving market information from a CMS.
    /// </summary>
    public class MarketInformationService : IMarketInformationService
    {
        private readonly IN2QueryHelper _queryHelper;
        private readonly VendorExtraNetAppSettings _vendorextranetAppSettings;
        private readonly IN2CmsStorage _n2CmsStorage;
        private const string _extranetMarketInformation = "ExtranetMarketInformation";

        /// <summary>
        /// The implementation of IMarketInformationService that collects data from the CMS.
        /// </summary>
        /// <param name="queryHelper">Helper to get items from CMS using specific conditions</param>
        /// <param name="vendorextranetAppSettings">The application settings</param>
        /// <param name="n2CmsStorage">The CMS storage</param>
        public MarketInformationService(IN2QueryHelper queryHelper, VendorExtraNetAppSettings vendorextranetAppSettings, IN2CmsStorage n2CmsStorage)
        {
            _queryHelper = queryHelper;
            _vendorextranetAppSettings = vendorextranetAppSettings;
            _n2CmsStorage = n2CmsStorage;
        }

        /// <summary>
        /// Collects all updated items that are currently published from cms
        /// </summary>
        /// <param name="maxAmount">Select a specific amount of items</param>
        /// <returns></returns>
        public IEnumerable<MarketInformationItemModel> GetMarketInformationItems(int maxAmount)
        {

            var publishedItems = _queryHelper.PublishedItems(_vendorextranetAppSettings.OdlarwebbenN2RootId, _n2CmsStorage, _extranetMarketInformation);
            var latestItems = publishedItems.OrderByDescending(x => x.Published).Take(maxAmount);

            return ConvertToMarketInformationItems(latestItems);
        }

        /// <summary>
        /// Collects all information that was published during a specific year from the same query as GetMarketInformationItems
        /// </summary>
        /// <param name="year">The year to collect information for</param>
        /// <returns></returns>
        public IEnumerable<MarketInformationItemModel> GetMarketInformationItemsByYear(int year)
        {
            DateTime startDate = new DateTime(year, 1, 1);
            DateTime endDate = startDate.AddYears(1);

            var publishedItems = _queryHelper.PublishedItems(_vendorextranetAppSettings.OdlarwebbenN2RootId, _n2CmsStorage, _extranetMarketInformation);
            var itemsOfYear = publishedItems.Where(i => i.Published >= startDate && i.Published < endDate);

            return ConvertToMarketInformationItems(itemsOfYear);

        }

        /// <summary>
        /// Returns all years were we have information. Can be used to build up a left menu with a year archive list
        /// </summary>
        /// <returns></returns>
        public IEnumerable<int> GetArchiveYears()
        {
            var publishedItems = _queryHelper.PublishedItems(_vendorextranetAppSettings.OdlarwebbenN2RootId, _n2CmsStorage, _extranetMarketInformation);

            return publishedItems.GroupBy(x => x.Published.Value.Year).OrderByDescending(x => x.Key).Select(x => x.Key).ToList();
        }

        private IEnumerable<MarketInformationItemModel> ConvertToMarketInformationItems(IQueryable<n2Item> query)
        {
            var items = query.OrderByDescending(i => i.Published)
                .Select(i => new MarketInformationItemModel()
                {
                    Heading = i.Details.FirstOrDefault(x => x.Name == "Heading").StringValue,
                    MainContent = i.Details.FirstOrDefault(x => x.Name == "MainContent").StringValue,
                    Filelink = i.Details.FirstOrDefault(x => x.Name == "AttachedFile").StringValue,
                    FilelinkName = i.Details.FirstOrDefault(x => x.Name == "AttachedFileLinkText").StringValue,
                    CreatedDateTime = i.Published.HasValue? i.Published.Value : DateTime.MinValue
                });

            var model = items.ToList();
            foreach (var item in model)
            {
                item.CreatedDate = item.CreatedDateTime.ToShortDateString();
                item.CreatedTime = item.CreatedDateTime.ToShortTimeString();
                if (item.Filelink != null && item.Filelink.StartsWith("/"))
                {
                    item.Filelink = _vendorextranetAppSettings.N2DocumentDownloadDomain + item.Filelink;
                }
            }

            return model;
        }
    }
}
