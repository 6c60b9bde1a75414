/*
 * Serves the settlements view for purchase invoices. It takes the settlements service and hosting
 * environment through the constructor and stores them in fields. The single action returns its
 * view without a model.
 */
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc;
using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.WebAppServices;
using PelveTix.VendorExtraNet.Server.Helpers;

namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Controllers
{
    #region snippet
    [Area("VendorExtraNet")]
    public class PurchaseInvoiceController : Controller
    {
        private readonly SettlementsWebAppService _settlementsWebAppService;
        private readonly IWebHostEnvironment _hostingEnvironment;

        public PurchaseInvoiceController(
            SettlementsWebAppService settlementsWebAppService,
            IWebHostEnvironment hostingEnvironment)
        {
            _settlementsWebAppService = settlementsWebAppService;
            _hostingEnvironment = hostingEnvironment;
        }

        public IActionResult ShowSettlements()
        {
            return View();
        }
    }
    #endregion
}
