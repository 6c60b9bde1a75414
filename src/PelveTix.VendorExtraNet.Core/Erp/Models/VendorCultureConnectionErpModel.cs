namespace PelveTix.VendorExtraNet.Core.Erp.Models;

/// <summary>
/// A culture (e.g. TO, tomatoes) that a vendor grows.
/// </summary>
public class VendorCultureConnectionErpModel
{
    public string CultureId { get; set; }
    public string CultureName { get; set; }
}
