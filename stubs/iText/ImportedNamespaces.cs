// Stand-in for iText 7 (iText is not served here): the server's PDF code imports these two iText namespaces
// without using anything from them; each holds one empty internal type only so that the namespace exists.
namespace iText.IO.Image
{
    internal static class NamespacePlaceholder
    {
    }
}

namespace iText.Kernel.Pdf.Canvas.Parser.Filter
{
    internal static class NamespacePlaceholder
    {
    }
}
