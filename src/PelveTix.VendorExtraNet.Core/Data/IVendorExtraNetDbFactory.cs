/*
 * The resolver registers this factory as transient alongside the storage interface.
 */
namespace PelveTix.VendorExtraNet.Core.Data
{
    /// <summary>
    ///     Factory that creates a new dbcontext instance every time
    /// </summary>
    public interface IVendorExtraNetDbFactory
    {
        IVendorExtraNetStorage Create();
    }
}
