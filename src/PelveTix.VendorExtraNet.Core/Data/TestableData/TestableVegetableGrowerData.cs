/*
 * Builds the vegetable test tenant with two vendors, a vegetable grower and an apple grower, plus
 * the three countries and the two return reasons. Init must run before the inherited lists are
 * read. It clones the shared vendor template for each vendor, overrides its identity and contact
 * fields, and attaches generated purchase lines from TestableDataHelper (three articles for the
 * vegetable grower, two for the apple grower) and the other ERP lists built from those articles.
 * The two vendors may switch to each other. Only the vegetable grower also gets return shipments:
 * three fixed lines dated from the provider's clock. The static OvermogetId and ViktfelId hold
 * return reason codes.
 */
using System.Collections.Generic;
using System.Linq;
using PelveTix.Shared.Core.Helpers.DateTimeProvider;
using PelveTix.VendorExtraNet.Core.Data.InMemory;
using PelveTix.VendorExtraNet.Core.Data.TestableData.Models;
using PelveTix.VendorExtraNet.Core.Definitions;
using PelveTix.VendorExtraNet.Core.Erp.Models;
using PelveTix.VendorExtraNet.Core.Data.TestableData.Entities;

namespace PelveTix.VendorExtraNet.Core.Data.TestableData
{
    public class TestableVegetableGrowerData : TenantData, ITestableData
    {
        private readonly IDateTimeProvider _dateTimeProvider;

        public const string DataName = "VegetableGrower";

        /// <summary>
        /// Static and not readonly, so any assignment changes the reason code that every later
        /// return shipment uses.
        /// </summary>
        public static string OvermogetId = "OM";
        public static string ViktfelId = "VF";

        public TestableVegetableGrowerData(IDateTimeProvider dateTimeProvider)
        {
            _dateTimeProvider = dateTimeProvider;
        }

        /// <summary>
        /// Exposes the instance itself as its TenantData, so the additions Init makes are what
        /// callers see.
        /// </summary>
        public string Name => DataName;

        public TenantData TenantData => this;

        public void Init()
        {
            // Vendors are added before countries; the lists are cleared first, so calling Init
            // again (on every demo-data restore) builds them anew instead of doubling them.
            VendorInfos.Clear();
            Countries.Clear();
            CreateVendors();
            Countries.AddRange(TestableDataHelper.CreateCountries());
        }

        private void CreateVendors()
        {
            var list = new List<VendorInfo>
            {
                CreateVegetableGrowerVendor(),
                CreateAppleGrowerVendor()
            };

            // AddRange keeps list order: the vegetable grower first, then the apple grower. Each
            // may switch to either of the two, itself included, as the vendor switch checks both.
            VendorInfos.AddRange(list);
            var connections = list.Select(x => new VendorToVendorConnectionErpModel { VendorId = x.VendorId, VendorName = x.Vendor.Name }).ToList();
            list.ForEach(x => x.VendorToVendorConnections = connections);
        }

        private VendorInfo CreateVegetableGrowerVendor()
        {
            // Fields not overridden here, such as PostCode, CountryRegionCode and the
            // certification codes, carry the template's values.
            var vendor = (VendorErpModel)TestableVendors.TestVendorTemplate.Clone();
            vendor.Id = VendorExtraNetAuthInMemoryTestData.TestVendorVegetableGrowerId;
            vendor.Name = VendorExtraNetAuthInMemoryTestData.TestVendorVegetableGrowerName;
            vendor.Address = "Grönsaksvägen 34";
            vendor.Address2 = "34 A";
            vendor.City = "Helsingborg";
            vendor.Contact = "Mr. Grower";
            vendor.PhoneNumber = "0707-123456";
            vendor.Email = "kontakt@gronsaksodlaren.example";
            vendor.FaxNumber = "042-123456";

            var result = new VendorInfo
            {
                Vendor = vendor,
                PricesPerDayAndCulture = CreateVegetablePricePerDayAndCultures(vendor.Id),
                ReturnShipments = CreateVegetableReturnShipmentItems(vendor.Id),
                ReturnReasons = new List<ReturnReasonErpModel>
                {
                    new ReturnReasonErpModel { Code = OvermogetId, Description = "Övermoget" },
                    new ReturnReasonErpModel { Code = ViktfelId, Description = "Viktfel" },
                },
            };
            TestableDataHelper.AddErpData(_dateTimeProvider, result);
            return result;
        }

        private VendorInfo CreateAppleGrowerVendor()
        {
            // Same template clone pattern as the vegetable vendor, with the apple ids and name
            // from VendorExtraNetAuthInMemoryTestData.
            var vendor = (VendorErpModel)TestableVendors.TestVendorTemplate.Clone();
            vendor.Id = VendorExtraNetAuthInMemoryTestData.TestVendorVegetableGrowerAppleId;
            vendor.Name = VendorExtraNetAuthInMemoryTestData.TestVendorVegetableGrowerAppleName;
            vendor.Address = "Äppelvägen 120";
            vendor.Address2 = "120 C";
            vendor.City = "Kivik";
            vendor.Contact = "Mr. Apple";
            vendor.PhoneNumber = "0702-345678";
            vendor.Email = "kontakt@appleodlaren.example";
            vendor.FaxNumber = "0701-223456";

            var result = new VendorInfo
            {
                Vendor = vendor,
                PricesPerDayAndCulture = CreateApplePricePerDayAndCultures(vendor.Id)
            };
            TestableDataHelper.AddErpData(_dateTimeProvider, result);
            return result;
        }

        /// <summary>
        /// Two tomato articles, TO13 and TO14, at 11.4 and 9 per unit, and the cucumber GU13 at 4.5;
        /// TO13 is also the article No of the first return line.
        /// </summary>
        public List<PricePerDayAndCultureErpModel> CreateVegetablePricePerDayAndCultures(string vendorId)
        {
            var articles = new List<PricePerDaySimpleTestModel>()
            {
                new PricePerDaySimpleTestModel()
                {
                    Description = "Tomatfonden LD 7kg TO04",
                    ArticleId = "TO13",
                    CultureId = "TO",
                    DirectUnitCost = 11.4m,
                },
                new PricePerDaySimpleTestModel()
                {
                    Description = "Tomat rund LD filmad 7kg TO05",
                    ArticleId = "TO14",
                    CultureId = "TO",
                    DirectUnitCost = 9,
                },
                new PricePerDaySimpleTestModel()
                {
                    Description = "Gurka klass 1 12st GU01",
                    ArticleId = "GU13",
                    CultureId = "GU",
                    DirectUnitCost = 4.5m,
                },
            };

            return TestableDataHelper.CreatePricePerDayAndCultures(_dateTimeProvider, articles, vendorId);
        }

        /// <summary>
        /// Apple articles AP13 and AP14, with the same unit costs as the flower articles, 12.4 and
        /// 2.
        /// </summary>
        public List<PricePerDayAndCultureErpModel> CreateApplePricePerDayAndCultures(string vendorId)
        {
            var articles = new List<PricePerDaySimpleTestModel>()
            {
                new PricePerDaySimpleTestModel()
                {
                    Description = "Äpple LD 7kg TO04",
                    ArticleId = "AP13",
                    CultureId = "AP",
                    DirectUnitCost = 12.4m,
                },
                new PricePerDaySimpleTestModel()
                {
                    Description = "Äpple 7kg TO05",
                    ArticleId = "AP14",
                    CultureId = "AP",
                    DirectUnitCost = 2,
                },
            };

            return TestableDataHelper.CreatePricePerDayAndCultures(_dateTimeProvider, articles, vendorId);
        }


        /// <summary>
        /// Returns are stored as negative quantities with a positive line amount equal to the
        /// absolute quantity times UnitPriceLcy: 48 × 12 = 576, 48 × 24 = 1152 and 24 × 12 = 288.
        /// Every line has LineNo 1 under its own DocumentNo; the first two have reason OvermogetId,
        /// the third ViktfelId.
        /// </summary>
        public List<ReturnShipmentsErpModel> CreateVegetableReturnShipmentItems(string vendorId)
        {
            // Now() is read once per line; the first two lines are dated today through AddDays(0)
            // and the third tomorrow.
            return new List<ReturnShipmentsErpModel>
            {
                new ReturnShipmentsErpModel
                {
                    BuyFromVendorNo = vendorId,
                    Description = "Tomat RB filmad x6kg pp",
                    DocumentNo = "321",
                    LineAmountLcy = 576m,
                    LineNo = 1,
                    No = "TO13",
                    OrderQtyShipped = -48,
                    OrderUnitofMeasure = "LD",
                    Quantity = -48,
                    RequestedDeliveryDate = _dateTimeProvider.Now().AddDays(0),
                    ReturnReasonCode = TestableVegetableGrowerData.OvermogetId,
                    UnitOfMeasure = "LD",
                    UnitPriceLcy = 12,
                },
                new ReturnShipmentsErpModel
                {
                    BuyFromVendorNo = vendorId,
                    Description = "Tomat LD filmad 7kg",
                    DocumentNo = "231",
                    LineAmountLcy = 1152m,
                    LineNo = 1,
                    No = "TO18",
                    OrderQtyShipped = -48,
                    OrderUnitofMeasure = "LD",
                    Quantity = -48,
                    RequestedDeliveryDate = _dateTimeProvider.Now().AddDays(0),
                    ReturnReasonCode = TestableVegetableGrowerData.OvermogetId,
                    UnitOfMeasure = "LD",
                    UnitPriceLcy = 24,
                },
                new ReturnShipmentsErpModel
                {
                    BuyFromVendorNo = vendorId,
                    Description = "Tomat LD filmad 12kg",
                    DocumentNo = "123",
                    LineAmountLcy = 288m,
                    LineNo = 1,
                    No = "TO32",
                    OrderQtyShipped = -24,
                    OrderUnitofMeasure = "LD",
                    Quantity = -24,
                    RequestedDeliveryDate = _dateTimeProvider.Now().AddDays(1),
                    ReturnReasonCode = TestableVegetableGrowerData.ViktfelId,
                    UnitOfMeasure = "LD",
                    UnitPriceLcy = 12,
                },
                
            };
        }
    }
}
