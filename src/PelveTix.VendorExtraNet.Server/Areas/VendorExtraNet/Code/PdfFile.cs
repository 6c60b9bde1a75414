/*
 * Holds a generated PDF's bytes and file name; the constructor sets the content type to
 * application/pdf.
 */
namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Code
{
    public class PdfFile
    {
        public PdfFile(byte[] documentData, string fileName)
        {
            FileContents = documentData;
            ContentType = "application/pdf";
            FileName = fileName;
        }

        public byte[] FileContents { get; set; }
        public string ContentType { get; set; }
        public string FileName { get; set; }
    }
}
