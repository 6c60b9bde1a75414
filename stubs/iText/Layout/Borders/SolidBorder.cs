// Stand-in for iText 7's iText.Layout.Borders.SolidBorder (iText is not served here): a solid black line.
namespace iText.Layout.Borders
{
    public class SolidBorder : Border
    {
        public SolidBorder(float width)
            : base(width)
        {
        }
    }
}
