/*
 * Draws a fixed block of company details at the foot of a PDF page each time an iText document
 * event reaches this handler. The handler builds a seven-column table with three rows: a title row
 * spanning all columns with a top rule, a row of labels, and a row of values. It then places the
 * table on a canvas anchored at the document's bottom margin. The Document passed to the
 * constructor supplies only margins; the table is drawn straight onto the page rather than through
 * the Document's layout flow.
 */
using iText.IO.Font;
using iText.IO.Image;
using iText.Kernel.Events;
using iText.Kernel.Font;
using iText.Kernel.Geom;
using iText.Kernel.Pdf.Canvas;
using iText.Layout;
using iText.Layout.Borders;
using iText.Layout.Element;
using iText.Layout.Properties;

namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Code
{
    /// <summary>
    /// Each HandleEvent call rebuilds the whole table, so no layout state carries over from one
    /// page to the next.
    /// </summary>
    public class MiriTecInformationFooter : IEventHandler
    {
        /// <summary>
        /// Read only for its margins, which are fetched fresh on every event, so margin changes
        /// made before a page is finished are picked up.
        /// </summary>
        private readonly Document _doc;

        public MiriTecInformationFooter(Document doc)
        {
            _doc = doc;
        }

        public void HandleEvent(Event @event)
        {
            // The cast throws if the event is not a PdfDocumentEvent, so the handler should only
            // be registered for page-level document events.
            PdfDocumentEvent docEvent = (PdfDocumentEvent)@event;
            var page = docEvent.GetPage();
            var pageSize = page.GetPageSize();

            // Table for footer content
            Table table = new Table(7);
            // The width is fixed to the A4 width, not taken from the page size read above, so it
            // stays the same whatever size the page is.
            table.SetWidth(iText.Kernel.Geom.PageSize.A4.GetWidth());
            table.SetMarginTop(0);
            table.SetHorizontalAlignment(HorizontalAlignment.CENTER);
            table.SetFontSize(9);
            table.StartNewRow();
            // Colspan 7 makes the title fill the whole first row, and its top border draws the
            // rule separating the footer from the body.
            var cell = new Cell(0, 7)
                  .Add(new Paragraph("Exempelhandeln Norden"))
                  .SetHorizontalAlignment(HorizontalAlignment.LEFT)
                  .SetFontSize(12)
                  .SetBorder(null)
                  .SetBorderTop(new SolidBorder(1))
                  .SetPaddingTop(10)
                  .SetPaddingLeft(10)
                  .SetPaddingBottom(6);

            table.AddCell(cell);
            table.StartNewRow();

            // Labels are added left to right, and each label's left padding (10, 20, 0, 5, 10, 10)
            // is repeated on the value beneath it, keeping the columns visually aligned.
            cell = new Cell();
            cell.Add(new Paragraph("Exempelgatan 1"))
               .SetHorizontalAlignment(HorizontalAlignment.LEFT)
                 .SetPaddingLeft(10)
                 .SetBorder(null);
            table.AddCell(cell);
            cell = new Cell();
            cell.Add(new Paragraph("Tel"))
               .SetHorizontalAlignment(HorizontalAlignment.LEFT)
                 .SetPaddingLeft(20)
                 .SetBorder(null);
            table.AddCell(cell);

            cell = new Cell();
            cell.Add(new Paragraph("Email"))
               .SetHorizontalAlignment(HorizontalAlignment.LEFT)
                 .SetPaddingLeft(0)
                 .SetBorder(null);
            table.AddCell(cell);
            cell = new Cell();
            cell.Add(new Paragraph("Bankgiro"))
               .SetHorizontalAlignment(HorizontalAlignment.LEFT)
                 .SetPaddingLeft(5)
                 .SetBorder(null);
            table.AddCell(cell);

            cell = new Cell();
            cell.Add(new Paragraph("Styrelsens säte"))
               .SetHorizontalAlignment(HorizontalAlignment.LEFT)
                 .SetPaddingLeft(10)
                 .SetBorder(null);
            table.AddCell(cell);
            cell = new Cell();
            cell.Add(new Paragraph("Org.nr/F-skatt"))
               .SetHorizontalAlignment(HorizontalAlignment.LEFT)
                 .SetPaddingLeft(10)
                 .SetBorder(null);
            table.AddCell(cell);

            // The values follow in the same order as the labels, so reordering one row without the
            // other misplaces every column.
            table.StartNewRow();
            cell = new Cell();
            cell.Add(new Paragraph("123 45 Exempelstad"))
                     .SetHorizontalAlignment(HorizontalAlignment.LEFT)
                  .SetPaddingLeft(10)
                  .SetBorder(null);
            table.AddCell(cell);

            cell = new Cell();

            cell.Add(new Paragraph("000-000 00 00"))
                   .SetHorizontalAlignment(HorizontalAlignment.LEFT)
                  .SetPaddingLeft(20)
                  .SetBorder(null);
            table.AddCell(cell);

            cell = new Cell();
            cell.Add(new Paragraph("handel@exempel.example"))
                   .SetHorizontalAlignment(HorizontalAlignment.LEFT)
                  .SetPaddingLeft(0)
                  .SetBorder(null);
            table.AddCell(cell);

            cell = new Cell();
            cell.Add(new Paragraph("000-0002"))
                 .SetHorizontalAlignment(HorizontalAlignment.LEFT)
                  .SetPaddingLeft(5)
                  .SetBorder(null);
            table.AddCell(cell);
            cell = new Cell();
            cell.Add(new Paragraph("Exempelstad"))
                 .SetHorizontalAlignment(HorizontalAlignment.LEFT)
                  .SetPaddingLeft(10)
                  .SetBorder(null);
            table.AddCell(cell);

            cell = new Cell();
            cell.Add(new Paragraph("SE000000000201"))
                .SetHorizontalAlignment(HorizontalAlignment.LEFT)
                  .SetPaddingLeft(10)
                  .SetBorder(null);
            table.AddCell(cell);

            // Calculate footer position and width
            float footerY = _doc.GetBottomMargin();
            // For example, a 595-point-wide page with 36-point side margins gives 595 − 36 − 36 =
            // 523 points.
            float footerWidth = pageSize.GetWidth() - _doc.GetRightMargin() - _doc.GetLeftMargin();

            PdfFont font = null;
            try
            {
                font = iText.Kernel.Font.PdfFontFactory.CreateFont("Helvetica-Oblique");
            }
            catch (System.IO.IOException)
            {
            }

            // Create a canvas for footer
            var canvas = new Canvas(docEvent.GetPage(), new Rectangle(0, footerY, footerWidth, 80));
            canvas.Add(table);
            // Closing finishes the canvas's layout on this page; anything added to the canvas
            // after this call is not drawn.
            canvas.Close();
        }
    }
}
