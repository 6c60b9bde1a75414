/*
 * Holds no members beyond a parameterless constructor whose body is empty.
 */
using PelveTix.Shared.Server.Controls.Miscellaneous;

namespace PelveTix.VendorExtraNet.Server.Resources.Areas.VendorExtraNet.Views.MarketInformation;

public class MarketInformationViewResources
{
    public MarketInformationViewResources()
    {
    }
}
