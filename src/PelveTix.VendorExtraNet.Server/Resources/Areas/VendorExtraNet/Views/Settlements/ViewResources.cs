/*
 * Empty class with nothing but a parameterless, empty constructor.
 */
using PelveTix.Shared.Server.Controls.Miscellaneous;

namespace PelveTix.VendorExtraNet.Server.Resources.Areas.VendorExtraNet.Views.Settlements;

public class ViewResources
{
    public ViewResources()
    {
    }
}
