/*
 * Provides the contact page model by fetching the contact categories from the contact service that
 * the injected handler supplies at call time.
 */
using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Code;
using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.ViewModels.Contact;
using PelveTix.VendorExtraNet.Server.StartupConfigures.Services;

namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.WebAppServices;

public class HomeWebAppService
{
    private readonly IContactInformationServiceHandler _contactInformationServiceHandler;

    public HomeWebAppService(IContactInformationServiceHandler contactInformationServiceHandler)
    {
        _contactInformationServiceHandler = contactInformationServiceHandler;
    }

    public ContactViewModel GetContactViewModel()
    {
        // The handler is asked for the service on each call, so this class keeps no contact
        // service instance of its own.
        var contactService = _contactInformationServiceHandler.GetServiceParams().ContactService;
        return new ContactViewModel
        {
            Categories = contactService.GetContactCategories()
        };
    }
}
