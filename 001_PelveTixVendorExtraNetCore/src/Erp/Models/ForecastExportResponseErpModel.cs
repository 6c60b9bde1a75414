namespace PelveTix.VendorExtraNet.Core.Erp.Models;

/// <summary>
/// It has no members; it only signals that the export call returned.
/// </summary>
public class ForecastExportResponseErpModel
{
}
