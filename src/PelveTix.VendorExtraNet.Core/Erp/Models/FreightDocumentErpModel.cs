/*
 * The freight note returned by GetFreightDocument. TestableErpService copies it field by field
 * from the stored FreightHeaderErpModel, taking ShipmentDate from RequestedShipmentDate.
 * Reference, dispatcher and freight number are not carried over.
 */
namespace PelveTix.VendorExtraNet.Core.Erp.Models;

public class FreightDocumentErpModel
{
    public string No { get; set; }
    public string Sender { get; set; }
    public string SenderNo { get; set; }
    public string SenderAddress { get; set; }
    public string SenderPostCode { get; set; }
    public string SenderCity { get; set; }
    public string ShipToName { get; set; }
    public string ShipToAddress { get; set; }
    public string ShipToPostCode { get; set; }
    public string ShipToCity { get; set; }
    public string ShippingAgentCode { get; set; }
    /// <summary>
    /// UpdateQuantityFreightDocument writes whole numbers into the header these come from.
    /// </summary>
    public decimal QtyEURPallets { get; set; }
    public decimal QtyGreyPlasticPallets { get; set; }
    public decimal QtyPalletsOnTruck { get; set; }
    public DateTime ShipmentDate { get; set; }
}
