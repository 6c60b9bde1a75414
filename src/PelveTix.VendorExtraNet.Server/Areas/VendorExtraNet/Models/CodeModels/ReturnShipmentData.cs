using PelveTix.VendorExtraNet.Core.Erp.Models;

namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.CodeModels
{
    /// <summary>
    /// A return shipment line as the page service reads it from the ERP.
    /// </summary>
    public class ReturnShipmentData : ReturnShipmentsErpModel
    {
    }
}
