/*
 * Settable title and description that a template model must expose for validation.
 */
namespace PelveTix.VendorExtraNet.Core.Services.VP_Template_Mvc
{
    public interface IVP_Template_MvcValidationModel
    {
        string Title { get; set; }
        string Description { get; set; }
    }
}
