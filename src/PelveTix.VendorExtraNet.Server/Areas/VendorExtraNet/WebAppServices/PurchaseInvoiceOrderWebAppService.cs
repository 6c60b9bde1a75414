/*
 * Builds vendor-facing purchase invoice view models from the ERP service that the per-request
 * handler supplies, always for the handler's active tenant and always asking for the Invoice
 * document type. Headers and lines are fetched separately, and each is mapped into a view model in
 * which null strings become empty strings and unset dates become the SQL minimum date. One path
 * groups a vendor's lines under their headers and totals them; another returns the headers alone,
 * each with a PDF link and sorted by posting date. The document-level paths fold MarketDontShow
 * set-off lines into the line their ExpenseToLineNo points at. Every fetch asks the handler for
 * fresh service parameters, so the class keeps no state between calls beyond its injected fields.
 */
using System.Data.SqlTypes;
using System.Globalization;
using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Code;
using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Code.Pdf;
using PelveTix.VendorExtraNet.Server.StartupConfigures.Services;
using PelveTix.VendorExtraNet.Core.Erp.Types;
using ViewModels = PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.ViewModels;

namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.WebAppServices
{
    /// <summary>
    /// Has no mutable fields, so one instance can serve repeated calls; each public method builds
    /// and returns new lists.
    /// </summary>
    public class PurchaseInvoiceOrderWebAppService
    {
        private readonly IErpUserServiceHandler _erpUserServiceHandler;
        private readonly ILogger<PurchaseInvoiceOrderWebAppService> _logger;
        private readonly DateTime _minDate = SqlDateTime.MinValue.Value; // For DateTime.Min date because SQL doesn't handle non NULL datetime fields before 1753.

        public PurchaseInvoiceOrderWebAppService(IErpUserServiceHandler erpUserServiceHandler, 
            ILoggerFactory loggerFactory)
        {
            _erpUserServiceHandler = erpUserServiceHandler;
            _logger = loggerFactory.CreateLogger<PurchaseInvoiceOrderWebAppService>();
        }

        /// <summary>
        /// Returns only headers that have at least one matching line, in the order their first line
        /// appears in the line list rather than in the ERP header order. Each line's Amount and
        /// AmountIncVAT are added onto the header's mapped Amount and AmountWithVAT. For example, a
        /// mapped Amount A with lines of 100 and 50 ends as A + 150. AmountStr and AmountWithVATStr
        /// keep the values set during mapping.
        /// </summary>
        public List<ViewModels.PurchaseInvoice.PurchaseInvoiceHeaderModel> GetByVendorNo( string vendorNo,
            bool isAccountingPresentation, bool isCreditInvoice )
        {
            var purchaseInvoiceHeaders = new List<ViewModels.PurchaseInvoice.PurchaseInvoiceHeaderModel>();
            var purchaseInvoiceHeadersFromDb = GetInvoiceHeadersByVendorNo( vendorNo, isAccountingPresentation, isCreditInvoice );

            // Line fetching is skipped entirely when the vendor has no headers, and an empty list
            // is returned.
            if ( purchaseInvoiceHeadersFromDb.Count > 0 )
            {
                var purchaseInvoiceLines = GetInvoiceLinesByVendorNo( vendorNo );

                purchaseInvoiceLines.ForEach( purchaseInvoiceLine =>
                {
                    // Checks the result list first so that a header's line list is reset only
                    // once, on the first line that reaches it. Both lookups are linear scans, so
                    // the cost grows with lines times headers.
                    var purchaseInvoiceHeader = purchaseInvoiceHeaders.Find( purchaseInvoiceHeader => purchaseInvoiceHeader.No.Equals( purchaseInvoiceLine.DocumentNo ) );

                    if ( purchaseInvoiceHeader == null )
                    {
                        purchaseInvoiceHeader = purchaseInvoiceHeadersFromDb.Find( purchaseInvoiceHeader => purchaseInvoiceHeader.No.Equals( purchaseInvoiceLine.DocumentNo ) );

                        if ( purchaseInvoiceHeader != null )
                        {
                            purchaseInvoiceHeader.PurchaseInvoiceLines = new List<ViewModels.PurchaseInvoice.PurchaseInvoiceLineModel>();

                            purchaseInvoiceHeaders.Add( purchaseInvoiceHeader );
                        }
                    }

                    // A line whose DocumentNo matches no fetched header is dropped without any
                    // message.
                    if ( purchaseInvoiceHeader != null )
                    {
                        purchaseInvoiceHeader.PurchaseInvoiceLines.Add( purchaseInvoiceLine );
                        purchaseInvoiceHeader.Amount += purchaseInvoiceLine.Amount;
                        purchaseInvoiceHeader.AmountWithVAT += purchaseInvoiceLine.AmountIncVAT;
                    }
                } );
            }

            return purchaseInvoiceHeaders;
        }

        /// <summary>
        /// Returns every fetched header, each with an empty line list and unchanged amounts; no fee
        /// is deducted here. The tenantId argument only chooses the PDF footer modifier; the ERP
        /// calls use the handler's active tenant.
        /// </summary>
        public List<ViewModels.PurchaseInvoice.PurchaseInvoiceHeaderModel> GetByVendorNoDeductMarketFee(string vendorNo, bool isAccountingPresentation, bool isCreditInvoice, string tenantId)
        {
            var purchaseInvoiceHeadersFromDb = GetInvoiceHeadersByVendorNo(vendorNo, isAccountingPresentation, isCreditInvoice);
            foreach (var purchaseInvHeader in purchaseInvoiceHeadersFromDb)
            {
                IPdfModifier pdfModifier;
                // Only this exact tenant string gets the SG footer; any other value, including
                // null, gets the MG footer.
                if (tenantId != "SG_PelveTix_Tenant_QualaTec")
                {
                    pdfModifier = new MGCompanyFooterPdfModifier();
                }
                else 
                { 
                    pdfModifier = new SGCompanyFooterPdfModifier();
                }

                // IsCreditInvoice is copied from the method argument into every header, so all
                // links in one call go to the same endpoint.
                if( purchaseInvHeader.IsCreditInvoice )
                {
                    // The PDF file name is built from the document number, so each header gets its
                    // own file name.
                    purchaseInvHeader.PdfLink = $"/VendorExtraNet/Settlements/GetCreditInvoiceDetails?vendorId={vendorNo}&documentNo={purchaseInvHeader.No}&accountingPresentation={purchaseInvHeader.IsAccountingPresentation}".PdfLink( $"Avräkningar_detalj_{purchaseInvHeader.No}", "btn-xs", new IPdfModifier[] { pdfModifier} );
                }
                else
                {
                    purchaseInvHeader.PdfLink = $"/VendorExtraNet/Settlements/GetPurchaseInvoiceDetails?vendorId={vendorNo}&documentNo={purchaseInvHeader.No}&accountingPresentation={purchaseInvHeader.IsAccountingPresentation}".PdfLink( $"Avräkningar_detalj_{purchaseInvHeader.No}", "btn-xs", new IPdfModifier[] { pdfModifier } );
                }
            }

            // Order dates
            purchaseInvoiceHeadersFromDb = purchaseInvoiceHeadersFromDb.OrderBy(pih => pih.PostingDate).ToList();
            // OrderBy is stable, so headers with equal posting dates keep their ERP order. Headers
            // with unset posting dates carry the SQL minimum date and sort first.
            return purchaseInvoiceHeadersFromDb;
        }

        /// <summary>
        /// Mutates the target line in place and leaves the fee line untouched. The unit cost is
        /// subtracted, while the three amounts are summed. For example, a unit cost of 10 with a
        /// fee of 2 gives 8, and a line amount of 100 with a fee amount of -20 gives 80.
        /// </summary>
        private static void DeductMarketFee(ViewModels.PurchaseInvoice.PurchaseInvoiceLineModel purchaseInvoiceLineModel, 
            ViewModels.PurchaseInvoice.PurchaseInvoiceLineModel purchaseInvMarketDontShow )
        {
            purchaseInvoiceLineModel.DirectUnitCost -= purchaseInvMarketDontShow.DirectUnitCost;
            purchaseInvoiceLineModel.LineAmount += purchaseInvMarketDontShow.LineAmount;
            purchaseInvoiceLineModel.Amount += purchaseInvMarketDontShow.Amount;
            purchaseInvoiceLineModel.AmountIncVAT += purchaseInvMarketDontShow.AmountIncVAT;
        }

        /// <summary>
        /// Same arithmetic as the overload above, for the specified line model; the two overloads
        /// must be changed together.
        /// </summary>
        private static void DeductMarketFee( ViewModels.PurchaseInvoice.PurchaseInvoiceLineSpecifiedModel purchaseInvoiceLine,
            ViewModels.PurchaseInvoice.PurchaseInvoiceLineSpecifiedModel purchaseInvMarketDontShow )
        {
            purchaseInvoiceLine.DirectUnitCost -= purchaseInvMarketDontShow.DirectUnitCost;
            purchaseInvoiceLine.LineAmount += purchaseInvMarketDontShow.LineAmount;
            purchaseInvoiceLine.Amount += purchaseInvMarketDontShow.Amount;
            purchaseInvoiceLine.AmountIncVAT += purchaseInvMarketDontShow.AmountIncVAT;
        }

		/// <summary>
		/// Handles fee lines in either order. A fee line that arrives after its target is found in
		/// the result and applied at once. One that arrives before its target is parked and applied
		/// when the target arrives. Fee lines never appear in the result, and parked fee lines
		/// whose target never comes are discarded. Because Find returns the first match, when two
		/// parked fee lines point at the same line, only the first is deducted.
		/// </summary>
		public List<ViewModels.PurchaseInvoice.PurchaseInvoiceLineModel> GetByDocumentNoDeductMarketFee( string vendorId, string documentNo )
		{
			var purchaseInvoiceMarketLines = new List<ViewModels.PurchaseInvoice.PurchaseInvoiceLineModel>();
			var purchaseInvoiceLines = new List<ViewModels.PurchaseInvoice.PurchaseInvoiceLineModel>();

			var purchaseInvoiceLinesFromDb = GetInvoiceLinesByDocumentNo( vendorId, documentNo );
			// Writes the whole fetched line list as JSON at Information level on every call.
			_logger.LogInformation( Newtonsoft.Json.JsonConvert.SerializeObject( purchaseInvoiceLinesFromDb ) );

			purchaseInvoiceLinesFromDb.ForEach( purchaseInvLine =>
			{
				// This model stores SetOffLineType as an int, so the enum is cast for the
				// comparison; the specified model compares the enum directly.
				if ( purchaseInvLine.SetOffLineType == (int)SetOffLineType.MarketDontShow )
				{
					var purchInv = purchaseInvoiceLines.Find( purchInvLine => purchInvLine.LineNo == purchaseInvLine.ExpenseToLineNo );

					if ( purchInv != null )
					{
						DeductMarketFee( purchInv, purchaseInvLine );
						return;
					}

					// The fee line is parked so that a later target line can pick it up.
					purchaseInvoiceMarketLines.Add( purchaseInvLine );

					return;
				}

				// A normal line looks for a fee line parked earlier that points at its own LineNo.
				var purchaseInvMarketDontShow = purchaseInvoiceMarketLines.Find( purMarketDontShow => purMarketDontShow.ExpenseToLineNo == purchaseInvLine.LineNo );

				if ( purchaseInvMarketDontShow != null )
				{
					DeductMarketFee( purchaseInvLine, purchaseInvMarketDontShow );
				}

				purchaseInvoiceLines.Add( purchaseInvLine );
			}
			);

			return purchaseInvoiceLines;
		}

        /// <summary>
        /// Follows the same folding order and rules as GetByDocumentNoDeductMarketFee, but without
        /// logging. It uses its own projection, so CustomerId, CustomerName, OrderId, OrderRow and
        /// OriginalQuantity are not set on these lines.
        /// </summary>
        public List<ViewModels.PurchaseInvoice.PurchaseInvoiceLineSpecifiedModel> GetSpecifiedByDocumentNoDeductMarketFee( string vendorId, string documentNo )
        {
            var purchaseInvoiceMarketLines = new List<ViewModels.PurchaseInvoice.PurchaseInvoiceLineSpecifiedModel>();
            var purchaseInvoiceLines = new List<ViewModels.PurchaseInvoice.PurchaseInvoiceLineSpecifiedModel>();

            var purchaseInvoiceLinesFromDb = GetInvoiceLinesSpecifiedByDocumentNo( vendorId, documentNo );

			purchaseInvoiceLinesFromDb.ForEach( purchaseInvLine =>
			{
				if ( purchaseInvLine.SetOffLineType == SetOffLineType.MarketDontShow )
				{
					var purchInv = purchaseInvoiceLines.Find( purchInvLine => purchInvLine.LineNo == purchaseInvLine.ExpenseToLineNo );

					if ( purchInv != null )
					{
						DeductMarketFee( purchInv, purchaseInvLine );
						return;
					}

					purchaseInvoiceMarketLines.Add( purchaseInvLine );

					return;
				}

				var purchaseInvMarketDontShow = purchaseInvoiceMarketLines.Find( purMarketDontShow => purMarketDontShow.ExpenseToLineNo == purchaseInvLine.LineNo );

				if ( purchaseInvMarketDontShow != null )
				{
					DeductMarketFee( purchaseInvLine, purchaseInvMarketDontShow );
				}

				purchaseInvoiceLines.Add( purchaseInvLine );
			}
			);

			return purchaseInvoiceLines;
        }

        /// <summary>
        /// Always requests the Invoice type; isAccountingPresentation and isCreditInvoice are only
        /// copied onto every header. The vendor record is read once and its fields are shared by
        /// all headers. PayToName has its double quotes turned into single quotes. The amount
        /// strings use sv-SE currency format with the kr symbol removed, so 1234.5 keeps its sv-SE
        /// grouping and decimal comma, as in 1 234,50. A date left at DateTime.MinValue is stored
        /// as _minDate, and its string uses the same yyyy-MM-dd format as real dates.
        /// </summary>
        private List<ViewModels.PurchaseInvoice.PurchaseInvoiceHeaderModel> GetInvoiceHeadersByVendorNo( string vendorNo,
            bool isAccountingPresentation, bool isCreditInvoice)
        {
            var erpUserServiceParams = _erpUserServiceHandler.GetErpUserServiceParams();
            var invoiceOrderHeaders = erpUserServiceParams.ErpService.GetPurchaseInvOrderHeaders( erpUserServiceParams.ActiveTenantId, vendorNo, PurchaseInvType.Invoice );
			var tenantId = erpUserServiceParams.ActiveTenantId;
            var vendorInfo = erpUserServiceParams.ErpService.GetVendor(tenantId, vendorNo);

            return invoiceOrderHeaders.Select( x => new ViewModels.PurchaseInvoice.PurchaseInvoiceHeaderModel
            {
                No = x.Id,
                OrderNo = x.OrderId ?? string.Empty,
                CurrencyCode = x.CurrencyId ?? string.Empty,
                DueDate = x.DueDate != DateTime.MinValue ? x.DueDate : _minDate,
                DueDateStr = x.DueDate != DateTime.MinValue ? x.DueDate.ToString( "yyyy-MM-dd" ) : _minDate.ToString( "yyyy-MM-dd" ),
                PayToVendorNo = x.PayToVendorId ?? string.Empty,
                PayToName = ( x.PayToName ?? string.Empty ).Replace("\"", "\'"),
                PayToAddress = x.PayToAddress ?? string.Empty,
                PayToPostCode = x.PayToPostCode  ?? string.Empty,
                PayToCity = x.PayToCity ?? string.Empty,
                PostingDate = x.PostingDate != DateTime.MinValue ? x.PostingDate : _minDate,
                PostingDateStr = x.PostingDate != DateTime.MinValue ? x.PostingDate.ToString( "yyyy-MM-dd" ) : _minDate.ToString( "yyyy-MM-dd" ),
                VendorInvoiceNo = x.VendorInvoiceId ?? string.Empty,
                YourReference = x.YourReference ?? string.Empty,
                Amount = x.Amount,
                AmountStr = x.Amount.ToString( "C", new CultureInfo( "sv-SE" ) ).Replace( "kr", string.Empty ),
                AmountWithVAT = x.AmountWithVAT,
                AmountWithVATStr = x.AmountWithVAT.ToString( "C", new CultureInfo( "sv-SE" ) ).Replace( "kr", string.Empty ),
                PurchaseInvoiceLines = new List<ViewModels.PurchaseInvoice.PurchaseInvoiceLineModel>(),
                IsAccountingPresentation = isAccountingPresentation,
                IsCreditInvoice = isCreditInvoice,
                ShowCustomerName = vendorInfo.ShowCustomerName,
                OrganisationNumber = vendorInfo.OrganisationNumber,
                CertifiedByOrganisationCode = vendorInfo.CertifiedByOrganisationCode,
                CertifiedByOrganisationCodeText = vendorInfo.CertifiedByOrganisationCodeText,
                SupplyChainType = x.SupplyChainType
            } ).ToList();
        }

        /// <summary>
        /// Passes no header filter, so the ERP is asked for all of the vendor's invoice lines.
        /// </summary>
        private List<ViewModels.PurchaseInvoice.PurchaseInvoiceLineModel> GetInvoiceLinesByVendorNo( string vendorNo)
        {
            return GetPurchaseInvoiceOrderLinesByFilter<ViewModels.PurchaseInvoice.PurchaseInvoiceLineModel>( vendorNo, PurchaseInvType.Invoice );
        }

        /// <summary>
        /// Shared projection for any line model that derives from PurchaseInvoiceLineModel and has
        /// a parameterless constructor. The optional headers list is passed straight to the ERP
        /// service; callers here pass none for vendor-wide lines and a single document number for
        /// one invoice. SetOffLineType is stored as an int, and unset dates become _minDate.
        /// </summary>
        public List<T> GetPurchaseInvoiceOrderLinesByFilter<T>( string vendorId, 
            PurchaseInvType type, List<string>? headers = null ) where T : ViewModels.PurchaseInvoice.PurchaseInvoiceLineModel, new()
        {
            var erpUserServiceParams = _erpUserServiceHandler.GetErpUserServiceParams();
            var purchaseInvOrderLines = erpUserServiceParams.ErpService.GetPurchaseInvOrderLines( erpUserServiceParams.ActiveTenantId, vendorId, type, headers );

            return purchaseInvOrderLines.Select( x => new T
            {
                DocumentNo = x.HeaderId,
                LineNo = x.LineId,
                No = x.ArticleId,
                Description = x.ArticleName ?? string.Empty,
                QuantityBase = x.QuantityBase,
                Quantity = x.Quantity,
                UnitOfMeasureCode = x.UnitOfMeasureCode ?? string.Empty,
                DirectUnitCost = x.DirectUnitCost,
                UnitPriceLCY = x.UnitPriceLCY,
                LineAmount = x.LineAmount,
                LineDiscount = x.LineDiscountPercentage,
                LineDiscountAmount = x.LineDiscountAmount,
                AutoAccGroup = x.AutoAccGroup ?? string.Empty,
                PeriodicTemplateCode = x.PeriodicTemplateId ?? string.Empty,
                PeriodicStartingDate = x.PeriodicStartingDate != DateTime.MinValue ? x.PeriodicStartingDate : _minDate,
                Amount = x.Amount,
                AmountIncVAT = x.AmountIncludingVAT,
                ExpectedReceiptDate = x.ExpectedReceiptDate != DateTime.MinValue ? x.ExpectedReceiptDate : _minDate,
                VAT = x.VATInPercentage,
                GenProdPostingGroup = x.GenProdPostingGroup ?? string.Empty,
                CultureItemNo = x.CultureItemId ?? string.Empty,
                Type = x.Type,
                SetOffLineType = (int)x.SetOffLineType,
                ReCycledPackingCode = x.ReCycledPackingId ?? string.Empty,
                OrderQuantity = x.OrderQuantity,
                OrderUnitOfMeasure = x.OrderUnitOfMeasure ?? string.Empty,
                ExpenseToLineNo = x.ExpenseToLineNo,
                LineComment = x.LineComment ?? string.Empty,
                CustomerId = x.CustomerId,
                CustomerName = x.CustomerName,
                OrderId = x.OrderId,
                OrderRow = x.OrderRow,
                OriginalQuantity = x.OriginalQuantity,
                IsCertified = x.IsCertified,
                YourOrderNumber = x.YourOrderNumber

            } ).ToList();
        }

        /// <summary>
        /// Wraps the document number in a one-item list so that the ERP call returns only that
        /// invoice's lines.
        /// </summary>
        private List<ViewModels.PurchaseInvoice.PurchaseInvoiceLineModel> GetInvoiceLinesByDocumentNo( string vendorId, string documentNo )
        {
            return GetPurchaseInvoiceOrderLinesByFilter<ViewModels.PurchaseInvoice.PurchaseInvoiceLineModel>( vendorId, PurchaseInvType.Invoice, new List<string> { documentNo } );
        }

        /// <summary>
        /// Builds the specified model with a separate projection instead of the generic one. It
        /// keeps SetOffLineType as the enum, which the specified folding method compares against
        /// directly.
        /// </summary>
        private List<ViewModels.PurchaseInvoice.PurchaseInvoiceLineSpecifiedModel> GetInvoiceLinesSpecifiedByDocumentNo( string vendorId, string documentNo )
        {
            var erpUserServiceParams = _erpUserServiceHandler.GetErpUserServiceParams();
            var purchaseInvOrderLines = erpUserServiceParams.ErpService.GetPurchaseInvOrderLines( erpUserServiceParams.ActiveTenantId, 
                vendorId, PurchaseInvType.Invoice, new List<string> { documentNo } );

            return purchaseInvOrderLines.Select( x => new ViewModels.PurchaseInvoice.PurchaseInvoiceLineSpecifiedModel
            {
                DocumentNo = x.HeaderId,
                LineNo = x.LineId,
                No = x.ArticleId,
                Description = x.ArticleName ?? string.Empty,
                QuantityBase = x.QuantityBase,
                Quantity = x.Quantity,
                UnitOfMeasureCode = x.UnitOfMeasureCode ?? string.Empty,
                DirectUnitCost = x.DirectUnitCost,
                UnitPriceLCY = x.UnitPriceLCY,
                LineAmount = x.LineAmount,
                LineDiscount = x.LineDiscountPercentage,
                LineDiscountAmount = x.LineDiscountAmount,
                AutoAccGroup = x.AutoAccGroup ?? string.Empty,
                PeriodicTemplateCode = x.PeriodicTemplateId ?? string.Empty,
                PeriodicStartingDate = x.PeriodicStartingDate != DateTime.MinValue ? x.PeriodicStartingDate : _minDate,
                Amount = x.Amount,
                AmountIncVAT = x.AmountIncludingVAT,
                ExpectedReceiptDate = x.ExpectedReceiptDate != DateTime.MinValue ? x.ExpectedReceiptDate : _minDate,
                VAT = x.VATInPercentage,
                GenProdPostingGroup = x.GenProdPostingGroup ?? string.Empty,
                CultureItemNo = x.CultureItemId ?? string.Empty,
                Type = x.Type,
                SetOffLineType = x.SetOffLineType,
                ReCycledPackingCode = x.ReCycledPackingId ?? string.Empty,
                OrderQuantity = x.OrderQuantity,
                OrderUnitOfMeasure = x.OrderUnitOfMeasure ?? string.Empty,
                ExpenseToLineNo = x.ExpenseToLineNo,
                LineComment = x.LineComment ?? string.Empty,
                IsCertified = x.IsCertified,
                YourOrderNumber = x.YourOrderNumber
            } ).ToList();
        }
    }
}
