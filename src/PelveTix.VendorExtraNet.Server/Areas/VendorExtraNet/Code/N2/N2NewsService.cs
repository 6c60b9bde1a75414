/*
 * Reads extranet news items from the N2 CMS store and shapes them for display. Each public query
 * starts from the helper's published items of type ExtranetNewsItem under OdlarwebbenN2RootId and
 * narrows or orders that query. It then hands the query to ConvertToNewsItems, which runs it,
 * projects the Heading and MainContent details and fills in the display date and time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PelveTix.VendorExtraNet.Core.Configuration;
using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Code;
using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.News;
using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.N2;


namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Code.N2;

public class N2NewsService : INewsService
{
    private readonly IN2QueryHelper _queryHelper;
    private readonly VendorExtraNetAppSettings _vendorextranetAppSettings;
    private readonly IN2CmsStorage _n2CmsStorage;
    /// <summary>
    /// Compared with n2Item.Type, so only items stored under exactly this type name count as news.
    /// </summary>
    private const string ExtranetNewsItemTypeName = "ExtranetNewsItem";

    public N2NewsService(IN2QueryHelper queryHelper, VendorExtraNetAppSettings vendorextranetAppSettings, IN2CmsStorage n2CmsStorage)
    {
        _queryHelper = queryHelper;
        _vendorextranetAppSettings = vendorextranetAppSettings;
        _n2CmsStorage = n2CmsStorage;
    }

    public List<int> GetArchiveYears()
    {
        var query = _queryHelper.PublishedItems(_vendorextranetAppSettings.OdlarwebbenN2RootId, _n2CmsStorage, ExtranetNewsItemTypeName);

        // Grouping by publish year yields each year once, and ordering the keys descending puts
        // the newest first: items from 2021, 2023 and 2023 give [2023, 2021].
        return query.GroupBy(x => x.Published.Value.Year).OrderByDescending(x => x.Key)
            .Select(x => x.Key).ToList();
    }

    public IEnumerable<NewsItemModel> GetNewsItemsByYear(int year)
    {
        var startDate = new DateTime(year, 1, 1);
        // The range is half-open, so year 2023 covers 2023-01-01 up to but not including
        // 2024-01-01. A year outside 1..9999 makes the DateTime constructor throw, and 9999 makes
        // AddYears throw.
        var endDate = startDate.AddYears(1);

        var query = _queryHelper.PublishedItems(_vendorextranetAppSettings.OdlarwebbenN2RootId, _n2CmsStorage, ExtranetNewsItemTypeName);
        query = query.Where(i => i.Published >= startDate && i.Published < endDate);

        return ConvertToNewsItems(query);
    }

    public IEnumerable<NewsItemModel> GetLatestNewsItems(int maxAmount)
    {
        IQueryable<n2Item> query = _queryHelper.PublishedItems(_vendorextranetAppSettings.OdlarwebbenN2RootId, _n2CmsStorage, ExtranetNewsItemTypeName);
        // Ordering must come before Take so that the newest maxAmount items are the ones kept.
        // ConvertToNewsItems sorts again but cannot change which items were taken.
        query = query.OrderByDescending(x => x.Published).Take(maxAmount);

        return ConvertToNewsItems(query);
    }

    private IEnumerable<NewsItemModel> ConvertToNewsItems(IQueryable<n2Item> query)
    {
        var result = query.OrderByDescending(i => i.Published).Select(i => new NewsItemModel
        {
            Heading = i.Details.FirstOrDefault(x => x.Name == "Heading").StringValue,
            MainContent = i.Details.FirstOrDefault(x => x.Name == "MainContent").StringValue,
            CreatedDateTime = i.Published.HasValue ? i.Published.Value : DateTime.MinValue
        }).ToList();

        // These strings are formatted in memory after ToList, so they follow the current culture.
        // An item without a publish date shows DateTime.MinValue.
        foreach (var item in result)
        {
            item.CreatedDate = item.CreatedDateTime.ToShortDateString();
            item.CreatedTime = item.CreatedDateTime.ToShortTimeString();
        }

        return result;
    }
}
