/*
 * Contact page model listing contact categories; Categories starts empty, so a view can loop over
 * it before anything is added.
 */
using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Code;

namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.ViewModels.Contact;

public class ContactViewModel
{
    public ContactViewModel()
    {
        Categories = new List<ContactCategoryItemModel>();
    }

    public List<ContactCategoryItemModel> Categories { get; set; }
}
