/*
 * Country code and name; TestableErpService looks a country up by matching Id.
 */
namespace PelveTix.VendorExtraNet.Core.Erp.Models;

public class CountryErpModel
{
    public string Id { get; set; }
    public string Name { get; set; }
}
