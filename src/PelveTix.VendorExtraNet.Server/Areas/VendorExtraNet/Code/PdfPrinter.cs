/*
 * Renders HTML to an A4 PDF in memory, lets the requested modifiers change the layout and
 * document, and returns the bytes under a ".pdf" file name. Each requested string is compared with
 * the full, namespace-qualified type name of each injected IPdfModifier. Strings that match
 * nothing are skipped, and a string listed twice applies its modifier twice.
 */
using iText.Html2pdf;
using iText.Kernel.Geom;
using iText.Kernel.Pdf;
using iText.Layout;
using System;
using System.Collections.Generic;
using System.IO;

namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Code
{
    public class PdfPrinter
    {
        private readonly IEnumerable<IPdfModifier> _pdfModifiers;

        public PdfPrinter(IEnumerable<IPdfModifier> pdfModifiers)
        {
            _pdfModifiers = pdfModifiers;
        }

        public PdfFile CreatePDF(string html, string fileNameWithoutExtension, string domain, string[] modifiers)
        {
            using (var memoryStream = new MemoryStream())
            {
                // Quoted root-relative paths get the domain prefixed so the converter can load
                // them: with domain d, "/base/a.css" becomes "d/base/a.css".
                html = html.Replace("\"/base", "\"" + domain + "/base");
                html = html.Replace("\"/custom", "\"" + domain + "/custom");

                PdfWriter writer = new PdfWriter(memoryStream);
                ConverterProperties converterProperties = new ConverterProperties();

                PdfDocument pdfDocument = new PdfDocument(writer);
                pdfDocument.SetDefaultPageSize(new PageSize(PageSize.A4));

                Document document = HtmlConverter.ConvertToDocument(html, pdfDocument, converterProperties);

                foreach (string mod in modifiers)
                {
                    foreach (IPdfModifier pdfModifier in _pdfModifiers)
                    {
                        if (pdfModifier.GetType().ToString().Equals(mod))
                        {
                            pdfModifier.Modify(ref document, ref pdfDocument);
                        }
                    }
                }

                // Closing writes the finished PDF into the stream, so it must come before ToArray.
                document.Close();

                var fileName = $"{fileNameWithoutExtension}.pdf";

                return new PdfFile(memoryStream.ToArray(), fileName);
            }
        }
    }
}
