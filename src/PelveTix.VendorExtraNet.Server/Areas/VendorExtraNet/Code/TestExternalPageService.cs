/*
 * Serves a fixed set of four HTML content pages, looked up by string node id through
 * IExternalPageService. GetContentById rebuilds the whole page list from GetPages on every call
 * and returns the first entry whose id matches, so nothing is kept between requests. The page
 * bodies link to one another through query strings carrying node ids, so following a link in the
 * rendered HTML leads back into GetContentById with ids such as 2690 and 2691. Only those in-page
 * links and the ids in GetPages tie the pages together; there is no other index.
 */
using System.Collections.Generic;
using System.Linq;
using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.ViewModels.ContentBase;

namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Code
{
    /// <summary>
    /// Holds no fields, so instances are interchangeable and separate calls share no data; every
    /// lookup works on freshly built objects.
    /// </summary>
    public class TestExternalPageService : IExternalPageService
    {
        /// <summary>
        /// Returns the page whose NodeId equals nodeId exactly, or null when none does. String ==
        /// is ordinal and case-sensitive, so an id with a leading space or other padding finds
        /// nothing. A null nodeId also returns null, because every page in the list has a non-null
        /// id.
        /// </summary>
        public ContentBaseViewModel GetContentById(string nodeId)
        {
            // Built anew on each call, so a caller that edits the returned model changes only its
            // own object, and later lookups still see the text as written in GetPages.
            var pages = GetPages();
            // Example: "1336" skips the first two entries and returns the third, while "9999"
            // matches nothing and yields null. The ids in the list are distinct, so the first
            // match is also the only match.
            return pages.FirstOrDefault(x => x.NodeId == nodeId);
        }

        /// <summary>
        /// Creates the page set in a fixed order. Because the ids are distinct, the order decides
        /// only how far the linear scan in GetContentById runs before it finds a match, not which
        /// page is returned.
        /// </summary>
        private List<ContentBaseViewModel> GetPages()
        {
            // Each entry uses NodeId as its key, with Title, Heading and MainContent as raw HTML.
            // MainContent is a verbatim string, so doubled quotes become single quotes, and line
            // breaks and indentation pass into the HTML exactly as written.
            return new List<ContentBaseViewModel>
            {
                new ContentBaseViewModel
                {
                    // Node 2690 is a list page whose four letter-range links all request node
                    // 2691, and node 2691 links back to 2690. If either id is renumbered, the
                    // hrefs in both bodies must change with it or those links return null. The PDF
                    // links in the other pages point at static files and do not go through this
                    // lookup.
                    NodeId = "2690",
                    Title = "Produktspecifikationer",
                    Heading = "Produktspecifikationer",
                    MainContent = @" <p>Här kan du se Ralbezas allmänna produktspecifikationer. Observera att det utöver dessa kan finnas särskilda kundspecifikationer. Har ni frågor kontakta kvalitetsavdelningen.&nbsp;</p>

                        <p><a href = ""/ContentBase/Index?nodeId=2691"" style=""text-transform: uppercase;"">A-G</a></p>

                    <p><a href = ""/ContentBase/Index?nodeId=2691"" style=""text-transform: uppercase;"">H-N</a></p>

                    <p><a href = ""/ContentBase/Index?nodeId=2691"" style=""text-transform: uppercase;"">O-S</a></p>

                    <p><a href = ""/ContentBase/Index?nodeId=2691"" style=""text-transform: uppercase;"">T-Ö</a></p>
                    "
                },
        new ContentBaseViewModel
        {
            NodeId = "1332",
                    Title = "Stadgar & Program",
                    Heading = "Stadgar & Program",
                    MainContent = @" <p><strong>-RalbeZa Ekonomisk Förening är en godkänd producentorganisation och arbetar aktivt för medlemmarnas välbefinnande. Sedan 1997 genomför vi projekt i våra verksamhetsprogram. Gällande verksamhetsprogram löper 2019-2023</strong></p>

                            <p><strong>Styrande dokument för RalbeZa Ekonomisk Förening:</strong></p>

                            <ul>
	                            <li>Föreningsstadgarna</li>
	                            <li>Verksamhetsprogram 2019-2023</li>
	                            <li>Marknadsförordningen</li>
	                            <li>Tillämpningsföreskrifter</li>
                            </ul>

                            <p>För att komma direkt till verksamhetsprogram, föreningens stadgar eller RalbeZa intergritetspolicy, klicka nedan</p>

                            <p><a href=""/VendorExtraNet/Produktspec.pdf"" target=""_blank"" style=""text-transform: uppercase;"">Verksamhetsprogram</a></p>

                            <p><a href=""/VendorExtraNet/Produktspec.pdf"" target=""_blank"" style=""text-transform: uppercase;"">Gällande stadgar&nbsp;</a></p>

                            <p><a href=""/VendorExtraNet/Produktspec.pdf"" target=""_blank"" style=""text-transform: uppercase;"">Intergritetspolicy</a></p>

                            <p><strong>Nationella Strategi</strong></p>

                            <p>Gällande Nationell Strategi utformad av Svenska Jordbruksverket år 2012. Strategin revideras lite årligen, uppdaterad strategi går att finna på Jordbruksverkets hemsida. För att se vilka åtgärder som nämns i den nationella strategin, kan man börja läsa på sidan 48. Jordbruksverket har sina tolkningar och det är de som gäller, det är inte alltid som RalbeZa gör samma tolkning som Jordbruksverket, vilket kanske inte heller ni medlemmar gör. Vänligen kontakta Maria om ni har några frågor och funderingar gällande denna Nationella Strategi som RalbeZa och övriga producentorganisationer arbetar efter då EU-bidrag söks i den årliga driftsfonden.</p>

                            <p>Länk till den Nationella Strategin via Jordbruksverkets hemsida.&nbsp;<br>
                            http://webbutiken.jordbruksverket.se/cgi-bin/ibutik/AIR_ibutik.pl?term=nationell+strategi&amp;funk=gor_sokning</p>

                            <p>Nationell strategi</p>"
                },
        new ContentBaseViewModel
        {
        NodeId = "1336",
                    Title = "Föreningsinformation",
                    Heading = "Föreningsinformation",
                    MainContent = @"<p>RalbeZa Ekonomiska Förening är en producentorganisation med ca 70 aktiva odlare. Tillsammans representerar de ett mycket brett sortiment av svenskodlade kvalitetsprodukter.</p>

                                <p>RalbeZa Ekonomisk Förening är en godkänd producentorganisation och arbetar aktivt för medlemmarnas välbefinnande. Sedan 1997 genomför vi projekt i våra verksamhetsprogram. Gällande verksamhetsprogram löper 2014-2018</p>

                                <p><strong>Styrande dokument för RalbeZa Ekonomisk Förening</strong></p>

                                <ul>
	                                <li>Föreningsstadgarna</li>
	                                <li>Verksamhetsprogram 2014-2018</li>
	                                <li>Marknadsförordningen</li>
	                                <li>Tillämpningsföreskrifter</li>
                                </ul>

                                <p>&nbsp;</p>

                                <p><strong>Anna Andersson, VD</strong><br>
                                Tel: 000-000 00 01<br>
                                Mobil: 0700-00 00 01<br>
                                Mailto: anna.andersson@forening.example</p>

                                <p>&nbsp;</p>

                                <p><strong>Erik Eriksson, ordförande</strong><br>
                                Tel: 000-000 00 01<br>
                                Mobil: 0700-00 00 02<br>
                                Mailto: erik.eriksson@forening.example</p>

                                <p><strong>Johan Johansson, vice ordförande</strong><br>
                                Mobil: 0700-00 00 03<br>
                                Mailto: johan.johansson@mail.example&nbsp;</p>

                                <p><strong>Maria Nilsson, ekonomi</strong><br>
                                Tel: 000-000 00 02<br>
                                Mobil: 0700-00 00 04<br>
                                Mailto: maria.nilsson@forening.example</p>

                                <p>Föreningens adress är:&nbsp;<br>
                                RalbeZa Ekonomisk Förening &nbsp; &nbsp; &nbsp; &nbsp; &nbsp; &nbsp; &nbsp; &nbsp; &nbsp; &nbsp; &nbsp; &nbsp; &nbsp; &nbsp; &nbsp; &nbsp; &nbsp; &nbsp; &nbsp; &nbsp; &nbsp; &nbsp; &nbsp; &nbsp;&nbsp;<br>
                                Exempelvägen 1<br>
                                000 00&nbsp; EXEMPELSTAD</p>"
                }, 
        new ContentBaseViewModel
        {
        NodeId = "2691",
                    Title = "Föreningsinformation",
                    Heading = "Föreningsinformation",
                    MainContent = @"<p><a href=""/ContentBase/Index?nodeId=2690"" style=""text - transform: uppercase; "">&lt; Tillbaka</a></p>

                               <p> &nbsp;</p>
                                  

                                  <p><a href = ""/VendorExtraNet/Produktspec.pdf"" target=""_blank"" style=""text-transform: uppercase;"">Blomkål mixad</a></p>

                <p><a href = ""/VendorExtraNet/Produktspec.pdf"" target=""_blank"" style=""text-transform: uppercase;"">Blomkål</a></p>
                <p><a href = ""/VendorExtraNet/Produktspec.pdf"" target=""_blank"" style=""text-transform: uppercase;"">Bönor</a></p>
                <p><a href = ""/VendorExtraNet/Produktspec.pdf"" target=""_blank"" style=""text-transform: uppercase;"">Broccoli</a></p>
                <p><a href = ""/VendorExtraNet/Produktspec.pdf"" target=""_blank"" style=""text-transform: uppercase;"">Fänkål</a></p>
                <p><a href = ""/VendorExtraNet/Produktspec.pdf"" target=""_blank"" style=""text-transform: uppercase;"">Fioretto</a></p>
                <p><a href = ""/VendorExtraNet/Produktspec.pdf"" target=""_blank"" style=""text-transform: uppercase;"">Grönkål</a></p>
                <p><a href = ""/VendorExtraNet/Produktspec.pdf"" target=""_blank"" style=""text-transform: uppercase;"">Gulbetor</a></p>
                <p><a href = ""/VendorExtraNet/Produktspec.pdf"" target=""_blank"" style=""text-transform: uppercase;"">Gurka</a></p>

                <p>&nbsp;</p>

                <p>&nbsp;</p>

                <p>&nbsp;</p>

                <p>&nbsp;</p>"
                }
            };
        }
    }
}
