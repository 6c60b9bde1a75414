/*
 * Row shapes for freight PDF output: a base item, a separate header shape, and a freight item that
 * adds nullable pallet counts plus string forms of them for printing. Each string property shows
 * "-" when its count is null, otherwise the count rounded to a whole number.
 */
namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.ViewModels.FreightDocument
{
    public class PdfDocumentItemModel
    {
        public DateTime ShipmentDate { get; set; }
        public string DocumentNo { get; set; }
        public string ShipToName { get; set; }
        public string ArticleId { get; set; }
        public string ArticleDescription { get; set; }
    }

    /// <summary>
    /// Not derived from PdfDocumentItemModel, though it repeats three of its fields.
    /// </summary>
    public class PdfDocumentModel
    {
        public string DocumentNo { get; set; }
        public DateTime ShipmentDate { get; set; }
        public string ShipToName { get; set; }
    }

    public class PdfFreightDocumentItemModel : PdfDocumentItemModel
    {
        public decimal? QtyEURPallets { get; set; }
        public decimal? QtyGreyPlasticPallets { get; set; }
        public decimal? QtyPalletsOnTruck { get; set; }

        public string QtyEURPalletsStr
        {
            get
            {
                if(QtyEURPallets == null)
                {
                    return "-";
                }

                // Math.Round on a decimal uses banker's rounding by default, so 2.5 prints as 2
                // and 3.5 as 4; ToString follows the current culture.
                return Math.Round(QtyEURPallets.Value, 0).ToString();
            }
        }
        public string QtyGreyPlasticPalletsStr
        {
            get
            {
                if (QtyGreyPlasticPallets == null)
                {
                    return "-";
                }

                return Math.Round(QtyGreyPlasticPallets.Value, 0).ToString();
            }
        }
        public string QtyPalletsOnTruckStr
        {
            get
            {
                if (QtyPalletsOnTruck == null)
                {
                    return "-";
                }

                return Math.Round(QtyPalletsOnTruck.Value, 0).ToString();
            }
        }
        public string GoodsReceiversReference { get; set; }
        public string FreightNr { get; set; }
    }
}
