/*
 * Settable name and description fields that a message selection model must expose.
 */
namespace PelveTix.VendorExtraNet.Core.Services.Message
{
    public interface IMessageSelectionValidationModel
    {
        string Name { get; set; }
        string Description { get; set; }
    }
}
