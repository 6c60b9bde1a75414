/*
 * Turns a page of this site into a downloadable PDF. DownloadPdf first checks that the requested
 * URL stays on the request's own scheme and host. It then fetches the page's HTML with the
 * caller's cookies and passes it to PdfPrinter together with the configured ApplicationUrl and the
 * modifiers. The action returns the printer's bytes, content type and file name as a file, and Pdf
 * only hands a load URL to its view.
 */
using System.Net.Http;
using Microsoft.AspNetCore.Mvc;
using PelveTix.Shared.Core.Models;
using PelveTix.Shared.Server.Configuration;
using PelveTix.Shared.Server.Helpers;
using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Code;
using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.ViewModels.Report;
using PelveTix.VendorExtraNet.Server.Helpers;

namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Controllers
{
    [Area("VendorExtraNet")]
    public class ExportController : Controller
    {
        private readonly AppSettings _appSettings;
        private readonly PdfPrinter _pdfPrinter;

        public ExportController(
            AppSettings appSettings,
            PdfPrinter pdfPrinter)
        {
            _appSettings = appSettings;
            _pdfPrinter = pdfPrinter;
        }
    
        /// <summary>
        /// Only wraps the given URL in PdfViewModel.LoadUrl; the view decides how it is loaded.
        /// </summary>
        public IActionResult Pdf(string load)
        {
            return View(new PdfViewModel() { LoadUrl = load });
        }

        public ActionResult DownloadPdf(string url, string fileName, string[] modifiers)
        {
            try
            {
                string html;

                // url is resolved against this request's scheme and host, so a relative path such
                // as "/VendorExtraNet/Forecast" becomes an address on the same site and a null url
                // becomes the site root. An absolute URL on another host keeps its own authority,
                // fails the comparison and gets 400, as does any URL carrying user info.
                var baseUri = new Uri(Request.Scheme + "://" + Request.Host.Value + "/");
                if (!Uri.TryCreate(baseUri, url ?? string.Empty, out var requestUri)
                    || !string.Equals(requestUri.Scheme, baseUri.Scheme, StringComparison.OrdinalIgnoreCase)
                    || !string.Equals(requestUri.Authority, baseUri.Authority, StringComparison.OrdinalIgnoreCase)
                    || !string.IsNullOrEmpty(requestUri.UserInfo))
                {
                    return BadRequest();
                }

                using (var httpClient = new HttpClient())
                {
                    // The incoming Cookie header is copied, so the fetched page is rendered under
                    // the caller's session and authorization.
                    httpClient.DefaultRequestHeaders.Add("Cookie", Request.Headers.Cookie.ToString());

                    // Waits on the async call synchronously; GetStringAsync throws on a
                    // non-success status code, and that exception leaves the action.
                    html = httpClient.GetStringAsync(requestUri).ConfigureAwait(continueOnCapturedContext: false).GetAwaiter().GetResult();
                }
                
                // fileName and modifiers reach PdfPrinter unchanged.
                var dataFile = _pdfPrinter.CreatePDF(html, fileName, _appSettings.ApplicationUrl, modifiers);
                
                return File(dataFile.FileContents, dataFile.ContentType, dataFile.FileName);
            }
            catch
            {
                throw;
            }
        }
}

    public class PdfViewModel
    {
        public string LoadUrl { get; set; }
    }
}
