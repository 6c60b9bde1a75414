// Stand-in for iText 7 pdfHTML's iText.Html2pdf.ConverterProperties (iText is not served here):
// the conversion settings; the caller sets none, and the stand-in's converter has none to set.
namespace iText.Html2pdf
{
    public class ConverterProperties
    {
    }
}
