// Stand-in for iText 7's iText.Layout.Document (iText is not served here): the content of a PdfDocument.
// Close() lays the paragraphs and tables out top-down on pages of the PdfDocument's default size within the
// margins (36 pt each, as iText's default), starting a new page when the next line or table row does not fit,
// and then closes the PdfDocument (which fires its END_PAGE handlers and writes the PDF).
using iText.Kernel.Pdf;
using iText.Kernel.Pdf.Canvas;
using iText.Layout.Element;

namespace iText.Layout
{
    public class Document
    {
        private readonly PdfDocument _pdfDocument;
        private readonly List<object> _elements = new List<object>();
        private readonly float _topMargin = 36;
        private readonly float _rightMargin = 36;
        private readonly float _leftMargin = 36;
        private float _bottomMargin = 36;

        internal Document(PdfDocument pdfDocument)
        {
            _pdfDocument = pdfDocument;
        }

        public float GetLeftMargin() => _leftMargin;

        public float GetRightMargin() => _rightMargin;

        public float GetBottomMargin() => _bottomMargin;

        public void SetBottomMargin(float bottomMargin)
        {
            _bottomMargin = bottomMargin;
        }

        public void Close()
        {
            var pageSize = _pdfDocument.GetDefaultPageSize();
            var left = _leftMargin;
            var width = pageSize.GetWidth() - _leftMargin - _rightMargin;
            var bottom = pageSize.GetHeight() - _bottomMargin;
            var canvas = new PdfCanvas(_pdfDocument.AddNewPage());
            var y = _topMargin;

            void MakeRoom(float height)
            {
                if (y + height > bottom && y > _topMargin)
                {
                    canvas.Dispose();
                    canvas = new PdfCanvas(_pdfDocument.AddNewPage());
                    y = _topMargin;
                }
            }

            foreach (var element in _elements)
            {
                if (element is Paragraph paragraph)
                {
                    y += paragraph.MarginTop;
                    foreach (var line in ElementRenderer.LayoutParagraph(canvas, paragraph, ElementRenderer.DefaultFontSize, width))
                    {
                        MakeRoom(line.Height);
                        canvas.ShowText(line.Text, line.Font, left, y);
                        y += line.Height;
                    }

                    y += paragraph.MarginBottom;
                }
                else if (element is Table table)
                {
                    y += table.MarginTop;
                    var layout = ElementRenderer.LayoutTable(canvas, table, width, ElementRenderer.DefaultFontSize);
                    foreach (var row in layout.Rows)
                    {
                        MakeRoom(row.Height);
                        layout.DrawRow(canvas, row, left, y);
                        y += row.Height;
                    }

                    y += table.MarginBottom;
                }
            }

            canvas.Dispose();
            _pdfDocument.Close();
        }

        internal void Add(object element)
        {
            _elements.Add(element);
        }
    }
}
