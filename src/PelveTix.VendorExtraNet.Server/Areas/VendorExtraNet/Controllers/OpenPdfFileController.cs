/*
 * Streams a vendor's PDF documents from the service that owns the document type, either shown in
 * the browser or downloaded. The vendor id from the cookie is passed along with the document
 * number, so the lookup is tied to the current vendor.
 */
using Microsoft.AspNetCore.Authentication.Cookies;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.WebAppServices;
using PelveTix.VendorExtraNet.Server.Helpers;

namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Controllers
{
    #region snippet
    [Area("VendorExtraNet")]
    [Authorize]
    public class OpenPdfFileController : Controller
    {
        private readonly FreightWebAppService _freightWebAppService;
        private readonly QualityWebAppService _qualityWebAppService;

        public OpenPdfFileController(FreightWebAppService freightWebAppService, QualityWebAppService qualityWebAppService)
        {
            _freightWebAppService = freightWebAppService;
            _qualityWebAppService = qualityWebAppService;
        }

        public ActionResult Index(string documentNo, int documentType, string download)
        {
            // An empty document number skips every lookup and falls through to NotFound.
            if (!string.IsNullOrEmpty(documentNo))
            {
                var vendorId = HttpContext.GetCurrentVendorInfoCookie().VendorId;

                // Only two type codes are handled: 4 goes to the quality service and 1 to the
                // freight service. Any other code returns NotFound.
                if (documentType == 4)
                {
                    byte[] fileContents = _qualityWebAppService.GetPdfDataByVendorAndDocumentNo(vendorId, documentNo);
                    if (fileContents != null)
                    {
                        // A download value of "true", in any letter case, sends the file as an
                        // attachment named after the document number with a generic content type.
                        // Any other value returns it as application/pdf so the browser can show it
                        // inline.
                        if (string.Equals(download, "true", System.StringComparison.InvariantCultureIgnoreCase))
                        {
                            return File(fileContents, "application/octet-stream", documentNo + ".pdf");
                        }
                        return new FileContentResult(fileContents, "application/pdf");
                    }
                }
                else if (documentType == 1)
                {
                    byte[] fileContents = _freightWebAppService.GetPdfDataByVendorAndFreightNo(vendorId, documentNo); 
                    if (fileContents != null)
                    {
                        if (string.Equals(download, "true", System.StringComparison.InvariantCultureIgnoreCase))
                        {
                            return File(fileContents, "application/octet-stream", documentNo + ".pdf");
                        }
                        return new FileContentResult(fileContents, "application/pdf");
                    }
                }
            }

            // Reached when the document number is empty, the type is unknown, or the service
            // returned null bytes.
            return NotFound();
        }
    }
    #endregion
}
