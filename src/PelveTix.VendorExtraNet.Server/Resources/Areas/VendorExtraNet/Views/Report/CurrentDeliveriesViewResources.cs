/*
 * Holds no members beyond a parameterless constructor with an empty body.
 */
using PelveTix.Shared.Server.Controls.Miscellaneous;

namespace PelveTix.VendorExtraNet.Server.Resources.Areas.VendorExtraNet.Views.Report;

public class CurrentDeliveriesViewResources
{
    public CurrentDeliveriesViewResources()
    {
    }
}
