/*
 * Builds the view models, list rows and widget data for a vendor's current-deliveries pages from
 * rows fetched through an ERP service. The only stored state is the injected handler. Each method
 * asks it again for the current user's parameters, which supply the active tenant id, a date
 * provider and the ERP service. Date-range view models fill empty dates with defaults relative to
 * the provider's current time. The list methods fetch ERP rows plus the vendor record and map them
 * to rows with preformatted strings, replacing customer identity with the vendor's own unless the
 * vendor allows showing customers. The aggregated list then merges rows, while the statistics and
 * widget methods filter by delivery status.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PelveTix.VendorExtraNet.Core.Code;
using PelveTix.VendorExtraNet.Core.Definitions.TenantVendor.Types;
using PelveTix.VendorExtraNet.Core.Erp.Models;
using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.ViewModels.CurrentDeliveries;
using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.ViewModels.Report;
using PelveTix.VendorExtraNet.Server.StartupConfigures.Services;

namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.WebAppServices;

public class CurrentDeliveriesWebAppService
{
    /// <summary>
    /// Source of the per-request ERP parameters. Methods read it on every call rather than caching
    /// tenant or service.
    /// </summary>
    private readonly IErpUserServiceHandler _erpUserServiceHandler;

    public CurrentDeliveriesWebAppService(
        IErpUserServiceHandler erpUserServiceHandler
    )
    {
        _erpUserServiceHandler = erpUserServiceHandler;
    }

    /// <summary>
    /// InitialLoad is true only when both dates are non-empty. Each empty date defaults
    /// independently to the provider's now plus one day, keeping the time of day. Given strings go
    /// through DateTime.Parse with the current culture, so an unparseable value throws
    /// FormatException.
    /// </summary>
    public CurrentDeliveriesViewModel GetCurrentDeliveriesViewModel(string? fromDate = null, string? toDate = null)
    {
        var erpUserServiceParams = _erpUserServiceHandler.GetErpUserServiceParams();
        var dateTimeProvider = erpUserServiceParams.DateTimeProvider;

        return new CurrentDeliveriesViewModel()
        {
            InitialLoad = !string.IsNullOrEmpty(fromDate) && !string.IsNullOrEmpty(toDate),
            FromDate = string.IsNullOrEmpty(fromDate) ? dateTimeProvider.Now().AddDays(1) : DateTime.Parse(fromDate),
            ToDate = string.IsNullOrEmpty(toDate) ? dateTimeProvider.Now().AddDays(1) : DateTime.Parse(toDate)
        };
    }

    /// <summary>
    /// The vendor record is fetched once and applied to every row, so its ShowCustomerName setting
    /// decides customer fields for the whole list.
    /// </summary>
    public List<CurrentDeliveryListItem> GetCurrentDeliveriesByDates(string vendorId, DateTime fromDate, DateTime toDate)
    {
        var erpUserServiceParams = _erpUserServiceHandler.GetErpUserServiceParams();
        var tenantId = erpUserServiceParams.ActiveTenantId;
        var items = erpUserServiceParams.ErpService.GetCurrentDeliveries(tenantId, vendorId, fromDate, toDate, false);
        var vendor = erpUserServiceParams.ErpService.GetVendor(tenantId, vendorId);

        // Double quotes are stripped from LineComment and OrderLineText; a null text stays null
        // through the conditional call. QuantityPerPallet uses QtyOnPallet for weight items and
        // QtyPerUnitOfMeasure otherwise. ChangedFlag is kept both as an int and as readable text.
        return items.Select(x => new CurrentDeliveryListItem
        {
            DocumentType = x.DocumentType,
            DocumentNo = x.DocumentNumber,
            LineNo = x.LineNumber,
            RequestedReceiptDate = x.RequestedReceiptDate,
            RequestedReceiptDateStr = x.RequestedReceiptDate.ToString("yyyy-MM-dd"),
            Description = x.ArticleDescription,
            Quantity = x.Quantity,
            QuantityStr = x.Quantity.ToStringWithTwoDecimals(),
            UnitOfMeasure = x.UnitOfMeasure,
            QtyPerUnitOfMeasure = x.QtyPerUnitOfMeasure,
            UnitPrice = x.DirectUnitCost,
            UnitPriceStr = x.DirectUnitCost.ToStringWithTwoDecimals(),
            LineVolume = x.LineVolume,
            LineVolumeStr = x.LineVolume.ToStringWithThreeDecimals(),
            LineComment = x.LineComment?.Replace("\"", ""),
            LineAmount = x.LineAmount,
            LineAmountStr = x.LineAmount.ToStringWithTwoDecimals(),
            No = x.ArticleId,
            OrderQuantity = x.OrderQuantity,
            OrderQuantityStr = x.OrderQuantity.ToStringWithThreeDecimals(),
            PalletType = x.PalletName,
            UnitOfMeasureCode = x.BaseUnitOfMeasureCode,
            OrderUnitOfMeasure = x.OrderUnitOfMeasure,
            WeightItem = x.IsWeightItem,
            GrossWeight = x.GrossWeight,
            GrossWeightStr = x.GrossWeight.ToStringWithThreeDecimals(),
            NetWeight = x.NetWeight,
            NetWeightStr = x.NetWeight.ToStringWithThreeDecimals(),
            ReCycledPacking = false,
            AllPalletsConfirmed = x.AllPalletsConfirmed,
            CustomerName = vendor.ShowCustomerName ? x.CustomerName : vendor.Name,
            CustomerId = vendor.ShowCustomerName ? x.CustomerId : vendor.Id,
            OrderReleaseDate = x.OrderReleasedDate,
            OrderReleaseDateStr = x.OrderReleasedDate.ToString("yyyy-MM-dd HH:mm"),
            ShowCustomerName = vendor.ShowCustomerName,
            QuantityPerPallet = x.IsWeightItem ? x.QtyOnPallet : x.QtyPerUnitOfMeasure,
            QuantityPerPalletStr = x.IsWeightItem ? x.QtyOnPallet.ToStringWithTwoDecimals() : x.QtyPerUnitOfMeasure.ToStringWithTwoDecimals(),
            Blocked = string.Empty,
            SellerInitials = x.SellerInitials,
            SellerEmail = x.SellerEmail,
            SellerName = x.SellerName,
            ChangedFlag = (int)x.ChangedFlag,
            ChangedFlagText = GetChangedFlagText(x.ChangedFlag),
            OriginalQuantity = x.OriginalQuantity,
            Dispatcher = x.Dispatcher,
            OrderLineText = x.OrderLineText?.Replace("\"", "")
        }).ToList();
    }

    /// <summary>
    /// Same defaults and parsing as GetCurrentDeliveriesViewModel: either empty date becomes now
    /// plus one day.
    /// </summary>
    public AggregatedCurrentDeliveriesViewModel GetAggregatedCurrentDeliveriesViewModel(string? fromDate = null, string? toDate = null)
    {
        var dateTimeProvider = _erpUserServiceHandler.GetErpUserServiceParams().DateTimeProvider;

        return new AggregatedCurrentDeliveriesViewModel()
        {
            InitialLoad = !string.IsNullOrEmpty(fromDate) && !string.IsNullOrEmpty(toDate),
            FromDate = string.IsNullOrEmpty(fromDate) ? dateTimeProvider.Now().AddDays(1) : DateTime.Parse(fromDate),
            ToDate = string.IsNullOrEmpty(toDate) ? dateTimeProvider.Now().AddDays(1) : DateTime.Parse(toDate)
        };
    }

    /// <summary>
    /// Defaults here span three calendar days. Called on a Monday with no dates, FromDate is Monday
    /// and ToDate is Wednesday, both at the current time of day.
    /// </summary>
    public AggregatedCurrentDeliveriesViewModel GetArticleDeliveriesViewModel(string? fromDate = null, string? toDate = null)
    {
        var dateTimeProvider = _erpUserServiceHandler.GetErpUserServiceParams().DateTimeProvider;

        return new AggregatedCurrentDeliveriesViewModel()
        {
            InitialLoad = !string.IsNullOrEmpty(fromDate) && !string.IsNullOrEmpty(toDate),
            FromDate = string.IsNullOrEmpty(fromDate) ? dateTimeProvider.Now().AddDays(0) : DateTime.Parse(fromDate),
            ToDate = string.IsNullOrEmpty(toDate) ? dateTimeProvider.Now().AddDays(2) : DateTime.Parse(toDate)
        };
    }

    /// <summary>
    /// Returns one row per article, requested receipt date and pallet type, with line counts and
    /// quantities summed across the merged ERP lines.
    /// </summary>
    public List<CurrentDeliveryListItem> GetAggregatedCurrentDeliveriesByDates(string vendorId, DateTime fromDate, DateTime toDate)
    {
        var erpUserServiceParams = _erpUserServiceHandler.GetErpUserServiceParams();
        var items = erpUserServiceParams.ErpService.GetAggregatedCurrentDeliveries(erpUserServiceParams.ActiveTenantId, vendorId, fromDate, toDate, false);
        var tenantId = erpUserServiceParams.ActiveTenantId;
        var vendor = erpUserServiceParams.ErpService.GetVendor(tenantId, vendorId);

        // Rows are sorted by receipt date and then article before merging. OrderBy and ThenBy are
        // stable, so rows sharing a key stay in ERP order and the first of them becomes the kept
        // row. Its document number, line, customer and other unsummed fields represent the whole
        // group. ChangedFlag is not set in this mapping.
        var all = items.Select(x => new CurrentDeliveryListItem
        {
            DocumentType = x.DocumentType,
            DocumentNo = x.DocumentNumber,
            LineNo = x.LineNumber,
            RequestedReceiptDate = x.RequestedReceiptDate,
            RequestedReceiptDateStr = x.RequestedReceiptDate.ToString("yyyy-MM-dd"),
            Description = x.ArticleDescription,
            Quantity = x.Quantity,
            QuantityStr = x.Quantity.ToStringWithTwoDecimals(),
            UnitOfMeasure = x.UnitOfMeasure,
            QtyPerUnitOfMeasure = x.QtyPerUnitOfMeasure,
            UnitPrice = x.DirectUnitCost,
            UnitPriceStr = x.DirectUnitCost.ToStringWithTwoDecimals(),
            LineVolume = x.LineVolume,
            LineVolumeStr = x.LineVolume.ToStringWithThreeDecimals(),
            LineComment = x.LineComment?.Replace("\"", ""),
            LineAmount = x.LineAmount,
            LineAmountStr = x.LineAmount.ToStringWithTwoDecimals(),
            No = x.ArticleId,
            Blocked = "",
            OrderQuantity = x.OrderQuantity,
            OrderQuantityStr = x.OrderQuantity.ToStringWithThreeDecimals(),
            PalletType = x.PalletName,
            UnitOfMeasureCode = x.BaseUnitOfMeasureCode,
            OrderUnitOfMeasure = x.OrderUnitOfMeasure,
            WeightItem = x.IsWeightItem,
            GrossWeight = x.GrossWeight,
            GrossWeightStr = x.GrossWeight.ToStringWithThreeDecimals(),
            NetWeight = x.NetWeight,
            NetWeightStr = x.NetWeight.ToStringWithThreeDecimals(),
            ReCycledPacking = false,
            AllPalletsConfirmed = x.AllPalletsConfirmed,
            CustomerName = vendor.ShowCustomerName ? x.CustomerName : vendor.Name,
            CustomerId = vendor.ShowCustomerName ? x.CustomerId : vendor.Id,
            OrderReleaseDate = x.OrderReleasedDate,
            OrderReleaseDateStr = x.OrderReleasedDate.ToString("yyyy-MM-dd HH:mm"),
            ShowCustomerName = vendor.ShowCustomerName,
            QuantityPerPallet = x.IsWeightItem ? x.QtyOnPallet : x.QtyPerUnitOfMeasure,
            QuantityPerPalletStr = x.IsWeightItem ? x.QtyOnPallet.ToStringWithTwoDecimals() : x.QtyPerUnitOfMeasure.ToStringWithTwoDecimals(),
            SellerInitials = x.SellerInitials,
            SellerEmail = x.SellerEmail,
            SellerName = x.SellerName,
            OriginalQuantity = x.OriginalQuantity,
            Dispatcher = x.Dispatcher,
            OrderLineText = x.OrderLineText?.Replace("\"", "")
        }).OrderBy(x => x.RequestedReceiptDate).ThenBy(x => x.No).ToList();

        // The kept rows are the same objects created above and are updated in place; nothing is
        // copied.
        var resultList = new List<CurrentDeliveryListItem>();
        foreach (var item in all)
        {
            // Linear search of the rows kept so far, so each input row scans the result list.
            // Matching uses exact DateTime equality, so the same day at different times forms
            // separate groups.
            var existingItem = resultList.FirstOrDefault(x =>
                x.No == item.No &&
                x.RequestedReceiptDate == item.RequestedReceiptDate &&
                x.PalletType == item.PalletType
            );

            // Example: three rows for one article, date and pallet type with OrderQuantity 2, 3
            // and 5 give one row with AggregatedLines 3 and OrderQuantity 10. Only
            // AggregatedLines, OrderQuantity and Quantity change. The preformatted strings such as
            // QuantityStr, and LineAmount and the weights, keep the first row's values.
            if (existingItem != null)
            {
                existingItem.AggregatedLines += 1;
                existingItem.OrderQuantity += item.OrderQuantity;
                existingItem.Quantity += item.Quantity;
            }
            else
            {
                item.AggregatedLines = 1;
                resultList.Add(item);
            }
        }

        return resultList;
    }

    /// <summary>
    /// Passes true as the ERP call's last flag, where the delivery lists pass false.
    /// </summary>
    public List<DeliveryStatisticListItem> GetStatisticsCurrentDeliveriesByDates(string vendorId, DateTime fromDate, DateTime toDate, bool hideCrossedOutLines)
    {
        var erpUserServiceParams = _erpUserServiceHandler.GetErpUserServiceParams();
        var items = erpUserServiceParams.ErpService.GetDeliveryStatistics(erpUserServiceParams.ActiveTenantId, vendorId, fromDate, toDate, true);
        var tenantId = erpUserServiceParams.ActiveTenantId;
        var vendor = erpUserServiceParams.ErpService.GetVendor(tenantId, vendorId);

        // This projection is deferred. Adding the filter below only composes the query, and
        // mapping runs once when ToList executes at the end.
        var result = items.Select(x => new DeliveryStatisticListItem
        {
            OrderId = x.OrderId,
            DeliveryDate = x.DeliveryDate,
            DeliveryDateStr = x.DeliveryDate.ToString("yyyy-MM-dd"),
            Description = x.ArticleDescription,
            UnitPrice = x.DirectUnitCost,
            LineAmount = x.LineAmount,
            ArticleId = x.ArticleId,
            OrderQuantity = x.OrderQuantity,
            OrderUnitOfMeasure = x.UnitOfMeasure,
            CustomerName = vendor.ShowCustomerName ? x.CustomerName : vendor.Name,
            CustomerId = vendor.ShowCustomerName ? x.CustomerId : vendor.Id,
            ShowCustomerName = vendor.ShowCustomerName,
            QuantitySt = x.QuantitySt,
            QuantityPallets = x.QuantityPallets,
            CultureId = x.CultureId,
            CultureName = x.CultureName,
            SubCultureId = x.SubCultureId,
            SubCultureName = x.SubCultureName,
            ChangedFlag = (int)x.ChangedFlag,
            ChangedFlagText = GetChangedFlagText(x.ChangedFlag),
            OriginalQuantity = x.OriginalQuantity,
            Dispatcher = x.Dispatcher,
            Status = x.Status,
            OrderLineText = x.OrderLineText?.Replace("\"", "")
        });

        // Hiding crossed-out lines removes every row whose status is Reserved. All other statuses
        // stay.
        if (hideCrossedOutLines)
        {
            result = result.Where(x => x.Status != CurrentDeliveryStatus.Reserved);
        }

        // Sorted by delivery date and then article id. Rows tied on both keep ERP order.
        return result.OrderBy(x => x.DeliveryDate).ThenBy(x => x.ArticleId).ToList();
    }

    /// <summary>
    /// Each set flag adds one fixed English phrase, joined with an HTML line break. DateChanged
    /// together with AlreadyPrinted gives "Date has changed&lt;br&gt;Already printed". A value with
    /// none of the four flags yields an empty string.
    /// </summary>
    public string GetChangedFlagText(LabelOrderChangeFlagEnum flag)
    {
        var items = new List<string>();
        if (flag.HasFlag(LabelOrderChangeFlagEnum.DateChanged)) items.Add("Date has changed");
        if (flag.HasFlag(LabelOrderChangeFlagEnum.AlreadyPrinted)) items.Add("Already printed");
        if (flag.HasFlag(LabelOrderChangeFlagEnum.QuantityPalletChanged)) items.Add("Quantity of pallets changed");
        if (flag.HasFlag(LabelOrderChangeFlagEnum.QuantityPartPalletChanged)) items.Add("Quantity on part-pallet changed");
        return string.Join("<br>", items);
    }

    /// <summary>
    /// Uses the same date as both start and end of the range. Only rows with status
    /// AvailableForPackaging count, and their QuantityPallets are summed.
    /// </summary>
    public CurrentDeliveriesSmallWidgetViewModel GetWidgetInformation(string currentVendorId, DateTime date)
    {
        var erpUserServiceParams = _erpUserServiceHandler.GetErpUserServiceParams();
        var items = erpUserServiceParams.ErpService.GetDeliveryStatistics(erpUserServiceParams.ActiveTenantId, currentVendorId, date, date, false);

        // The custom format "#.###" shows at most three decimals and no trailing zeros, so 2.5
        // becomes "2.5" and 12.3456 becomes "12.346". A sum of zero formats as an empty string.
        return new CurrentDeliveriesSmallWidgetViewModel
        {
            Count = items.Where(x => x.Status == CurrentDeliveryStatus.AvailableForPackaging).Sum( x => x.QuantityPallets ).ToString("#.###")
        };
    }
    
    /// <summary>
    /// Returns a dictionary keyed by day offset from start. Each key holds the non-Reserved
    /// statistic rows whose delivery date falls on that calendar day.
    /// </summary>
    public CurrentDeliveriesMultipleDaysWidgetViewModel GetWidgetInformationBetweenDates(string currentVendorId, DateTime start, DateTime end)
    {
        var erpUserServiceParams = _erpUserServiceHandler.GetErpUserServiceParams();
        var itemsList = erpUserServiceParams.ErpService.GetDeliveryStatistics(erpUserServiceParams.ActiveTenantId, currentVendorId, start, end, false).Where(x => x.Status != CurrentDeliveryStatus.Reserved).ToList();

        var itemsDict = new Dictionary<int, List<DeliveryStatisticErpModel>>();

        // Grouping uses only the date part, so rows at different times on one day share a group.
        var groupedByDate = itemsList.GroupBy(x => x.DeliveryDate.Date)
            .OrderBy(x => x.Key)
            .ToList();

        // The bound is inclusive of the end day. Start Monday and end Wednesday give keys 0, 1 and
        // 2. If end is before start, the loop never runs and Days is empty.
        for (var i = 0; i <= (end.Date - start.Date).Days; i++)
        {
            // Compares calendar dates. The time of day in start does not affect which group
            // matches.
            var item = groupedByDate.FirstOrDefault(x => x.Key == start.AddDays(i).Date);
            if (item != null)
            {
                itemsDict.Add(i, item.ToList());
            }
            else
            {
                // Days without deliveries still get an empty list, so every offset in the range is
                // present as a key.
                itemsDict.Add(i, new List<DeliveryStatisticErpModel>());
            }
        }

        return new CurrentDeliveriesMultipleDaysWidgetViewModel()
        {
            Days = itemsDict
        };
    }
}
