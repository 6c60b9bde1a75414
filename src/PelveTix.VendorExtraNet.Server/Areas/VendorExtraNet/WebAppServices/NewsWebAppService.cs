/*
 * Serves news: the widget gets the archive years, and GetNews returns either the latest items or
 * the items of one year.
 */
using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Code;
using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.News;
using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.ViewModels.News;

namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.WebAppServices;

public class NewsWebAppService
{
    private readonly INewsService _newsService;

    public NewsWebAppService(INewsService newsService)
    {
        _newsService = newsService;
    }

    public NewsWidgetViewModel GetNewsWidget()
    {
        var years = _newsService.GetArchiveYears();

        return new NewsWidgetViewModel
        {
            ArchiveYears = years
        };
    }

    public List<NewsItemModel> GetNews(int year)
    {
        // Year 0 selects the latest three news items instead of a year filter; any other value,
        // negative ones included, goes to the year query.
        if (year == 0)
        {
            return _newsService.GetLatestNewsItems(3).ToList();
        }
        return _newsService.GetNewsItemsByYear(year).ToList();
    }

}
