/*
 * Read model returning a VP_Template_SimpleMvc item's id, title and description on top of
 * ReturnBaseModel.
 */
using PelveTix.Shared.Core.Models;

namespace PelveTix.VendorExtraNet.Core.Models.VP_Template_SimpleMvc
{
    public class VP_Template_SimpleMvcGetModel : ReturnBaseModel
    {

        public string VP_Template_SimpleMvcId { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
    }
}
