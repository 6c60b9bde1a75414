// Stand-in for iText 7's iText.Kernel.Events.PdfDocumentEvent (iText is not served here):
// the event a PdfDocument fires for each of its pages when it closes.
using iText.Kernel.Pdf;

namespace iText.Kernel.Events
{
    public class PdfDocumentEvent : Event
    {
        public const string END_PAGE = "EndPdfPage";

        private readonly PdfPage _page;

        internal PdfDocumentEvent(string type, PdfPage page)
            : base(type)
        {
            _page = page;
        }

        public PdfDocument GetDocument() => _page.Document;

        public PdfPage GetPage() => _page;
    }
}
