/*
 * Produces twelve market-information entries dated relative to the injected clock and offers them
 * newest first, filtered by year, or as a list of years. Every public method regenerates the
 * entries from the current time through the private builder, so results follow IDateTimeProvider
 * and nothing is cached. The entries fall into four years with three per year, so with the clock
 * in year Y, only the years Y down to Y-3 hold data.
 */
using System.Collections.Generic;
using System.Linq;
using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.MarketInformation;
using PelveTix.Shared.Core.Helpers.DateTimeProvider;

namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Code
{
    public class TestMarketInformationService : IMarketInformationService
    {
        /// <summary>
        /// Every entry date derives from this provider's Now, read afresh for each entry.
        /// </summary>
        private readonly IDateTimeProvider _dateTimeProvider;

        public TestMarketInformationService(IDateTimeProvider dateTimeProvider)
        {
            _dateTimeProvider = dateTimeProvider;
        }

        public IEnumerable<MarketInformationItemModel> GetMarketInformationItems(int maxAmount)
        {
            // Sorts on the yyyy-MM-dd string, which orders the same as the dates themselves, and
            // the sort is stable, so entries with the same date keep build order. A maxAmount of
            // zero or less yields an empty list, and any value above 12 returns all twelve
            // entries.
            return GetMarketInformationItems()
                .OrderByDescending(x => x.CreatedDate)
                .Take(maxAmount)
                .ToList();
        }

        public IEnumerable<MarketInformationItemModel> GetMarketInformationItemsByYear(int year)
        {
            // Filters on CreatedDateTime rather than the date string. With the clock in year Y,
            // asking for Y-2 returns three entries, and any year outside Y-3 to Y returns an empty
            // list.
            return GetMarketInformationItems()
                .Where(x => x.CreatedDateTime.Year == year)
                .OrderByDescending(x => x.CreatedDate)
                .ToList();
        }

        public IEnumerable<int> GetArchiveYears()
        {
            var items = GetMarketInformationItems();
            // Distinct collapses the three entries of each year, turning twelve entries into four
            // years.
            return items.Select(x => x.CreatedDateTime.Year).Distinct().ToList();
        }

        private List<MarketInformationItemModel> GetMarketInformationItems()
        {
            var items = new List<MarketInformationItemModel>();
            string filelink = "/VendorExtraNet/marknadsinformation.pdf";
            string linkname = "marknadsinformation";

            // Each pass i adds three entries dated i years back, so the four passes produce twelve
            // entries.
            for (int i = 0; i < 4; i++)
            {
                // Now is read again for each entry, so the three entries of one pass can differ by
                // the time that passes between calls. AddYears moves a leap day to the last day of
                // February in a non-leap year, and AddDays(0) leaves the value unchanged.
                var date1 = _dateTimeProvider.Now().AddDays(0).AddYears(-i);

                items.Add(new MarketInformationItemModel
                {
                    Heading = date1.ToString("yyyy-MM-dd") + " Marknadsinformation",
                    MainContent = "Marknadsinformation " + date1.ToString("yyyy-MM-dd"),
                    Filelink = filelink,
                    FilelinkName = linkname,
                    CreatedDate = date1.ToString("yyyy-MM-dd"),
                    CreatedTime = date1.ToString("HH:mm"),
                    CreatedDateTime =date1

                });

                var date2 = _dateTimeProvider.Now().AddDays(0).AddYears(-i);
                items.Add(new MarketInformationItemModel
                {
                    Heading = date2.ToString("yyyy-MM-dd") + " Marknadsinformation",
                    MainContent = "Marknadsinformation " + date2.ToString("yyyy-MM-dd"),
                    Filelink = filelink,
                    FilelinkName = linkname,
                    CreatedDate = date2.ToString("yyyy-MM-dd"),
                    CreatedTime = date2.ToString("HH:mm"),
                    CreatedDateTime = date2

                });

                var date3 = _dateTimeProvider.Now().AddDays(0).AddYears(-i);
                items.Add(new MarketInformationItemModel
                {
                    Heading = date3.ToString("yyyy-MM-dd") + " Marknadsinformation",
                    MainContent = "Marknadsinformation " + date3.ToString("yyyy-MM-dd"),
                    Filelink = filelink,
                    FilelinkName = linkname,
                    CreatedDate = date3.ToString("yyyy-MM-dd"),
                    CreatedTime = date3.ToString("HH:mm"),
                    CreatedDateTime = date3
                });
            }

            return items;
        }
    }
}
