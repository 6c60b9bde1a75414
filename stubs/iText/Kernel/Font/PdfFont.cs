// Stand-in for iText 7's iText.Kernel.Font.PdfFont (iText is not served here): a font made by PdfFontFactory
// (the stand-in lays all text out in DejaVu Sans; nothing reads a PdfFont further).
namespace iText.Kernel.Font
{
    public class PdfFont
    {
        internal PdfFont()
        {
        }
    }
}
