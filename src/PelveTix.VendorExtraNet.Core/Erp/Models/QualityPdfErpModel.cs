/*
 * One quality report. GetQualityPdfBytes finds it by DocumentNo, and GetQualityListPdf by
 * ShipmentDate's day.
 */
namespace PelveTix.VendorExtraNet.Core.Erp.Models;

public class QualityPdfErpModel
{
    public string DocumentNo{ get; set; }
    public DateTime ShipmentDate { get; set; }
    public string ShipToName { get; set; }
    public string ArticleId { get; set; }
    public string ArticleDescription { get; set; }

}
