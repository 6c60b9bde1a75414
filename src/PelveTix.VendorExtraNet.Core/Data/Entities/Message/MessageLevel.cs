/*
 * None is value 0, so an unset level defaults to it.
 */
namespace PelveTix.VendorExtraNet.Core.Data.Entities.Message
{
    public enum MessageLevel
    {
        None,
        Information,
        Warning,
        Important
    }
}
