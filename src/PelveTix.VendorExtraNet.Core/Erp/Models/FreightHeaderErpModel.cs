/*
 * The stored freight note in the test data. GetFreightDocument, the freight PDF and the date lists
 * read it. GetFreightHeaderByNo returns the stored instance itself. UpdateQuantityFreightDocument
 * overwrites the three pallet counts in place.
 */
namespace PelveTix.VendorExtraNet.Core.Erp.Models;

public class FreightHeaderErpModel
{
    public string FreightDocumentNumber { get; set; }
    public string ShipToName { get; set; }
    public string ShipToAddress { get; set; }
    public string ShipToCity { get; set; }
    public string ShipToPostCode { get; set; }
    public string SenderNo { get; set; }
    public string Sender { get; set; }
    public string SenderAddress { get; set; }
    public string SenderCity { get; set; }
    public string SenderPostCode { get; set; }
    /// <summary>
    /// The day lists and GetFreightDocumentsPdf use only the date part, so two notes on the same
    /// day appear under one date.
    /// </summary>
    public DateTime RequestedShipmentDate { get; set; }
    public decimal QtyEURPallets { get; set; }
    public decimal QtyGreyPlasticPallets { get; set; }
    public decimal QtyPalletsOnTruck { get; set; }
    public string ShippingAgentCode { get; set; }
    public string DispatcherName { get; set; }
    public string GoodsReceiversReference { get; set; }
    public string FreightNr { get; set; }
}
