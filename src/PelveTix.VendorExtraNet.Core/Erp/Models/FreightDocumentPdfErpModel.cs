/*
 * One list entry per freight document for a chosen shipment day.
 */
namespace PelveTix.VendorExtraNet.Core.Erp.Models;

public class FreightDocumentPdfErpModel
{
    public string DocumentNo { get; set; }
    public DateTime ShipmentDate { get; set; }
    public string ShipToName { get; set; }
}
