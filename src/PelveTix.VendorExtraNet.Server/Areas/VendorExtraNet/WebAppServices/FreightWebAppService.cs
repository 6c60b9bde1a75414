/*
 * Serves the freight document pages. It lists the dates that have freight documents, lists one
 * date's documents with their pallet figures, returns a document's PDF, and loads and saves the
 * pallet quantities of a single freight document. Every method gets the ERP service and active
 * tenant id from the handler at call time and passes the vendor id to each ERP call. The list and
 * PDF methods let exceptions propagate. The change-document methods catch them and return the
 * message in Errors, replacing two recognised ERP messages with fixed texts that name the vendor
 * and the document.
 */
using Microsoft.AspNetCore.Mvc.Rendering;
using PelveTix.Shared.Core.Models;
using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.ViewModels.FreightDocument;
using PelveTix.VendorExtraNet.Server.StartupConfigures.Services;

namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.WebAppServices;

public class FreightWebAppService
{
    private readonly IErpUserServiceHandler _erpUserServiceHandler;

    public FreightWebAppService(IErpUserServiceHandler erpUserServiceHandler)
    {
        _erpUserServiceHandler = erpUserServiceHandler;
    }   

    /// <summary>
    /// Builds the shipment-date dropdown. A fixed prompt entry always comes first, so the list has
    /// one entry even when the vendor has no dates, and each date follows as yyyy-MM-dd in the
    /// order returned. A SelectList over plain strings uses each string as both text and value. The
    /// selected date is stored as given and is not checked against the list.
    /// </summary>
    public FreightViewModel GetFreightViewModel(string vendorId, DateTime? shipmentDate)
    {
        var serviceParams = _erpUserServiceHandler.GetErpUserServiceParams();
        var freightViewModel = new FreightViewModel();
        var dates = serviceParams.ErpService.GetUniqueDatesForFreightDocuments(serviceParams.ActiveTenantId, vendorId);
        var dateList = new List<string> ();
        dateList.Add("-- Välj datum --");
        foreach (var date in dates)
        {
            dateList.Add(date.ToString("yyyy-MM-dd"));
        }
        freightViewModel.ShipmentDates = new SelectList(dateList);
        freightViewModel.SelectedShipmentDate = shipmentDate;
       
        return freightViewModel;
    }

    /// <summary>
    /// Joins each document of the date with its freight header through one GetFreightHeaderByNo
    /// call per document, so the number of ERP calls grows with the document count. The output
    /// keeps the order of the ERP list.
    /// </summary>
    public List<PdfFreightDocumentItemModel> GetFreightDocumentsByVendorNoAndDate(string vendorId, DateTime date)
    {
        var serviceParams = _erpUserServiceHandler.GetErpUserServiceParams();
        var freightDocumentsByDateErpModels = serviceParams.ErpService.GetFreightDocumentsPdf(serviceParams.ActiveTenantId, vendorId, date);
        var result = new List<PdfFreightDocumentItemModel>();
        // Only the document number, shipment date and ship-to name of each ERP model are carried
        // into the result items.
        var documentlist = freightDocumentsByDateErpModels.Select(x => new PdfDocumentModel
        {
            DocumentNo = x.DocumentNo,
            ShipmentDate = x.ShipmentDate,
            ShipToName = x.ShipToName,
            
        }).ToList();
        foreach (var doc in documentlist)
        {
            var newItem = new PdfFreightDocumentItemModel()
            {
                DocumentNo = doc.DocumentNo,
                ShipmentDate = doc.ShipmentDate,
                ShipToName = doc.ShipToName,
            };
            var resultErpModel = serviceParams.ErpService.GetFreightHeaderByNo(serviceParams.ActiveTenantId, vendorId, doc.DocumentNo);
            // Without a header the item is still added, with its pallet quantities, freight number
            // and goods receiver's reference left at their defaults.
            if (resultErpModel != null)
            {
                newItem.QtyEURPallets = resultErpModel.QtyEURPallets;
                newItem.QtyGreyPlasticPallets = resultErpModel.QtyGreyPlasticPallets;
                newItem.QtyPalletsOnTruck = resultErpModel.QtyPalletsOnTruck;
                newItem.FreightNr = resultErpModel.FreightNr;
                newItem.GoodsReceiversReference = resultErpModel.GoodsReceiversReference;
            }
            result.Add(newItem);
        }

        return result;
    }

    /// <summary>
    /// Returns the PDF bytes exactly as the ERP service gives them.
    /// </summary>
    public byte[] GetPdfDataByVendorAndFreightNo(string vendorId, string documentNo)
    {
        var serviceParams = _erpUserServiceHandler.GetErpUserServiceParams();
        return serviceParams.ErpService.GetFreightPdfBytes(serviceParams.ActiveTenantId, vendorId, documentNo);
    }

    /// <summary>
    /// Decides whether the vendor may edit freight documents: only EditFreightDocument equal to 1
    /// grants it, and any other value denies it. The requested freight number is passed back as
    /// InitialLoadFreight. A null vendor makes the method return null, and any exception yields a
    /// model that denies the change and carries the message.
    /// </summary>
    public ChangeFreightDocumentViewModel GetChangeFreightViewModel(string vendorId, string freight)
    {
        try
        {
            var serviceParams = _erpUserServiceHandler.GetErpUserServiceParams();
            var tenantId = serviceParams.ActiveTenantId;
            var vendor = serviceParams.ErpService.GetVendor(tenantId, vendorId);
            if (vendor != null)
            {
                return new ChangeFreightDocumentViewModel
                {
                    CanChangeFreightDocument = vendor.EditFreightDocument == 1,
                    InitialLoadFreight = freight
                };
            }
        }
        catch (Exception e)
        {
            return new ChangeFreightDocumentViewModel
            {
                CanChangeFreightDocument = false,
                Errors = new List<string> { e.Message }
            };
        }
        return null;
    }

    public FetchedChangeFreightDocumentViewModel GetFetchFreightDocumentViewModel(string vendorId, string freightDocument)
    {
        // The result is created before the try and filled field by field by the copy below; the
        // error paths return new instances instead.
        var result = new FetchedChangeFreightDocumentViewModel();
        try
        {
            var serviceParams = _erpUserServiceHandler.GetErpUserServiceParams();
            var freightErpModel = serviceParams.ErpService.GetFreightDocument(serviceParams.ActiveTenantId, vendorId, freightDocument);

   
            result.No = freightErpModel.No;
            result.Sender = freightErpModel.Sender;
            result.SenderAddress = freightErpModel.SenderAddress;
            result.SenderCity = freightErpModel.SenderCity;
            result.SenderNo = freightErpModel.SenderNo;
            result.SenderPostCode = freightErpModel.SenderPostCode;
            result.ShipToName = freightErpModel.ShipToName;
            result.ShipToCity = freightErpModel.ShipToCity;
            result.ShipToAddress = freightErpModel.ShipToAddress;
            result.ShipToPostCode = freightErpModel.ShipToPostCode;
            result.ShippingAgentCode = freightErpModel.ShippingAgentCode;
            result.ShipmentDate = freightErpModel.ShipmentDate;
            result.QtyEURPallets = freightErpModel.QtyEURPallets;
            result.QtyGreyPlasticPallets = freightErpModel.QtyGreyPlasticPallets;
            result.QtyPalletsOnTruck = freightErpModel.QtyPalletsOnTruck;

            return result;
        }
        catch (Exception e)
        {
            // A message containing the text Saknas, matched ordinally and case-sensitively, is
            // replaced with a fixed message naming the vendor id and the document number. Any
            // other message is passed through as is.
            if (e.Message.Contains("Saknas"))
            {
                return new FetchedChangeFreightDocumentViewModel
                {
                    Errors = new List<string> { "Kunde inte hitta någon fraktsedel för " + vendorId + " med nr " + freightDocument },
                };
            }
            return new FetchedChangeFreightDocumentViewModel
            {
                Errors = new List<string> { e.Message },
            };
        }
    }

    /// <summary>
    /// Sends new pallet quantities for one freight document, with eur, gray and seats going to the
    /// ERP call in that order and no range check here. An empty ServerResponse means success.
    /// </summary>
    public ServerResponse SaveChangeFreightDocument(string vendorId, string freight, int eur, int gray, int seats)
    {
        try
        {
            var serviceParams = _erpUserServiceHandler.GetErpUserServiceParams();
            serviceParams.ErpService.UpdateQuantityFreightDocument(serviceParams.ActiveTenantId, vendorId, freight, eur, gray, seats);
            return new ServerResponse();
        }
        catch (Exception e)
        {
            // A message containing Fel leverantör is replaced with a fixed text naming vendorId
            // and freight; other messages pass through unchanged.
            if (e.Message.Contains("Fel leverantör"))
            {
                return new ServerResponse
                {
                    Errors = new List<string> { "Inloggad leverantör (" + vendorId + ") får inte lov att ändra på " + freight }
                };
            }
            return new ServerResponse
            {
                Errors = new List<string> { e.Message }
            };
        }
    }
}
