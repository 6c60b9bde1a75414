/*
 * Market information entry with a heading, a body, and a file link with its display name. The
 * creation time is held twice, as the CreatedDate and CreatedTime strings and as CreatedDateTime.
 * These are set separately, and nothing here keeps them in step.
 */
namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.MarketInformation
{
    public class MarketInformationItemModel
    {
        public string Heading { get; set; }
        public string MainContent { get; set; }
        public string Filelink { get; set; }
        public string FilelinkName { get; set; }
        public string CreatedDate { get; set; }
        public string CreatedTime { get; set; }
        public DateTime CreatedDateTime { get; set; }
    }
}
