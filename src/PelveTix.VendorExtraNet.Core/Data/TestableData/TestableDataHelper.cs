/*
 * Builds sample ERP data shared by the grower test tenants: the fixed list of three countries, a
 * year of purchase lines for a set of articles, and from those articles the vendor's other ERP
 * lists (AddErpData) and forecasts (CreateForecasts). CreatePricePerDayAndCultures walks back 365 days
 * from the provider's current time. For every article on every day it emits zero to four order
 * lines. Their count, order number and quantity come from Random instances seeded by loop indexes,
 * so the numbers repeat from run to run and only the dates follow the clock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PelveTix.Shared.Core.Helpers.DateTimeProvider;
using PelveTix.VendorExtraNet.Core.Data.InMemory;
using PelveTix.VendorExtraNet.Core.Data.TestableData.Models;
using PelveTix.VendorExtraNet.Core.Definitions.TenantVendor.Types;
using PelveTix.VendorExtraNet.Core.Erp;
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

        private const string Customer = "Sample Customer";
        private static readonly Dictionary<string, string> CultureNames = new() { { "TO", "Tomat" }, { "GU", "Gurka" }, { "AP", "Äpple" }, { "BL", "Blommor" } };

        /// <summary>
        /// Fills the vendor's other ERP lists for the articles of its price lines; an article is also
        /// its own sub-culture. Deliveries and statistics run from a week back to two weeks ahead with
        /// one or two lines per article and day (always two for the first article, so the aggregated
        /// page has lines to join); every fourth line is Reserved, the others AvailableForPackaging,
        /// and every third carries change flags (changed and printed pallets, or a changed date).
        /// Two freight documents fall on each of the last three days, one quality report per article
        /// on three recent days.
        /// Purchase orders, invoices and credits come from DemoErpData.
        /// </summary>
        public static void AddErpData(IDateTimeProvider dateTimeProvider, VendorInfo info)
        {
            var vendor = info.Vendor;
            var today = dateTimeProvider.Now().Date;
            var articles = info.PricesPerDayAndCulture.GroupBy(x => x.ArticleId).Select(x => x.First()).ToList();
            info.CultureConnections = articles.Select(x => x.CultureId).Distinct().Select(x => new VendorCultureConnectionErpModel { CultureId = x, CultureName = CultureNames[x] }).ToList();
            info.SubCultureConnections = articles.Select(x => new VendorSubCultureConnectionErpModel { CultureId = x.CultureId, SubCultureId = x.ArticleId, SubCultureName = x.ArticleDescription }).ToList();

            for (var day = -7; day <= 14; day++)
            {
                for (var ai = 0; ai < articles.Count; ai++)
                {
                    var a = articles[ai];
                    var lines = ai == 0 ? 2 : new Random(day + 100 * ai).Next(1, 3);
                    for (var li = 0; li < lines; li++)
                    {
                        var n = info.DeliveryStatistics.Count;
                        var date = today.AddDays(day);
                        var orderNo = (200000 + (day + 7) * 10 + ai).ToString();
                        var pallets = new Random(n).Next(1, 6);
                        var qty = pallets * 48;
                        var flag = n % 6 == 0 ? LabelOrderChangeFlagEnum.QuantityPalletChanged | LabelOrderChangeFlagEnum.AlreadyPrinted : n % 6 == 3 ? LabelOrderChangeFlagEnum.DateChanged : LabelOrderChangeFlagEnum.None;
                        var originalQty = flag.HasFlag(LabelOrderChangeFlagEnum.QuantityPalletChanged) ? qty + 48 : qty;
                        info.CurrentDeliveries.Add(new CurrentDeliveriesErpModel
                        {
                            DocumentType = 1, DocumentNumber = orderNo, LineNumber = (li + 1) * 10000, RequestedReceiptDate = date, Quantity = qty, UnitOfMeasure = "LD",
                            QtyPerUnitOfMeasure = 48, QtyOnPallet = 48, DirectUnitCost = a.DirectUnitCost, LineAmount = a.DirectUnitCost * qty, BaseUnitOfMeasureCode = "KG",
                            OrderUnitOfMeasure = "LD", ArticleId = a.ArticleId, OrderQuantity = qty, ArticleDescription = a.ArticleDescription, GrossWeight = qty * 7.4m,
                            NetWeight = qty * 7m, AllPalletsConfirmed = n % 2 == 0, OrderReleasedDate = date.AddDays(-2), PalletName = ai % 2 == 0 ? "EUR-pall" : "Grå plastpall",
                            CultureId = a.CultureId, CustomerName = Customer, CustomerId = "15000", SellerInitials = "AS", SellerName = "Anna Säljare",
                            SellerEmail = "anna.saljare@example.com", ChangedFlag = flag, OriginalQuantity = originalQty, Dispatcher = "Transport Syd AB",
                        });
                        info.DeliveryStatistics.Add(new DeliveryStatisticErpModel
                        {
                            OrderId = orderNo, DeliveryDate = date, DirectUnitCost = a.DirectUnitCost, LineAmount = a.DirectUnitCost * qty, UnitOfMeasure = "LD",
                            ArticleId = a.ArticleId, OrderQuantity = qty, ArticleDescription = a.ArticleDescription, CultureId = a.CultureId, CultureName = CultureNames[a.CultureId],
                            CustomerName = Customer, CustomerId = "15000", SellerInitials = "AS", SellerName = "Anna Säljare", SellerEmail = "anna.saljare@example.com",
                            QuantityPallets = pallets, OriginalQuantity = originalQty, QuantitySt = qty, SubCultureId = a.ArticleId, SubCultureName = a.ArticleDescription,
                            ChangedFlag = flag, Dispatcher = "Transport Syd AB", Status = n % 4 == 3 ? CurrentDeliveryStatus.Reserved : CurrentDeliveryStatus.AvailableForPackaging,
                        });
                    }
                }
            }

            for (var i = 0; i < 6; i++)
            {
                info.FreightHeaders.Add(new FreightHeaderErpModel
                {
                    FreightDocumentNumber = $"FS{vendor.Id}{i + 1:00}", FreightNr = $"T{vendor.Id}{i + 1:00}", GoodsReceiversReference = $"GR{4100 + i}",
                    ShipToName = i % 2 == 0 ? Customer : "Sample Warehouse", ShipToAddress = "Terminalvägen 4", ShipToPostCode = "252 25", ShipToCity = "Helsingborg",
                    SenderNo = vendor.Id, Sender = vendor.Name, SenderAddress = vendor.Address, SenderPostCode = vendor.PostCode, SenderCity = vendor.City,
                    RequestedShipmentDate = today.AddDays(-(i / 2)), QtyEURPallets = 2 + i, QtyGreyPlasticPallets = i % 3, QtyPalletsOnTruck = 2 + i + i % 3,
                    ShippingAgentCode = "DSV", DispatcherName = "Transport Syd AB",
                });
            }

            for (var i = 0; i < 3; i++)
            {
                foreach (var a in articles)
                {
                    info.QualityReports.Add(new QualityPdfErpModel
                    {
                        DocumentNo = $"KR{vendor.Id}{info.QualityReports.Count + 1:00}", ShipmentDate = today.AddDays(-1 - 2 * i), ShipToName = Customer,
                        ArticleId = a.ArticleId, ArticleDescription = a.ArticleDescription,
                    });
                }
            }

            var demo = new DemoErpData(dateTimeProvider);
            info.PurchaseOrders = demo.GetTestSuitePurchaseOrders();
            info.Invoices = new PurchaseInvoiceHeaderAndLines { Headers = demo.GetTestSuitePurchaseInvOrderHeaders(vendor.Id), Lines = demo.GetTestSuitePurchaseInvOrderLines() };
            info.Credits = new PurchaseInvoiceHeaderAndLines { Headers = demo.GetTestSuiteCreditInvOrderHeaders(vendor.Id), Lines = demo.GetTestSuiteCreditInvOrderLines() };
        }

        /// <summary>
        /// Forecasts for each of the vendor's sub-cultures (its articles) over six weeks from the
        /// current one. Booked plus ordered sometimes exceeds the forecast, so Left can go negative.
        /// </summary>
        public static List<TestErpData.ForecastTestModel> CreateForecasts(IDateTimeProvider dateTimeProvider, VendorInfo info)
        {
            var result = new List<TestErpData.ForecastTestModel>();
            for (var week = 0; week < 6; week++)
            {
                for (var si = 0; si < info.SubCultureConnections.Count; si++)
                {
                    var subCulture = info.SubCultureConnections[si];
                    var random = new Random(week * 10 + si);
                    result.Add(new TestErpData.ForecastTestModel
                    {
                        Ean = (7350000000001 + si).ToString(), ArticleDescription = subCulture.SubCultureName, Week = TestErpData.YearWeek(dateTimeProvider.Now().AddDays(7 * week)),
                        Forecast = random.Next(100, 400), Booked = random.Next(0, 200), Ordered = random.Next(0, 200), CultureId = subCulture.CultureId, SubCultureId = subCulture.SubCultureId,
                    });
                }
            }

            return result;
        }
    }
}
