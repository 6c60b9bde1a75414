/*
 * Forecast page filters: cultures as SelectListItem entries and subcultures that each carry the
 * CultureId they belong to, plus the vendor email. Both lists start empty.
 */
using Microsoft.AspNetCore.Mvc.Rendering;

namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.ViewModels.Forecast;

public class ForecastViewModel
{
    public ForecastViewModel()
    {
        Cultures = new List<SelectListItem>();
        SubCultures = new List<ForecastSubCultureSelectListItem>();
    }

    public List<ForecastSubCultureSelectListItem> SubCultures { get; set; }
    public List<SelectListItem> Cultures { get; set; }
    public string VendorEmail { get; set; }
    
    public class ForecastSubCultureSelectListItem
    {
        /// <summary>
        /// The constructor takes all three values, so there is no parameterless way to create an
        /// item.
        /// </summary>
        public ForecastSubCultureSelectListItem(string text, string value, string cultureId)
        {
            Text = text;
            Value = value;
            CultureId = cultureId;
        }

        public string Text { get; set; }
        public string Value { get; set; }
        public string CultureId { get; set; }
    }
}
