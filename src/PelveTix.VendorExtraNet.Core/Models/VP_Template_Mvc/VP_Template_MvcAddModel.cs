/*
 * Input for adding a VP_Template_Mvc item: an id, title, description and custom field values,
 * checked through IVP_Template_MvcValidationModel.
 */
using PelveTix.Shared.Core.Models.CustomField;
using PelveTix.VendorExtraNet.Core.Services.VP_Template_Mvc;

namespace PelveTix.VendorExtraNet.Core.Models.VP_Template_Mvc
{
    public class VP_Template_MvcAddModel : IVP_Template_MvcValidationModel
    {
        public VP_Template_MvcAddModel()
        {
            // Starts empty, so an item without custom field values needs no list.
            CustomFieldValues = new List<AddCustomFieldValueModel>();
        }
        public string VP_Template_MvcId { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public List<AddCustomFieldValueModel> CustomFieldValues { get; set; }
    }
}
