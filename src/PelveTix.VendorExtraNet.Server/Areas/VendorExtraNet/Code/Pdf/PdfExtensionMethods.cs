/*
 * Extension helpers for PDF export links, view rendering and number formatting. The two PdfLink
 * methods build anchor markup that points at the DownloadPdf export action. That markup passes the
 * page URL with an export=1 flag and the type names of any modifiers. The RenderToString overloads
 * resolve a view through the composite view engine and render it into a string, using the
 * controller's context, ViewData and TempData. The ToStringWith methods format positive numbers
 * with fixed decimals and a dot separator, and the methods share no state.
 */
using iText.Html2pdf;
using iText.Kernel.Geom;
using iText.Kernel.Pdf;
using iText.Layout;
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Infrastructure;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Mvc.ViewEngines;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using System;
using System.IO;
using System.Threading.Tasks;
using System.Web;

namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Code.Pdf
{
    public static class PdfExtensionMethods
    {
        /// <summary>
        /// Generates a link to the ExportController to download your pdf
        /// </summary>
        /// <param name="filename">The suggested filename in the prompt to save</param>
        /// <param name="btnSize">leave blank for normal sized button or "btn-sm" or "btn-lg"</param>
        /// <param name="modifiers">pass these for extra control of the generated pdf</param>
        /// <returns></returns>
        public static HtmlString PdfLink(
            this IHtmlHelper helper,
            HttpContext context,
            string filename,
            string btnSize = "",
            params IPdfModifier[] modifiers)
        {
            // Rebuilds the current request's relative URL and picks the separator for the export
            // flag: path /Report with query ?id=5 gives /Report?id=5&export=1, and /Report with no
            // query gives /Report?export=1.
            var url = context.Request.Path + context.Request.QueryString + (context.Request.QueryString.HasValue ? "&" : "?") + "export=1";

            var modifierString = "";

            // Only each modifier's full type name is sent, as one repeated modifiers parameter per
            // entry, so field values on the modifier instances never reach the link; with no
            // modifiers the string stays empty.
            foreach (var modifier in modifiers)
            {
                modifierString += "&modifiers=" + modifier.GetType().ToString();
            }

            // The URL is encoded so its own ? and & stay inside the single url parameter instead
            // of splitting the link's query.
            var a = $@"<a href=""/VendorExtraNet/Export/DownloadPdf?url={HttpUtility.UrlEncode(url)}&filename={filename}{modifierString}"" class=""btn {btnSize} btn-primary shared-print-btn"" target=""_blank"" ><i class=""fa fa-file-text""></i> PDF</a>";

            // HtmlString makes Razor write the markup as is instead of encoding it.
            return new HtmlString(a);
        }

        /// <summary>
        /// Overload for callers that already hold a URL; it returns a plain string, which Razor
        /// would encode unless the caller wraps it.
        /// </summary>
        public static string PdfLink(
            this string url,
            string filename,
            string btnSize = "",
            params IPdfModifier[] modifiers)
        {
            // Always joins with an ampersand, so url is expected to carry a query string already:
            // /Report?id=5 becomes /Report?id=5&export=1.
            var u = $"{url}&export=1";

            var modifierString = "";

            foreach (var modifier in modifiers)
            {
                modifierString += "&modifiers=" + modifier.GetType().ToString();
            }

            var a = $@"<a href=\""/VendorExtraNet/Export/DownloadPdf?url={HttpUtility.UrlEncode(u)}&filename={filename}{modifierString}\"" class=\""btn {btnSize} btn-primary shared-print-btn\"" target=\""_blank\"" ><i class=\""fa fa-file-text\""></i> PDF</a>";

            return a;
        }

        /// <summary>
        /// Returns a string of your partial view
        /// </summary>
        /// <param name="partialView"></param>
        /// <param name="httpContext"></param>
        /// <param name="controller"></param>
        /// <returns></returns>
        public static async Task<string> RenderToString(
            this PartialViewResult partialView,
            HttpContext httpContext,
            Controller controller)
        {
            // A null context fails fast with NotSupportedException before any view lookup.
            if (httpContext == null)
            {
                throw new NotSupportedException(
                    "An HTTP context is required to render the partial view to a string");
            }

            using (var writer = new StringWriter())
            {
                var viewEngineService =
                    controller.HttpContext.RequestServices.GetService(typeof(ICompositeViewEngine))
                        as ICompositeViewEngine;
                // isMainPage: false asks the engine to treat the view as a partial rather than a
                // main page.
                var viewEngineResult =
                    viewEngineService.FindView(controller.ControllerContext, partialView.ViewName, isMainPage: false);

                // A missing view does not throw; the caller gets this message back as if it were
                // the rendered text.
                if (!viewEngineResult.Success)
                {
                    return $"A view with the name {partialView.ViewName} could not be found";
                }

                // The view sees the controller's own ViewData and TempData, so whatever the
                // controller set before this call is what gets rendered.
                var viewContext = new ViewContext(
                    controller.ControllerContext,
                    viewEngineResult.View,
                    controller.ViewData,
                    controller.TempData,
                    writer,
                    new HtmlHelperOptions()
                );

                // The render must complete before the writer's buffer is read below.
                await viewEngineResult.View.RenderAsync(viewContext);

                return writer.GetStringBuilder().ToString();
            }
        }

        /// <summary>
        /// Returns a string of your partial view
        /// </summary>
        /// <param name="partialView"></param>
        /// <param name="httpContext"></param>
        /// <param name="controller"></param>
        /// <returns></returns>
        public static async Task<string> RenderToString(
            this ViewResult partialView,
            HttpContext httpContext,
            Controller controller)
        {
            // Same steps as the PartialViewResult overload, applied to a ViewResult and also
            // looked up with isMainPage false.
            if (httpContext == null)
            {
                throw new NotSupportedException(
                    "An HTTP context is required to render the partial view to a string");
            }

            using (var writer = new StringWriter())
            {
                var viewEngineService =
                    controller.HttpContext.RequestServices.GetService(typeof(ICompositeViewEngine))
                        as ICompositeViewEngine;
                var viewEngineResult =
                    viewEngineService.FindView(controller.ControllerContext, partialView.ViewName, isMainPage: false);

                if (!viewEngineResult.Success)
                {
                    return $"A view with the name {partialView.ViewName} could not be found";
                }

                var viewContext = new ViewContext(
                    controller.ControllerContext,
                    viewEngineResult.View,
                    controller.ViewData,
                    controller.TempData,
                    writer,
                    new HtmlHelperOptions()
                );

                await viewEngineResult.View.RenderAsync(viewContext);

                return writer.GetStringBuilder().ToString();
            }
        }

        /// <summary>
        /// Zero and every negative value give "0"; otherwise the result has two fixed decimals:
        /// 12.5 gives 12.50, even under a culture that would write 12,50.
        /// </summary>
        public static string ToStringWithTwoDecimals(this decimal value)
        {
            // The custom format has no group separator, so the only comma a culture can produce is
            // the decimal one that Replace swaps for a dot.
            return value <= 0 ? "0" : $"{value:0.00}".Replace(",", ".");
        }

        /// <summary>
        /// Integer variant: 7 gives 7.00, while 0 or -3 gives 0.
        /// </summary>
        public static string ToStringWithTwoDecimals(this int value)
        {
            return value <= 0 ? "0" : $"{value:0.00}".Replace(",", ".");
        }

        /// <summary>
        /// Three-decimal variant with the same rules: 1.5 gives 1.500.
        /// </summary>
        public static string ToStringWithThreeDecimals(this decimal value)
        {
            return value <= 0 ? "0" : $"{value:0.000}".Replace(",", ".");
        }

        public static string ToStringWithThreeDecimals(this int value)
        {
            return value <= 0 ? "0" : $"{value:0.000}".Replace(",", ".");
        }
    }
}
