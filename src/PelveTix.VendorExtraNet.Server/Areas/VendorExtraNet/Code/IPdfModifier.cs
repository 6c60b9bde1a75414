using iText.Kernel.Pdf;
using iText.Layout;

namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Code
{
    /// <summary>
    /// Changes a PDF made by PdfPrinter, e.g. adds a company footer; chosen by its type name.
    /// </summary>
    public interface IPdfModifier
    {
        void Modify(ref Document document, ref PdfDocument pdfDocument);
    }
}
