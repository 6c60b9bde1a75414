/*
 * Serves a vendor's freight documents: a page listing them by shipment date, a partial view with
 * the document rows for one chosen date, and a form for changing the pallet and seat counts on a
 * freight document. Every action reads the vendor id from the current-vendor cookie and passes it
 * to FreightWebAppService, so a vendor only ever asks the service about its own documents. The
 * change flow runs as ChangeFreightDocument (the page), then FetchChangeFreightDocument (a partial
 * for one freight), then a POST to SaveChangeFreightDocument.
 */
using Microsoft.AspNetCore.Mvc;
using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.ViewModels.FreightDocument;
using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.WebAppServices;
using PelveTix.VendorExtraNet.Server.Helpers;
using PelveTix.Shared.Core.Models;

namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Controllers
{
    #region snippet
    [Area("VendorExtraNet")]
    public class FreightDocumentController : Controller
    {
        private readonly FreightWebAppService _freightWebAppService;

        public FreightDocumentController(FreightWebAppService freightWebAppService)
        {
            this._freightWebAppService = freightWebAppService;
        }

        [Microsoft.AspNetCore.Authorization.Authorize(Policy = "Odlaportal_Policy_FreightDocuments")]
        public ActionResult List(DateTime? shipmentDate = null)
        {
            // A missing date becomes DateTime.MinValue, so the service always gets a value rather
            // than null.
            if (shipmentDate == null)
                shipmentDate = DateTime.MinValue;

            // The vendor id comes from the cookie written by HomeController.UpdateVendorCookie,
            // not from the request parameters.
            var vendorId = HttpContext.GetCurrentVendorInfoCookie().VendorId;

            FreightViewModel model = _freightWebAppService.GetFreightViewModel(vendorId, shipmentDate);

            return View(model);
        }

        [Microsoft.AspNetCore.Authorization.Authorize(Policy = "Odlaportal_Policy_FreightDocuments")]
        public ActionResult DocumentItems(DateTime selectedDate)
        {
            var vendorId = HttpContext.GetCurrentVendorInfoCookie().VendorId;

            List<PdfFreightDocumentItemModel> pdfFreightItems = _freightWebAppService.GetFreightDocumentsByVendorNoAndDate(vendorId, selectedDate);

            return PartialView("_FreightLineList", pdfFreightItems);
        }

        [Microsoft.AspNetCore.Authorization.Authorize(Policy = "Odlaportal_Policy_ChangeFreightDocument")]
        public ActionResult ChangeFreightDocument(string freight = null)
        {
            var vendorId = HttpContext.GetCurrentVendorInfoCookie().VendorId;

            ChangeFreightDocumentViewModel model = _freightWebAppService.GetChangeFreightViewModel(vendorId, freight);
            // Redirects when the service returns no model or the model's CanChangeFreightDocument
            // flag is false. Setting area to empty sends the redirect to the root-area Account
            // controller instead of one inside VendorExtraNet.
            if (model == null || !model.CanChangeFreightDocument)
            {
                return RedirectToAction("AccessDenied", "Account", new { area = "" });
            }

            return View(model);
        }

        [Microsoft.AspNetCore.Authorization.Authorize(Policy = "Odlaportal_Policy_ChangeFreightDocument")]
        public ActionResult FetchChangeFreightDocument(string freight)
        {
            var vendorId = HttpContext.GetCurrentVendorInfoCookie().VendorId;

            FetchedChangeFreightDocumentViewModel model = _freightWebAppService.GetFetchFreightDocumentViewModel(vendorId, freight);

            return PartialView("_FetchedChangeFreightDocument", model);
        }

        [Microsoft.AspNetCore.Authorization.Authorize(Policy = "Odlaportal_Policy_ChangeFreightDocument")]
        [HttpPost]
        public ActionResult SaveChangeFreightDocument(string freight, int eur, int gray, int seats)
        {
            var vendorId = HttpContext.GetCurrentVendorInfoCookie().VendorId;

            // The three counts are bound from the posted form as ints, and the service's
            // ServerResponse is returned to the client as JSON.
            ServerResponse response = _freightWebAppService.SaveChangeFreightDocument(vendorId, freight, eur, gray, seats);

            return Json(response);
        }
    }
    #endregion
}
