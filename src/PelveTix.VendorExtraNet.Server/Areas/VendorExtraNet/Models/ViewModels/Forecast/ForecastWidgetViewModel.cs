/*
 * Empty model with no members.
 */
namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.ViewModels.Forecast
{
    public class ForecastWidgetViewModel
    {
    }
}
