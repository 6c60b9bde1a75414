/*
 * Builds the vendor profile page by reading the vendor from the ERP service and copying its
 * contact, address and tax fields. It then adds the country name, the ERP service name, the tenant
 * id and the API domain.
 */
using PelveTix.VendorExtraNet.Server.StartupConfigures.Services;
using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.ViewModels.Vendor;
using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Code;

namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.WebAppServices;

public class ProfileWebAppService
{   
    private readonly IErpUserServiceHandler _erpUserServiceHandler;

    public ProfileWebAppService(IErpUserServiceHandler erpUserServiceHandler)
    {
        _erpUserServiceHandler = erpUserServiceHandler;
    }

    /// <summary>
    /// Looks the vendor up under the active tenant; the vendor number is used as the ERP vendor id.
    /// </summary>
    public VendorProfileViewModel GetVendorProfileModel(string vendorNo)
    {
        var serviceParams = _erpUserServiceHandler.GetErpUserServiceParams();      
        var tenantId = serviceParams.ActiveTenantId;
        var vendor = serviceParams.ErpService.GetVendor(tenantId, vendorNo);

        if (vendor != null)
        {
            // The country name needs a second lookup through GetCountryByCountryRegionCode, which
            // fetches the service parameters again.
            return new VendorProfileViewModel
            {
                Name = vendor.Name,
                Address = vendor.Address,
                City = vendor.City,
                Contact = vendor.Contact,
                CountryCode = vendor.CountryRegionCode,
                Email = vendor.Email,
                Fax = vendor.FaxNumber,
                IpNo = vendor.IpNumber,
                Phone = vendor.PhoneNumber,
                PostCode = vendor.PostCode,
                VatNo = vendor.VatRegistrationNumber,
                BisonNumber = vendor.Id,
                Country = GetCountryByCountryRegionCode(vendor.CountryRegionCode),
                ErpServiceName = serviceParams.ErpService.Name,
                TenantId = serviceParams.ActiveTenantId,
                ApiDomain = serviceParams.ApiDomain
            };
        }


        // A null vendor yields an empty VendorProfileViewModel rather than null or an exception.
        return new VendorProfileViewModel();
    }

    /// <summary>
    /// Null or empty country codes return an empty string without calling the ERP service. Any
    /// other code returns the name of the country the ERP service gives for it.
    /// </summary>
    public string GetCountryByCountryRegionCode(string countryCode)
    {

        if (!string.IsNullOrEmpty(countryCode))
        {
            var serviceParams = _erpUserServiceHandler.GetErpUserServiceParams();
            var tenantId = serviceParams.ActiveTenantId;

            var country = serviceParams.ErpService.GetCountry(tenantId, countryCode);
            return country.Name;
        }
        return string.Empty;
    }
}
