// Stand-in for iText 7's layout renderers (iText is not served here): wraps paragraphs into lines and sizes
// tables for Document and Canvas. Columns get widths from their content within the table's width, as iText's
// default (auto) table layout does; words too long for their column are broken.
using iText.IO.Font;
using iText.Kernel.Pdf.Canvas;
using iText.Layout.Element;
using iText.Layout.Properties;
using PdfSharpCore.Drawing;

namespace iText.Layout
{
    /// <summary>
    /// Lays out a table in two passes. First, ColumnWidths fixes one width per column from each
    /// cell's minimum width (its widest word) and preferred width (its widest unbroken line), with
    /// padding added to both; cells spanning one column are measured first, then spanning cells
    /// spread whatever is still missing evenly over their columns. Those widths are then fitted to
    /// the table width: preferred widths scaled up when they fit, a blend between minimum and
    /// preferred widths when only the minimums fit, and minimums scaled down otherwise. Second,
    /// each cell's paragraphs are wrapped to its inner width, and each row is as tall as its
    /// tallest cell. TableLayout.DrawRow draws one row at the top position its caller passes, with
    /// y growing downward.
    /// </summary>
    internal static class ElementRenderer
    {
        internal const float DefaultFontSize = 12;
        private const float LineHeightFactor = 1.2f;

        internal static List<TextLine> LayoutParagraph(PdfCanvas canvas, Paragraph paragraph, float inheritedFontSize, float width)
        {
            var size = paragraph.FontSize ?? inheritedFontSize;
            var font = FontPrograms.Create(size, paragraph.Bold, false);
            return Wrap(canvas, paragraph.Text, font, width)
                .Select(text => new TextLine(text, font, canvas.MeasureWidth(text, font), size * LineHeightFactor))
                .ToList();
        }

        internal static float AlignmentOffset(HorizontalAlignment? alignment, float freeWidth)
        {
            var free = Math.Max(freeWidth, 0);
            return alignment switch
            {
                HorizontalAlignment.CENTER => free / 2,
                HorizontalAlignment.RIGHT => free,
                _ => 0,
            };
        }

        internal static TableLayout LayoutTable(PdfCanvas canvas, Table table, float availableWidth, float inheritedFontSize)
        {
            var fontSize = table.FontSize ?? inheritedFontSize;
            // a width set on the table is kept even where it is wider than the area (iText lets it overflow)
            var width = table.Width ?? availableWidth;
            var columnWidths = ColumnWidths(canvas, table, width, fontSize);
            var rows = new List<RowLayout>();
            foreach (var row in table.Rows.Where(r => r.Count > 0))
            {
                var cells = new List<CellLayout>();
                foreach (var (cell, column, span) in Place(table, row))
                {
                    var x = columnWidths.Take(column).Sum();
                    var cellWidth = columnWidths.Skip(column).Take(span).Sum();
                    var innerWidth = Math.Max(cellWidth - cell.PaddingLeft - cell.PaddingRight, 1);
                    var cellFontSize = cell.FontSize ?? fontSize;
                    var lines = cell.Paragraphs.SelectMany(p => LayoutParagraph(canvas, p, cellFontSize, innerWidth)).ToList();
                    cells.Add(new CellLayout(cell, x, cellWidth, lines));
                }

                var height = cells.Max(c => c.Cell.PaddingTop + c.Lines.Sum(l => l.Height) + c.Cell.PaddingBottom);
                rows.Add(new RowLayout(height, cells));
            }

            return new TableLayout(AlignmentOffset(table.Alignment, availableWidth - width), rows);
        }

        private static IEnumerable<(Cell Cell, int Column, int Span)> Place(Table table, List<Cell> row)
        {
            var column = 0;
            foreach (var cell in row)
            {
                var span = Math.Min(cell.ColSpan, table.NumColumns - column);
                if (span <= 0)
                {
                    yield break;
                }

                yield return (cell, column, span);
                column += span;
            }
        }

        private static float[] ColumnWidths(PdfCanvas canvas, Table table, float tableWidth, float fontSize)
        {
            var count = table.NumColumns;
            var min = new float[count];
            var preferred = new float[count];
            foreach (var spanning in new[] { false, true })
            {
                foreach (var row in table.Rows)
                {
                    foreach (var (cell, column, span) in Place(table, row).Where(p => (p.Span > 1) == spanning))
                    {
                        var (cellMin, cellPreferred) = MeasureCell(canvas, cell, fontSize);
                        Spread(min, column, span, cellMin);
                        Spread(preferred, column, span, cellPreferred);
                    }
                }
            }

            var sumMin = min.Sum();
            var sumPreferred = preferred.Sum();
            if (sumPreferred <= 0)
            {
                return Enumerable.Repeat(tableWidth / count, count).ToArray();
            }

            if (sumPreferred <= tableWidth)
            {
                return preferred.Select(p => p * tableWidth / sumPreferred).ToArray();
            }

            if (sumMin < tableWidth)
            {
                var share = (tableWidth - sumMin) / (sumPreferred - sumMin);
                return min.Select((m, i) => m + (preferred[i] - m) * share).ToArray();
            }

            return min.Select(m => m * tableWidth / sumMin).ToArray();
        }

        private static (float Min, float Preferred) MeasureCell(PdfCanvas canvas, Cell cell, float tableFontSize)
        {
            float min = 0;
            float preferred = 0;
            foreach (var paragraph in cell.Paragraphs)
            {
                var font = FontPrograms.Create(paragraph.FontSize ?? cell.FontSize ?? tableFontSize, paragraph.Bold, false);
                foreach (var line in paragraph.Text.Split('\n'))
                {
                    preferred = Math.Max(preferred, canvas.MeasureWidth(line, font));
                    foreach (var word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
                    {
                        min = Math.Max(min, canvas.MeasureWidth(word, font));
                    }
                }
            }

            var padding = cell.PaddingLeft + cell.PaddingRight + 1;
            return (min + padding, preferred + padding);
        }

        private static void Spread(float[] widths, int column, int span, float needed)
        {
            var missing = needed - widths.Skip(column).Take(span).Sum();
            for (var i = column; missing > 0 && i < column + span; i++)
            {
                widths[i] += missing / span;
            }
        }

        private static List<string> Wrap(PdfCanvas canvas, string text, XFont font, float maxWidth)
        {
            var lines = new List<string>();
            foreach (var textLine in text.Split('\n'))
            {
                var current = string.Empty;
                foreach (var word in textLine.Split(' ', StringSplitOptions.RemoveEmptyEntries))
                {
                    var candidate = current.Length == 0 ? word : current + " " + word;
                    if (canvas.MeasureWidth(candidate, font) <= maxWidth)
                    {
                        current = candidate;
                        continue;
                    }

                    if (current.Length > 0)
                    {
                        lines.Add(current);
                    }

                    current = word;
                    while (current.Length > 1 && canvas.MeasureWidth(current, font) > maxWidth)
                    {
                        var take = current.Length - 1;
                        while (take > 1 && canvas.MeasureWidth(current[..take], font) > maxWidth)
                        {
                            take--;
                        }

                        lines.Add(current[..take]);
                        current = current[take..];
                    }
                }

                lines.Add(current);
            }

            return lines;
        }
    }

    internal sealed record TextLine(string Text, XFont Font, float Width, float Height);

    internal sealed record CellLayout(Cell Cell, float X, float Width, List<TextLine> Lines);

    internal sealed record RowLayout(float Height, List<CellLayout> Cells);

    internal sealed record TableLayout(float Offset, List<RowLayout> Rows)
    {
        internal void DrawRow(PdfCanvas canvas, RowLayout row, float tableLeft, float top)
        {
            var bottom = top + row.Height;
            foreach (var cellLayout in row.Cells)
            {
                var cell = cellLayout.Cell;
                var left = tableLeft + Offset + cellLayout.X;
                var right = left + cellLayout.Width;
                if (cell.BorderTop != null)
                {
                    canvas.DrawLine(cell.BorderTop.Width, left, top, right, top);
                }

                if (cell.BorderBottom != null)
                {
                    canvas.DrawLine(cell.BorderBottom.Width, left, bottom, right, bottom);
                }

                if (cell.BorderLeft != null)
                {
                    canvas.DrawLine(cell.BorderLeft.Width, left, top, left, bottom);
                }

                if (cell.BorderRight != null)
                {
                    canvas.DrawLine(cell.BorderRight.Width, right, top, right, bottom);
                }

                var innerWidth = cellLayout.Width - cell.PaddingLeft - cell.PaddingRight;
                var y = top + cell.PaddingTop;
                foreach (var line in cellLayout.Lines)
                {
                    if (line.Text.Length > 0)
                    {
                        var x = left + cell.PaddingLeft + ElementRenderer.AlignmentOffset(cell.Alignment, innerWidth - line.Width);
                        canvas.ShowText(line.Text, line.Font, x, y);
                    }

                    y += line.Height;
                }
            }
        }
    }
}
