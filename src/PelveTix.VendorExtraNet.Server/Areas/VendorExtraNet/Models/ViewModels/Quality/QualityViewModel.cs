using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.ViewModels.FreightDocument;

namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.ViewModels.Quality
{
    /// <summary>
    /// The Kvalitet page: the same date choice as the freight documents page.
    /// </summary>
    public class QualityViewModel : FreightViewModel
    {
    }
}
