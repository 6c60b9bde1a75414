/*
 * Formats positive numbers with two or three decimals and a dot separator. Under a comma-decimal
 * culture, 1234.5m formats as 1234,50, and Replace turns that into 1234.50. Zero and negative
 * values give "0" with no decimals.
 */
namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Code;

public static class ExtensionMethods
{
    public static string ToStringWithTwoDecimals(this decimal value)
    {
        if (value <= 0) return "0";
        return $"{value:0.00}".Replace(",", ".");
    }
    public static string ToStringWithTwoDecimals(this int value)
    {
        if (value <= 0) return "0";
        return $"{value:0.00}".Replace(",", ".");
    }
    public static string ToStringWithThreeDecimals(this decimal value)
    {
        if (value <= 0) return "0";
        return $"{value:0.000}".Replace(",", ".");
    }
    public static string ToStringWithThreeDecimals(this int value)
    {
        if (value <= 0) return "0";
        return $"{value:0.000}".Replace(",", ".");
    }
}
