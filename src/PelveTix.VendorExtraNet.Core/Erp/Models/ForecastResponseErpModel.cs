/*
 * One article's figures for one yyyyww week. TestableErpService sets Left to Forecast minus Booked
 * and Ordered.
 */
namespace PelveTix.VendorExtraNet.Core.Erp.Models;

public class ForecastResponseErpModel
{
    public int Week { get; set; }
    public string Ean { get; set; }
    public int Forecast { get; set; }
    public int Ordered { get; set; }
    public int Booked { get; set; }
    public int Left { get; set; }
}
