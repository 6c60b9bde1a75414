/*
 * Generic content page model holding the node id as text, plus title, heading and main body
 * content.
 */
namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.ViewModels.ContentBase
{
    public class ContentBaseViewModel
    {
        public string NodeId { get; set; }
        public string Title { get; set; }
        public string Heading { get; set; }
        public string MainContent { get; set; }
    }
}
