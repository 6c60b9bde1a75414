/*
 * Plain holder of one returned line from the ERP, stored per vendor in VendorInfo.ReturnShipments.
 * ReturnReasonCode names the line's reason; the reasons themselves are kept beside these lines in
 * VendorInfo.ReturnReasons. FontAwesomeIcon holds a Font Awesome icon name, and IconDescription
 * holds its text.
 */
namespace PelveTix.VendorExtraNet.Core.Erp.Models;

/// <summary>
/// A returned line: quantities are negative, the amount positive.
/// </summary>
public class ReturnShipmentsErpModel
{
    public string BuyFromVendorNo { get; set; }
    public string Description { get; set; }
    public string DocumentNo { get; set; }
    public decimal LineAmountLcy { get; set; }
    public int LineNo { get; set; }
    public string No { get; set; }
    public decimal OrderQtyShipped { get; set; }
    public string OrderUnitofMeasure { get; set; }
    public decimal Quantity { get; set; }
    public DateTime RequestedDeliveryDate { get; set; }
    public string ReturnReasonCode { get; set; }
    public string UnitOfMeasure { get; set; }
    public decimal UnitPriceLcy { get; set; }
    public string FontAwesomeIcon { get; set; }
    public string IconDescription { get; set; }
}
