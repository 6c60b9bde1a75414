// Stand-in for iText 7's iText.Layout.Properties.HorizontalAlignment (iText is not served here).
namespace iText.Layout.Properties
{
    public enum HorizontalAlignment
    {
        LEFT,
        CENTER,
        RIGHT,
    }
}
