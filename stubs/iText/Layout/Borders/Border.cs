// Stand-in for iText 7's iText.Layout.Borders.Border (iText is not served here): a cell border of a given width.
namespace iText.Layout.Borders
{
    public abstract class Border
    {
        protected Border(float width)
        {
            Width = width;
        }

        internal float Width { get; }
    }
}
