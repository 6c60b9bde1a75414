/*
 * News entry with heading and body; the creation time is held both as display strings and as a
 * DateTime, each set separately.
 */
using System;

namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.News
{
    public class NewsItemModel
    {
        public string Heading { get; set; }
        public string MainContent { get; set; }
        public string CreatedDate { get; set; }
        public string CreatedTime { get; set; }
        public DateTime CreatedDateTime { get; set; }
    }
}
