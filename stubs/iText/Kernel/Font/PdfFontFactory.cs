// Stand-in for iText 7's iText.Kernel.Font.PdfFontFactory (iText is not served here): any font name
// (e.g. "Helvetica-Oblique") maps to DejaVu Sans; the face in the weight and slant the name asks for must load,
// else an IOException tells so, as iText does for a font it cannot read.
using iText.IO.Font;

namespace iText.Kernel.Font
{
    public static class PdfFontFactory
    {
        public static PdfFont CreateFont(string fontProgram)
        {
            var name = fontProgram ?? string.Empty;
            var bold = name.Contains("Bold", StringComparison.OrdinalIgnoreCase);
            var italic = name.Contains("Oblique", StringComparison.OrdinalIgnoreCase)
                || name.Contains("Italic", StringComparison.OrdinalIgnoreCase);
            try
            {
                FontPrograms.Create(12, bold, italic);
            }
            catch (Exception e) when (e is not IOException)
            {
                throw new IOException($"Font {FontPrograms.FamilyName} for {name} cannot be loaded.", e);
            }

            return new PdfFont();
        }
    }
}
