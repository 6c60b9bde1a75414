// Stand-in for iText 7's iText.Layout.Element.Paragraph (iText is not served here): a block of text,
// wrapped to the width it is laid out in. The HTML converter also sets its size, weight and spacing.
namespace iText.Layout.Element
{
    public class Paragraph
    {
        public Paragraph(string text)
        {
            Text = text ?? string.Empty;
        }

        internal string Text { get; }

        internal float? FontSize { get; set; }

        internal bool Bold { get; set; }

        internal float MarginTop { get; set; }

        internal float MarginBottom { get; set; }
    }
}
