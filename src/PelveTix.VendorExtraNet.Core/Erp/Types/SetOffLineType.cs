/*
 * Explicit codes; None is 0 and ErrorNotImplemented is negative.
 */
namespace PelveTix.VendorExtraNet.Core.Erp.Types
{
    public enum SetOffLineType
    {
        ErrorNotImplemented = -99,
        None = 0,
        MarketDontShow = 5
    }
}
