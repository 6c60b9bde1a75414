/*
 * Fallback contact service named "Empty" that returns a new, empty category list on each call; the
 * handler uses it when no configured service matches.
 */
using System.Collections.Generic;

namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Code
{
    public class EmptyContactService : IContactService
    {
        public const string ServiceName = "Empty";

        public string Name => ServiceName;

        public List<ContactCategoryItemModel> GetContactCategories()
        {
            return new List<ContactCategoryItemModel>();
        }
    }
}
