// Stand-in for iText 7's iText.Kernel.Pdf.PdfPage (iText is not served here): one page of the PdfSharpCore document.
using iText.Kernel.Geom;
using SharpPdf = PdfSharpCore.Pdf;

namespace iText.Kernel.Pdf
{
    public class PdfPage
    {
        private readonly Rectangle _pageSize;

        internal PdfPage(PdfDocument document, SharpPdf.PdfPage page, Rectangle pageSize)
        {
            Document = document;
            Page = page;
            _pageSize = pageSize;
        }

        internal PdfDocument Document { get; }

        internal SharpPdf.PdfPage Page { get; }

        public Rectangle GetPageSize() => new Rectangle(_pageSize.GetX(), _pageSize.GetY(), _pageSize.GetWidth(), _pageSize.GetHeight());
    }
}
