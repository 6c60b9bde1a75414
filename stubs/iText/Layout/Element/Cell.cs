// Stand-in for iText 7's iText.Layout.Element.Cell (iText is not served here): a table cell holding paragraphs,
// with iText's defaults (0.5 pt solid border on every side, 2 pt padding). Row spans count as one row.
using iText.Layout.Borders;
using iText.Layout.Properties;

namespace iText.Layout.Element
{
    /// <summary>
    /// A table cell that collects paragraphs and holds its alignment, font size, per-side borders
    /// and paddings, all set through chained setters. ElementRenderer reads the internal properties
    /// back when it measures and draws the cell.
    /// </summary>
    public class Cell
    {
        private readonly List<Paragraph> _paragraphs = new List<Paragraph>();

        public Cell()
            : this(1, 1)
        {
        }

        public Cell(int rowspan, int colspan)
        {
            ColSpan = Math.Max(colspan, 1);
        }

        internal int ColSpan { get; }

        internal IReadOnlyList<Paragraph> Paragraphs => _paragraphs;

        internal HorizontalAlignment? Alignment { get; private set; }

        internal float? FontSize { get; private set; }

        internal Border BorderTop { get; private set; } = new SolidBorder(0.5f);

        internal Border BorderRight { get; private set; } = new SolidBorder(0.5f);

        internal Border BorderBottom { get; private set; } = new SolidBorder(0.5f);

        internal Border BorderLeft { get; private set; } = new SolidBorder(0.5f);

        internal float PaddingTop { get; private set; } = 2;

        internal float PaddingRight { get; } = 2;

        internal float PaddingBottom { get; private set; } = 2;

        internal float PaddingLeft { get; private set; } = 2;

        public Cell Add(Paragraph element)
        {
            _paragraphs.Add(element);
            return this;
        }

        public Cell SetHorizontalAlignment(HorizontalAlignment? horizontalAlignment)
        {
            Alignment = horizontalAlignment;
            return this;
        }

        public Cell SetFontSize(float fontSize)
        {
            FontSize = fontSize;
            return this;
        }

        public Cell SetBorder(Border border)
        {
            BorderTop = border;
            BorderRight = border;
            BorderBottom = border;
            BorderLeft = border;
            return this;
        }

        public Cell SetBorderTop(Border border)
        {
            BorderTop = border;
            return this;
        }

        public Cell SetPaddingTop(float value)
        {
            PaddingTop = value;
            return this;
        }

        public Cell SetPaddingLeft(float value)
        {
            PaddingLeft = value;
            return this;
        }

        public Cell SetPaddingBottom(float value)
        {
            PaddingBottom = value;
            return this;
        }
    }
}
