/*
 * One row per EAN covering three consecutive ISO weeks, each week a numbered field set. Week holds
 * yyyyww. For example, startWeek 202452 gives 202452, 202501 and 202502. A week with no stored
 * forecast shows zeros, and Left is Forecast minus Booked and Ordered.
 */
namespace PelveTix.VendorExtraNet.Core.Erp.Models;

public class ForecastLineErpModel
{
    public string Ean { get; set; }
    public string ArticleDescription { get; set; }
    public int Week1 { get; set; }
    public int Forecast1 { get; set; }
    public int Booked1 { get; set; }
    public int Ordered1 { get; set; }
    public int Left1 { get; set; }
    public int Week2 { get; set; }
    public int Forecast2 { get; set; }
    public int Booked2 { get; set; }
    public int Ordered2 { get; set; }
    public int Left2 { get; set; }
    public int Week3 { get; set; }
    public int Forecast3 { get; set; }
    public int Booked3 { get; set; }
    public int Ordered3 { get; set; }
    public int Left3 { get; set; }
}
