/*
 * Input for changing a VP_Template_SimpleMvc item: the add model's fields plus a CrudMode and a
 * ModifiedUtcDate, sharing the same validation interface.
 */
using PelveTix.Shared.Core.Types;
using PelveTix.VendorExtraNet.Core.Services.VP_Template_SimpleMvcService;

namespace PelveTix.VendorExtraNet.Core.Models.VP_Template_SimpleMvc
{
    public class VP_Template_SimpleMvcUpdateModel : IVP_Template_SimpleMvcServiceValidationModel
    {

        public string VP_Template_SimpleMvcId { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public CrudMode CrudMode { get; set; }
        public DateTime ModifiedUtcDate { get; set; }
    }
}
