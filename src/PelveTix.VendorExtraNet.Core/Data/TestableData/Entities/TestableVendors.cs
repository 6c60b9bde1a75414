/*
 * Holds the shared vendor template that the grower test tenants clone and then override; fields
 * they leave alone, such as PostCode, VatRegistrationNumber and the certification codes, come from
 * here.
 */
using PelveTix.VendorExtraNet.Core.Definitions;
using PelveTix.VendorExtraNet.Core.Erp.Models;

namespace PelveTix.VendorExtraNet.Core.Data.TestableData.Entities
{
    public class TestableVendors
    {
        public TestableVendors()
        {
        }

        /// <summary>
        /// The field is static and writable and its object is mutable, so changes made here, rather
        /// than on a clone, reach every vendor created afterwards.
        /// </summary>
        public static VendorErpModel TestVendorTemplate = new VendorErpModel()
        {
            Id =  "Id",
            Name = VendorExtraNetAuthInMemoryTestData.TestVendorVegetableGrowerName,
            Address = "Vendor Road 12",
            PostCode = "256 67",
            City = "Helsingborg",
            CountryRegionCode = "SE",
            Contact = "Mr. Green",
            PhoneNumber = "0707-123456",
            Email = "testodlaren@testodlaren.example",
            FaxNumber = "Test Vendor Fax Number",
            IpNumber = "12-888888",
            VatRegistrationNumber = "123456-5566",
            EditFreightDocument = 1,
            CertifiedByOrganisationCode = "2",
            CertifiedByOrganisationCodeText = "Smak",
            GlobalGAPNumber = "..gapnr mg..",
        };
    }
}
