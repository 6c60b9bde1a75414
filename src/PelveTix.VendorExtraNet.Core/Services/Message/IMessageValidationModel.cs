/*
 * Settable topic, sender and message text that a message model must expose.
 */
namespace PelveTix.VendorExtraNet.Core.Services.Message
{
    public interface IMessageValidationModel
    {
        string Topic { get; set; }
        string Sender { get; set; }
        string Message { get; set; }
    }
}
