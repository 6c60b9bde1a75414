/*
 * Builds the vendor forecast pages from ERP data. The methods that reach ERP first ask the
 * injected handler for the current ERP service parameters. They then call the ERP service with the
 * active tenant id and the given vendor, and map the ERP models to view models. Weeks travel as
 * integers of the form year*100 + week, and the two private helpers turn such a week into the ISO
 * weeks after it. Save and export catch every exception and report its message in the response,
 * while the two view-model builders let exceptions propagate.
 */
using Microsoft.AspNetCore.Mvc.Rendering;
using PelveTix.Shared.Core.Models;
using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.ViewModels.Forecast;
using PelveTix.VendorExtraNet.Server.StartupConfigures.Services;

namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.WebAppServices;

public class ForecastWebAppService
{
    /// <summary>
    /// Supplies the ERP service and active tenant id; it is asked again on every call rather than
    /// having its result held in a field.
    /// </summary>
    private readonly IErpUserServiceHandler _erpUserServiceHandler;

    public ForecastWebAppService(IErpUserServiceHandler erpUserServiceHandler)
    {
        _erpUserServiceHandler = erpUserServiceHandler;
    }

    /// <summary>
    /// Fills the selection lists for the forecast page with the sub-cultures and cultures linked to
    /// the vendor, and adds the vendor's e-mail address.
    /// </summary>
    public ForecastViewModel GetForecastViewModel(string vendorId)
    {
        var serviceParams = _erpUserServiceHandler.GetErpUserServiceParams();
        var subCulturesList = serviceParams.ErpService.GetVendorSubCultureConnections(serviceParams.ActiveTenantId, vendorId);
        var culturesList = serviceParams.ErpService.GetVendorCultureConnections(serviceParams.ActiveTenantId, vendorId);
        var tenantId = serviceParams.ActiveTenantId;
        var vendor = serviceParams.ErpService.GetVendor(tenantId, vendorId);
        // Sub-cultures are sorted by display name and also carry their culture id; cultures stay
        // in the order the ERP service returns them.
        return new ForecastViewModel
        {
            SubCultures = subCulturesList.Select(x => new ForecastViewModel.ForecastSubCultureSelectListItem(x.SubCultureName,
                                                                x.SubCultureId, x.CultureId)).OrderBy(x => x.Text).ToList(),
            VendorEmail = vendor.Email,
            Cultures = culturesList.Select(x => new SelectListItem(x.CultureName, x.CultureId)).ToList()
        };
    }

    /// <summary>
    /// Returns the forecast rows for one week, with the number of that week and of the two ISO
    /// weeks after it stored as Week1, Week2 and Week3.
    /// </summary>
    public ForecastListViewModel GetForecastListViewModel(string vendorId, int weekNr, string cultureId, string subCultureId)
    {
        // weekNr is read as year*100 + week, so 202452 gives year 2024 and week 52. A week of 0,
        // or one above that year's ISO week count, makes ISOWeek.ToDateTime throw, and nothing
        // here catches it.
        var year = weekNr / 100;
        var week = weekNr % 100;

        var firstDay = FirstDateOfWeek(year, week);
        // Adding 7 and 14 days to the Monday rolls over year ends. From 202452 the later Mondays
        // fall in ISO weeks 1 and 2 of 2025, so Week2 is 202501 and Week3 is 202502, where plain
        // addition to the number would give 202453 and 202454.
        var firstDayNextWeek = firstDay.AddDays(7);
        var firstDayNextNextWeek = firstDay.AddDays(14);

        var week2 = FormatYearWeek(firstDayNextWeek);
        var week3 = FormatYearWeek(firstDayNextNextWeek);

        var serviceParams = _erpUserServiceHandler.GetErpUserServiceParams();
        // Only weekNr is sent to the ERP service. Each returned row holds figures and week values
        // for all three weeks, copied field by field below, with the EAN stored as ForecastId.
        var forecastList = serviceParams.ErpService.GetForecast(serviceParams.ActiveTenantId, vendorId, weekNr, cultureId, subCultureId);

        return new ForecastListViewModel
        {
            Week1 = weekNr,
            Week2 = int.Parse(week2),
            Week3 = int.Parse(week3),
            List = forecastList.Select(x => new ForecastListViewModel.ForecastListItem
            {
                ForecastId = x.Ean,
                ArticleDescription = x.ArticleDescription,
                Booked1 = x.Booked1,
                Left1 = x.Left1,
                Ordered1 = x.Ordered1,
                Forecast1 = x.Forecast1,
                Booked2 = x.Booked2,
                Booked3 = x.Booked3,
                Forecast2 = x.Forecast2,
                Forecast3 = x.Forecast3,
                Left2 = x.Left2,
                Left3 = x.Left3,
                Ordered2 = x.Ordered2,
                Ordered3 = x.Ordered3,
                Week1 = x.Week1,
                Week2 = x.Week2,
                Week3 = x.Week3
            }).ToList()
        };
    }

    /// <summary>
    /// Returns a new widget model with default values; no ERP call is made.
    /// </summary>
    public ForecastWidgetViewModel GetWidgetViewModel(string currentVendorId)
    {
        return new ForecastWidgetViewModel();
    }

    /// <summary>
    /// Posts one forecast figure for the product and week, where the product is identified by the
    /// EAN held in ForecastId. It then echoes back the figures the ERP service returns for that
    /// row.
    /// </summary>
    public ForecastSaveResponseModel SaveForecast(string vendorId, ForecastSaveModel model)
    {
        try
        {
            var serviceParams = _erpUserServiceHandler.GetErpUserServiceParams();
            var result = serviceParams.ErpService.PostForecast(serviceParams.ActiveTenantId, vendorId, model.Week, model.ForecastId, model.Forecast);
            return new ForecastSaveResponseModel
            {
                StatusOk = true,
                ErrorMessage = "",
                ForecastId = result.Ean,
                Week = result.Week,
                Forecast = result.Forecast,
                Ordered = result.Ordered,
                Booked = result.Booked,
                Left = result.Left
            };
        }
        catch (Exception e)
        {
            // Any failure, including one while obtaining the service parameters, comes back as
            // StatusOk false with the exception message, and the numeric fields keep their
            // defaults.
            return new ForecastSaveResponseModel
            {
                StatusOk = false,
                ErrorMessage = e.Message
            };
        }
    }

    /// <summary>
    /// Asks the ERP service to export the forecast for weeks from..to, passing email through
    /// unchanged even when null. Success is a ServerResponse with no errors set; a failure puts the
    /// exception message in Errors.
    /// </summary>
    public ServerResponse ExportForecast(string vendorId, string? email, int @from, int to)
    {
        try
        {
            var serviceParams = _erpUserServiceHandler.GetErpUserServiceParams();
            serviceParams.ErpService.ExportForecast(serviceParams.ActiveTenantId, vendorId, from, to, email);
            return new ServerResponse();
        }
        catch (Exception e)
        {
            return new ServerResponse
            {
                Errors = new List<string> { e.Message }
            };
        }
    }

    #region Private methods

    /// <summary>
    /// Gives the Monday of the ISO week; ISO weeks start on Monday, and week 1 is the week holding
    /// the year's first Thursday.
    /// </summary>
    private static DateTime FirstDateOfWeek(int year, int week)
    {
        return System.Globalization.ISOWeek.ToDateTime(year, week, DayOfWeek.Monday);
    }

    /// <summary>
    /// Formats a date as ISO year followed by a two-digit ISO week. The ISO year can differ from
    /// date.Year around New Year, so GetYear is used to keep the year and the week consistent.
    /// </summary>
    private static string FormatYearWeek(DateTime date)
    {
        return $"{System.Globalization.ISOWeek.GetYear(date)}{System.Globalization.ISOWeek.GetWeekOfYear(date):D2}";
    }

    #endregion
}
