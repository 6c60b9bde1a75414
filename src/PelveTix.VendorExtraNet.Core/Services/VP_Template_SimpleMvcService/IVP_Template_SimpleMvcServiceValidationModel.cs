/*
 * Defines a contract for a model whose title and description strings can be read and set.
 */
namespace PelveTix.VendorExtraNet.Core.Services.VP_Template_SimpleMvcService
{
    public interface IVP_Template_SimpleMvcServiceValidationModel
    {
        string Title { get; set; }
        string Description { get; set; }
    }
}
