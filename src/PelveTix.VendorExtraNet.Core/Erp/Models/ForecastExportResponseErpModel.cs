namespace PelveTix.VendorExtraNet.Core.Erp.Models;

/// <summary>
/// The answer to an export: the forecasts of the weeks asked for, one entry per article and week.
/// </summary>
public class ForecastExportResponseErpModel
{
    public List<ForecastResponseErpModel> Forecasts { get; set; } = new();
}
