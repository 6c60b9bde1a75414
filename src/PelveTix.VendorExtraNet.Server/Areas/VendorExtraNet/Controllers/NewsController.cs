/*
 * Returns two news partial views: a widget and a list of news for a requested year, both filled by
 * NewsWebAppService.
 */
using Microsoft.AspNetCore.Mvc;
using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.WebAppServices;

namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Controllers
{
    #region snippet
    [Area("VendorExtraNet")]
    public class NewsController : Controller
    {
        private readonly NewsWebAppService _newsWebAppService;

        public NewsController(NewsWebAppService newsWebAppService)
        {
            _newsWebAppService = newsWebAppService;
        }

        public IActionResult Widget()
        {
            var viewModel = _newsWebAppService.GetNewsWidget();

            return PartialView("_Widget", viewModel);
        }

        /// <summary>
        /// The year comes from the query string; if it is absent, binding gives 0, which is passed
        /// on unchanged.
        /// </summary>
        public IActionResult NewsList(int year)
        {
            var news = _newsWebAppService.GetNews(year);

            return PartialView("_NewsList", news);
        }
    }
    #endregion
}
