/*
 * Serves the prices-per-day-and-culture page for the vendor named in the current vendor cookie.
 * Index renders the page, and DataTable renders the partial table for a date range and culture
 * filter. Both actions require the same policy.
 */
using Microsoft.AspNetCore.Mvc;
using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.WebAppServices;
using PelveTix.VendorExtraNet.Server.Helpers;

namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Controllers
{
    [Area("VendorExtraNet")]
    public class YourPricesController : Controller
    {
        private readonly YourPricesWebAppService _yourPricesWebAppService;

        public YourPricesController(YourPricesWebAppService yourPricesWebAppService)
        {
            _yourPricesWebAppService = yourPricesWebAppService;
        }

        [Microsoft.AspNetCore.Authorization.Authorize(Policy = "Odlaportal_Policy_YourPricesPerDayAndCulture")]
        public ActionResult Index()
        {
            // The vendor id is read from the cookie, not from the request's parameters.
            var vendorId = HttpContext.GetCurrentVendorInfoCookie().VendorId;

            var model = _yourPricesWebAppService.GetYourPricesPerDayAndCultureViewModel(vendorId);

            return View(model);
        }

        [Microsoft.AspNetCore.Authorization.Authorize(Policy = "Odlaportal_Policy_YourPricesPerDayAndCulture")]
        public ActionResult DataTable(string fromDate, string toDate, string cultureCode, string subCultureCode)
        {
            // An empty or missing date falls back to the current local date and time. Any other
            // text goes through DateTime.Parse with the server's culture and throws
            // FormatException if it cannot be read.
            DateTime from = string.IsNullOrEmpty(fromDate) ?
                DateTime.Now :
                DateTime.Parse(fromDate);
            DateTime until = string.IsNullOrEmpty(toDate) ?
                DateTime.Now :
                DateTime.Parse(toDate);

            var vendorId = HttpContext.GetCurrentVendorInfoCookie().VendorId;

            var model = _yourPricesWebAppService.GetYourPricesPerDayAndCultureByVendorNoAndDates(vendorId, from, until, cultureCode, subCultureCode);

            return PartialView("_DataTableList", model);
        }
    }
}
