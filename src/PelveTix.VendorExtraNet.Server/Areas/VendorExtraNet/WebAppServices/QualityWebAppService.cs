/*
 * Supplies the vendor quality pages with three things: a dropdown of shipment dates, the quality
 * PDF documents for one vendor and date, and the raw bytes of one PDF. Each method gets the ERP
 * service and active tenant id from the injected handler at call time. Only the dropdown builder
 * catches failures: it logs a warning and falls back to a placeholder-only list. The other two
 * methods let ERP exceptions reach the caller.
 */
using Microsoft.AspNetCore.Mvc.Rendering;
using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.ViewModels.FreightDocument;
using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.ViewModels.Quality;
using PelveTix.VendorExtraNet.Server.StartupConfigures.Services;

namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.WebAppServices;

public class QualityWebAppService
{
    private readonly IErpUserServiceHandler _erpUserServiceHandler;
    private readonly ILogger<QualityWebAppService> _logger;

    public QualityWebAppService(IErpUserServiceHandler erpUserServiceHandler, ILogger<QualityWebAppService> logger)
    {
        _erpUserServiceHandler = erpUserServiceHandler;
        _logger = logger;
    }

    /// <summary>
    /// The shipmentDate argument does not filter the dates. It is only copied into the model as the
    /// current selection.
    /// </summary>
    public QualityViewModel GetQualityViewModel(string? vendorId, DateTime? shipmentDate)
    {
        var vm = new QualityViewModel();
        List<DateTime> shipmentDates = new List<DateTime>();
        try
        {
            var erpUserServiceParams = _erpUserServiceHandler.GetErpUserServiceParams();
            // With no vendor id the ERP call is skipped, and the dropdown ends up holding only the
            // placeholder.
            if (!string.IsNullOrEmpty(vendorId))
            {
                shipmentDates =
                    erpUserServiceParams.ErpService.GetUniqueDatesForQuality(erpUserServiceParams.ActiveTenantId,
                        vendorId);
            }
        }
        catch (Exception ex)
        {
            // After a logged failure shipmentDates is still the empty list, so the page renders
            // with just the placeholder and no exception escapes.
            _logger.LogWarning(ex, $"Failed to GetQualityViewModel for vendorId: {vendorId} and shipmentDate: {shipmentDate}");
        }

        var stringList = new List<string>();
        // The placeholder always comes first, so a real date never sits at index 0. For example,
        // two ERP dates give three entries.
        stringList.Add("-- Välj datum --");
        foreach (DateTime date in shipmentDates)
        {
            stringList.Add(date.ToString("yyyy-MM-dd"));
        }

        // A SelectList built from plain strings has no value or text fields named, so each item's
        // value and text are the same "yyyy-MM-dd" string.
        vm.ShipmentDates = new SelectList(stringList);
        vm.SelectedShipmentDate = shipmentDate;
        return vm;
    }

    /// <summary>
    /// Maps each ERP quality row one-to-one onto the PDF list model, with no filtering or sorting
    /// here.
    /// </summary>
    public List<PdfDocumentItemModel> GetQualityListByVendorNoAndDate(string vendorId, DateTime date)
    {
        var erpUserServiceParams = _erpUserServiceHandler.GetErpUserServiceParams();
        var qualityDocuments =
            erpUserServiceParams.ErpService.GetQualityListPdf(erpUserServiceParams.ActiveTenantId, vendorId, date);

        return qualityDocuments.Select(x => new PdfDocumentItemModel
        {
            DocumentNo = x.DocumentNo,
            ShipmentDate = x.ShipmentDate,
            ShipToName = x.ShipToName,
            ArticleId = x.ArticleId,
            ArticleDescription = x.ArticleDescription,
        }).ToList();
    }

    /// <summary>
    /// Returns the PDF bytes exactly as the ERP service gives them.
    /// </summary>
    public byte[] GetPdfDataByVendorAndDocumentNo(string vendorId, string documentNo)
    {
        var erpUserServiceParams = _erpUserServiceHandler.GetErpUserServiceParams();
        return erpUserServiceParams.ErpService.GetQualityPdfBytes(erpUserServiceParams.ActiveTenantId, vendorId, documentNo);
    }
}
