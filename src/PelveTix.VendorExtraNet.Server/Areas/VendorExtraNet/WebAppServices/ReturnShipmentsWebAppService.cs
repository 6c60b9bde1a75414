/*
 * Serves the vendor return shipments report. It first builds an initial view model holding the
 * vendor's culture choices and a date range set to the current time. It then returns the lines for
 * a vendor, date range and culture, sorted by requested delivery date. Each line passes through
 * two mappings: ERP row to ReturnShipmentData, then to ReturnShipmentListItem, where the reason
 * code is resolved into a description. The full return reason list is fetched once per report
 * request. Every public method gets the ERP service and active tenant id from the injected handler
 * at call time.
 */
using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.CodeModels;
using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.ViewModels.Report;
using PelveTix.VendorExtraNet.Server.StartupConfigures.Services;

namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.WebAppServices;

public class ReturnShipmentsWebAppService
{
    private readonly IErpUserServiceHandler _erpUserServiceHandler;

    public ReturnShipmentsWebAppService(IErpUserServiceHandler erpUserServiceHandler)
    {
        _erpUserServiceHandler = erpUserServiceHandler;
    }

    /// <summary>
    /// FromDate and ToDate each come from a separate dateTimeProvider.Now() call, so the initial
    /// range covers a single moment, not a whole day.
    /// </summary>
    public ReturnShipmentsViewModel GetReturnShipmentsViewModel(string vendorId)
    {
        var erpUserServiceParams = _erpUserServiceHandler.GetErpUserServiceParams();
        var dateTimeProvider = erpUserServiceParams.DateTimeProvider;


        // The third argument is passed as null, unchanged. Each returned connection becomes one
        // list item whose code is the CultureId.
        var vendorCultures = erpUserServiceParams.ErpService.GetVendorCultureConnections(erpUserServiceParams.ActiveTenantId, vendorId, null);
        return new ReturnShipmentsViewModel()
        {
            VendorCultureListItems = vendorCultures.Select(x => new VendorCultureListItem()
            {
                CultureCode = x.CultureId,
                Description = x.CultureName,
            }).ToList(),
            FromDate = dateTimeProvider.Now(),
            ToDate = dateTimeProvider.Now(),
        };
    }

    public List<ReturnShipmentListItem> GetReturnShipmentsByVendorAndDates(string vendorId, DateTime from, DateTime to, string cultureCode)
    {
        var erpUserServiceParams = _erpUserServiceHandler.GetErpUserServiceParams();
        var tenantId = erpUserServiceParams.ActiveTenantId;
        // The dates and culture code reach the ERP service unchanged, so whether the range is
        // inclusive is decided there, not here.
        var returnShipmentLines = erpUserServiceParams.ErpService.GetReturnShipmentsByVendorAndDates(tenantId, vendorId, from, to, cultureCode);
          
        // This Select is lazy. No mapping runs until the ToList call passed to
        // ConvertToReportReturnShipments.
        var shipmentData = returnShipmentLines.Select(x => new ReturnShipmentData()
        {
            Description = x.Description,
            LineNo = x.LineNo,
            UnitOfMeasure = x.UnitOfMeasure,
            DocumentNo = x.DocumentNo,
            Quantity = x.Quantity,
            No = x.No,
            BuyFromVendorNo = x.BuyFromVendorNo,
            LineAmountLcy = x.LineAmountLcy,
            OrderQtyShipped = x.OrderQtyShipped,
            OrderUnitofMeasure = x.OrderUnitofMeasure,
            RequestedDeliveryDate = x.RequestedDeliveryDate,
            ReturnReasonCode = x.ReturnReasonCode,
            UnitPriceLcy = x.UnitPriceLcy,
            FontAwesomeIcon = x.FontAwesomeIcon,
            IconDescription = x.IconDescription

        });
        
        // OrderBy is a stable sort, so lines that share a requested delivery date keep the order
        // the ERP service returned.
        shipmentData = shipmentData.OrderBy(x => x.RequestedDeliveryDate);
        // The reasons are loaded once per call and shared across all lines, rather than fetched
        // for each line.
        var returnReasons = GetAllReturnReasons();
        
        return ConvertToReportReturnShipments(shipmentData.ToList(), returnReasons);
    }

    List<ReturnShipmentListItem>
        ConvertToReportReturnShipments(List<ReturnShipmentData> data, List<ReturnReasonModel> reasons)
    {
        List<ReturnShipmentListItem> reportReturnShipments = new();
        // Items are added in the order of data, so the date sorting above carries through to the
        // result.
        data.ForEach(x => reportReturnShipments.Add(ConvertToReportReturnShipment( x, reasons)));
        return reportReturnShipments;
        
    }
    
    private static ReturnShipmentListItem ConvertToReportReturnShipment(ReturnShipmentData returnShipmentLine, List<ReturnReasonModel> returnReasons)
    {
        var mappedReportReturnShipment = new ReturnShipmentListItem
        {
            Date = returnShipmentLine.RequestedDeliveryDate , 
            DateStr = returnShipmentLine.RequestedDeliveryDate.ToString("yyyy-MM-dd") ,
            DocumentNo = returnShipmentLine.DocumentNo , 
            Description = returnShipmentLine.Description , 
            LineNo = returnShipmentLine.LineNo ,
            Quantity = returnShipmentLine.Quantity , 
            UnitOfMeasure = returnShipmentLine.UnitOfMeasure , 
            No = returnShipmentLine.No , 
            LineAmount = returnShipmentLine.LineAmountLcy ,
            UnitPrice = returnShipmentLine.UnitPriceLcy ,
            OrderQtyShipped= returnShipmentLine.OrderQtyShipped ,
            OrderUnitofMeasure = returnShipmentLine.OrderUnitofMeasure ,
            FontAwesomeIcon = returnShipmentLine.FontAwesomeIcon,
            IconDescription =  returnShipmentLine.IconDescription,
        };

        // Find returns the first reason whose code matches, so with duplicate codes the earliest
        // one wins. When nothing matches, ReturnReasonDescription keeps the default value of
        // ReturnShipmentListItem.
        var foundReason = returnReasons.Find(r => r.Code == returnShipmentLine.ReturnReasonCode);
        if (foundReason is not null)
        {
            mappedReportReturnShipment.ReturnReasonDescription = foundReason.Description;    
        }
        return mappedReportReturnShipment;
    }
    
     /// <summary>
     /// Maps every ERP return reason to a code and description pair, with no deduplication or
     /// ordering. The report mapping relies on this list for its description lookups.
     /// </summary>
     public List<ReturnReasonModel> GetAllReturnReasons()
    {
        var erpUserServiceParams = _erpUserServiceHandler.GetErpUserServiceParams();
        var tenantId = erpUserServiceParams.ActiveTenantId;

        var list = erpUserServiceParams.ErpService.GetReturnReasons(tenantId);
        
        return list.Select(x => new ReturnReasonModel
        {
            Code = x.Code, 
            Description= x.Description,
        }).ToList();
    }
}
