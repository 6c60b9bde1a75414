/*
 * Carries the archive years offered to the market information page as ready-made dropdown items,
 * starting as an empty list.
 */
using Microsoft.AspNetCore.Mvc.Rendering;

namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.ViewModels.MarketInformation
{
    public class MarketInformationViewModel
    {
        public MarketInformationViewModel()
        {
            ArchiveYears = new List<SelectListItem>();
        }

        /// <summary>
        /// ArchiveYears
        /// </summary>
        public List<SelectListItem> ArchiveYears { get; set; }
    }
}
