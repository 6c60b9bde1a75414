/*
 * One edited forecast cell, with its forecast id, week and new value, read from the JSON body by
 * SaveForecast.
 */
namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.ViewModels.Forecast
{
    public class ForecastSaveModel
    {
        public string ForecastId { get; set; }
        public int Week { get; set; }
        public int Forecast { get; set; }
    }
}
