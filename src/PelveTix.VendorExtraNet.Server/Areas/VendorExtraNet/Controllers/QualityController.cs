/*
 * Lists quality reports for the current vendor. The full page is built by shipment date, and a
 * partial view holds the PDF report rows for one selected date, both loaded from
 * QualityWebAppService. It follows the same date handling as the freight document list.
 */
using Microsoft.AspNetCore.Mvc;
using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.ViewModels.FreightDocument;
using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.ViewModels.Quality;
using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.WebAppServices;
using PelveTix.VendorExtraNet.Server.Helpers;

namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Controllers
{
    #region snippet
    [Area("VendorExtraNet")]
    public class QualityController : Controller
    {
        private readonly QualityWebAppService _qualityWebAppService;

        public QualityController(QualityWebAppService qualityWebAppService)
        {
            this._qualityWebAppService = qualityWebAppService;
        }

        [Microsoft.AspNetCore.Authorization.Authorize(Policy = "Odlaportal_Policy_Quality")]
        public ActionResult List(DateTime? shipmentDate = null)
        {
            // A missing date is replaced by DateTime.MinValue, so the service never receives null.
            if (shipmentDate == null)
                shipmentDate = DateTime.MinValue;

            var vendorId = HttpContext.GetCurrentVendorInfoCookie().VendorId;

            var model = _qualityWebAppService.GetQualityViewModel(vendorId, shipmentDate);

            return View(model);
        }

        [Microsoft.AspNetCore.Authorization.Authorize(Policy = "Odlaportal_Policy_Quality")]
        public ActionResult DocumentItems(DateTime selectedDate)
        {
            var vendorId = HttpContext.GetCurrentVendorInfoCookie().VendorId;

            // Each row is a PdfDocumentItemModel. The PDF itself is then fetched through
            // OpenPdfFileController with document type 4.
            List<PdfDocumentItemModel> pdfQualityReports = _qualityWebAppService.GetQualityListByVendorNoAndDate(vendorId, selectedDate);

            return PartialView("_QualityLineList", pdfQualityReports);
        }
    }
    #endregion
}
