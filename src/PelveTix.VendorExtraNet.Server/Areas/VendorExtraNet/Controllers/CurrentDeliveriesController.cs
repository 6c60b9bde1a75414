/*
 * Serves the vendor's current-deliveries pages. Page actions pass optional date strings to
 * CurrentDeliveriesWebAppService to build a view model, and matching DataTable actions return a
 * partial list for a date range. Every list and widget action reads the vendor id from the current
 * vendor info cookie, so results follow the signed-in vendor, not a request parameter. Widget
 * actions work out their own dates from the injected IDateTimeProvider and fetch figures from the
 * service. They then set a title and a link into the Statistics page before rendering a shared
 * partial.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.WebAppServices;
using PelveTix.Shared.Core.Helpers.DateTimeProvider;
using PelveTix.VendorExtraNet.Server.Helpers;

namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Controllers
{
    [Area("VendorExtraNet")]
    public class CurrentDeliveriesController : Controller
    {
        /// <summary>
        /// Injected service that does all querying and view-model building; the controller only
        /// parses dates, picks the vendor and chooses the view.
        /// </summary>
        private readonly CurrentDeliveriesWebAppService _currentDeliveriesWebAppService;
        /// <summary>
        /// Clock used only by the widget actions; the DataTable actions read DateTime.Now directly
        /// instead.
        /// </summary>
        private readonly IDateTimeProvider _dateTimeProvider;
        
        public CurrentDeliveriesController(
            CurrentDeliveriesWebAppService currentDeliveriesWebAppService,
            IDateTimeProvider dateTimeProvider
        )
        {
            _currentDeliveriesWebAppService = currentDeliveriesWebAppService;
            _dateTimeProvider = dateTimeProvider;
        }

        /// <summary>
        /// Index forwards the raw query strings without parsing them, so the service decides what a
        /// null or empty bound means for the page.
        /// </summary>
        [Authorize(Policy = "Odlaportal_Policy_CurrentDeliveries")]
        public ActionResult Index(string? fromDate = null, string? toDate = null)
        {
            var model = _currentDeliveriesWebAppService.GetCurrentDeliveriesViewModel(fromDate, toDate);

            return View(model);
        }

        [Authorize(Policy = "Odlaportal_Policy_CurrentDeliveries")]
        public ActionResult DataTable(string fromDate, string toDate)
        {
            var vendorId = HttpContext.GetCurrentVendorInfoCookie().VendorId;
            // A null or empty bound becomes the current local time, so a request with no dates
            // lists the current day only. Non-empty text goes through DateTime.Parse with the
            // server's current culture, which throws FormatException on text it cannot read, such
            // as "abc".
            var fromD = string.IsNullOrEmpty(fromDate) ? DateTime.Now : DateTime.Parse(fromDate);
            var toD = string.IsNullOrEmpty(toDate) ? DateTime.Now : DateTime.Parse(toDate);
            
            var listItems = _currentDeliveriesWebAppService.GetCurrentDeliveriesByDates(vendorId, fromD, toD);

            return PartialView("_DataTableList", listItems);
        }     
        
        [Authorize(Policy = "Odlaportal_Policy_AggregatedCurrentDeliveries")]
        public ActionResult Aggregated()
        {
            // The aggregated page always starts with both bounds null, while Index and Statistics
            // forward the query values.
            var model = _currentDeliveriesWebAppService.GetAggregatedCurrentDeliveriesViewModel(null, null);

            return View(model);
        }

        [Authorize(Policy = "Odlaportal_Policy_AggregatedCurrentDeliveries")]
        public ActionResult AggregatedDataTable(string fromDate, string toDate)
        {
            // Same bound rules as DataTable: empty means now, and other text is parsed with the
            // current culture.
            var fromD = string.IsNullOrEmpty(fromDate) ? DateTime.Now : DateTime.Parse(fromDate);
            var toD = string.IsNullOrEmpty(toDate) ? DateTime.Now : DateTime.Parse(toDate);
            
            var vendorId = HttpContext.GetCurrentVendorInfoCookie().VendorId;
            var listItems = _currentDeliveriesWebAppService.GetAggregatedCurrentDeliveriesByDates(vendorId,fromD,toD);

            return PartialView("_AggregatedDataTableList", listItems);
        }
        
        [Authorize(Policy = "Odlaportal_Policy_CurrentDeliveriesStatistics")]
        public ActionResult Statistics(string? fromDate = null, string? toDate = null)
        {
            var model = _currentDeliveriesWebAppService.GetAggregatedCurrentDeliveriesViewModel(fromDate, toDate);

            return View(model);
        }

        [Authorize(Policy = "Odlaportal_Policy_CurrentDeliveriesStatistics")]
        public ActionResult StatisticsDataTable(string fromDate, string toDate, bool hideCrossedOutLines)
        {
            var fromD = string.IsNullOrEmpty(fromDate) ? DateTime.Now : DateTime.Parse(fromDate);
            var toD = string.IsNullOrEmpty(toDate) ? DateTime.Now : DateTime.Parse(toDate);
            
            var vendorId = HttpContext.GetCurrentVendorInfoCookie().VendorId;
            // hideCrossedOutLines is passed through unchanged, and the service decides which lines
            // it drops.
            var listItems = _currentDeliveriesWebAppService.GetStatisticsCurrentDeliveriesByDates(vendorId, fromD, toD, hideCrossedOutLines);

            return PartialView("_StatisticsDataTableList", listItems);
        }
        
        [Authorize(Policy = "Odlaportal_Policy_CurrentDeliveriesStatistics")]
        public ActionResult ArticleDeliveries(string? fromDate = null, string? toDate = null)
        {
            var model = _currentDeliveriesWebAppService.GetArticleDeliveriesViewModel(fromDate, toDate);

            return View(model);
        }
        
        [Authorize(Policy = "Odlaportal_Policy_CurrentDeliveriesStatistics")]
        public ActionResult ArticleDeliveriesDataTable(string fromDate, string toDate, bool hideCrossedOutLines)
        {
            var fromD = string.IsNullOrEmpty(fromDate) ? DateTime.Now : DateTime.Parse(fromDate);
            var toD = string.IsNullOrEmpty(toDate) ? DateTime.Now : DateTime.Parse(toDate);
            
            var vendorId = HttpContext.GetCurrentVendorInfoCookie().VendorId;
            // Makes the same service call as StatisticsDataTable; only the partial view that
            // renders the rows differs.
            var listItems = _currentDeliveriesWebAppService.GetStatisticsCurrentDeliveriesByDates(vendorId, fromD, toD, hideCrossedOutLines);

            return PartialView("_ArticleDeliveriesDataTableList", listItems);
        }

        [Authorize(Policy = "Odlaportal_Policy_CurrentDeliveries")]
        public ActionResult WidgetNextTwoWeeks()
        {
            // The range covers 14 calendar days counting both ends, because AddDays(13) adds to
            // the start and keeps its time of day. If now is a Monday, the range ends on the
            // Sunday of the following week.
            var fromDate = _dateTimeProvider.Now();
            var vendorId = HttpContext.GetCurrentVendorInfoCookie().VendorId;
            var toDate = fromDate.AddDays(13);
           
            var viewModel = _currentDeliveriesWebAppService.GetWidgetInformationBetweenDates(vendorId, fromDate, toDate);
            
            viewModel.Title = "Två veckor framåt";
            // Both dates are written as yyyy-MM-dd, so the Statistics page opens on the same 14
            // days without the time of day. That page is guarded by the statistics policy, which
            // differs from the policy on this widget.
            viewModel.Url = $"/VendorExtraNet/CurrentDeliveries/Statistics?fromDate={fromDate:yyyy-MM-dd}&toDate={toDate:yyyy-MM-dd}";
            
            return PartialView("_WidgetBetweenDates", viewModel);
        }
        
        [Authorize(Policy = "Odlaportal_Policy_CurrentDeliveries")]
        public ActionResult WidgetToday()
        {
            // Both link bounds use this one date, so the link opens a single-day Statistics view.
            var searchDate = _dateTimeProvider.Now();
            var vendorId = HttpContext.GetCurrentVendorInfoCookie().VendorId;
           
            var viewModel = _currentDeliveriesWebAppService.GetWidgetInformation(vendorId, searchDate);
            viewModel.Title = "Idag";
            viewModel.Url = $"/VendorExtraNet/CurrentDeliveries/Statistics?fromDate={searchDate:yyyy-MM-dd}&toDate={searchDate:yyyy-MM-dd}";
            
            return PartialView("_Widget", viewModel);
        }        

        [Authorize(Policy = "Odlaportal_Policy_CurrentDeliveries")]
        public ActionResult WidgetTomorrow()
        {
            // One day after the provider's current time; the link keeps only the date part, so the
            // time does not narrow the Statistics range.
            var searchDate = _dateTimeProvider.Now().AddDays(1);
            var vendorId = HttpContext.GetCurrentVendorInfoCookie().VendorId;
           
            var viewModel = _currentDeliveriesWebAppService.GetWidgetInformation(vendorId, searchDate);
            viewModel.Title = "Imorgon";
            viewModel.Url = $"/VendorExtraNet/CurrentDeliveries/Statistics?fromDate={searchDate:yyyy-MM-dd}&toDate={searchDate:yyyy-MM-dd}";

            return PartialView("_Widget", viewModel);
        }     

        [Authorize(Policy = "Odlaportal_Policy_CurrentDeliveries")]
        public ActionResult WidgetDayAfterTomorrow()
        {
            // Two days after the provider's current time, with the same single-day link as the
            // other day widgets.
            var searchDate = _dateTimeProvider.Now().AddDays(2);
            var vendorId = HttpContext.GetCurrentVendorInfoCookie().VendorId;
           
            var viewModel = _currentDeliveriesWebAppService.GetWidgetInformation(vendorId, searchDate);
            viewModel.Title = "Övermorgon";
            viewModel.Url = $"/VendorExtraNet/CurrentDeliveries/Statistics?fromDate={searchDate:yyyy-MM-dd}&toDate={searchDate:yyyy-MM-dd}";
            
            return PartialView("_Widget", viewModel);
        }
    }    
}
