/*
 * Contract for news items: the years that have archived items, all items of one year, and the
 * newest items up to a given count.
 */
using System.Collections.Generic;
using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.News;

namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Code
{
    public interface INewsService
    {
        List<int> GetArchiveYears();
        IEnumerable<NewsItemModel> GetNewsItemsByYear(int year);
        IEnumerable<NewsItemModel> GetLatestNewsItems(int maxAmount);
    }
}
