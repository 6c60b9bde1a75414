/*
 * Read model for a VP_Template_Mvc item: id, title, description and UTC creation and modification
 * times on top of CustomFieldInDataTableBaseModel.
 */
using PelveTix.Shared.Core.Models.CustomField;

namespace PelveTix.VendorExtraNet.Core.Models.VP_Template_Mvc
{
    public class VP_Template_MvcGetModel : CustomFieldInDataTableBaseModel
    {

        public string VP_Template_MvcId { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public DateTime CreatedUtc { get; set; }
        public DateTime ModifiedUtc { get; set; }
    }
}
