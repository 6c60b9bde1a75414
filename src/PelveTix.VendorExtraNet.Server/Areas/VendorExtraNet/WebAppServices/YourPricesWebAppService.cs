/*
 * Supplies the "your prices" screens and widget with price lines a vendor can view, read from the
 * ERP for the active tenant. The page model lists the vendor's cultures and sub-cultures, both
 * sorted by description, and opens with today as both the start and end date. The list query turns
 * ERP price rows into display items with fixed-format money and date strings and chooses whose
 * customer details to show. It orders the rows by expected receipt date. The widget reuses that
 * query for a fixed window ending now.
 */
namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.WebAppServices;

using System;
using System.Linq;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.Security.Claims;
using Microsoft.Extensions.Logging;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Authentication;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.EntityFrameworkCore;
using Swashbuckle;
using System.Text.Json;

using PelveTix.VendorExtraNet.Core.Erp;
using PelveTix.VendorExtraNet.Core.Erp.Models;
using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.ViewModels.Report;
using PelveTix.VendorExtraNet.Server.StartupConfigures.Services;
using PelveTix.Shared.Core.Helpers.DateTimeProvider;
using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.ViewModels.YourPrices;

public class YourPricesWebAppService
{
    private readonly IErpUserServiceHandler _erpUserServiceHandler;

    public YourPricesWebAppService(
        IErpUserServiceHandler erpUserServiceHandler)
    {
        _erpUserServiceHandler = erpUserServiceHandler;
    }

    /// <summary>
    /// Sub-cultures keep their culture code, so the client can link each one to its parent culture.
    /// Both date fields come from the ERP parameters' date provider rather than the system clock.
    /// </summary>
    public YourPricesPerDayAndCultureViewModel GetYourPricesPerDayAndCultureViewModel(string vendorId)
    {
        var erpUserServiceParams = _erpUserServiceHandler.GetErpUserServiceParams();
        var dateTimeProvider = erpUserServiceParams.DateTimeProvider;
        var activeTenantId = erpUserServiceParams.ActiveTenantId;

        var vendorCultures = erpUserServiceParams.ErpService.GetVendorCultureConnections(activeTenantId, vendorId);
        var vendorSubCultures = erpUserServiceParams.ErpService.GetVendorSubCultureConnections(activeTenantId, vendorId);

        return new YourPricesPerDayAndCultureViewModel()
        {
            VendorCultureListItems = vendorCultures.Select(x => new VendorCultureListItem()
            {
                CultureCode = x.CultureId,
                Description = x.CultureName,
            }).OrderBy(x => x.Description).ToList(),
            VendorSubCultureListItems = vendorSubCultures.Select((x) => new VendorSubCultureListItem()
            {
                SubCultureCode = x.SubCultureId,
                Description = x.SubCultureName,
                CultureCode = x.CultureId,
            }).OrderBy(x => x.Description).ToList(),

            FromDate = dateTimeProvider.Now(),
            ToDate = dateTimeProvider.Now()
        };
    }

    /// <summary>
    /// Culture and sub-culture filters may be null; the widget passes null for both. The vendor
    /// record is looked up once and applies to every row.
    /// </summary>
    public List<YourPricesPerDayAndCultureListItem> GetYourPricesPerDayAndCultureByVendorNoAndDates(string vendorNo, System.DateTime fromDate, System.DateTime toDate, string? itemCultureCode, string? subCultureCode)
    {
        var erpUserServiceParams = _erpUserServiceHandler.GetErpUserServiceParams();
        string activeTenantId = erpUserServiceParams.ActiveTenantId;
        List<PricePerDayAndCultureErpModel>? prices = erpUserServiceParams.ErpService.GetPricesPerDayAndCulture(activeTenantId, vendorNo, fromDate, toDate, itemCultureCode, subCultureCode);
        var vendor = erpUserServiceParams.ErpService.GetVendor(activeTenantId, vendorNo);

        // Money is formatted with ".00" under the current culture, and any comma is then swapped
        // for a dot. For example, 12.5 becomes "12,50" in a comma-decimal culture and then
        // "12.50", while 0.5 becomes ".50" because the format has no integer placeholder. If the
        // vendor's ShowCustomerName is false, every row shows the vendor's own id and name in
        // place of the real customer.
        var fromDb = prices.Select(x => new YourPricesPerDayAndCultureListItem()
        {
            ArticleId = x.ArticleId,
            ArticleDescription = x.ArticleDescription,
            DirectUnitCost = x.DirectUnitCost,
            DirectUnitCostStr = $"{x.DirectUnitCost:.00}".Replace(",", "."),
            ExpectedReceiptDate = x.ExpectedReceiptDate,
            ExpectedReceiptDateStr = x.ExpectedReceiptDate.ToString("yyyy-MM-dd"),
            LineAmountLCY = x.LineAmount,
            LineAmountLCYStr = $"{x.LineAmount:.00}".Replace(",", "."),
            LineNo = x.LineNumber,
            OrderNo = x.OrderNumber,
            OrderUnitOfMeasure = x.OrderUnitOfMeasure,
            OrderQuantity = x.OrderQty,
            PalletTypeDescription = x.PalletTypeDescription,
            QtyPerUnitOfMeasure = x.QtyPerUnitOfMeasure,
            Quantity = x.Quantity,
            UnitOfMeasureCode = x.UnitOfMeasureCode,
            CustomerId = vendor.ShowCustomerName ? x.CustomerId : vendor.Id,
            CustomerName = vendor.ShowCustomerName ? x.CustomerName : vendor.Name,
            SortName = x.SortName
        });
        // OrderBy is a stable sort, so rows with the same expected receipt date keep the order the
        // ERP returned them in.
        fromDb = fromDb.OrderBy(x => x.ExpectedReceiptDate);

        return fromDb.ToList();
    }

    /// <summary>
    /// The widget shows the rows for a window running from three days before now up to now. No
    /// culture or sub-culture filter is applied.
    /// </summary>
    public YourPricesWidgetViewModel GetWidgetViewModel(string currentVendorId)
    {
        var erpUserServiceParams = _erpUserServiceHandler.GetErpUserServiceParams();
        var dateTimeProvider = erpUserServiceParams.DateTimeProvider;

        // For example, if now is the 10th at 14:00, the ERP is queried from the 7th at 14:00 to
        // the 10th at 14:00.
        var fromDb = GetYourPricesPerDayAndCultureByVendorNoAndDates(currentVendorId, dateTimeProvider.Now().AddDays(-3), dateTimeProvider.Now(), null, null);

        return new YourPricesWidgetViewModel()
        {
            List = fromDb
        };
    }
}
