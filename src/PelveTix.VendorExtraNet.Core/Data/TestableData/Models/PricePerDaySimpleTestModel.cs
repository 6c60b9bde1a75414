/*
 * Holds one article's description, ids and unit cost: the per-article input that
 * TestableDataHelper expands into daily purchase lines.
 */
namespace PelveTix.VendorExtraNet.Core.Data.TestableData.Models
{
    public class PricePerDaySimpleTestModel
    {
        public string Description { get; set; }
        public string ArticleId { get; set; }
        public string CultureId { get; set; }
        public decimal DirectUnitCost { get; set; }
    }
}
