namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.ViewModels.PurchaseInvoice
{
    /// <summary>
    /// A credit memo line: the same fields as an invoice line.
    /// </summary>
    public class PurchaseCreditMemoLineModel : PurchaseInvoiceLineModel
    {
    }
}
