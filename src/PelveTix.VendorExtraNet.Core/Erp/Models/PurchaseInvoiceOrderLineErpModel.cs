/*
 * Carries the fields of one purchase invoice order line as plain settable properties: article,
 * quantities and units, prices, discounts, VAT, posting groups, dates and the customer order it
 * links to. GetCertifiedText turns the certified flag into a short text marker.
 */
using System;
using PelveTix.VendorExtraNet.Core.Erp.Types;

namespace PelveTix.VendorExtraNet.Core.Erp.Models;

public class PurchaseInvoiceOrderLineErpModel
{
    public string HeaderId { get; set; }
    public int LineId { get; set; }
    public string ArticleId { get; set; }
    public string ArticleName { get; set; }
    public decimal QuantityBase { get; set; }
    public decimal OrderQuantity { get; set; }
    public string OrderUnitOfMeasure { get; set; }
    public decimal Quantity { get; set; }
    public string UnitOfMeasureCode { get; set; }
    public decimal DirectUnitCost { get; set; }
    public decimal UnitPriceLCY { get; set; }
    public decimal LineAmount { get; set; }
    public decimal LineDiscountPercentage { get; set; }
    public decimal LineDiscountAmount { get; set; }
    public string AutoAccGroup { get; set; }
    public string PeriodicTemplateId { get; set; }
    public DateTime PeriodicStartingDate { get; set; }
    public decimal Amount { get; set; }
    public decimal AmountIncludingVAT { get; set; }
    public DateTime ExpectedReceiptDate { get; set; }
    public decimal VATInPercentage { get; set; }
    public string GenProdPostingGroup { get; set; }
    public string CultureItemId { get; set; }
    /// <summary>
    /// Type is kept as a raw int, while SetOffLineType on the next line is stored as the enum
    /// itself.
    /// </summary>
    public int Type { get; set; }
    public SetOffLineType SetOffLineType { get; set; }
    public string ReCycledPackingId { get; set; }
    public int ExpenseToLineNo { get; set; }
    public string LineComment { get; set; }
    public string CustomerId { get; set; }
    public string CustomerName { get; set; }
    public int OrderId { get; set; }
    public int OrderRow { get; set; }
    public int OriginalQuantity { get; set; }
    public bool IsCertified { get; set; }
    public string YourOrderNumber { get; set; }

    /// <summary>
    /// Returns "(1)" when IsCertified is true and an empty string otherwise, so a caller can append
    /// the result to other text without a null check.
    /// </summary>
    public string GetCertifiedText()
    {
        if (IsCertified)
        {
            return "(1)";
        }

        return string.Empty;
    }

    /// <summary>
    /// Converts a raw int to SetOffLineType by a direct cast, with ErrorNotImplemented as the value
    /// returned from the catch branch.
    /// </summary>
    private SetOffLineType ConvertToSetOffLineType(int setOffLineTypeValue)
    {
        try
        {
            return (SetOffLineType)setOffLineTypeValue;
        }
        catch (Exception)
        {

            return SetOffLineType.ErrorNotImplemented;
        }

    }
}
