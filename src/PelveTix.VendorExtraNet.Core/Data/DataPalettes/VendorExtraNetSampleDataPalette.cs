/*
 * The date the module's demo data was last injected from.
 */
using System;

namespace PelveTix.VendorExtraNet.Core.Data.DataPalettes
{
    public static class VendorExtraNetSampleDataPalette
    {
        public static DateTime ReferenceDate = DateTime.MinValue;
    }
}
