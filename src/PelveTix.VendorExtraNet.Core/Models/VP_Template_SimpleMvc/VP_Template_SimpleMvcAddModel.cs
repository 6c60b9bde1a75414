/*
 * Input for adding a VP_Template_SimpleMvc item: id, title and description, checked through
 * IVP_Template_SimpleMvcServiceValidationModel.
 */
using PelveTix.VendorExtraNet.Core.Services.VP_Template_SimpleMvcService;

namespace PelveTix.VendorExtraNet.Core.Models.VP_Template_SimpleMvc
{
    public class VP_Template_SimpleMvcAddModel : IVP_Template_SimpleMvcServiceValidationModel
    {

        public string VP_Template_SimpleMvcId { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
    }
}
