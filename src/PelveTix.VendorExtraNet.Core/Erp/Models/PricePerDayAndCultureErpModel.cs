/*
 * One priced order line for a day and culture. TestableErpService keeps the lines whose
 * ExpectedReceiptDate day is in range and whose CultureId and ArticleId match the culture and
 * sub-culture codes. It returns the stored instances, so a caller that must change a line should
 * change a Clone.
 */
using PelveTix.VendorExtraNet.Core.Definitions;

namespace PelveTix.VendorExtraNet.Core.Erp.Models;

public class PricePerDayAndCultureErpModel : IEntityCloneable
{
    public string CultureId { get; set; }
    public string VendorId { get; set; }
    public string OrderNumber { get; set; }
    public int LineNumber { get; set; }
    public DateTime ExpectedReceiptDate { get; set; }
    public string ArticleDescription { get; set; }
    public int Quantity { get; set; }
    public int QtyPerUnitOfMeasure { get; set; }
    public decimal DirectUnitCost { get; set; }
    public string UnitOfMeasureCode { get; set; }
    public decimal LineAmount { get; set; }
    public int OrderQty { get; set; }
    public string ArticleId { get; set; }
    public string PalletTypeDescription { get; set; }
    public string OrderUnitOfMeasure { get; set; }
    /// <summary>
    /// These text forms sit beside the numeric and date values; nothing in this class keeps them in
    /// step with LineAmount, ExpectedReceiptDate or DirectUnitCost.
    /// </summary>
    public string LineAmountTwoDecimals { get; set; }
    public string ExpectedReceiptDateStr { get; set; }
    public string DirectUnitCostStr { get; set; }
    public string CustomerId { get; set; }
    public string CustomerName { get; set; }
    public string SortName { get; set; }

    /// <summary>
    /// MemberwiseClone copies every property. Since all of them are strings, numbers or DateTimes,
    /// changing the copy's properties leaves the original untouched.
    /// </summary>
    public virtual object Clone()
    {
        return MemberwiseClone();
    }
}
