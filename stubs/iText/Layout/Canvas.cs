// Stand-in for iText 7's iText.Layout.Canvas (iText is not served here): draws elements into a rectangle of an
// existing page (iText coordinates, origin bottom left), from the rectangle's top down; rows that no longer fit
// inside the rectangle are left out, as iText leaves out what does not fit.
using iText.Kernel.Geom;
using iText.Kernel.Pdf;
using iText.Kernel.Pdf.Canvas;
using iText.Layout.Element;

namespace iText.Layout
{
    public class Canvas
    {
        private readonly PdfPage _page;
        private readonly float _left;
        private readonly float _width;
        private readonly float _bottom;
        private float _y;
        private PdfCanvas _pdfCanvas;

        public Canvas(PdfPage page, Rectangle rootArea)
        {
            _page = page;
            var pageHeight = page.GetPageSize().GetHeight();
            _left = rootArea.GetX();
            _width = rootArea.GetWidth();
            _y = pageHeight - rootArea.GetY() - rootArea.GetHeight();
            _bottom = pageHeight - rootArea.GetY();
        }

        public Canvas Add(Table table)
        {
            _pdfCanvas ??= new PdfCanvas(_page);
            _y += table.MarginTop;
            var layout = ElementRenderer.LayoutTable(_pdfCanvas, table, _width, ElementRenderer.DefaultFontSize);
            foreach (var row in layout.Rows)
            {
                if (_y + row.Height > _bottom + 0.01f)
                {
                    break;
                }

                layout.DrawRow(_pdfCanvas, row, _left, _y);
                _y += row.Height;
            }

            _y += table.MarginBottom;
            return this;
        }

        public void Close()
        {
            _pdfCanvas?.Dispose();
            _pdfCanvas = null;
        }
    }
}
