/*
 * Holds a static template purchase line for article TO13 at 11.4 per unit; it is one shared
 * mutable instance, so changes to it are seen everywhere it is read.
 */
using PelveTix.VendorExtraNet.Core.Erp.Models;

namespace PelveTix.VendorExtraNet.Core.Data.TestableData.Entities
{
    public class TestablePricePerDayAndCultures
    {
        public TestablePricePerDayAndCultures()
        {
        }

        public static PricePerDayAndCultureErpModel TestPricePerDayAndCultureTemplate = new PricePerDayAndCultureErpModel()
        {
            ArticleId = "TO13",
            CultureId = "TO",
            DirectUnitCost = 11.4m,
        };
    }
}
