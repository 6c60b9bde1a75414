using PelveTix.VendorExtraNet.Core.Definitions;
using PelveTix.VendorExtraNet.Core.Erp.Types;

namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.ViewModels.PurchaseInvoice
{
    public class PurchaseInvoiceHeaderModel
    {
        public PurchaseInvoiceHeaderModel()
        {
            PurchaseInvoiceLines = new List<PurchaseInvoiceLineModel>();
            CreditInvoiceLines = new List<PurchaseCreditMemoLineModel>();
        }

        #region Header

        /// <summary>
        /// Show CustomerName
        /// </summary>
        public bool ShowCustomerName { get; set; }

        /// <summary>
        /// Amount
        /// </summary>
        public decimal Amount { get; set; }

        /// <summary>
        /// AmountStr
        /// </summary>
        public string AmountStr { get; set; }

        /// <summary>
        /// AmountWithVAT
        /// </summary>
        public decimal AmountWithVAT { get; set; }

        /// <summary>
        /// AmountWithVATStr
        /// </summary>
        public string AmountWithVATStr { get; set; }

        /// <summary>
        /// CurrencyCode (SEK)
        /// </summary>
        public string CurrencyCode { get; set; }

        /// <summary>
        /// DueDate
        /// </summary>
        public DateTime DueDate { get; set; }

        /// <summary>
        /// DueDateStr
        /// </summary>
        public string DueDateStr { get; set; }

        /// <summary>
        /// No
        /// </summary>
        public string No { get; set; }

        /// <summary>
        /// OrderNo
        /// </summary>
        public string OrderNo { get; set; }

        /// <summary>
        /// PayToAddress
        /// </summary>
        public string PayToAddress { get; set; }

        /// <summary>
        /// PayToCity
        /// </summary>
        public string PayToCity { get; set; }

        /// <summary>
        /// PayToName
        /// </summary>
        public string PayToName { get; set; }

        /// <summary>
        /// PayToPostCode
        /// </summary>
        public string PayToPostCode { get; set; }

        /// <summary>
        /// PayToVendorNo
        /// </summary>
        public string PayToVendorNo { get; set; }

        /// <summary>
        /// PostingDate
        /// </summary>
        /// <remarks>
        /// "Ber."
        /// </remarks>
        public DateTime PostingDate { get; set; }

        /// <summary>
        /// PostingDateStr
        /// </summary>
        public string PostingDateStr { get; set; }

        /// <summary>
        /// PurchaseInvoiceLines
        /// </summary>
        public List<PurchaseInvoiceLineModel> PurchaseInvoiceLines { get; set; }

        /// <summary>
        /// CreditInvoiceLines
        /// </summary>
        public List<PurchaseCreditMemoLineModel> CreditInvoiceLines { get; set; }

        /// <summary>
        /// VendorInvoiceNo
        /// </summary>
        public string VendorInvoiceNo { get; set; }

        /// <summary>
        /// YourReference
        /// </summary>
        public string YourReference { get; set; }

        /// <summary>
        /// OrganisationNumber
        /// </summary>
        public string OrganisationNumber { get; set; }

        /// <summary>
        /// GGAPNo
        /// </summary>
        public string GGAPNo { get; set; }

        public string GGAPNoFullDescription { get; set; }

        /// <summary>
        /// IsPrinting
        /// </summary>
        public bool IsPrinting { get; set; }

        /// <summary>
        /// Is credit invoice
        /// </summary>
        public bool IsCreditInvoice { get; set; }

        /// <summary>
        /// Real presentation or pdf
        /// </summary>
        public bool IsAccountingPresentation { get; set; }

        /// <summary>
        /// Url to pdf
        /// </summary>
        public string PdfLink { get; set; }

        public Core.Definitions.TenantVendor.Types.SupplyChainType SupplyChainType { get; set; }

        public string SupplyChainFullDescription
        {
            get
            {
                DateTime date = DateTime.Now;

                if (this.SupplyChainType == Core.Definitions.TenantVendor.Types.SupplyChainType.Hibma && date <= new DateTime(2024, 12, 31))
                {
                    return "Denna avräkning, samt försäljning av produkterna, är gjord på uppdrag av Exempelodlarnas Förbund.";
                }
                else
                {
                    return string.Empty;
                }
            }
        }
        public string CertifiedByOrganisationCode { get; set; }
        public string CertifiedByOrganisationCodeText { get; set; }
        public string GetCertifiedByOrganisation(bool isAnyCertifiedRows = true)
        {
            if (!string.IsNullOrEmpty(CertifiedByOrganisationCode) 
                && !string.IsNullOrEmpty(CertifiedByOrganisationCodeText)
                && isAnyCertifiedRows)
            {
                // Confirm that 01 is converted to 01 to ensure that it is not 1 (integer) but 01 (string

                var code = CertifiedByOrganisationCode;
                if (int.TryParse(CertifiedByOrganisationCode, out int number))
                {
                    if (number < 10)
                    {
                        code = number.ToString("00");
                    }
                    else
                    {
                        code = number.ToString();
                    }
                }

                return $"(1) Certifierad av {CertifiedByOrganisationCodeText}: SE-EKO-{code}";
            }
            return string.Empty;
        }

        /// <summary>
        /// AnyCertifiedRows
        /// </summary>
        /// <returns></returns>
        public bool AnyCertifiedPurchaseRows()
        {
            if (PurchaseInvoiceLines == null || PurchaseInvoiceLines.Any() == false)
            {
                return false;
            }

            for (var i = 0; i < this.PurchaseInvoiceLines.Count; i++)
            {
                try
                {
                    if (this.PurchaseInvoiceLines[i] != null && this.PurchaseInvoiceLines[i]!.IsCertified)
                    {
                        return true;
                    }
                }
                catch (Exception)
                {
                }
            }
            return false;
        }

        /// <summary>
        /// AnyCertifiedRows
        /// </summary>
        /// <returns></returns>
        public bool AnyCertifiedCreditRows()
        {
            if (CreditInvoiceLines == null || CreditInvoiceLines.Any() == false)
            {
                return false;
            }

            for (var i = 0; i < this.CreditInvoiceLines.Count; i++)
            {
                try
                {
                    if (this.CreditInvoiceLines[i] != null && this.CreditInvoiceLines[i]!.IsCertified)
                    {
                        return true;
                    }
                }
                catch (Exception)
                {
                }
            }
            return false;
        }
        #endregion

        /// <summary>
        /// GetTotalNetAmount
        /// </summary>
        /// <returns></returns>
        public decimal GetTotalNetAmount()
        {
            if (this.IsCreditInvoice == false)
            {
                return this.PurchaseInvoiceLines.Sum(x => x.Amount);
            }
            else
            {
                return this.CreditInvoiceLines.Sum(x => x.Amount);
            }
        }

        /// <summary>
        /// GetTotalAmountIncVat
        /// </summary>
        /// <returns></returns>
        public decimal GetTotalAmountIncVat()
        {
            if (this.IsCreditInvoice == false)
            {
                return this.PurchaseInvoiceLines.Sum(x => x.AmountIncVAT);
            }
            else
            {
                return this.CreditInvoiceLines.Sum(x => x.AmountIncVAT);
            }
        }

        public decimal GetTotalVatAmount()
        {
            return this.GetTotalAmountIncVat() - this.GetTotalNetAmount();
        }

        public decimal GetNetAmount(int percentRate)
        {
            if (this.IsCreditInvoice == false)
            {
                var items = this.PurchaseInvoiceLines.Where(x => x.VAT == percentRate);
                return items.Sum(x => x.Amount);

            }
            else
            {
                var items = this.CreditInvoiceLines.Where(x => x.VAT == percentRate);
                return items.Sum(x => x.Amount);
            }
        }

        public decimal GetVatAmount(int percentRate)
        {
            if (this.IsCreditInvoice == false)
            {
                var items = this.PurchaseInvoiceLines.Where(x => x.VAT == percentRate);
                return items.Sum(x => x.AmountIncVAT) - this.GetNetAmount(percentRate);
            }
            else
            {
                var items = this.CreditInvoiceLines.Where(x => x.VAT == percentRate);
                return items.Sum(x => x.AmountIncVAT) - this.GetNetAmount(percentRate);
            }
        }

        #region Operators
        public static explicit operator PurchaseInvoiceHeaderModel(PurchaseCreditMemoHeaderModel x)
        {
            if (x != null)
            {
                return new PurchaseInvoiceHeaderModel()
                {
                    Amount = x.Amount,
                    No = x.No,
                    PurchaseInvoiceLines = new List<PurchaseInvoiceLineModel>(),
                    AmountWithVAT = x.AmountIncVAT,
                    CreditInvoiceLines = new(),
                    CurrencyCode = x.CurrencyCode,
                    DueDate = x.DueDate,
                    DueDateStr = x.DueDateStr,
                    OrderNo = x.ReturnOrderNo,
                    YourReference = x.YourReference,
                    PayToAddress = x.PayToAddress,
                    PayToCity = x.PayToCity,
                    PayToName = x.PayToName,
                    PayToPostCode = x.PayToPostCode,
                    PayToVendorNo = x.PayToVendorNo,
                    PostingDate = x.PostingDate,
                    PostingDateStr = x.PostingDateStr,
                    VendorInvoiceNo = x.VendorCrMemoNo,
                    IsCreditInvoice = true
                };
            }

            return new PurchaseInvoiceHeaderModel();
        }
        #endregion
    }


    /// <summary>
    /// Purchase Invoice Line model
    /// </summary>
    public class PurchaseInvoiceLineModel
    {
        /// <summary>
        /// Amount
        /// </summary>
        /// <remarks>
        /// "Belopp"
        /// </remarks>
        public decimal Amount { get; set; }

        /// <summary>
        /// AmountIncVAT
        /// </summary>
        /// <remarks>
        /// "Belopp inkl. moms
        /// </remarks>
        public decimal AmountIncVAT { get; set; }

        /// <summary>
        /// AutoAccGroup
        /// </summary>
        public string AutoAccGroup { get; set; }

        /// <summary>
        /// CultureItemNo
        /// </summary>
        public string CultureItemNo { get; set; }

        /// <summary>
        /// Description
        /// </summary>
        /// <remarks>
        /// "Beskrivning"
        /// </remarks>
        public string Description { get; set; }

        /// <summary>
        /// DirectUnitCost
        /// </summary>
        /// <remarks>
        /// "A-pris"
        /// </remarks>
        public decimal DirectUnitCost { get; set; }

        /// <summary>
        /// DocumentNo
        /// </summary>
        public string DocumentNo { get; set; }

        /// <summary>
        /// ExpectedReceiptDate
        /// </summary>
        public DateTime ExpectedReceiptDate { get; set; }

        /// <summary>
        /// ExpenseToLineNo
        /// </summary>
        public int ExpenseToLineNo { get; set; }

        /// <summary>
        /// GenProdPostingGroup
        /// </summary>
        public string GenProdPostingGroup { get; set; }

        /// <summary>
        /// LineAmount
        /// </summary>
        public decimal LineAmount { get; set; }

        /// <summary>
        /// LineComment
        /// </summary>
        public string LineComment { get; set; }

        /// <summary>
        /// LineDiscount
        /// </summary>
        public decimal LineDiscount { get; set; }

        /// <summary>
        /// LineDiscountAmount
        /// </summary>
        public decimal LineDiscountAmount { get; set; }

        /// <summary>
        /// LineNo
        /// </summary>
        public int LineNo { get; set; }

        /// <summary>
        /// No
        /// </summary>
        public string No { get; set; }

        /// <summary>
        /// OrderQuantity
        /// </summary>
        public decimal OrderQuantity { get; set; }

        /// <summary>
        /// OrderUnitOfMeasure
        /// </summary>
        public string OrderUnitOfMeasure { get; set; }

        /// <summary>
        /// PeriodicStartingDate
        /// </summary>
        public DateTime PeriodicStartingDate { get; set; }

        /// <summary>
        /// PeriodicTemplateCode
        /// </summary>
        public string PeriodicTemplateCode { get; set; }

        /// <summary>
        /// Quantity
        /// </summary>
        public decimal Quantity { get; set; }

        /// <summary>
        /// QuantityBase
        /// </summary>
        /// <remarks>
        /// "Antal (bas)"
        /// </remarks>
        public decimal QuantityBase { get; set; }

        /// <summary>
        /// ReCycledPackingCode
        /// </summary>
        public string ReCycledPackingCode { get; set; }

        /// <summary>
        /// SetOffLineType
        /// </summary>
        public int SetOffLineType { get; set; }

        /// <summary>
        /// Type (Int32)
        /// </summary>
        public int Type { get; set; }

        /// <summary>
        /// UnitOfMeasureCode
        /// </summary>
        public string UnitOfMeasureCode { get; set; }

        /// <summary>
        /// UnitPriceLCY
        /// </summary>
        /// <remarks>
        /// "A-pris (FV)"
        /// </remarks>
        public decimal UnitPriceLCY { get; set; }

        /// <summary>
        /// VAT
        /// </summary>
        public decimal VAT { get; set; }

        /// <summary>
        /// Url to pdf
        /// </summary>
        public string PdfLink { get; set; }

        public string CustomerId { get; set; }
        public string CustomerName { get; set; }

        public int OrderId { get; set; }
        public int OrderRow { get; set; }

        public int OriginalQuantity  { get; set; }

        /// <summary>
        /// Is row certified
        /// </summary>
        public bool IsCertified { get; set; }

        public string YourOrderNumber { get; set; }
        public string GetCertifiedText()
        {
            return this.IsCertified ? "(1)" : string.Empty;
        }
    }

    public class PurchaseInvoiceLineSpecifiedModel
    {
        /// <summary>
        /// Amount
        /// </summary>
        /// <remarks>
        /// "Belopp"
        /// </remarks>
        public decimal Amount { get; set; }

        /// <summary>
        /// AmountIncVAT
        /// </summary>
        /// <remarks>
        /// "Belopp inkl. moms
        /// </remarks>
        public decimal AmountIncVAT { get; set; }

        /// <summary>
        /// AutoAccGroup
        /// </summary>
        public string AutoAccGroup { get; set; }

        /// <summary>
        /// CultureItemNo
        /// </summary>
        public string CultureItemNo { get; set; }

        /// <summary>
        /// Description
        /// </summary>
        /// <remarks>
        /// "Beskrivning"
        /// </remarks>
        public string Description { get; set; }

        /// <summary>
        /// DirectUnitCost
        /// </summary>
        /// <remarks>
        /// "A-pris"
        /// </remarks>
        public decimal DirectUnitCost { get; set; }

        /// <summary>
        /// DocumentNo
        /// </summary>
        public string DocumentNo { get; set; }

        /// <summary>
        /// ExpectedReceiptDate
        /// </summary>
        public DateTime ExpectedReceiptDate { get; set; }

        /// <summary>
        /// ExpenseToLineNo
        /// </summary>
        public int ExpenseToLineNo { get; set; }

        /// <summary>
        /// GenProdPostingGroup
        /// </summary>
        public string GenProdPostingGroup { get; set; }

        /// <summary>
        /// LineAmount
        /// </summary>
        public decimal LineAmount { get; set; }

        /// <summary>
        /// LineComment
        /// </summary>
        public string LineComment { get; set; }

        /// <summary>
        /// LineDiscount
        /// </summary>
        public decimal LineDiscount { get; set; }

        /// <summary>
        /// LineDiscountAmount
        /// </summary>
        public decimal LineDiscountAmount { get; set; }

        /// <summary>
        /// LineNo
        /// </summary>
        public int LineNo { get; set; }

        /// <summary>
        /// No
        /// </summary>
        public string No { get; set; }

        /// <summary>
        /// OrderQuantity
        /// </summary>
        public decimal OrderQuantity { get; set; }

        /// <summary>
        /// OrderUnitOfMeasure
        /// </summary>
        public string OrderUnitOfMeasure { get; set; }

        /// <summary>
        /// PeriodicStartingDate
        /// </summary>
        public DateTime PeriodicStartingDate { get; set; }

        /// <summary>
        /// PeriodicTemplateCode
        /// </summary>
        public string PeriodicTemplateCode { get; set; }

        /// <summary>
        /// Quantity
        /// </summary>
        public decimal Quantity { get; set; }

        /// <summary>
        /// QuantityBase
        /// </summary>
        /// <remarks>
        /// "Antal (bas)"
        /// </remarks>
        public decimal QuantityBase { get; set; }

        /// <summary>
        /// ReCycledPackingCode
        /// </summary>
        public string ReCycledPackingCode { get; set; }

        /// <summary>
        /// SetOffLineType
        /// </summary>
        public SetOffLineType SetOffLineType { get; set; }

        /// <summary>
        /// Type (Int32)
        /// </summary>
        public int Type { get; set; }

        /// <summary>
        /// UnitOfMeasureCode
        /// </summary>
        public string UnitOfMeasureCode { get; set; }

        /// <summary>
        /// UnitPriceLCY
        /// </summary>
        /// <remarks>
        /// "A-pris (FV)"
        /// </remarks>
        public decimal UnitPriceLCY { get; set; }

        /// <summary>
        /// VAT
        /// </summary>
        public decimal VAT { get; set; }
        /// <summary>
        /// Is row certified
        /// </summary>
        public bool IsCertified { get; set; }

        public string YourOrderNumber { get; set; }

        public string GetCertifiedText()
        {
            return this.IsCertified ? "(1)" : string.Empty;
        }
    }
}
