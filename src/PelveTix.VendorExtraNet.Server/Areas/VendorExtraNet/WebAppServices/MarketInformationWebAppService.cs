/*
 * Feeds the market information pages from the market information service. It offers a year
 * dropdown for the archive, and item lists chosen either by year or by a count, each materialised
 * into a list.
 */
using Microsoft.AspNetCore.Mvc.Rendering;
using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Code;
using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.MarketInformation;
using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.ViewModels.MarketInformation;

namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.WebAppServices;

public class MarketInformationWebAppService
{
    private readonly IMarketInformationService _marketInformationService;
    public MarketInformationWebAppService(IMarketInformationService marketInformationService)
    {
        _marketInformationService = marketInformationService;
    }

    public MarketInformationViewModel GetMarketInformationViewModel()
    {
        var years = _marketInformationService.GetArchiveYears().Select(x => x.ToString());
        var selectList = new List<SelectListItem>();
        // The entry with value 0 comes before the archive years. The years keep the service's
        // order and use each year as both text and value, and since 0 is no year this first entry
        // stays apart from them.
        selectList.Add(new SelectListItem("Senaste", "0"));
        selectList.AddRange(years.Select(x => new SelectListItem(x, x)));

        return new MarketInformationViewModel
        {
            ArchiveYears = selectList
        };
    }

    public List<MarketInformationItemModel> GetMarketInformationItemsByYear(int year)
    {
        return _marketInformationService.GetMarketInformationItemsByYear(year).ToList();
    }

    /// <summary>
    /// limit is passed to the service untouched, and ToList forces the query to run here.
    /// </summary>
    public List<MarketInformationItemModel> GetMarketInformationItems(int limit)
    {
        return _marketInformationService.GetMarketInformationItems(limit).ToList();
    }

    public string GetProductSpecificationsViewModel()
    {
        return null;
    }
}
