/*
 * Reads market information items, either at most maxAmount of them or those of one year, and lists
 * the years that the archive holds.
 */
using System.Collections.Generic;
using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.MarketInformation;

namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Code
{
    public interface IMarketInformationService
    {
        IEnumerable<MarketInformationItemModel> GetMarketInformationItems(int maxAmount);
        IEnumerable<MarketInformationItemModel> GetMarketInformationItemsByYear(int year);
        IEnumerable<int> GetArchiveYears();
    }
}
