// Stand-in for iText 7's iText.Layout.Element.Table (iText is not served here): cells in rows of a fixed
// number of columns; a full row continues on the next one, StartNewRow begins a new one as in iText.
using iText.Layout.Properties;

namespace iText.Layout.Element
{
    public class Table
    {
        private readonly List<List<Cell>> _rows = new List<List<Cell>>();

        public Table(int numColumns)
        {
            NumColumns = Math.Max(numColumns, 1);
        }

        internal int NumColumns { get; }

        internal IReadOnlyList<List<Cell>> Rows => _rows;

        internal float? Width { get; private set; }

        internal float MarginTop { get; private set; }

        internal float MarginBottom { get; set; }

        internal HorizontalAlignment? Alignment { get; private set; }

        internal float? FontSize { get; private set; }

        public Table SetWidth(float width)
        {
            Width = width;
            return this;
        }

        public Table SetMarginTop(float value)
        {
            MarginTop = value;
            return this;
        }

        public Table SetHorizontalAlignment(HorizontalAlignment? horizontalAlignment)
        {
            Alignment = horizontalAlignment;
            return this;
        }

        public Table SetFontSize(float fontSize)
        {
            FontSize = fontSize;
            return this;
        }

        public Table StartNewRow()
        {
            _rows.Add(new List<Cell>());
            return this;
        }

        public Table AddCell(Cell cell)
        {
            if (_rows.Count == 0 || (_rows[^1].Count > 0 && _rows[^1].Sum(c => c.ColSpan) + cell.ColSpan > NumColumns))
            {
                StartNewRow();
            }

            _rows[^1].Add(cell);
            return this;
        }
    }
}
