// Stand-in for iText 7's iText.Kernel.Pdf.PdfWriter (iText is not served here):
// the stream the finished PDF is written to (and closed) when the document closes.
namespace iText.Kernel.Pdf
{
    public class PdfWriter
    {
        private readonly Stream _stream;

        public PdfWriter(Stream stream)
        {
            _stream = stream;
        }

        internal Stream GetOutputStream() => _stream;
    }
}
