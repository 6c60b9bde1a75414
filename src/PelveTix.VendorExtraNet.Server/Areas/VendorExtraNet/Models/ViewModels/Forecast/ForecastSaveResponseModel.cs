/*
 * Result of saving one forecast cell: a success flag with error text, the saved id, week and
 * value, and the ordered, booked and left figures for that week.
 */
namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.ViewModels.Forecast
{
    public class ForecastSaveResponseModel
    {
        public bool StatusOk { get; set; }
        public string ErrorMessage { get; set; }
        public int Forecast { get; set; }
        public string ForecastId { get; set; }
        public int Week { get; set; }
        public int Ordered { get; set; }
        public int Booked { get; set; }
        public int Left { get; set; }
    }
}
