namespace PelveTix.VendorExtraNet.Core.Erp.Models;

/// <summary>
/// A sub-culture of one of a vendor's cultures.
/// </summary>
public class VendorSubCultureConnectionErpModel
{
    public string CultureId { get; set; }
    public string SubCultureId { get; set; }
    public string SubCultureName { get; set; }
}
