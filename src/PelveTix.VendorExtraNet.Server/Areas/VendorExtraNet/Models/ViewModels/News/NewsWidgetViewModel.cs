/*
 * Holds the archive years for a news widget as plain integers, starting as an empty list.
 */
namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.ViewModels.News
{
    public class NewsWidgetViewModel
    {
        public NewsWidgetViewModel()
        {
            ArchiveYears = new List<int>();
        }

        /// <summary>
        /// ArchiveYears
        /// </summary>
        public List<int> ArchiveYears { get; set; }
    }
}
