/*
 * Clone returns object, so callers must cast the copy back.
 */
namespace PelveTix.VendorExtraNet.Core.Erp.Models
{
    public interface IEntityCloneable
    {
        object Clone();
    }
}
