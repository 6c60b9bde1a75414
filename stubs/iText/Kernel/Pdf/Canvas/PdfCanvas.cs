// Stand-in for iText 7's iText.Kernel.Pdf.Canvas (iText is not served here): the drawing surface of one page,
// a PdfSharpCore XGraphics appended to the page's content. Coordinates are points from the page's top left.
using PdfSharpCore.Drawing;

namespace iText.Kernel.Pdf.Canvas
{
    internal sealed class PdfCanvas : IDisposable
    {
        private readonly XGraphics _graphics;

        internal PdfCanvas(PdfPage page)
        {
            _graphics = XGraphics.FromPdfPage(page.Page, XGraphicsPdfPageOptions.Append);
        }

        internal float MeasureWidth(string text, XFont font) => (float)_graphics.MeasureString(text, font).Width;

        internal void ShowText(string text, XFont font, float x, float top)
        {
            _graphics.DrawString(text, font, XBrushes.Black, x, top, XStringFormats.TopLeft);
        }

        internal void DrawLine(float lineWidth, float x1, float y1, float x2, float y2)
        {
            _graphics.DrawLine(new XPen(XColors.Black, lineWidth), x1, y1, x2, y2);
        }

        public void Dispose() => _graphics.Dispose();
    }
}
