namespace PelveTix.VendorExtraNet.Core.Erp.Models;

/// <summary>
/// A vendor that the source vendor may act as.
/// </summary>
public class VendorToVendorConnectionErpModel
{
    public string VendorId { get; set; }
    public string VendorName { get; set; }
}
