/*
 * Shows market information and product specifications. Index builds the page model, and
 * GetMarketInformationByRequestedYear returns a list partial, filtered by year or from the
 * service's default list. Product specifications need a different policy than market information.
 */
using Microsoft.AspNetCore.Mvc;
using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.WebAppServices;

namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Controllers
{
    #region snippet
    [Area("VendorExtraNet")]
    public class MarketInformationController : Controller
    {
        private readonly MarketInformationWebAppService _marketInformationWebAppService;

        public MarketInformationController(
            MarketInformationWebAppService marketInformationWebAppService)
        {
            this._marketInformationWebAppService = marketInformationWebAppService;
        }

        [Microsoft.AspNetCore.Authorization.Authorize(Policy = "Odlaportal_Policy_MarketInformation")]
        public ActionResult Index()
        {
            var model = _marketInformationWebAppService.GetMarketInformationViewModel();

            return View(model);
        }

        [Microsoft.AspNetCore.Authorization.Authorize(Policy = "Odlaportal_Policy_MarketInformation")]
        public ActionResult GetMarketInformationByRequestedYear(int filter)
        {
            var items = new List<Models.MarketInformation.MarketInformationItemModel>();
            // A positive filter is treated as a year. Zero or a negative value makes the action
            // call GetMarketInformationItems(5) instead. Either result is materialized into a list
            // for the partial view.
            if (filter > 0)
            {
                items = _marketInformationWebAppService.GetMarketInformationItemsByYear(filter).ToList();
            }
            else
            {
                items = _marketInformationWebAppService.GetMarketInformationItems(5).ToList();
            }
            return PartialView("_MarketInformationList", items);
        }

        [Microsoft.AspNetCore.Authorization.Authorize(Policy = "Odlaportal_Policy_ProductSpecifications")]
        public ActionResult ProductSpecifications()
        {
            var model = _marketInformationWebAppService.GetProductSpecificationsViewModel();

            return View(model);
        }
    }
    #endregion
}
