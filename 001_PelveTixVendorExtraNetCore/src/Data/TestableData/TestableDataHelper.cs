/*
 * Builds sample ERP data shared by the grower test tenants: the fixed list of three countries, and
 * a year of purchase lines for a set of articles. CreatePricePerDayAndCultures walks back 365 days
 * from the provider's current time. For every article on every day it emits zero to four order
 * lines. Their count, order number and quantity come from Random instances seeded by loop indexes,
 * so the numbers repeat from run to run and only the dates follow the clock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PelveTix.Shared.Core.Helpers.DateTimeProvider;
using PelveTix.VendorExtraNet.Core.Data.TestableData.Models;
using PelveTix.VendorExtraNet.Core.Erp.Models;

namespace PelveTix.VendorExtraNet.Core.Data.TestableData
{
    public class TestableDataHelper
    {
        public static IEnumerable<CountryErpModel> CreateCountries()
        {
            return new List<CountryErpModel>
            {
                new CountryErpModel() {Id = "SE", Name = "Sverige"},
                new CountryErpModel() {Id = "NO", Name = "Norge"},
                new CountryErpModel() {Id = "DK", Name = "Danmark"},
            };
        }

        public static List<PricePerDayAndCultureErpModel> CreatePricePerDayAndCultures(IDateTimeProvider dateTimeProvider, IEnumerable<PricePerDaySimpleTestModel> models, string vendorId)
        {
            var result = new List<PricePerDayAndCultureErpModel>();
            // Day 0 is today and day 364 the oldest; Now() is read again on every pass.
            for (var i = 0; i < 365; i++)
            {
                var date = dateTimeProvider.Now().AddDays(-i);
                for (var ri = 0; ri < models.Count(); ri++)
                {
                    var model = models.ElementAt(ri);

                    // Next(0, 5) excludes 5, so 0 to 4 lines; the seed i + ri collides across
                    // indexes, so day 1 of article 0 gets the same count as day 0 of article 1.
                    var numOrderLines = new Random(i + ri).Next(0, 5);
                    var orderNumber = new Random(i + numOrderLines).Next(1000, 9999);

                    for (var ni = 0; ni < numOrderLines; ni++)
                    {
                        // Quantity lies in 600..1699, and LineAmount below is cost times quantity,
                        // e.g. 12.4 × 1000 = 12400; LineNumber counts from 0 within the order.
                        var qty = new Random(i + ni + orderNumber).Next(600, 1700);
                        var r = new PricePerDayAndCultureErpModel()
                        {
                            ArticleDescription = model.Description,
                            VendorId = vendorId,
                            CultureId = model.CultureId,
                            ExpectedReceiptDate = date,
                            ArticleId = model.ArticleId,
                            Quantity = qty,
                            DirectUnitCost = model.DirectUnitCost,
                            LineAmount = model.DirectUnitCost * qty,
                            LineNumber = ni,
                            OrderNumber = orderNumber.ToString(),
                            OrderQty = 231,
                            OrderUnitOfMeasure = "LD",
                            PalletTypeDescription = "EUR b-pall",
                            QtyPerUnitOfMeasure = 3,
                            UnitOfMeasureCode = "KG",
                            CustomerId = "15000",
                            CustomerName = "Sample Customer"
                        };

                        result.Add(r);
                    }
                }
            }

            return result;
        }
    }
}
