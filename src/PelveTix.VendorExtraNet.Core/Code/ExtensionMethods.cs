/*
 * Formats numbers with a dot as the decimal separator under any culture; zero and negative values
 * return 0.
 */
using System;

namespace PelveTix.VendorExtraNet.Core.Code
{
    public  static class ExtensionMethods
    {
        public static string ToStringWithTwoDecimals(this decimal value)
        {
            // The custom format keeps one digit before the point, so 0.5 gives 0.50, while 12 gives
            // 12.00.
            return value > 0 ? $"{value:0.00}".Replace(",", ".") : "0";
        }

        public static string ToStringWithTwoDecimals(this int value)
        {
            return value > 0 ? $"{value:0.00}".Replace(",", ".") : "0";
        }

        public static string ToStringWithThreeDecimals(this decimal value)
        {
            return value > 0 ? $"{value:0.000}".Replace(",", ".") : "0";
        }

        public static string ToStringWithThreeDecimals(this int value)
        {
            return value > 0 ? $"{value:0.000}".Replace(",", ".") : "0";
        }
    }
}
