/*
 * Holds one contact category: its title, two trail strings, node ID, original sort order and a
 * type string, with the category's contacts in Children.
 */
using System.Collections.Generic;

namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Code
{
    public class ContactCategoryItemModel
    {
        public ContactCategoryItemModel()
        {
        }
        
        public string Title { get; set; }
        public string AncestralTrail { get; set; }
        public string NodeTrail { get; set; }
        public int NodeId { get; set; }
        public int OriginalSortOrder { get; set; }
        
        public List<ContactItemModel> Children { get; set; }

        public string Type { get; set; }
    }
}
