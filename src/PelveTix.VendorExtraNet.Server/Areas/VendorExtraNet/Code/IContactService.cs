using System.Collections.Generic;

namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Code
{
    /// <summary>
    /// A source of contact persons, chosen by Name through the tenant's setting.
    /// </summary>
    public interface IContactService
    {
        string Name { get; }
        List<ContactCategoryItemModel> GetContactCategories();
    }
}
