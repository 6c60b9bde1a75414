/*
 * Builds vendor-facing settlement views from ERP data: detailed purchase invoices and credit
 * memos, invoice header lists for printing, ongoing purchase-order settlements and dashboard
 * counts. The detail methods fetch a header and its lines through the injected invoice and credit
 * memo services, add vendor data through SetVendorInfo, and then fold lines with item numbers
 * "RBACK", "3800", "4410" and "4411" into merged summary rows. The accountingPresentation flag
 * decides how those rows are grouped and ordered. Merging changes the first fetched line of each
 * group in place. GetWidgetInformation reuses GetInvoiceHeaderModel and
 * GetOngoingSettlementsModel, so any change to those two methods also changes the widget counts.
 */
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;

using PelveTix.VendorExtraNet.Core.Erp;
using PelveTix.VendorExtraNet.Core.Erp.Models;
using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Code.SetOffPeriod;
using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.ViewModels.CurrentDeliveries;
using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.ViewModels.PurchaseInvoice;
using PelveTix.VendorExtraNet.Server.StartupConfigures.Services;

namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.WebAppServices;

/// <summary>
/// Keeps no per-request state in fields; every public method fetches its data through the injected
/// services on each call.
/// </summary>
public class SettlementsWebAppService
{
	private readonly ILogger<SettlementsWebAppService> _logger;
	private readonly PurchaseInvoiceOrderWebAppService _purchaseInvoiceOrderWebAppService;
	private readonly PurchaseCreditMemoWebAppService _purchaseCreditMemoWebAppService;
	private readonly PurchaseOrderWebAppService _purchaseOrderWebAppService;
	/// <summary>
	/// Supplies the active tenant and ERP service for vendor lookups. SetVendorInfo and
	/// GetOngoingSettlementsModel use its active tenant, while GetInvoiceHeaderModel uses the
	/// tenantId argument it is given.
	/// </summary>
	private readonly IErpUserServiceHandler _erpUserServiceHandler;

	public SettlementsWebAppService(
		ILogger<SettlementsWebAppService> logger,
		IErpUserServiceHandler erpUserServiceHandler,
		PurchaseInvoiceOrderWebAppService purchaseInvoiceOrderWebAppService,
		PurchaseCreditMemoWebAppService purchaseCreditMemoWebAppService,
		PurchaseOrderWebAppService purchaseOrderWebAppService)
	{
		_logger = logger;
		_erpUserServiceHandler = erpUserServiceHandler;
		_purchaseInvoiceOrderWebAppService = purchaseInvoiceOrderWebAppService;
		_purchaseCreditMemoWebAppService = purchaseCreditMemoWebAppService;
		_purchaseOrderWebAppService = purchaseOrderWebAppService;
	}

	/// <summary>
	/// Returns the vendor's invoice whose No equals documentNo, or null when none matches, with its
	/// lines regrouped. When accountingPresentation is false, ordinary lines stay separate and are
	/// sorted by expected receipt date. When it is true, lines that share an item number are summed
	/// into one row and the result is sorted by date and then No.
	/// </summary>
	public PurchaseInvoiceHeaderModel? GetInvoiceDetails(string vendorId, string documentNo, bool accountingPresentation, bool isCreditInvoice, string tenantId)
	{
		_logger.LogDebug(vendorId);

		var model = _purchaseInvoiceOrderWebAppService.GetByVendorNoDeductMarketFee(vendorId, accountingPresentation, isCreditInvoice, tenantId)
			.FirstOrDefault(x => x.No == documentNo);

		// Logs the found header, or null, before the null check, so a missing document still
		// leaves a debug trace.
		_logger.LogDebug(JsonConvert.SerializeObject(model));
		if (model == null) return null;

		// The vendor record is read under the handler's active tenant, not under the tenantId
		// argument.
		SetVendorInfo(vendorId, ref model);

		var lines = _purchaseInvoiceOrderWebAppService.GetByDocumentNoDeductMarketFee(vendorId, documentNo);

		if (!accountingPresentation)
		{
			// Four buckets are used: ordinary lines; RBACK lines, kept one by one; "3800" lines,
			// merged by No plus description; and "4410"/"4411" lines, merged by No, with a
			// separate "_retur" key for return lines.
			var invoiceLines = new List<PurchaseInvoiceLineModel>();
			var rBackLines = new List<PurchaseInvoiceLineModel>();
			var packingLines = new Dictionary<string, PurchaseInvoiceLineModel>();
			var freightLines = new Dictionary<string, PurchaseInvoiceLineModel>();

			foreach (var invoiceLine in lines)
			{
				PurchaseInvoiceLineModel? freightLine = null;

				if (invoiceLine.No.Equals("RBACK", StringComparison.CurrentCultureIgnoreCase))
					rBackLines.Add(invoiceLine);
				else if (invoiceLine.No.Equals("3800", StringComparison.CurrentCultureIgnoreCase))
				{
					// The key joins No and description. Two "3800" lines described "A" and "B"
					// stay separate as "3800_A" and "3800_B", while repeats of "A" are summed.
					var description = invoiceLine.No + "_" + invoiceLine.Description;

					if (packingLines.ContainsKey(description) == false)
						packingLines.Add(description, invoiceLine);
					else
					{
						var packingLine = new PurchaseInvoiceLineModel();
						// TryGetValue replaces the freshly created instance with the stored line,
						// so the sums go into the first line seen for this key.
						if (packingLines.TryGetValue(description, out packingLine))
						{
							packingLine.Quantity += invoiceLine.Quantity;
							packingLine.OrderQuantity += invoiceLine.OrderQuantity;
							packingLine.LineAmount += invoiceLine.LineAmount;
							packingLine.AmountIncVAT += invoiceLine.AmountIncVAT;
							packingLine.DirectUnitCost += invoiceLine.DirectUnitCost;
							packingLine.UnitPriceLCY += invoiceLine.UnitPriceLCY;
							packingLine.Amount += invoiceLine.Amount;
							packingLine.QuantityBase += invoiceLine.QuantityBase;
						}

						// Removing and re-adding puts the same summed object back under its key.
						packingLines.Remove(description);
						packingLines.Add(description, packingLine);

					}
				}
				else if (invoiceLine.No.Equals("4410", StringComparison.CurrentCultureIgnoreCase) ||
					 invoiceLine.No.Equals("4411", StringComparison.CurrentCultureIgnoreCase))
				{
					var description = invoiceLine.No;

					// Return detection lowercases the original description before any renaming
					// below and looks for any of the three return phrases. Matching lines get the
					// key No + "_retur", so returns and regular charges for the same item number
					// are summed apart.
					var isReturn = invoiceLine.Description.ToLower().Contains("fraktkostnad retur") ||
								invoiceLine.Description.ToLower().Contains("drivmedelstillägg retur") ||
								invoiceLine.Description.ToLower().Contains("retur drivmedelstillägg");

					if (isReturn)
					{
						description = invoiceLine.No + "_retur";
					}

					// On a repeated key the stored entry is removed here and added again below,
					// because Add throws when the key is still present.
					if (freightLines.TryGetValue(description, out freightLine))
					{
						// Lines that mention "drivmedelstillägg" add only money fields, not
						// quantities. They therefore raise the per-unit price later computed for
						// "4410" without raising its count.
						if (!invoiceLine.Description.ToLower().Contains("drivmedelstillägg"))
						{
							freightLine.Quantity += invoiceLine.Quantity;
							freightLine.OrderQuantity += invoiceLine.OrderQuantity;
						}

						freightLine.LineAmount += invoiceLine.LineAmount;
						freightLine.AmountIncVAT += invoiceLine.AmountIncVAT;
						freightLine.DirectUnitCost += invoiceLine.DirectUnitCost;
						freightLine.Amount += invoiceLine.Amount;
						freightLine.QuantityBase += invoiceLine.QuantityBase;
						freightLines.Remove(description);
					}
					else
					{
						// Only the first line stored under a key is renamed, and only when No is
						// exactly "4410"; the grouping test above ignores case.
						if (invoiceLine.No == "4410")
						{
							var desc = "Fraktkostnad per pall";

							if (isReturn)
								desc = "Fraktkostnad retur per pall";

							invoiceLine.Description = desc;
						}
							
						// The first line becomes the accumulator that later lines with the same
						// key add into.
						freightLine = invoiceLine;
					}

					freightLines.Add(description, freightLine);
				}
				else
					invoiceLines.Add(invoiceLine);
			}

			//Sort everything
			invoiceLines = invoiceLines.OrderBy(x => x.ExpectedReceiptDate).ToList();

			// Output order is ordinary lines by ExpectedReceiptDate, then RBACK lines in fetch
			// order, then merged "3800" lines, then merged freight lines.
			invoiceLines.AddRange(rBackLines);

			var packingLinesToAdd = packingLines.Select(x => x.Value).ToList();
			invoiceLines.AddRange(packingLinesToAdd);

			foreach (var invoiceLine in freightLines)
			{
				var line = invoiceLine.Value;

				if (line.No == "4410")
				{
					// For "4410", the summed DirectUnitCost and UnitPriceLCY are replaced by
					// LineAmount divided by the summed Quantity. For example, lines of 3 at 300
					// and 2 at 250, plus a "drivmedelstillägg" line of 50, give 600 / 5 = 120 per
					// unit. "4411" rows keep the summed DirectUnitCost and the first line's
					// UnitPriceLCY.
					line.DirectUnitCost = line.LineAmount / line.Quantity;
					line.UnitPriceLCY = line.LineAmount / line.Quantity;
				}

				invoiceLines.Add(line);
			}

			model!.PurchaseInvoiceLines = invoiceLines;
		}
		else
		{
			// In this branch, freightLinesToAdd collects "3800" lines merged by No alone,
			// packingLines holds RBACK lines merged by description, and freightLines holds
			// "4410"/"4411" lines merged as in the other branch.
			var invoiceLines = new List<PurchaseInvoiceLineModel>();
			var freightLinesToAdd = new List<PurchaseInvoiceLineModel>();
			var packingLines = new Dictionary<string, PurchaseInvoiceLineModel>();
			var freightLines = new Dictionary<string, PurchaseInvoiceLineModel>();

			foreach (var invoiceLine in lines)
			{
				// These flags and targets decide, at the end of each pass, which collection, if
				// any, receives the line.
				bool addToFreight = false;
				var isRBackLine = invoiceLine.No.Equals("RBACK", StringComparison.CurrentCultureIgnoreCase);
				var description = invoiceLine.Description;
				PurchaseInvoiceLineModel packingLine = null;
				PurchaseInvoiceLineModel freightLine = null;
				PurchaseInvoiceLineModel newInvoiceLine = null;

				if (invoiceLine.No.Equals("3800", StringComparison.CurrentCultureIgnoreCase) ||
					invoiceLine.No.Equals("4410", StringComparison.CurrentCultureIgnoreCase) ||
					invoiceLine.No.Equals("4411", StringComparison.CurrentCultureIgnoreCase))
				{
					if (invoiceLine.No.Equals("4410", StringComparison.CurrentCultureIgnoreCase) ||
						invoiceLine.No.Equals("4411", StringComparison.CurrentCultureIgnoreCase))
					{
						var freightDescription = invoiceLine.No;

						var isReturn = invoiceLine.Description.ToLower().Contains("fraktkostnad retur") ||
									invoiceLine.Description.ToLower().Contains("drivmedelstillägg retur") ||
									invoiceLine.Description.ToLower().Contains("retur drivmedelstillägg");

						if (isReturn)
						{
							freightDescription = invoiceLine.No + "_retur";
						}

						// Freight merging follows the same keys, return detection, quantity rule
						// and renaming as in the non-accounting branch.
						if (freightLines.TryGetValue(freightDescription, out freightLine))
						{
							if (!invoiceLine.Description.ToLower().Contains("drivmedelstillägg"))
							{
								freightLine.Quantity += invoiceLine.Quantity;
								freightLine.OrderQuantity += invoiceLine.OrderQuantity;
							}

							freightLine.LineAmount += invoiceLine.LineAmount;
							freightLine.AmountIncVAT += invoiceLine.AmountIncVAT;
							freightLine.DirectUnitCost += invoiceLine.DirectUnitCost;
							freightLine.Amount += invoiceLine.Amount;
							freightLine.QuantityBase += invoiceLine.QuantityBase;

							freightLines.Remove(freightDescription);
						}
						else
						{
							if (invoiceLine.No == "4410")
							{
								var desc = "Fraktkostnad per pall";

								if (isReturn)
									desc = "Fraktkostnad retur per pall";

								invoiceLine.Description = desc;
							}

							freightLine = invoiceLine;
						}

						freightLines.Add(freightDescription, freightLine);
					}
					else
					{
						// All "3800" lines share one accumulator per No regardless of description,
						// unlike the non-accounting branch.
						addToFreight = true;
						newInvoiceLine = freightLinesToAdd.FirstOrDefault(x => x.No == invoiceLine.No);
					}
				}
				else if (isRBackLine)
				{
					// RBACK lines are keyed by Description alone. A found entry is removed here
					// and re-added by the Add in the dispatch below.
					if (packingLines.TryGetValue(description, out packingLine))
					{
						packingLine.Quantity += invoiceLine.Quantity;
						packingLine.OrderQuantity += invoiceLine.OrderQuantity;
						packingLine.LineAmount += invoiceLine.LineAmount;
						packingLine.AmountIncVAT += invoiceLine.AmountIncVAT;
						packingLine.DirectUnitCost += invoiceLine.DirectUnitCost;
						packingLine.Amount += invoiceLine.Amount;
						packingLine.QuantityBase += invoiceLine.QuantityBase;

						packingLines.Remove(description);
					}
					else
					{
						packingLine = invoiceLine;
					}
				}
				else
				{
					// Ordinary lines are summed into the first earlier line with the same No. Rows
					// for one item on different dates therefore collapse into one, keeping the
					// first line's ExpectedReceiptDate and any unsummed fields.
					newInvoiceLine = invoiceLines.FirstOrDefault(x => x.No == invoiceLine.No);
				}

				// A found accumulator has already absorbed the line here; otherwise the line
				// starts a new entry in its bucket. "4410"/"4411" lines fail every test, because
				// freightLines was already updated above.
				if (newInvoiceLine != null)
				{
					newInvoiceLine.Quantity += invoiceLine.Quantity;
					newInvoiceLine.OrderQuantity += invoiceLine.OrderQuantity;
					newInvoiceLine.LineAmount += invoiceLine.LineAmount;
					newInvoiceLine.AmountIncVAT += invoiceLine.AmountIncVAT;
					newInvoiceLine.DirectUnitCost += invoiceLine.DirectUnitCost;
					newInvoiceLine.Amount += invoiceLine.Amount;
					newInvoiceLine.QuantityBase += invoiceLine.QuantityBase;
				}
				else if (addToFreight)
					freightLinesToAdd.Add(invoiceLine);
				else if (isRBackLine)
					packingLines.Add(description, packingLine);
				else if (!invoiceLine.No.Equals("4410", StringComparison.CurrentCultureIgnoreCase) &&
						!invoiceLine.No.Equals("4411", StringComparison.CurrentCultureIgnoreCase))
					invoiceLines.Add(invoiceLine);
			}

			//Sort everything
			freightLinesToAdd = freightLinesToAdd.OrderBy(x => x.No).ToList();
			// Ordinary rows sorted by No are followed by "3800", RBACK and freight rows. The final
			// sort by ExpectedReceiptDate then No reorders everything, and since OrderBy is
			// stable, the earlier order only breaks ties where date and No are equal.
			model!.PurchaseInvoiceLines = invoiceLines.OrderBy(x => x.No).ToList();
			model!.PurchaseInvoiceLines.AddRange(freightLinesToAdd);

			foreach (var packingLine in packingLines)
			{
				model!.PurchaseInvoiceLines.Add(packingLine.Value);
			}

			foreach (var invoiceLine in freightLines)
			{
				var line = invoiceLine.Value;

				if (line.No == "4410")
				{
					line.DirectUnitCost = line.LineAmount / line.Quantity;
					line.UnitPriceLCY = line.LineAmount / line.Quantity;
				}

				model!.PurchaseInvoiceLines.Add(line);
			}

			model!.PurchaseInvoiceLines = model.PurchaseInvoiceLines.OrderBy(x => x.ExpectedReceiptDate).ThenBy(x => x.No).ToList();
			model.IsAccountingPresentation = true;
		}

		return model;
	}

	/// <summary>
	/// Credit-memo counterpart of GetInvoiceDetails. It finds the memo by documentNo among the
	/// vendor's credit memos, casts it to PurchaseInvoiceHeaderModel, adds vendor data and marks it
	/// as a credit invoice before filling CreditInvoiceLines. Unlike the invoice version, its sums
	/// skip QuantityBase, and also UnitPriceLCY for "3800". In the accounting branch, "3800" stays
	/// keyed by No plus description, RBACK lines merge with ordinary lines by No, and no final date
	/// sort is applied.
	/// </summary>
	public PurchaseInvoiceHeaderModel? GetCreditInvoiceDetailsModel(string vendorId, string documentNo, bool accountingPresentation)
	{
		var model = (PurchaseInvoiceHeaderModel?)_purchaseCreditMemoWebAppService.GetByVendorNo(vendorId)
			.FirstOrDefault(x => x.No == documentNo);

		SetVendorInfo(vendorId, ref model);
		// The flag is copied from the argument here and set to true again at the end of the
		// accounting branch.
		model.IsAccountingPresentation = accountingPresentation;
		model.IsCreditInvoice = true;

		var lines = _purchaseCreditMemoWebAppService.GetByDocumentNo(vendorId, documentNo);

		if (!accountingPresentation)
		{
			var invoiceLines = new List<PurchaseCreditMemoLineModel>();
			var rBackLines = new List<PurchaseCreditMemoLineModel>();
			var packingLines = new Dictionary<string, PurchaseCreditMemoLineModel>();
			var freightLines = new Dictionary<string, PurchaseCreditMemoLineModel>();

			foreach (var invoiceLine in lines)
			{
				PurchaseCreditMemoLineModel? freightLine = null;

				if (invoiceLine.No.Equals("RBACK", StringComparison.CurrentCultureIgnoreCase))
					rBackLines.Add(invoiceLine);
				else if (invoiceLine.No.Equals("3800", StringComparison.CurrentCultureIgnoreCase))
				{
					// Same key scheme as the invoice path: "3800" plus description, so only
					// identical descriptions are summed.
					var description = invoiceLine.No + "_" + invoiceLine.Description;

					if (packingLines.ContainsKey(description) == false)
						packingLines.Add(description, invoiceLine);
					else
					{
						var packingLine = new PurchaseCreditMemoLineModel();
						if (packingLines.TryGetValue(description, out packingLine))
						{
							packingLine.Quantity += invoiceLine.Quantity;
							packingLine.OrderQuantity += invoiceLine.OrderQuantity;
							packingLine.LineAmount += invoiceLine.LineAmount;
							packingLine.AmountIncVAT += invoiceLine.AmountIncVAT;
							packingLine.DirectUnitCost += invoiceLine.DirectUnitCost;
							packingLine.Amount += invoiceLine.Amount;
						}

						packingLines.Remove(description);
						packingLines.Add(description, packingLine);

					}
				}
				else if (invoiceLine.No.Equals("4410", StringComparison.CurrentCultureIgnoreCase) ||
					 invoiceLine.No.Equals("4411", StringComparison.CurrentCultureIgnoreCase))
				{
					// Freight keys, return detection, the "drivmedelstillägg" quantity rule and
					// the "4410" renaming match GetInvoiceDetails.
					var description = invoiceLine.No;

					var isReturn = invoiceLine.Description.ToLower().Contains("fraktkostnad retur") ||
								invoiceLine.Description.ToLower().Contains("drivmedelstillägg retur") ||
								invoiceLine.Description.ToLower().Contains("retur drivmedelstillägg");

					if (isReturn)
					{
						description = invoiceLine.No + "_retur";
					}

					if (freightLines.TryGetValue(description, out freightLine))
					{
						if (!invoiceLine.Description.ToLower().Contains("drivmedelstillägg"))
						{
							freightLine.Quantity += invoiceLine.Quantity;
							freightLine.OrderQuantity += invoiceLine.OrderQuantity;
						}

						freightLine.LineAmount += invoiceLine.LineAmount;
						freightLine.AmountIncVAT += invoiceLine.AmountIncVAT;
						freightLine.DirectUnitCost += invoiceLine.DirectUnitCost;
						freightLine.Amount += invoiceLine.Amount;
						freightLines.Remove(description);
					}
					else
					{
						if (invoiceLine.No == "4410")
						{
							var desc = "Fraktkostnad per pall";

							if (isReturn)
								desc = "Fraktkostnad retur per pall";

							invoiceLine.Description = desc;
						}

						freightLine = invoiceLine;
					}

					freightLines.Add(description, freightLine);
				}
				else
					invoiceLines.Add(invoiceLine);
			}

			//Sort everything
			invoiceLines = invoiceLines.OrderBy(x => x.ExpectedReceiptDate).ToList();

			// RBACK lines follow the date-sorted ordinary lines, then "3800" rows, then freight
			// rows.
			invoiceLines.AddRange(rBackLines);
			invoiceLines.AddRange(packingLines.Values);

			foreach (var invoiceLine in freightLines)
			{
				
				var line = invoiceLine.Value;

				if (line.No == "4410")
				{
					line.DirectUnitCost = line.LineAmount / line.Quantity;
					line.UnitPriceLCY = line.LineAmount / line.Quantity;
				}

				invoiceLines.Add(line);
			}

			model!.CreditInvoiceLines = invoiceLines;
		} 
		else
		{
			var invoiceLines = new List<PurchaseCreditMemoLineModel>();
			var freightLinesToAdd = new List<PurchaseCreditMemoLineModel>();
			var packingLines = new Dictionary<string, PurchaseCreditMemoLineModel>();
			var freightLines = new Dictionary<string, PurchaseCreditMemoLineModel>();

			foreach (var invoiceLine in lines)
			{
				PurchaseCreditMemoLineModel freightLine = null;
				PurchaseCreditMemoLineModel newInvoiceLine = null;

				if (invoiceLine.No.Equals("3800", StringComparison.CurrentCultureIgnoreCase))
				{
					// In this branch, "3800" lines are still keyed by No plus description, so
					// different descriptions stay as separate rows.
					var description = invoiceLine.No + "_" + invoiceLine.Description;

					if (packingLines.ContainsKey(description) == false)
						packingLines.Add(description, invoiceLine);
					else
					{
						var packingLine = new PurchaseCreditMemoLineModel();
						if (packingLines.TryGetValue(description, out packingLine))
						{
							packingLine.Quantity += invoiceLine.Quantity;
							packingLine.OrderQuantity += invoiceLine.OrderQuantity;
							packingLine.LineAmount += invoiceLine.LineAmount;
							packingLine.AmountIncVAT += invoiceLine.AmountIncVAT;
							packingLine.DirectUnitCost += invoiceLine.DirectUnitCost;
							packingLine.Amount += invoiceLine.Amount;
						}

						packingLines.Remove(description);
						packingLines.Add(description, packingLine);
					}
				}
				else if (invoiceLine.No.Equals("4410", StringComparison.CurrentCultureIgnoreCase) ||
					 invoiceLine.No.Equals("4411", StringComparison.CurrentCultureIgnoreCase))
				{
					var freightDescription = invoiceLine.No;

					var isReturn = invoiceLine.Description.ToLower().Contains("fraktkostnad retur") ||
								invoiceLine.Description.ToLower().Contains("drivmedelstillägg retur") ||
								invoiceLine.Description.ToLower().Contains("retur drivmedelstillägg");

					if (isReturn)
					{
						freightDescription = invoiceLine.No + "_retur";
					}

					if (freightLines.TryGetValue(freightDescription, out freightLine))
					{
						if (!invoiceLine.Description.ToLower().Contains("drivmedelstillägg"))
						{
							freightLine.Quantity += invoiceLine.Quantity;
							freightLine.OrderQuantity += invoiceLine.OrderQuantity;
						}

						freightLine.LineAmount += invoiceLine.LineAmount;
						freightLine.AmountIncVAT += invoiceLine.AmountIncVAT;
						freightLine.DirectUnitCost += invoiceLine.DirectUnitCost;
						freightLine.Amount += invoiceLine.Amount;

						freightLines.Remove(freightDescription);
					}
					else
					{
						if (invoiceLine.No == "4410")
						{
							var desc = "Fraktkostnad per pall";

							if (isReturn)
								desc = "Fraktkostnad retur per pall";

							invoiceLine.Description = desc;
						}

						freightLine = invoiceLine;
					}

					freightLines.Add(freightDescription, freightLine);
				}
				else
				{
					// Every other line, RBACK included, is summed into the first earlier line with
					// the same No or appended as a new row.
					newInvoiceLine = invoiceLines.FirstOrDefault(x => x.No == invoiceLine.No);

					if (newInvoiceLine != null)
					{
						newInvoiceLine.Quantity += invoiceLine.Quantity;
						newInvoiceLine.OrderQuantity += invoiceLine.OrderQuantity;
						newInvoiceLine.LineAmount += invoiceLine.LineAmount;
						newInvoiceLine.AmountIncVAT += invoiceLine.AmountIncVAT;
						newInvoiceLine.DirectUnitCost += invoiceLine.DirectUnitCost;
						newInvoiceLine.Amount += invoiceLine.Amount;
					}
					else
						invoiceLines.Add(invoiceLine);
				}
			}

			//Sort everything
			var res = packingLines.Select(x => x.Value).ToList();

			// freightLinesToAdd starts empty in this branch, so after this it holds only the
			// merged "3800" rows, sorted by No.
			freightLinesToAdd.AddRange(res);
			freightLinesToAdd = freightLinesToAdd.OrderBy(x => x.No).ToList();

			// Final order is other lines by No, then "3800" rows, then freight rows from
			// freightLines, with "4410" prices recomputed as LineAmount / Quantity.
			model!.CreditInvoiceLines = invoiceLines.OrderBy(x => x.No).ToList();
			model!.CreditInvoiceLines.AddRange(freightLinesToAdd);

			foreach (var invoiceLine in freightLines)
			{
				var line = invoiceLine.Value;

				if (line.No == "4410")
				{
					line.DirectUnitCost = line.LineAmount / line.Quantity;
					line.UnitPriceLCY = line.LineAmount / line.Quantity;
				}

				model!.CreditInvoiceLines.Add(line);
			}

			model!.IsAccountingPresentation = true;
		}

		return model;
	}

	/// <summary>
	/// Copies organisation number and GLOBALG.A.P. data onto the header only when the vendor record
	/// has non-empty values, so the header's own values remain when the record has none.
	/// </summary>
	private void SetVendorInfo(string vendorId, ref PurchaseInvoiceHeaderModel? model)
	{
		var erpUserServiceParams = _erpUserServiceHandler.GetErpUserServiceParams();
		var tenantId = erpUserServiceParams.ActiveTenantId;

		var vendor = erpUserServiceParams.ErpService.GetVendor(tenantId, vendorId);

		if (!string.IsNullOrEmpty(vendor.OrganisationNumber))
		{
			model.OrganisationNumber = vendor.OrganisationNumber;
		}

		if (!string.IsNullOrEmpty(vendor.GlobalGAPNumber))
		{
			model.GGAPNo = vendor.GlobalGAPNumber;
			model.GGAPNoFullDescription = $"GLOBALG.A.P. PRODUCT CERTIFIED GGN: {vendor.GlobalGAPNumber}";
		}
	}

	/// <summary>
	/// Useful for Printable documents
	/// </summary>
	public InvoiceHeadersModel GetInvoiceHeaderModel(string vendorId, bool isAccountingPresentation, bool isCreditInvoice, string tenantId)
	{
		// Only the list chosen by isCreditInvoice gets filled; the other is returned empty.
		var creditMemoHeaders = new List<PurchaseCreditMemoHeaderModel>();
		var invoiceHeaders = new List<PurchaseInvoiceHeaderModel>();

		var erpUserServiceParams = _erpUserServiceHandler.GetErpUserServiceParams();

		if (isCreditInvoice)
		{
			// Credit memos come from the credit memo service, sorted by No in descending order.
			creditMemoHeaders = _purchaseCreditMemoWebAppService.GetByVendorNo(vendorId)
				.OrderByDescending(x => x.No).ToList();
		}
		else
		{
			// On this path the invoice service is always called with false for its credit flag.
			invoiceHeaders = _purchaseInvoiceOrderWebAppService.GetByVendorNoDeductMarketFee(vendorId, isAccountingPresentation, false, tenantId)
				.OrderByDescending(x => x.No).ToList();
		}

		// The vendor lookup uses the tenantId argument here, not the handler's active tenant.
		var vendor = erpUserServiceParams.ErpService.GetVendor(tenantId, vendorId);

		// Empty GLOBALG.A.P. and VAT numbers are replaced with "-" on the vendor object that
		// GetVendor returned, so the model never carries an empty value for either.
		if (string.IsNullOrEmpty(vendor.GlobalGAPNumber)) vendor.GlobalGAPNumber = "-";
		if (string.IsNullOrEmpty(vendor.VatRegistrationNumber)) vendor.VatRegistrationNumber = "-";

		// UniqueReportId is a new GUID on every call, and double quotes in the vendor name become
		// single quotes. Totals sum the chosen list: Amount and AmountIncVAT for credit memos,
		// Amount and AmountWithVAT for invoices.
		return new InvoiceHeadersModel()
		{
			IsCreditInvoices = isCreditInvoice,
			UniqueReportId = Guid.NewGuid().ToString(),
			Vendor = vendor.Name.Replace("\"", "'"),
			VendorId = vendor.Id,
			VatRegNo = vendor.VatRegistrationNumber,
			GLOBALGAPNo = vendor.GlobalGAPNumber,
			PurchaseHeaders = invoiceHeaders,
			CreditHeaders = creditMemoHeaders,
			TotalAmount = isCreditInvoice ? creditMemoHeaders.Sum(x => x.Amount) : invoiceHeaders.Sum(x => x.Amount),
			TotalAmountIncludingVat = isCreditInvoice ? creditMemoHeaders.Sum(x => x.AmountIncVAT) : invoiceHeaders.Sum(x => x.AmountWithVAT)
		};
	}

	/// <summary>
	/// Summarises open purchase-order lines for a vendor. With noneAccountableRows true it returns
	/// lines priced at zero or below. Otherwise it returns priced non-RBACK lines within
	/// requestedPeriod and splits the totals between RBACK lines (TotalCratesAmount) and the rest
	/// (TotalProductsAmount).
	/// </summary>
	public PurchaseOrderModel GetOngoingSettlementsModel(string vendorId, string requestedPeriod, bool noneAccountableRows)
	{
		//one call to get all lines for this external VendorId
		List<PurchaseOrderLineModel>? lines = new List<PurchaseOrderLineModel>();
		VendorErpModel vendor = null;

		// One context message is reused for every warning and for the exception log below.
		var logMessage = $"Failed to {nameof(GetOngoingSettlementsModel)} for {nameof(vendorId)}: {vendorId}, {nameof(requestedPeriod)}: {requestedPeriod} and {nameof(noneAccountableRows)}: {noneAccountableRows}!";

		try
		{
			if (_erpUserServiceHandler == null)
			{
				_logger.LogWarning($"{logMessage}. Empty ErpUserServiceHandler!");
			}
			var erpUserServiceParams = _erpUserServiceHandler.GetErpUserServiceParams();
			if (erpUserServiceParams == null)
			{
				_logger.LogWarning($"{logMessage}. Empty ErpServiceUserParams!");
			}
			if (erpUserServiceParams.ErpService == null)
			{
				_logger.LogWarning($"{logMessage}. Empty ErpService!");
			}
			var tenantId = erpUserServiceParams.ActiveTenantId;
			vendor = erpUserServiceParams.ErpService.GetVendor(tenantId, vendorId);
			if (vendor == null)
			{
				_logger.LogWarning($"{logMessage}. Empty Vendor!");
			}
			// Lines are fetched only for a non-empty vendorId; otherwise the empty list above is
			// used, and all counts and totals come out as zero.
			if (!string.IsNullOrEmpty(vendorId))
				lines = _purchaseOrderWebAppService.GetPurchaseOrderLines(vendorId);
		}
		catch (Exception exc)
		{
			// Any failure during lookup is logged with the context message and rethrown, so
			// callers such as GetWidgetInformation receive the exception.
			_logger.LogWarning(exc, logMessage);
			throw;
		}

		var count = 0;
		var previousCount = 0;
		var amount = 0m;
		var noneAccountableAmount = 0m;
		var noneAccountablelines = new List<PurchaseOrderLineModel>();

		if (noneAccountableRows)
		{
			// In this branch, count is the number of returned lines, while previousCount and
			// TotalCratesAmount stay 0.
			noneAccountablelines = lines.Where(x => x.UnitPrice <= 0).ToList();
			count = noneAccountablelines.Count;
			noneAccountableAmount = noneAccountablelines.Sum(x => x.LineAmount);
		}
		else
		{
			// An index loop is used because rows are removed while iterating. Each removal is
			// followed by r-- so that the row shifted into slot r is not skipped.
			for (int r = 0; r < lines.Count; r++)
			{
				var row = lines[r];
				// Only an exact zero price is dropped here, while the other branch selects prices
				// of zero or below, so lines with a negative price take part in these totals.
				if (row.UnitPrice == 0)
				{
					lines.Remove(row);
					r--;
				}
				else
				{
					// RecycledPackingCode becomes "RBACK" when the upper-cased No contains it
					// anywhere, and empty otherwise; it decides which total the row feeds.
					row.RecycledPackingCode = row.No.ToUpper().Contains("RBACK") ? "RBACK" : String.Empty;
					if (string.IsNullOrEmpty(row.RecycledPackingCode))
					{
						// Non-RBACK rows count toward CurrentPeriod or PreviousPeriod by their
						// requested receipt date, whatever requestedPeriod is. The running amount
						// added here is overwritten after the loop.
						if (SetOffPeriodValue.IsCurrentPeriod(row.RequestedReceiptDate))
						{
							count++;
							noneAccountableAmount += row.LineAmount;
						}
						else
							previousCount++;
					}
					else
					{
						// RBACK rows add to the crates amount when no period is given or when
						// their date fits requestedPeriod.
						if (!String.IsNullOrEmpty(requestedPeriod))
						{
							if (SetOffPeriodValue.CheckDate(requestedPeriod, row.RequestedReceiptDate))
								amount += row.LineAmount;
						}
						else
							amount += row.LineAmount;
					}

					// Rows whose date does not fit requestedPeriod are then dropped from the
					// returned list, after they have already been counted above.
					if (!SetOffPeriodValue.CheckDate(requestedPeriod, row.RequestedReceiptDate))
					{
						lines.Remove(row);
						r--;
					}
				}
			}

			// The returned rows are the remaining non-RBACK lines, and TotalProductsAmount is
			// recomputed from them alone. For example, current-period rows of 100 and 200 plus an
			// older row of 50 give CurrentPeriod 2 and PreviousPeriod 1; if only the first two fit
			// requestedPeriod, TotalProductsAmount is 300.
			noneAccountablelines.AddRange(lines.Where(x => !x.No.ToUpper().Contains("RBACK")));
			noneAccountableAmount = noneAccountablelines.Sum(x => x.LineAmount);
		}

		// Double quotes are stripped from descriptions in parallel; each iteration changes only
		// its own line.
		Parallel.ForEach(noneAccountablelines, (line) =>
		{
			line.Description = line.Description.Replace("\"", "");
		});

		// StartDate shows the period start only when requestedPeriod is "1"; otherwise it holds
		// the fixed text "Ej avräknat t.o.m", and EndDate alone carries a date. Returned lines are
		// ordered by DocumentNo.
		var period = SetOffPeriodValue.GetSelectedPeriod(requestedPeriod);
		return new PurchaseOrderModel
		{
			PurchaseOrderLines = noneAccountablelines.OrderBy(x => x.DocumentNo).ToList(),
			TotalCratesAmount = amount,
			TotalProductsAmount = noneAccountableAmount,
			TotalAmount = amount + noneAccountableAmount,
			Vendor = vendor != null ? vendor.Name : string.Empty,
			CurrentPeriod = count,
			PreviousPeriod = previousCount,
			StartDate = requestedPeriod == "1" ? period.StartDay.ToString("yyyy-MM-dd") : "Ej avräknat t.o.m",
			EndDate = period.LastDay.ToString("yyyy-MM-dd"),
			IsNoneAccountable = noneAccountableRows
		};
	}

	/// <summary>
	/// Maps a widget type to one count. Active counts non-credit invoice headers, Ongoing counts
	/// priced non-RBACK order lines for period "1", and NotDeductible counts lines priced at zero
	/// or below. Each call runs a full fetch through the reused method.
	/// </summary>
	public SettlementsSmallWidgetViewModel GetWidgetInformation(string currentVendorId, WidgetType type, string tenantId)
	{
		int count = 0;
		switch (type)
		{
			case WidgetType.Active:
				count = GetInvoiceHeaderModel(currentVendorId, false, false, tenantId).PurchaseHeaders.Count;
				break;
			case WidgetType.Ongoing:
				count = GetOngoingSettlementsModel(currentVendorId, "1", false).PurchaseOrderLines.Count;
				break;
			case WidgetType.NotDeductible:
				count = GetOngoingSettlementsModel(currentVendorId, "1", true).PurchaseOrderLines.Count;
				break;
			default:
				count = 0;
				break;
		}

		return new SettlementsSmallWidgetViewModel()
		{
			Count = count
		};
	}

	/// <summary>
	/// Explicit values start at 1, so default(WidgetType), which is 0, matches no case and gives a
	/// count of 0.
	/// </summary>
	public enum WidgetType { Active = 1, Ongoing = 2, NotDeductible = 3 }
}
