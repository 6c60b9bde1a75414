/*
 * Generates in-memory ERP demo data for the vendor extranet: daily price lines per culture, return
 * shipments, purchase orders, and purchase and credit invoice headers with their lines. Every date
 * comes from the injected date-time provider, so the data moves with that clock. A fixed provider
 * gives fixed dates. Public methods build fresh lists and model instances on each call. Header
 * builders line up with line builders through string-concatenated ids such as "1000".."1004", and
 * purchase invoice header totals are summed from the same scenario lines that the line builder
 * returns for each header.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PelveTix.Shared.Core.Helpers.DateTimeProvider;
using PelveTix.VendorExtraNet.Core.Definitions;
using PelveTix.VendorExtraNet.Core.Erp.Models;
using PelveTix.VendorExtraNet.Core.Erp.Types;
using PelveTix.VendorExtraNet.Core.Definitions.TenantVendor.Types;

namespace PelveTix.VendorExtraNet.Core.Erp
{
    /// <summary>
    /// No instance state besides the clock, so one instance can serve any number of calls, and each
    /// call rebuilds its data.
    /// </summary>
    public class DemoErpData
    {
        /// <summary>
        /// Only source of "now" for the demo dates. It is read anew at each use, so with a running
        /// clock, dates within one call can differ by however far the clock moves between reads.
        /// </summary>
        private readonly IDateTimeProvider _dateTimeProvider;

        /// <summary>
        /// The provider is stored without a null check, so a null provider only fails when a method
        /// first asks it for the time.
        /// </summary>
        public DemoErpData(IDateTimeProvider dateTimeProvider)
        {
            _dateTimeProvider = dateTimeProvider;
        }

        /// <summary>
        /// Builds a year of pseudo-random purchase lines for nine fixed culture entries, one day at
        /// a time going back from now. Line counts, order numbers and quantities come from
        /// System.Random instances seeded only from loop indices and values derived from them.
        /// Within one runtime the same numbers therefore come back on every call, and only the
        /// dates shift with the clock. vendorId is copied onto every line unchanged.
        /// </summary>
        public List<PricePerDayAndCultureErpModel> GetPricePerDayAndCultureItems(string vendorId)
        {
            // Anonymous objects are held as dynamic so that the loop can read their members by
            // name. A misspelled member name would fail only at run time.
            List<dynamic> pricePerDayMockItems = new List<dynamic>
            {
                new { Description = "Tomatfonden LD 7kg TO04", CultureId = "TO13", ArticleId = "TO", DirectUnitCost = 11.4M },
                new { Description = "Tomat rund LD filmad 7kg TO05", CultureId = "TO14", ArticleId = "TO", DirectUnitCost = 9m },
                new { Description = "Tomat rund LD filmad 12kg TO05", CultureId = "TO15", ArticleId = "TO", DirectUnitCost = 10.2M },
                new { Description = "Isberg kilo RB filmad x6kg pp SA03", CultureId = "IS42", ArticleId = "IS", DirectUnitCost = 5.4M },
                new { Description = "Isberg stycksorterad Axfood RB x5kg SA04", CultureId = "IS56", ArticleId = "IS", DirectUnitCost = 10.7M },
                new { Description = "Isberg kilo RB filmad x12kg pp SA03", CultureId = "IS14", ArticleId = "IS", DirectUnitCost = 8.6M },
                new { Description = "Broccoli filmad RB x6kg pp BC02", CultureId = "BC42", ArticleId = "BC", DirectUnitCost = 9.6M },
                new { Description = "Broccoli ofilmad Axfood RB x5kg BC03", CultureId = "BC56", ArticleId = "BC", DirectUnitCost = 13.6M },
                new { Description = "Broccoli filmad RB x6kg pp BC02", CultureId = "BC42", ArticleId = "BC", DirectUnitCost = 9.9M },
            };

            List<PricePerDayAndCultureErpModel> models = new List<PricePerDayAndCultureErpModel>();
            // Day offsets run 0..364, so today's lines are included and the oldest are dated 364
            // days before now.
            int daysBack = 365;
            for (int daydeltaInd = 0; daydeltaInd < daysBack; daydeltaInd++)
            {
                // Offset 0 is now, offset 1 is yesterday, and so on. The time of day is kept, not
                // truncated to midnight.
                DateTime ExpectedReceiptDate = _dateTimeProvider.Now().AddDays(-daydeltaInd);
                for (int itemInd = 0; itemInd < pricePerDayMockItems.Count(); itemInd++)
                {
                    dynamic item = pricePerDayMockItems[itemInd];
                    // Next(0, 5) excludes 5, so each item gets 0 to 4 lines per day and some
                    // item-days get none. The seed is the sum of day and item index, so pairs with
                    // the same sum share a count. For example, day 1 item 0 and day 0 item 1 both
                    // use seed 1.
                    int noOfSubModelsPerItem = new System.Random(daydeltaInd + itemInd).Next(0, 5);
                    // Gives an order number in 1000..9998. It is seeded from the day and the line
                    // count, so all lines of one item on one day share it, and two items on the
                    // same day with equal counts get the same number.
                    int orderNumberOffset = new System.Random(daydeltaInd + noOfSubModelsPerItem).Next(1000, 9999);
                    for (int subModelInd = 0; subModelInd < noOfSubModelsPerItem; subModelInd++)
                    {
                        // Gives a quantity in 600..1699. Lines within one order differ only
                        // through subModelInd in the seed.
                        int Quantity = new System.Random(daydeltaInd + subModelInd + orderNumberOffset).Next(600, 1700);
                        // LineAmount is unit cost times quantity, e.g. 11.4 × 600 = 6840 for the
                        // first entry. LineNumber starts at 0. Order size, pallet, units and
                        // customer are the same fixed values on every line.
                        PricePerDayAndCultureErpModel model = new()
                        {
                            ArticleDescription = item.Description,
                            VendorId = vendorId,
                            CultureId = item.CultureId,
                            ExpectedReceiptDate = ExpectedReceiptDate,
                            ArticleId = item.ArticleId,
                            Quantity = Quantity,
                            DirectUnitCost = item.DirectUnitCost,
                            LineAmount = item.DirectUnitCost * Quantity,
                            LineNumber = subModelInd,
                            OrderNumber = orderNumberOffset.ToString(),
                            OrderQty = 231,
                            OrderUnitOfMeasure = "LD",
                            PalletTypeDescription = "EUR b-pall",
                            QtyPerUnitOfMeasure = 3,
                            UnitOfMeasureCode = "KG",
                            CustomerId = "15000",
                            CustomerName = "Example Buyer AB"
                        };
                        models.Add(model);
                    }
                }
            }
            // At most 365 × 9 × 4 = 13140 lines, all held in one list.
            return models;
        }
        /// <summary>
        /// Return reason code put on each of the return shipment lines built below.
        /// </summary>
        public static string OvermogetId = "OM";
        /// <summary>
        /// A second return reason code, exposed the same way as OvermogetId.
        /// </summary>
        public static string ViktfelId = "VF";

        /// <summary>
        /// Returns three fixed return lines for the given vendor. Quantities are negative for
        /// returned goods, and LineAmountLcy holds the positive product of shipped quantity and
        /// unit price: 48 × 12 = 576, 48 × 24 = 1152 and 24 × 12 = 288. The first two lines are due
        /// today and the third tomorrow.
        /// </summary>
        public List<ReturnShipmentsErpModel> GetReturnShipmentItems(string vendorId)
        {
            return new()
            {
                new ReturnShipmentsErpModel
                {
                    // vendorId goes into BuyFromVendorNo. Everything else on each line is a fixed
                    // value.
                    BuyFromVendorNo = vendorId,
                    Description = "Tomat RB filmad x6kg pp",
                    DocumentNo = "321",
                    LineAmountLcy = 576,
                    LineNo = 1,
                    No = "TO13",
                    OrderQtyShipped = -48,
                    OrderUnitofMeasure = "LD",
                    Quantity = -48,
                    RequestedDeliveryDate = _dateTimeProvider.Now().AddDays(0),
                    ReturnReasonCode = OvermogetId,
                    UnitOfMeasure = "LD",
                    UnitPriceLcy = 12
                },
                new ReturnShipmentsErpModel
                {
                    BuyFromVendorNo = vendorId,
                    Description = "Tomat LD filmad 7kg",
                    DocumentNo = "231",
                    LineAmountLcy = 1152,
                    LineNo = 1,
                    No = "TO18",
                    OrderQtyShipped = -48,
                    OrderUnitofMeasure = "LD",
                    Quantity = -48,
                    RequestedDeliveryDate = _dateTimeProvider.Now().AddDays(0),
                    ReturnReasonCode = OvermogetId,
                    UnitOfMeasure = "LD",
                    UnitPriceLcy = 24
                },
                new ReturnShipmentsErpModel
                {
                    BuyFromVendorNo = vendorId,
                    Description = "Tomat LD filmad 12kg",
                    DocumentNo = "123",
                    LineAmountLcy = 288,
                    LineNo = 1,
                    No = "TO32",
                    OrderQtyShipped = -24,
                    OrderUnitofMeasure = "LD",
                    Quantity = -24,
                    RequestedDeliveryDate = _dateTimeProvider.Now().AddDays(1),
                    ReturnReasonCode = OvermogetId,
                    UnitOfMeasure = "LD",
                    UnitPriceLcy = 12
                },
            };
        }

        /// <summary>
        /// Assembles 22 purchase order lines in three batches: 10 ordinary lines, 4 problem lines,
        /// then 8 more ordinary lines. The start index shifts ids per batch. The first batch gets
        /// OrderId 100..109 and OrderLineId 1000..1009, the problem batch gets OrderId 300 and
        /// OrderLineId 2100, and the last batch gets OrderId 300..307 and OrderLineId 1200..1207.
        /// OrderId 300 therefore occurs in both of the last two batches.
        /// </summary>
        public List<PurchaseOrderErpModel> GetTestSuitePurchaseOrders()
        {
            List<PurchaseOrderErpModel> orderHeaders = new();
            List<PurchaseOrderErpModel> headers = GetTestPurchaseOrders(10, 0);
            orderHeaders.AddRange(headers);

            // Add orders with problem scenario, several lines in the same order.
            List<PurchaseOrderErpModel> orderHeadersProblem = GetTestPurchaseOrdersWithProblem(4, 100);
            orderHeaders.AddRange(orderHeadersProblem);

            // Start index 200 on a builder whose base OrderId is 100 puts this batch at 300
            // upward.
            List<PurchaseOrderErpModel> orderHeadersRemaining = GetTestPurchaseOrders(8, 200);
            orderHeaders.AddRange(orderHeadersRemaining);

            return orderHeaders;
        }


        /// <summary>
        /// Unlike GetTestPurchaseOrders, the loop index is not added to the ids. All count lines
        /// carry OrderId 200 + startIndex and OrderLineId 2000 + startIndex. Dates are one day
        /// later than in the ordinary builder: expected tomorrow and requested the day after.
        /// </summary>
        private List<PurchaseOrderErpModel> GetTestPurchaseOrdersWithProblem(int count, int startIndex)
        {
            List<PurchaseOrderErpModel> models = new();

            for (int i = 0; i < count; i++)
            {

                PurchaseOrderErpModel model = new PurchaseOrderErpModel
                {
                    OrderId = 200,
                    OrderLineId = 2000,
                    ArticleId = "TO01",
                    ArticleName = "Tomat LD 7kg",
                    Blocked = string.Empty,
                    ExpectedReceiptDate = _dateTimeProvider.Now().AddDays(1),
                    RequestedReceiptDate = _dateTimeProvider.Now().AddDays(2),
                    Quantity = 96,
                    UnitOfMeasure = "St",
                    LineAmount = 12276.6M,
                    UnitPrice = 127.88M,
                    OrderUnitOfMeasure = "RB",
                    OrderQuantity = 96,
                    VATInPercentage = 12,
                    RecycledPackingCode = "RBACK",
                };
                // Scenario: row/position in order without unit price.
                model.UnitPrice = decimal.Zero;

                // With startIndex 100 this gives OrderId 300 and OrderLineId 2100 for every line.
                // LineAmount keeps its initializer value even though UnitPrice was just set to
                // zero.
                model.OrderId = model.OrderId + startIndex;
                model.OrderLineId = model.OrderLineId + startIndex;
                models.Add(model);
            }
            return models;
        }

        /// <summary>
        /// Builds count order lines with consecutive ids, all for the same tomato article at the
        /// same quantity and price. Each line is expected today and requested tomorrow.
        /// </summary>
        private List<PurchaseOrderErpModel> GetTestPurchaseOrders(int count, int startIndex)
        {
            List<PurchaseOrderErpModel> models = new();

            for (int i = 0; i < count; i++)
            {

                PurchaseOrderErpModel model = new PurchaseOrderErpModel
                {
                    OrderId = 100,
                    OrderLineId = 1000,
                    ArticleId = "TO01",
                    ArticleName = "Tomat LD 7kg",
                    Blocked = string.Empty,
                    ExpectedReceiptDate = _dateTimeProvider.Now().AddDays(0),
                    RequestedReceiptDate = _dateTimeProvider.Now().AddDays(1),
                    Quantity = 96,
                    UnitOfMeasure = "St",
                    LineAmount = 12276.6M,
                    UnitPrice = 127.88M,
                    OrderUnitOfMeasure = "RB",
                    OrderQuantity = 96,
                    VATInPercentage = 12,
                    RecycledPackingCode = "RBACK",
                };

                // Every fourth order is a crate line, which the ongoing settlements count as
                // crates rather than products.
                if (i % 4 == 3)
                {
                    // Only the article id and name change. Quantity, price and amount stay those
                    // of the tomato line. With count 10 or count 8 this hits i = 3 and i = 7.
                    model.ArticleId = "RBACK";
                    model.ArticleName = "RB 60x40x194 Hellåda";
                }

                // For example, i = 2 with startIndex 200 gives OrderId 302 and OrderLineId 1202.
                model.OrderId = model.OrderId + i + startIndex;
                model.OrderLineId = model.OrderLineId + i + startIndex;
                models.Add(model);
            }
            return models;
        }

        /// <summary>
        /// Invoice lines for five headers, built by the scenario builder, so HeaderIds run
        /// "1000".."1004". These match the headers from GetTestSuitePurchaseInvOrderHeaders, and
        /// each header gets the same 17 lines.
        /// </summary>
        public List<PurchaseInvoiceOrderLineErpModel> GetTestSuitePurchaseInvOrderLines()
        {
            List<PurchaseInvoiceOrderLineErpModel> orderLines = new();
            List<PurchaseInvoiceOrderLineErpModel> items = GetTestPurchaseInvOrderLines_with_Scenario(5);
            orderLines.AddRange(items);
            return orderLines;
        }

        /// <summary>
        /// Builds countHeaders × countRows identical tomato lines: 240 kg at 47 gives 11280, and
        /// 12633.60 with 12 % VAT. The lines differ only in ids, OriginalQuantity and IsCertified.
        /// </summary>
        private List<PurchaseInvoiceOrderLineErpModel> GetTestPurchaseInvOrderLines(int countHeaders, int countRows)
        {
            List<PurchaseInvoiceOrderLineErpModel> models = new();
            for (int headerId = 0; headerId < countHeaders; headerId++)
            {
                for (int rowId = 0; rowId < countRows; rowId++)
                {
                    // OriginalQuantity stays 240 for even rowIds. Odd rowIds divisible by 3 (3, 9)
                    // give 220, and other odd rowIds (1, 5, 7) give 260. IsCertified is true
                    // exactly for odd rowIds.
                    PurchaseInvoiceOrderLineErpModel model = new PurchaseInvoiceOrderLineErpModel
                    {
                        // Add information to Id's
                        HeaderId = "100",
                        LineId = 10000,
                        ArticleId = "TO102",
                        ArticleName = "Tomat LD 7kg",
                        QuantityBase = 240,
                        Quantity = 240,
                        UnitOfMeasureCode = "KG",
                        DirectUnitCost = 47,
                        UnitPriceLCY = decimal.Zero,
                        LineAmount = 11280M,
                        LineDiscountPercentage = decimal.Zero,
                        LineDiscountAmount = decimal.Zero,
                        AutoAccGroup = "AutoAccGroup",
                        PeriodicTemplateId = "PTI",
                        PeriodicStartingDate = _dateTimeProvider.Now().AddDays(3),
                        Amount = 11280M,
                        AmountIncludingVAT = 12633.60M,
                        ExpectedReceiptDate = _dateTimeProvider.Now(),
                        VATInPercentage = 12,
                        GenProdPostingGroup = "32",
                        CultureItemId = "TO",
                        Type = (int)ItemType.Item,
                        SetOffLineType = SetOffLineType.None,
                        ReCycledPackingId = string.Empty,
                        OrderQuantity = 240,
                        OrderUnitOfMeasure = "LD",
                        ExpenseToLineNo = 0,
                        LineComment = "LineComment",
                        CustomerName = "Lidl AB",
                        CustomerId = "1234",
                        OrderId = 10123,
                        OrderRow = 1,
                        OriginalQuantity = 240 + (rowId % 2 == 0 ? 0 : rowId % 3 == 0 ? -20 : 20),
                        IsCertified = rowId % 2 == 0 ? false : true,
                        YourOrderNumber = "YourOrderNbr1234"
                    };
                    // HeaderId is a string, so this appends the digits rather than adding: header
                    // 0 gives "1000" and header 12 gives "10012". LineId is numeric, 10000 +
                    // rowId.
                    model.HeaderId = model.HeaderId + headerId;
                    model.LineId = model.LineId + rowId;
                    models.Add(model);
                }
            }
            return models;
        }
        
        /// <summary>
        /// For each header, builds seven positions from seventeen lines; HeaderId comes out as
        /// "1000".."1004" for headers 0..4.
        /// </summary>
        private List<PurchaseInvoiceOrderLineErpModel> GetTestPurchaseInvOrderLines_with_Scenario(int countHeaders)
        {
            List<PurchaseInvoiceOrderLineErpModel> positions = new ();
            // Each header gets its own fresh line instances. This is needed because the helper
            // below mutates the line it is given.
            for (int headerId = 0; headerId < countHeaders; headerId++)
            {
                // ScenarioTomat - positions to stack, Tomat-array
                int rowIndex = 0;
                // rowIndex is raised before each position's lines, so positions are numbered 1..7
                // and get LineIds 10001..10007. All lines added under one rowIndex share a LineId.
                rowIndex++;
                // Two default tomato lines, each 240 kg at 40: Amount 9600 and AmountIncludingVAT
                // 10752.
                AddPurchaseInvoiceOrderLineErpModel(positions, CreatePurchaseInvOrderLineUsingTemplate(rowIndex), headerId, rowIndex);
                AddPurchaseInvoiceOrderLineErpModel(positions, CreatePurchaseInvOrderLineUsingTemplate(rowIndex), headerId, rowIndex);

                // Scenario Array
                rowIndex++;
                // Kale lines: 940 × 14.14 = 13291.6 and 3 × 14.14 = 42.42.
                AddPurchaseInvoiceOrderLineErpModel(positions, CreatePurchaseInvOrderLineUsingTemplate(rowIndex, "GÖ92", "Grönkål RB Vidinge viktvara 4kg", 940M, "KG", 14.14M), headerId, rowIndex);
                AddPurchaseInvoiceOrderLineErpModel(positions, CreatePurchaseInvOrderLineUsingTemplate(rowIndex, "GÖ92", "Grönkål RB Vidinge viktvara 4kg", 3M, "KG", 14.14M), headerId, rowIndex);

                // Scenario Array
                rowIndex++;
                // Crate lines take the default cost of 40, e.g. 400 × 40 = 16000 and 2496 × 40 =
                // 99840. All five share position 3.
                AddPurchaseInvoiceOrderLineErpModel(positions, CreatePurchaseInvOrderLineUsingTemplate(rowIndex, "RBACK", "RB 400x300x193 Halvlåda", 400, "ST"), headerId, rowIndex);
                AddPurchaseInvoiceOrderLineErpModel(positions, CreatePurchaseInvOrderLineUsingTemplate(rowIndex, "RBACK", "RB 400x300x193 Halvlåda", 28, "ST"), headerId, rowIndex);
                AddPurchaseInvoiceOrderLineErpModel(positions, CreatePurchaseInvOrderLineUsingTemplate(rowIndex, "RBACK", "RB 60x40x167 DH 110/140 g", 1000, "ST"), headerId, rowIndex);
                AddPurchaseInvoiceOrderLineErpModel(positions, CreatePurchaseInvOrderLineUsingTemplate(rowIndex, "RBACK", "RB 60x40x167 DH 110/140 g", 104, "ST"), headerId, rowIndex);
                AddPurchaseInvoiceOrderLineErpModel(positions, CreatePurchaseInvOrderLineUsingTemplate(rowIndex, "RBACK", "RB 60x40x194 Hellåda", 2496, "ST"), headerId, rowIndex);

                // ScenarioTomat - positions to stack
                rowIndex++;
                // Negative quantities give negative amounts: -100 × 1003.8320 = -100383.20 and -85
                // × 1003.8320 = -85325.72.
                AddPurchaseInvoiceOrderLineErpModel(positions, CreatePurchaseInvOrderLineUsingTemplate(rowIndex, "4410", "Fraktkostnad per pall", -100, "ST", 1003.8320M), headerId, rowIndex);
                AddPurchaseInvoiceOrderLineErpModel(positions, CreatePurchaseInvOrderLineUsingTemplate(rowIndex, "4410", "Fraktkostnad per pall", -85, "ST", 1003.8320M), headerId, rowIndex);

                // ScenarioTomat - positions to stack
                rowIndex++;
                // -100 × 12 = -1200 and -84 × 12 = -1008.
                AddPurchaseInvoiceOrderLineErpModel(positions, CreatePurchaseInvOrderLineUsingTemplate(rowIndex, "4411", "Lagerkostnad per pall", -100, "ST", 12), headerId, rowIndex);
                AddPurchaseInvoiceOrderLineErpModel(positions, CreatePurchaseInvOrderLineUsingTemplate(rowIndex, "4411", "Lagerkostnad per pall", -84, "ST", 12), headerId, rowIndex);

                // ScenarioTomat - positions to stack
                rowIndex++;
                // Three lines in one position, one of them under a different name: -5000 × 18.47 =
                // -92350 twice, and -8173 × 18.47 = -150955.31.
                AddPurchaseInvoiceOrderLineErpModel(positions, CreatePurchaseInvOrderLineUsingTemplate(rowIndex, "3800", "Marknadsföringsavgift", -5000, "ST", 18.47M), headerId, rowIndex);
                AddPurchaseInvoiceOrderLineErpModel(positions, CreatePurchaseInvOrderLineUsingTemplate(rowIndex, "3800", "Marknadsföringsavgift", -5000, "ST", 18.47M), headerId, rowIndex);
                AddPurchaseInvoiceOrderLineErpModel(positions, CreatePurchaseInvOrderLineUsingTemplate(rowIndex, "3800", "Marknadsföringsavgift2", -8173, "ST", 18.47M), headerId, rowIndex);

                // Market fee not shown: the detail page deducts it from the tomato position
                // (LineId 10001) that ExpenseToLineNo points to.
                rowIndex++;
                // -240 × 0.5 gives Amount -120. The helper only changes HeaderId and LineId, so
                // the two overrides below reach the list as set.
                var marketFee = CreatePurchaseInvOrderLineUsingTemplate(rowIndex, "3810", "Marknadsavgift", -240, "KG", 0.5M);
                marketFee.SetOffLineType = SetOffLineType.MarketDontShow;
                // 10001 is rowIndex 1 on base 10000, the same value in every header.
                marketFee.ExpenseToLineNo = 10001;
                AddPurchaseInvoiceOrderLineErpModel(positions, marketFee, headerId, rowIndex);
            }
            // 17 lines per header, so 85 lines for five headers.
            return positions;
        }

        /// <summary>
        /// Places a template line by appending headerIndex to HeaderId as text ("100" + 3 = "1003")
        /// and adding rowIndex to LineId (10000 + 3 = 10003). It changes the given object, so each
        /// call needs a freshly created line. The same instance passed twice would end up with a
        /// HeaderId such as "10033".
        /// </summary>
        private static void AddPurchaseInvoiceOrderLineErpModel(List<PurchaseInvoiceOrderLineErpModel> purchaseInvoiceOrderLines, PurchaseInvoiceOrderLineErpModel purchaseInvoiceOrderLine, int headerIndex, int rowIndex)
        {
            purchaseInvoiceOrderLine.HeaderId = purchaseInvoiceOrderLine.HeaderId + headerIndex;
            purchaseInvoiceOrderLine.LineId = purchaseInvoiceOrderLine.LineId + rowIndex;
            purchaseInvoiceOrderLines.Add(purchaseInvoiceOrderLine);
        }

        /// <summary>
        /// Creates one unplaced invoice line with HeaderId "100" and LineId 10000, for
        /// AddPurchaseInvoiceOrderLineErpModel to offset. The defaults describe a tomato line, 240
        /// kg at 40. Everything except article, quantity, unit and cost is fixed, including culture
        /// id "TO", item type, customer and order reference.
        /// </summary>
        private PurchaseInvoiceOrderLineErpModel CreatePurchaseInvOrderLineUsingTemplate(
            int rowIndex,
            string articleId = "TO102",
            string articleName = "Tomat LD 7kg",
            decimal quantity = 240M,
            string unitOfMeasureCode = "KG",
            decimal costPerItem = 40M)
        {
            // No discount is applied, so Amount and LineAmount are both the plain product, e.g.
            // 240 × 40 = 9600.
            decimal amount = quantity * costPerItem;
            decimal lineAmount = amount;
            int vat = 12;
            // Dividing by the decimal literal 100M gives exactly 0.12. Integer division 12 / 100
            // would give 0.
            decimal vatPercentage = vat / 100M;

            // 9600 × 1.12 = 10752. Negative lines keep their sign, e.g. -120 × 1.12 = -134.4.
            decimal amountIncludingVAT = lineAmount * (1 + vatPercentage);
            // OriginalQuantity by position: 1 → 260, 2 → 240, 3 → 220, 4 → 240, 5 → 260, 6 → 240,
            // 7 → 260. IsCertified is true for positions 1, 3, 5 and 7.
            return new PurchaseInvoiceOrderLineErpModel
            {
                // Add information to Id's
                HeaderId = "100",
                LineId = 10000,
                ArticleId = articleId,
                ArticleName = articleName,
                QuantityBase = quantity,
                Quantity = quantity,
                UnitOfMeasureCode = unitOfMeasureCode,
                DirectUnitCost = costPerItem,
                UnitPriceLCY = decimal.Zero,
                LineAmount = amount,
                LineDiscountPercentage = decimal.Zero,
                LineDiscountAmount = decimal.Zero,
                AutoAccGroup = "AutoAccGroup",
                PeriodicTemplateId = "PTI",
                PeriodicStartingDate = _dateTimeProvider.Now().AddDays(3),
                Amount = lineAmount,
                AmountIncludingVAT = amountIncludingVAT,
                ExpectedReceiptDate = _dateTimeProvider.Now(),
                VATInPercentage = vat,
                GenProdPostingGroup = "32",
                CultureItemId = "TO",
                Type = (int)ItemType.Item,
                SetOffLineType = SetOffLineType.None,
                ReCycledPackingId = string.Empty,
                OrderQuantity = quantity,
                OrderUnitOfMeasure = "LD",
                ExpenseToLineNo = 0,
                LineComment = "LineComment",
                CustomerName = "Lidl AB",
                CustomerId = "1234",
                OrderId = 10123,
                OrderRow = 1,
                OriginalQuantity = 240 + (rowIndex % 2 == 0 ? 0 : rowIndex % 3 == 0 ? -20 : 20),
                IsCertified = rowIndex % 2 == 0 ? false : true,
                YourOrderNumber = "YourOrderNbr1234"
            };
        }
        /// <summary>
        /// Two credit headers with five lines each. HeaderIds are "1000" and "1001", matching the
        /// Ids from GetTestSuiteCreditInvOrderHeaders, and LineIds run 10000..10004 under each
        /// header.
        /// </summary>
        public List<PurchaseInvoiceOrderLineErpModel> GetTestSuiteCreditInvOrderLines()
        {
            List<PurchaseInvoiceOrderLineErpModel> orderLines = new();
            List<PurchaseInvoiceOrderLineErpModel> items = GetTestCreditInvOrderLines(2, 5);
            orderLines.AddRange(items);
            return orderLines;
        }

        /// <summary>
        /// Uses the same fixed tomato line as GetTestPurchaseInvOrderLines, with its own comment
        /// text. Customer, order and original-quantity values are not set, so they keep the model's
        /// defaults. LineIds start at 10000 here because rowId starts at 0, unlike the scenario
        /// lines, which start at 10001.
        /// </summary>
        private List<PurchaseInvoiceOrderLineErpModel> GetTestCreditInvOrderLines(int countHeaders, int countRows)
        {
            List<PurchaseInvoiceOrderLineErpModel> models = new();
            for (int headerId = 0; headerId < countHeaders; headerId++)
            {
                for (int rowId = 0; rowId < countRows; rowId++)
                {
                    PurchaseInvoiceOrderLineErpModel model = new PurchaseInvoiceOrderLineErpModel
                    {
                        // Add information to Id's
                        HeaderId = "100",
                        LineId = 10000,
                        ArticleId = "TO102",
                        ArticleName = "Tomat LD 7kg",
                        QuantityBase = 240,
                        Quantity = 240,
                        UnitOfMeasureCode = "KG",
                        DirectUnitCost = 47,
                        UnitPriceLCY = decimal.Zero,
                        LineAmount = 11280M,
                        LineDiscountPercentage = decimal.Zero,
                        LineDiscountAmount = decimal.Zero,
                        AutoAccGroup = "AutoAccGroup",
                        PeriodicTemplateId = "PTI",
                        PeriodicStartingDate = _dateTimeProvider.Now().AddDays(3),
                        Amount = 11280M,
                        AmountIncludingVAT = 12633.60M,
                        ExpectedReceiptDate = _dateTimeProvider.Now(),
                        VATInPercentage = 12,
                        GenProdPostingGroup = "32",
                        CultureItemId = "TO",
                        Type = (int)ItemType.Item,
                        SetOffLineType = SetOffLineType.None,
                        ReCycledPackingId = string.Empty,
                        OrderQuantity = 240,
                        OrderUnitOfMeasure = "LD",
                        ExpenseToLineNo = 0,
                        LineComment = "LineComment Credit"
                    };
                    // String concatenation: header 1 gives "1001".
                    model.HeaderId = model.HeaderId + headerId;
                    model.LineId = model.LineId + rowId;
                    models.Add(model);
                }
            }
            return models;
        }
        /// <summary>
        /// Two credit headers for the vendor, whose Ids "1000" and "1001" pair with the credit
        /// lines' HeaderIds.
        /// </summary>
        public List<PurchaseInvoiceOrderHeaderErpModel> GetTestSuiteCreditInvOrderHeaders(string vendorId)
        {
            List<PurchaseInvoiceOrderHeaderErpModel> models = new();
            List<PurchaseInvoiceOrderHeaderErpModel> items = GetTestCreditInvOrderHeaders(2, vendorId);
            models.AddRange(items);
            return models;
        }

        /// <summary>
        /// Each header carries the same fixed totals, 11280 and 12633.60 (= 11280 × 1.12). It is
        /// due today and posted tomorrow, with vendorId stored as VendorInvoiceId. Id and OrderId
        /// are strings, so header 1 gets Id "1001" and OrderId "101".
        /// </summary>
        public List<PurchaseInvoiceOrderHeaderErpModel> GetTestCreditInvOrderHeaders(int count, string vendorId)
        {
            List<PurchaseInvoiceOrderHeaderErpModel> models = new();
            for (int i = 0; i < count; i++)
            {
                PurchaseInvoiceOrderHeaderErpModel model = new PurchaseInvoiceOrderHeaderErpModel
                {
                    Id = "100",
                    OrderId = "10",
                    CurrencyId = "SEK",
                    DueDate = _dateTimeProvider.Now(),
                    PayToVendorId = "2231",
                    PayToName = "Test Odlare AB",
                    PayToAddress = "Test Gatan 12",
                    PayToPostCode = "112 31",
                    PayToCity = "Helsingborg",
                    PostingDate = _dateTimeProvider.Now().AddDays(1),
                    VendorInvoiceId = vendorId,
                    YourReference = "Reference",
                    Amount = 11280M,
                    AmountWithVAT = 12633.60M
                };
                model.Id = model.Id + i;
                model.OrderId = model.OrderId + i;
                models.Add(model);
            }
            return models;
        }
        /// <summary>
        /// Five purchase invoice headers, Ids "1000".."1004", one for each header of
        /// GetTestSuitePurchaseInvOrderLines.
        /// </summary>
        public List<PurchaseInvoiceOrderHeaderErpModel> GetTestSuitePurchaseInvOrderHeaders(string vendorId)
        {
            List<PurchaseInvoiceOrderHeaderErpModel> models = new();
            List<PurchaseInvoiceOrderHeaderErpModel> items = GetTestPurchaseInvOrderHeaders(5, vendorId);
            models.AddRange(items);
            return models;
        }
        /// <summary>
        /// Totals come from one header's scenario lines, built once before the loop. Every header
        /// has the same 17 lines, so every header gets the same totals. Traced through those lines,
        /// Amount is -330038.21 and AmountWithVAT is -369642.7952. Both are negative because the
        /// freight, storage, marketing and market fee lines outweigh the goods and crates.
        /// </summary>
        public List<PurchaseInvoiceOrderHeaderErpModel> GetTestPurchaseInvOrderHeaders(int count, string vendorId)
        {
            List<PurchaseInvoiceOrderHeaderErpModel> models = new();

            List<PurchaseInvoiceOrderLineErpModel> purchaseInvoices = GetTestPurchaseInvOrderLines_with_Scenario(1);

            for (int i = 0; i < count; i++)
            {
                // The sums do not depend on i, so each pass yields the same two values.
                decimal AmountWithVAT = purchaseInvoices.Sum(x => x.AmountIncludingVAT);
                decimal Amount = purchaseInvoices.Sum(x => x.Amount);

                // A vendor id that matches none of the three test vendors below keeps Other.
                SupplyChainType supplyChainType = SupplyChainType.Other;

                // String == compares ordinally and case-sensitively. Each of the three test vendor
                // ids maps to one fixed supply chain type.
                if (vendorId == VendorExtraNetAuthInMemoryTestData.TestVendorVegetableGrowerAppleId)
                {
                    supplyChainType = SupplyChainType.AppleKingdom;
                }
                else if (vendorId == VendorExtraNetAuthInMemoryTestData.TestVendorFlowerGrowerId)
                {
                    supplyChainType = SupplyChainType.MemberMG;
                }
                else if (vendorId == VendorExtraNetAuthInMemoryTestData.TestVendorVegetableGrowerId)
                {
                    supplyChainType = SupplyChainType.Member;
                }

                PurchaseInvoiceOrderHeaderErpModel model = new PurchaseInvoiceOrderHeaderErpModel
                {
                    Id = "100",
                    OrderId = "10",
                    CurrencyId = "SEK",
                    DueDate = _dateTimeProvider.Now(),
                    PayToVendorId = "2231",
                    PayToName = "Test Odlare AB",
                    PayToAddress = "Test Gatan 12",
                    PayToPostCode = "112 31",
                    PayToCity = "Helsingborg",
                    PostingDate = _dateTimeProvider.Now().AddDays(1),
                    VendorInvoiceId = vendorId,
                    YourReference = "Reference",
                    Amount = Amount,
                    AmountWithVAT = AmountWithVAT,
                    SupplyChainType = supplyChainType
                };

                // Header i gets Id "100" + i and OrderId "10" + i, e.g. "1003" and "103".
                model.Id = model.Id + i;
                model.OrderId = model.OrderId + i;
                models.Add(model);
            }
            return models;
        }
    }
}
