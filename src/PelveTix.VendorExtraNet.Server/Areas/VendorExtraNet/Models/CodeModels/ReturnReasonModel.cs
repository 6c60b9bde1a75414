/*
 * Plain pair of a return reason code and its description text.
 */
namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.CodeModels
{
    public class ReturnReasonModel
    {
        public string Code { get; set; }
        public string Description { get; set; }
    }
}
