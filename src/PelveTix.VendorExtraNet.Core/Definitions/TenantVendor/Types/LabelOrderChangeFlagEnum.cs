/*
 * Bit flags that combine, for example QuantityPalletChanged plus DateChanged is 1 + 4 = 5.
 */
using System;

namespace PelveTix.VendorExtraNet.Core.Definitions.TenantVendor.Types
{
    [Flags]
    public enum LabelOrderChangeFlagEnum
    {
        None = 0,
        QuantityPalletChanged = 1,
        QuantityPartPalletChanged = 2,
        DateChanged = 4,
        AlreadyPrinted = 8
    }
}
