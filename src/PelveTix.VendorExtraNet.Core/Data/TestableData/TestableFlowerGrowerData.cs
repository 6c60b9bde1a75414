/*
 * Builds the flower-grower test tenant: Init fills the inherited TenantData lists with one vendor
 * and the three countries. The vendor is a clone of the shared template with its own id, name and
 * contact details. Its purchase lines are a year of generated data for two flower articles,
 * produced by TestableDataHelper with the dateTimeProvider given to the constructor, and its other
 * ERP lists and forecasts are built from those articles. Init must run before the lists are read,
 * since the constructor leaves them empty.
 */
using System.Collections.Generic;
using System.Linq;
using PelveTix.Shared.Core.Helpers.DateTimeProvider;
using PelveTix.VendorExtraNet.Core.Data.InMemory;
using PelveTix.VendorExtraNet.Core.Data.TestableData.Models;
using PelveTix.VendorExtraNet.Core.Definitions;
using PelveTix.VendorExtraNet.Core.Erp;
using PelveTix.VendorExtraNet.Core.Erp.Models;
using PelveTix.VendorExtraNet.Core.Data.TestableData.Entities;

namespace PelveTix.VendorExtraNet.Core.Data.TestableData
{
    public class TestableFlowerGrowerData : TenantData, ITestableData
    {
        private readonly IDateTimeProvider _dateTimeProvider;

        public const string DataName = "FlowerGrower";

        public TestableFlowerGrowerData(IDateTimeProvider dateTimeProvider)
        {
            _dateTimeProvider = dateTimeProvider;
        }

        /// <summary>
        /// Name returns DataName and TenantData returns this instance, so callers going through
        /// ITestableData reach the same lists Init fills.
        /// </summary>
        public string Name => DataName;

        public TenantData TenantData => this;

        public void Init()
        {
            // Both steps AddRange onto lists cleared first, so calling Init again (on every
            // demo-data restore) builds them anew instead of doubling them.
            VendorInfos.Clear();
            Countries.Clear();
            CreateVendors();
            Countries.AddRange(TestableDataHelper.CreateCountries());
        }

        private void CreateVendors()
        {
            var list = new List<VendorInfo>
            {
                CreateFlowerGrowerVendor(),
            };

            VendorInfos.AddRange(list);
        }

        private VendorInfo CreateFlowerGrowerVendor()
        {
            // Fields not set below, such as PostCode and VatRegistrationNumber, keep the values
            // from the template.
            var vendor = (VendorErpModel)TestableVendors.TestVendorTemplate.Clone();
            vendor.Id = VendorExtraNetAuthInMemoryTestData.TestVendorFlowerGrowerId;
            vendor.Name = VendorExtraNetAuthInMemoryTestData.TestVendorFlowerGrowerName;
            vendor.Address = "Blomstervägen 12";
            vendor.Address2 = "Hus 23";
            vendor.City = "Landskrona";
            vendor.Contact = "Mr. Flower";
            vendor.PhoneNumber = "0707-345678";
            vendor.Email = "kontakt@blomsterodlaren.example";
            vendor.FaxNumber = "0702-123456";

            var result = new VendorInfo
            {
                Vendor = vendor,
                PricesPerDayAndCulture = CreateFlowerPricePerDayAndCultures(vendor.Id),
            };
            TestableDataHelper.AddErpData(_dateTimeProvider, result);

            // The shared TestErpData.Forecasts is seeded anew from the clock and the vendor gets
            // copies, so saved forecasts stay with the vendor.
            lock (TestErpData.Forecasts)
            {
                TestErpData.Forecasts.Clear();
                TestErpData.Forecasts.AddRange(TestableDataHelper.CreateForecasts(_dateTimeProvider, result));
                result.Forecasts = TestErpData.Forecasts.Select(x => (TestErpData.ForecastTestModel)x.Clone()).ToList();
            }
            return result;
        }

        /// <summary>
        /// Generates the purchase lines for the flower articles BL13 and BL14, at 12.4 and 2 per
        /// unit, each with zero to four lines per day over 365 days.
        /// </summary>
        public List<PricePerDayAndCultureErpModel> CreateFlowerPricePerDayAndCultures(string vendorId)
        {
            var articles = new List<PricePerDaySimpleTestModel>()
            {
                new PricePerDaySimpleTestModel()
                {
                    Description = "Blomma LD 7kg TO04",
                    ArticleId = "BL13",
                    CultureId = "BL",
                    DirectUnitCost = 12.4m,
                },
                new PricePerDaySimpleTestModel()
                {
                    Description = "Blomma 7kg TO05",
                    ArticleId = "BL14",
                    CultureId = "BL",
                    DirectUnitCost = 2,
                },
            };

            return TestableDataHelper.CreatePricePerDayAndCultures(_dateTimeProvider, articles, vendorId);
        }
    }
}
