/*
 * Removes the layout's bottom margin and registers MiriTecInformationFooter to run at the end of
 * every page; PdfPrinter applies it when its full type name is requested.
 */
using iText.Kernel.Events;
using iText.Kernel.Pdf;
using iText.Kernel.Pdf.Canvas.Parser.Filter;
using iText.Layout;
using iText.Layout.Properties;

namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Code
{
    public class MGCompanyFooterPdfModifier : IPdfModifier
    {
        public void Modify(ref Document document, ref PdfDocument pdfDocument)
        {
            document.SetBottomMargin(0f);
            pdfDocument.AddEventHandler(PdfDocumentEvent.END_PAGE, new MiriTecInformationFooter(document));
        }
    }
}
