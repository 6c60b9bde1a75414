// Stand-in for iText 7's iText.IO.Font (iText is not served here): where the stand-in gets its fonts.
// Every font is DejaVu Sans (found by PdfSharpCore's default font resolver in the system fonts), encoded as
// WinAnsi so that Swedish letters render and text is written as literal strings in the PDF.
using PdfSharpCore.Drawing;
using PdfSharpCore.Pdf;

namespace iText.IO.Font
{
    internal static class FontPrograms
    {
        internal const string FamilyName = "DejaVu Sans";

        internal static XFont Create(float size, bool bold, bool italic)
        {
            var style = bold
                ? (italic ? XFontStyle.BoldItalic : XFontStyle.Bold)
                : (italic ? XFontStyle.Italic : XFontStyle.Regular);
            return new XFont(FamilyName, size, style, new XPdfFontOptions(PdfFontEncoding.WinAnsi));
        }
    }
}
