/*
 * Shows a vendor's return shipments: Index builds the page model, and DataTable returns the rows
 * between two dates as a partial view. Both actions take the vendor id from the current-vendor
 * cookie.
 */
using Microsoft.AspNetCore.Mvc;
using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.WebAppServices;
using PelveTix.VendorExtraNet.Server.Helpers;

namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Controllers
{
    #region snippet
    [Area("VendorExtraNet")]
    public class ReturnShipmentsController : Controller
    {
        private readonly ReturnShipmentsWebAppService _returnShipmentsWebAppService;

        public ReturnShipmentsController(ReturnShipmentsWebAppService returnShipmentsWebAppService)
        {
            _returnShipmentsWebAppService = returnShipmentsWebAppService;
        }

        [Microsoft.AspNetCore.Authorization.Authorize(Policy = "Odlaportal_Policy_ReturnShipment")]
        public ActionResult Index()
        {
            var vendorId = HttpContext.GetCurrentVendorInfoCookie().VendorId;

            var model = _returnShipmentsWebAppService.GetReturnShipmentsViewModel(vendorId);

            return View(model);
        }

        [Microsoft.AspNetCore.Authorization.Authorize(Policy = "Odlaportal_Policy_ReturnShipment")]
        public ActionResult DataTable(string fromDate, string toDate, string cultureCode)
        {
            // An empty or missing date becomes the current local time. Any other text is read with
            // DateTime.Parse in the server's current culture, which throws a FormatException if
            // the text cannot be read.
            DateTime from = string.IsNullOrEmpty(fromDate) ?
                DateTime.Now :
                 DateTime.Parse(fromDate);
            DateTime until = string.IsNullOrEmpty(toDate) ?
                DateTime.Now :
                DateTime.Parse(toDate);

            var vendorId = HttpContext.GetCurrentVendorInfoCookie().VendorId;

            // cultureCode is passed through unchanged to the service, along with the two parsed
            // dates.
            var model = _returnShipmentsWebAppService.GetReturnShipmentsByVendorAndDates(vendorId, from, until, cultureCode);

            return PartialView("_DataTableList", model);
        }
    }
    #endregion
}
