// Stand-in for iText 7's iText.Kernel.Pdf.PdfDocument (iText is not served here): a PdfSharpCore document
// with iText's default page size and event handlers. On close it fires END_PAGE for every page, then writes
// the PDF uncompressed (so its text stays readable in the bytes) to the PdfWriter's stream and closes that.
using iText.Kernel.Events;
using iText.Kernel.Geom;
using PdfSharpCore.Drawing;
using SharpPdf = PdfSharpCore.Pdf;

namespace iText.Kernel.Pdf
{
    public class PdfDocument
    {
        private readonly PdfWriter _writer;
        private readonly SharpPdf.PdfDocument _document = new SharpPdf.PdfDocument();
        private readonly List<PdfPage> _pages = new List<PdfPage>();
        private readonly Dictionary<string, List<IEventHandler>> _handlers = new Dictionary<string, List<IEventHandler>>();
        private PageSize _defaultPageSize = PageSize.A4;
        private bool _closed;

        public PdfDocument(PdfWriter writer)
        {
            _writer = writer;
            _document.Options.CompressContentStreams = false;
            _document.Options.NoCompression = true;
        }

        public void SetDefaultPageSize(PageSize pageSize)
        {
            _defaultPageSize = pageSize;
        }

        public void AddEventHandler(string type, IEventHandler handler)
        {
            if (!_handlers.TryGetValue(type, out var handlers))
            {
                handlers = new List<IEventHandler>();
                _handlers[type] = handlers;
            }

            handlers.Add(handler);
        }

        internal PageSize GetDefaultPageSize() => _defaultPageSize;

        internal PdfPage AddNewPage()
        {
            var page = _document.AddPage();
            page.Width = XUnit.FromPoint(_defaultPageSize.GetWidth());
            page.Height = XUnit.FromPoint(_defaultPageSize.GetHeight());
            var pdfPage = new PdfPage(this, page, new Rectangle(0, 0, _defaultPageSize.GetWidth(), _defaultPageSize.GetHeight()));
            _pages.Add(pdfPage);
            return pdfPage;
        }

        internal void Close()
        {
            if (_closed)
            {
                return;
            }

            _closed = true;
            // A document with no pages gets one blank page here and is saved, unlike iText, which
            // throws on closing a document that has no pages.
            if (_pages.Count == 0)
            {
                AddNewPage();
            }

            foreach (var page in _pages)
            {
                DispatchEvent(new PdfDocumentEvent(PdfDocumentEvent.END_PAGE, page));
            }

            _document.Save(_writer.GetOutputStream(), true);
        }

        private void DispatchEvent(Event @event)
        {
            if (_handlers.TryGetValue(@event.Type, out var handlers))
            {
                foreach (var handler in handlers)
                {
                    handler.HandleEvent(@event);
                }
            }
        }
    }
}
