/*
 * Backs the settlements page and its dashboard widgets. Index only renders the shell. The other
 * actions return JSON or partial views for ongoing settlements, invoice and credit headers,
 * invoice details, and three status widgets. Every data action resolves the vendor id from the
 * current-vendor cookie. Header, purchase-detail and widget calls also pass the active tenant id
 * cookie to SettlementsWebAppService. Widget links carry an openPanel value back into Index, which
 * hands it to the view.
 */
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc;
using PelveTix.Shared.Server.Helpers;
using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.WebAppServices;
using PelveTix.VendorExtraNet.Server.Helpers;

namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Controllers
{
    #region snippet
    [Area("VendorExtraNet")]
    public class SettlementsController : Controller
    {
        private readonly SettlementsWebAppService _settlementsWebAppService;
        private readonly IWebHostEnvironment _hostingEnvironment;

        public SettlementsController(
            SettlementsWebAppService settlementsWebAppService,
            IWebHostEnvironment hostingEnvironment)
        {
            _settlementsWebAppService = settlementsWebAppService;
            _hostingEnvironment = hostingEnvironment;
        }

        public IActionResult Index(string openPanel = null)
        {
            // openPanel is passed as the view's model. The view name is given explicitly because
            // View(string) alone would treat the string as a view name.
            return View("Index", openPanel);
        }

        /// <summary>
        /// Makes the same service call as GetOngoingSettlements, but returns the model as JSON
        /// instead of rendering the data table partial.
        /// </summary>
        public ActionResult GetOngoingSettlementsStatus(string requestedPeriod, bool noneAccountableRows)
        {
            var vendorId = HttpContext.GetCurrentVendorInfoCookie().VendorId;

            var model = _settlementsWebAppService.GetOngoingSettlementsModel(vendorId, requestedPeriod, noneAccountableRows);

            return Json(model);
        }

        public ActionResult GetOngoingSettlements(string requestedPeriod, bool noneAccountableRows)
        {
            var vendorId = HttpContext.GetCurrentVendorInfoCookie().VendorId;

            var model = _settlementsWebAppService.GetOngoingSettlementsModel(vendorId, requestedPeriod, noneAccountableRows);

            return PartialView("_GetOngoingSettlementsDataTableList", model);
        }

        public ActionResult GetPurchaseInvoiceDetails(string vendorId, string documentNo, bool accountingPresentation)
        {
            // The vendorId parameter is overwritten with the cookie value before use, so whatever
            // the request sends is not what reaches the service.
            vendorId = HttpContext.GetCurrentVendorInfoCookie().VendorId;
            // The false argument selects purchase invoices; the credit header call below passes
            // true in the same position. A null model returns 404.
            Models.ViewModels.PurchaseInvoice.PurchaseInvoiceHeaderModel model = _settlementsWebAppService.GetInvoiceDetails(vendorId, documentNo, accountingPresentation, false, 
                HttpContext.GetActiveTenantIdCookie()); 
            return model == null ? NotFound() : PartialView("_GetInvoiceDetails", model);
        }

        public ActionResult GetCreditInvoiceDetails(string vendorId, string documentNo, bool accountingPresentation)
        {
            vendorId = HttpContext.GetCurrentVendorInfoCookie().VendorId;
            // Uses the same partial as purchase invoice details. The model is passed to the view
            // without a null check.
            Models.ViewModels.PurchaseInvoice.PurchaseInvoiceHeaderModel model = _settlementsWebAppService.GetCreditInvoiceDetailsModel(vendorId, documentNo, accountingPresentation);
            return PartialView("_GetInvoiceDetails", model);
        }

        public ActionResult GetCreditInvoiceHeaders(bool accounting)
        {
            var vendorId = HttpContext.GetCurrentVendorInfoCookie().VendorId;

            // The true argument asks for credit headers. The presentation flag and heading are set
            // here, after the service call, so the service does not choose them. The accounting
            // flag picks the longer heading.
            Models.ViewModels.PurchaseInvoice.InvoiceHeadersModel model = _settlementsWebAppService.GetInvoiceHeaderModel(vendorId, accounting, true, HttpContext.GetActiveTenantIdCookie());
            model.IsAccountingPresentation = accounting;
            model.ReportHeading = accounting ? "Krediteringar bokföringsunderlag" : "Krediteringar";
            return PartialView("_GetInvoiceHeadersDataTableList", model);
        }

        public ActionResult GetPurchaseInvoiceHeaders(bool accounting)
        {
            var vendorId = HttpContext.GetCurrentVendorInfoCookie().VendorId;

            // The same header call as for credits, but with false, plus its own pair of headings.
            Models.ViewModels.PurchaseInvoice.InvoiceHeadersModel model = _settlementsWebAppService.GetInvoiceHeaderModel(vendorId, accounting, false, HttpContext.GetActiveTenantIdCookie());
            model.IsAccountingPresentation = accounting;
            model.ReportHeading = accounting ? "Avräkningar bokföringsunderlag" : "Avräkningar";
            return PartialView("_GetInvoiceHeadersDataTableList", model);
        }

        public IActionResult ShowSettlements()
        {
            return View();
        }

        [Microsoft.AspNetCore.Authorization.Authorize(Policy = "Odlaportal_Policy_Settlements")]
        public ActionResult WidgetActive()
        {
            var vendorId = HttpContext.GetCurrentVendorInfoCookie().VendorId;

            // Each widget sets its own title and a link whose openPanel value (panel3, panel1 or
            // panel2) tells Index which panel to open.
            var model = _settlementsWebAppService.GetWidgetInformation(vendorId, SettlementsWebAppService.WidgetType.Active, HttpContext.GetActiveTenantIdCookie());
            model.Title = "Aktiva";
            model.Url = "/VendorExtraNet/Settlements/Index?openPanel=panel3";

            return PartialView("_Widget", model);
        }

        [Microsoft.AspNetCore.Authorization.Authorize(Policy = "Odlaportal_Policy_Settlements")]
        public ActionResult WidgetOngoing()
        {
            var vendorId = HttpContext.GetCurrentVendorInfoCookie().VendorId;

            var model = _settlementsWebAppService.GetWidgetInformation(vendorId, SettlementsWebAppService.WidgetType.Ongoing, HttpContext.GetActiveTenantIdCookie());
            model.Title = "Pågående";
            model.Url = "/VendorExtraNet/Settlements/Index?openPanel=panel1";

            return PartialView("_Widget", model);
        }

        [Microsoft.AspNetCore.Authorization.Authorize(Policy = "Odlaportal_Policy_Settlements")]
        public ActionResult WidgetNotDeductible()
        {
            var vendorId = HttpContext.GetCurrentVendorInfoCookie().VendorId;

            var model = _settlementsWebAppService.GetWidgetInformation(vendorId, SettlementsWebAppService.WidgetType.NotDeductible, HttpContext.GetActiveTenantIdCookie());
            // Only this widget sets LabelType, to "danger".
            model.Title = "Ej avräkningsbara";
            model.LabelType = "danger";
            model.Url = "/VendorExtraNet/Settlements/Index?openPanel=panel2";

            return PartialView("_Widget", model);
        }
    }
    #endregion
}
