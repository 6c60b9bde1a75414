/*
 * Forecast pages for the signed-in vendor. One class-level policy gates every action, and each
 * action reads the vendor id from the vendor info cookie and delegates to ForecastWebAppService.
 * Results come back as a full view, a partial list or widget, or JSON for the two POST actions.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.WebAppServices;
using PelveTix.VendorExtraNet.Server.Helpers;
using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.ViewModels.Forecast;

namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Controllers;

[Area("VendorExtraNet")]
[Authorize(Policy = "Odlaportal_Policy_Forecast")]
public class ForecastController : Controller
{
    private readonly ForecastWebAppService _forecastWebAppService;
    
    public ForecastController(ForecastWebAppService forecastWebAppService)
    {
        _forecastWebAppService = forecastWebAppService;
    }

    public ActionResult Index()
    {
        var vendorId = HttpContext.GetCurrentVendorInfoCookie().VendorId;
        var model = _forecastWebAppService.GetForecastViewModel(vendorId);
        
        return View(model);
    }

    /// <summary>
    /// Parameters bind by name, so their order in the query does not matter; note that the service
    /// receives cultureId before subCultureId, the reverse of this signature.
    /// </summary>
    public ActionResult DataTable(int weekNr, string subCultureId, string cultureId)
    {
        var vendorId = HttpContext.GetCurrentVendorInfoCookie().VendorId;
        var listItems = _forecastWebAppService.GetForecastListViewModel(vendorId, weekNr, cultureId, subCultureId);
        
        return PartialView("_DataTableList", listItems);
    }

    public ActionResult Widget()
    {
        var vendorId = HttpContext.GetCurrentVendorInfoCookie().VendorId;
        var viewModel = _forecastWebAppService.GetWidgetViewModel(vendorId);

        return PartialView("_Widget", viewModel);
    }
    
    [HttpPost]
    public ActionResult ExportForecast(string email, int from, int to)
    {
        var vendorId = HttpContext.GetCurrentVendorInfoCookie().VendorId;
        var result = _forecastWebAppService.ExportForecast(vendorId, email, from, to);

        return Json(result);
    }
    
    [HttpPost]
    public ActionResult SaveForecast([FromBody] ForecastSaveModel model)
    {
        var vendorId = HttpContext.GetCurrentVendorInfoCookie().VendorId;
        var result = _forecastWebAppService.SaveForecast(vendorId, model);

        return Json(result);
    }
}
