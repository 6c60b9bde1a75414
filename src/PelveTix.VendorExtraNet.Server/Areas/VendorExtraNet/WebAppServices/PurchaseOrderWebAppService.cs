/*
 * Fetches one vendor's purchase order lines from the ERP service for the active tenant and turns
 * each into a display model that carries both raw values and formatted price and date strings. The
 * injected handler supplies the ERP service and tenant id on each call. An empty vendor number
 * gives an empty list without any ERP call. An ERP failure whose message contains "Leverantör
 * saknas" also gives an empty list, and any other failure propagates to the caller.
 */
using System.Globalization;
using PelveTix.VendorExtraNet.Core.Erp.Models;
using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.ViewModels.PurchaseInvoice;
using PelveTix.VendorExtraNet.Server.StartupConfigures.Services;

namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.WebAppServices
{
    public class PurchaseOrderWebAppService
    {
        private readonly IErpUserServiceHandler _erpUserServiceHandler;

        public PurchaseOrderWebAppService(IErpUserServiceHandler erpUserServiceHandler)
        {
            _erpUserServiceHandler = erpUserServiceHandler;
        }

        /// <summary>
        /// Method <c>GetPurchaseOrderLines</c> Gets all Purchase Order's lines for the vendor
        /// </summary>
        public List<PurchaseOrderLineModel> GetPurchaseOrderLines(string vendorNo)
        {
            // A null or empty vendor number returns early, so the ERP service is never called with
            // it.
            if (string.IsNullOrEmpty(vendorNo))
            {
                return new List<PurchaseOrderLineModel>();
            }

            List<PurchaseOrderErpModel> lines;
            try
            {
                var erpUserServiceParams = _erpUserServiceHandler.GetErpUserServiceParams();
                lines = erpUserServiceParams.ErpService.GetPurchaseOrders(erpUserServiceParams.ActiveTenantId,
                    vendorNo);
                // Keeps only lines requested on or after 1900-01-01, so a line holding
                // DateTime.MinValue (0001-01-01) is dropped before mapping.
                lines = lines.Where(b => b.RequestedReceiptDate >= new DateTime(1900, 1, 1)).ToList();
            }
            catch (Exception ex)
            {
                // The message is matched as a substring, and only this text turns the failure into
                // an empty result; the bare throw below rethrows every other exception with its
                // original stack trace.
                if (ex.Message.Contains("Leverantör saknas"))
                {
                    lines = new List<PurchaseOrderErpModel>();
                }
                else
                {
                    throw;
                }
            }

            // Each ERP row becomes one model, keeping the filtered order, and DocumentType is
            // always 1. The price strings use the sv-SE currency format with only the letters "kr"
            // removed, so for 1234.5 the text "1 234,50 kr" becomes "1 234,50" followed by the
            // spacing that stood before "kr". The "yyyy-MM-dd" date strings use literal dashes
            // whatever the culture.
            return lines.Select(x => new PurchaseOrderLineModel
            {
                DocumentType = 1,
                DocumentNo = x.OrderId.ToString(),
                LineNo = x.OrderLineId,
                Blocked = x.Blocked,
                No = x.ArticleId ?? string.Empty,
                Description = x.ArticleName ?? string.Empty,
                OrderQuantity = x.OrderQuantity,
                OrderUnitOfMeasure = x.OrderUnitOfMeasure ?? string.Empty,
                UnitPrice = x.UnitPrice,
                UnitPriceStr = x.UnitPrice.ToString("C", new CultureInfo("sv-SE")).Replace("kr", string.Empty),
                ExpectedReceiptDate = x.ExpectedReceiptDate,
                ExpectedReceiptDateStr = x.ExpectedReceiptDate.ToString("yyyy-MM-dd"),
                RequestedReceiptDate = x.RequestedReceiptDate,
                RequestedReceiptDateStr = x.RequestedReceiptDate.ToString("yyyy-MM-dd"),
                RecycledPackingCode = x.RecycledPackingCode ?? string.Empty,
                Quantity = x.Quantity,
                UnitOfMeasure = x.UnitOfMeasure ?? string.Empty,
                VAT = x.VATInPercentage,
                LineAmount = x.LineAmount,
                LineAmountStr = x.LineAmount.ToString("C", new CultureInfo("sv-SE"))
                    .Replace("kr", string.Empty),
            }).ToList();
        }
    }
}
