/*
 * Reads a vendor's credit memos from the ERP. GetByVendorNo asks the ERP service for Credit
 * headers in the active tenant and maps them to view models. GetByDocumentNo hands the line lookup
 * to PurchaseInvoiceOrderWebAppService with the same Credit type, so credit lines follow the
 * invoice line path.
 */
using PelveTix.VendorExtraNet.Core.Erp.Types;
using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.ViewModels.PurchaseInvoice;
using PelveTix.VendorExtraNet.Server.StartupConfigures.Services;

namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.WebAppServices
{
    /// <summary>
    /// A vendor's credit memos, read from the ERP as PurchaseInvType.Credit the way
    /// PurchaseInvoiceOrderWebAppService reads invoices.
    /// </summary>
    public class PurchaseCreditMemoWebAppService
    {
        private readonly IErpUserServiceHandler _erpUserServiceHandler;
        private readonly PurchaseInvoiceOrderWebAppService _purchaseInvoiceOrderWebAppService;

        public PurchaseCreditMemoWebAppService(IErpUserServiceHandler erpUserServiceHandler,
            PurchaseInvoiceOrderWebAppService purchaseInvoiceOrderWebAppService)
        {
            _erpUserServiceHandler = erpUserServiceHandler;
            _purchaseInvoiceOrderWebAppService = purchaseInvoiceOrderWebAppService;
        }

        public IEnumerable<PurchaseCreditMemoHeaderModel> GetByVendorNo(string vendorId)
        {
            // Resolved on every call, this gives the ERP service and the active tenant id used
            // below.
            var erpUserServiceParams = _erpUserServiceHandler.GetErpUserServiceParams();
            var headers = erpUserServiceParams.ErpService.GetPurchaseInvOrderHeaders(erpUserServiceParams.ActiveTenantId, vendorId, PurchaseInvType.Credit);

            // Null ERP strings become empty strings, except Id. Double quotes in PayToName become
            // single quotes, so Farm "North" becomes Farm 'North'. Dates are also written as
            // yyyy-MM-dd text. ToList runs the mapping once here.
            return headers.Select(x => new PurchaseCreditMemoHeaderModel
            {
                No = x.Id,
                ReturnOrderNo = x.OrderId ?? string.Empty,
                CurrencyCode = x.CurrencyId ?? string.Empty,
                DueDate = x.DueDate,
                DueDateStr = x.DueDate.ToString("yyyy-MM-dd"),
                PayToVendorNo = x.PayToVendorId ?? string.Empty,
                PayToName = (x.PayToName ?? string.Empty).Replace("\"", "\'"),
                PayToAddress = x.PayToAddress ?? string.Empty,
                PayToPostCode = x.PayToPostCode ?? string.Empty,
                PayToCity = x.PayToCity ?? string.Empty,
                PostingDate = x.PostingDate,
                PostingDateStr = x.PostingDate.ToString("yyyy-MM-dd"),
                YourReference = x.YourReference ?? string.Empty,
                VendorCrMemoNo = x.VendorInvoiceId ?? string.Empty,
                Amount = x.Amount,
                AmountIncVAT = x.AmountWithVAT
            }).ToList();
        }

        public IEnumerable<PurchaseCreditMemoLineModel> GetByDocumentNo(string vendorId, string documentNo)
        {
            // Wraps the single document number in a list, because the invoice service filters on a
            // list of numbers; the generic argument makes it return PurchaseCreditMemoLineModel
            // items.
            return _purchaseInvoiceOrderWebAppService.GetPurchaseInvoiceOrderLinesByFilter<PurchaseCreditMemoLineModel>(vendorId, PurchaseInvType.Credit, new List<string> { documentNo });
        }
    }
}
