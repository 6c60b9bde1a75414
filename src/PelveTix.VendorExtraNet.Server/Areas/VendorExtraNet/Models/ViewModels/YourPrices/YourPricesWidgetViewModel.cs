/*
 * Wraps price lines of type YourPricesPerDayAndCultureListItem for a widget; List stays null until
 * set.
 */
using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.ViewModels.Report;

namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.ViewModels.YourPrices
{
    public class YourPricesWidgetViewModel
    {
        public List<YourPricesPerDayAndCultureListItem> List { get; set; }
    }
}
