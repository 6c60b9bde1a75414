/*
 * Serves a fixed, in-memory set of news items through the news service contract. GetNews builds
 * the whole list anew on every call, and both query methods filter or sort that fresh list. As a
 * result, a caller who changes what it received does not affect later calls. The archive years are
 * a separate hardcoded list rather than being derived from the items. Adding an item for another
 * year therefore means adding that year there too. Each item's date and time strings are formatted
 * from its own CreatedDateTime.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.News;

namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Code
{
    public class TestNewsService : INewsService
    {
        /// <summary>
        /// Years come newest first, and the items hold three, three and one entries for these years
        /// in that order, so every listed year yields a non-empty archive.
        /// </summary>
        public List<int> GetArchiveYears()
        {
            return new List<int>() { 2021, 2020, 2019 };
        }

        public IEnumerable<NewsItemModel> GetNewsItemsByYear(int year)
        {
            // Matches on the calendar year of CreatedDateTime only; a year with no items gives an
            // empty sequence, not null. ToList finishes the filtering before the result is
            // returned.
            return GetNews().Where(x => x.CreatedDateTime.Year == year).ToList().AsEnumerable();
        }

        public IEnumerable<NewsItemModel> GetLatestNewsItems(int maxAmount)
        {
            // Sorting happens before Take, so the order in which GetNews adds items does not
            // matter. With seven items, a maxAmount of 2 gives the two newest, 10 gives all seven,
            // and 0 or a negative number gives none.
            return GetNews()
                .OrderByDescending(x => x.CreatedDateTime)
                .Take(maxAmount).ToList().AsEnumerable();
        }

        /// <summary>
        /// Items are added newest first, which already matches the order GetLatestNewsItems
        /// produces; the sort there still keeps results right if an item is inserted out of order.
        /// </summary>
        private List<NewsItemModel> GetNews()
        {
            List<NewsItemModel> items = new List<NewsItemModel>();

            // One local is reused for every item. DateTime is a value type, so each item gets its
            // own copy, and reassigning the local for the next item leaves earlier items
            // unchanged.
            var createdDateTime = new DateTime(2021, 4, 14, 7, 36, 0);

            // CreatedDate uses yyyy-MM-dd and CreatedTime uses HH:mm, so a morning time such as
            // 7:36 is written 07:36 with a leading zero. The colon is the culture's time
            // separator, not a literal.
            items.Add(new NewsItemModel()
            {
                Heading = "EVENTKALENDER 2021",
                MainContent = $@"<p>I samband med Stämman i år så kommunicerade vi en eventkalender för säsongen 2021 med både utbildningar (på RalbeZa och via länk).</p><p>Bifogat finns&nbsp;<a href=""https://growers.example/upload/odlarwebben/Eventkalender_uppdaterad%2022.9.21.pdf"" target=""_blank"" style=""text-transform: uppercase;"">Eventkalendern</a>&nbsp;och inbjudningar kommer via mail.</p>",
                CreatedDateTime = createdDateTime,
                CreatedDate = createdDateTime.ToString("yyyy-MM-dd"),
                CreatedTime = createdDateTime.ToString("HH:mm"),
            });

            // The evening time here shows why HH is used: the hour 20 stays 20, where a 12-hour hh
            // format would give 08.
            createdDateTime = new DateTime(2021, 2, 25, 20, 8, 0);

            // Verbatim string: each doubled quote becomes one quote in the markup, and the
            // source's line breaks and leading spaces become part of the stored HTML.
            items.Add(new NewsItemModel()
            {
                Heading = "FILM PÅ NY FUNKTION - PRINTA PALLETIKETTER",
                MainContent = @"<p>Det har uppdaterats en ny funktion när ni ska printa palletiketter. Funktionen innebär att man inte behöver printa alla pallar på en gång, utan bara som man har producerad.&nbsp;</p>
                    <p><a href=""https://growers.example/upload/odlarwebben/label.instructions.mp4"" target=""_blank"" style=""text-transform: uppercase;"">Se instruktionsfilmen HÄR!</a></p>
                    <p>Har ni problem eller frågor hänvisas detta till support @growers.example eller&nbsp;<a href = ""http://tel:012-345%206789/"" style=""text-transform: uppercase;"">012-345 6789</a></p>",
                CreatedDateTime = createdDateTime,
                CreatedDate = createdDateTime.ToString("yyyy-MM-dd"),
                CreatedTime = createdDateTime.ToString("HH:mm"),
            });

            // Third and last item in the newest archive year.
            createdDateTime = new DateTime(2021, 1, 14, 16, 22, 0);

            // The body's non-breaking space entities are kept as literal text in the string and
            // are left for the browser to turn into spaces.
            items.Add(new NewsItemModel()
            {
                Heading = "SVARA PÅ RALBEZAS ODLARENKÄT",
                MainContent = @"<p>Hos oss på RalbeZa pågår en ständig utveckling med vårt hållbarhetsarbete. En viktig del för utvecklingen är att undersöka vad du som odlare, del av RalbeZas ledningsstruktur tycker är viktigt när det gäller hållbarhet. Vi uppskattar om du kan ta dig tid till att fylla i denna enkät. Dina svar spelar en viktig roll och bidrar till att göra oss som företag ännu bättre.</p>
                    <p> &nbsp;</p>
                    <p> Frågorna utgår från RalbeZas prioriterade områden för hållbarhet </p>
                    <p><strong>·&nbsp; &nbsp; &nbsp; &nbsp; &nbsp; &nbsp; Hållbar planering</strong></p>
                    <p><strong>·&nbsp; &nbsp; &nbsp; &nbsp; &nbsp; &nbsp; Respekt för råvaran </strong></p>
                    <p><strong>·&nbsp; &nbsp; &nbsp; &nbsp; &nbsp; &nbsp; Resurshushållning </strong></p>
                    <p><strong>·&nbsp; &nbsp; &nbsp; &nbsp; &nbsp; &nbsp; Ansvar för människa och samhälle </strong></p>
                    <p><a href=""https://ui.uglnk.com/Surveys/cae986b8-1a49-4d2a-8e0f-e88f2194e6b9"" target=""_blank"" style=""text-transform: uppercase;""><strong>Svara på enkäten här!</strong></a></p>",
                CreatedDateTime = createdDateTime,
                CreatedDate = createdDateTime.ToString("yyyy-MM-dd"),
                CreatedTime = createdDateTime.ToString("HH:mm"),
            });

            // First of the three items in the middle archive year; with the next two it makes up
            // what GetNewsItemsByYear returns for that year.
            createdDateTime = new DateTime(2020, 6, 25, 13, 2, 0);

            // The list markup in this body is indented with tabs, and those tabs are stored in the
            // string as well.
            items.Add(new NewsItemModel()
            {
                Heading = "UNDERHÅLLSFÖNSTER FÖR IT DEN 12/12",
                MainContent = @"<p><strong>Lördagen den 12/12 mellan 18:00 – 22:00 kommer IT att utföra stort underhåll av IT-miljön.</strong></p>
                    <p>&nbsp;</p>
                    <p>Vad betyder detta; det betyder att allt som har med IT att göra kommer att ligga nere under den tiden, så som:</p>
                    <p>&nbsp;</p>
                    <ul>
	                    <li>Mailåtkomst</li>
	                    <li>VPN-åtkomst</li>
	                    <li>Citrixåtkomst</li>
	                    <li>Bisonåtkomst</li>
	                    <li>WiFi och övriga nätverket på RalbeZa/JaltaZa/RalbeZaPackeri</li>
	                    <li>All serveråtkomst på RalbeZa/JaltaZa/RalbeZaPackeri</li>
	                    <li>Alla system på RalbeZa/JaltaZa/RalbeZaPackeri</li>
	                    <li>Ingen åtkomst till Odlarwebben på något sätt.</li>
	                    <li>Ingen åtkomst till labels för etikettutskrifter på något sätt.</li>
                    </ul>
                    <p>&nbsp;</p>
                    <p><strong>Kort och gått så kommer man inte åt någonting under tiden mellan 18:00 – 22:00 på lördag den 12/12.</strong></p>
                    <p>&nbsp;</p>
                    <p>Vårt supportnummer, <a href=""http://Tel:012-345 6789"" style=""text-transform: uppercase;"">012-345 6789</a>, är som vanligt öppet dygnet runt alla dagar i veckan om ni behöver hjälp med IT-relaterade saker.</p>",
                CreatedDateTime = createdDateTime,
                CreatedDate = createdDateTime.ToString("yyyy-MM-dd"),
                CreatedTime = createdDateTime.ToString("HH:mm"),
            });

            // The timestamp alone decides where this item sorts and which year files it; nothing
            // inside the body text is read for that.
            createdDateTime = new DateTime(2020, 5, 14, 16, 2, 0);

            // The anchor in this body uses a root-relative path, so it resolves against the host
            // that serves the page.
            items.Add(new NewsItemModel()
            {
                Heading = "UPPDATERING AV FUNKTIONER I ODLARWEBB",
                MainContent = @"<p>Onsdagen den 16/9 kommer odlarwebben uppdateras med ny funktion för personifiering vid etikettutskrift för er som har mer än ett företag, det kommer även nytt utseende på rapporter. <a href=""/upload/Utskick till odlare 20200911.pdf"" style=""text-transform: uppercase;"">Läs bifogad lathund för mer info.</a></p>
                    <p>Vid problem eller frågor, kontakta IT Support på 012-3456789</p>",
                CreatedDateTime = createdDateTime,
                CreatedDate = createdDateTime.ToString("yyyy-MM-dd"),
                CreatedTime = createdDateTime.ToString("HH:mm"),
            });

            // Last item in the middle archive year.
            createdDateTime = new DateTime(2020, 2, 1, 18, 23, 0);

            items.Add(new NewsItemModel()
            {
                Heading = "SVENSKA RETURSYSTEM EFTERLYSER BACKAR",
                MainContent = @"<p>Svenska Retursystem har efter en vår med kraftig tillväxt i Dagligvaruhandeln hamnat i ett ansträngt läge gällande hellåda svart. Läs nedanstående meddelande från SRS.</p>
                    <p>&nbsp;</p>
                    <p>Hej!</p>
                    <p>Under de senaste månaderna har efterfrågan på SRS returlådor varit långt över det normala och vi behöver alla hjälpas åt för att få systemet att fungera som det ska.<br>
                    Vi uppmanar befintliga kunder som har slut på säsongen att returnera hela och obrutna moduler av hellåda svart. I detta anträngda läge kommer vi att betala tillbaka hela användaravgiften och pant. Möjligheten gäller t.o.m. 2020-09-30. Volymen ska vara minska 3 pallplatser.</p>
                    <p>Kundservice 019-33 37 22 eller kundservice@retursystem.se</p>
                    <p><em>Om vi alla hjälps åt får vi det smarta kretsloppet för våra livsmedel att fungera på ett smidigt sätt!</em></p>
                    <p>&nbsp;</p>",
                CreatedDateTime = createdDateTime,
                CreatedDate = createdDateTime.ToString("yyyy-MM-dd"),
                CreatedTime = createdDateTime.ToString("HH:mm"),
            });

            // Only item in the oldest archive year, so a request for that year returns exactly
            // this one.
            createdDateTime = new DateTime(2019, 11, 17, 11, 56, 0);

            // This body carries a full HTML table with fixed pixel widths in inline styles. Rows
            // holding only non-breaking spaces act as spacers between groups.
            items.Add(new NewsItemModel()
            {
                Heading = "FÖRÄNDRINGAR I TELEFONNUMMER",
                MainContent = @"<p>Hej!</p>
                    <p>Vi har gjort förändringar på vissa direktnummer som påverkar kontaktpersoner till lager, verkstad och kvalitet enligt nedan.<br>
                    Spara ner ändringarna så kommer ni direkt till önskad avdelning och slipper ringa runt i växelslingan :-)</p>
                    <table border=""0"" cellpadding=""0"" cellspacing=""0"" style=""width:248px"">
	                    <tbody>
		                    <tr>
			                    <td style=""height:20px; width:133px"">
			                    <p><strong>VÄXEL</strong></p>
			                    </td>
			                    <td style=""height:20px; width:114px"">
			                    <p><strong>012-345 67 00</strong></p>
			                    </td>
		                    </tr>
		                    <tr>
			                    <td style=""height:20px; width:133px"">
			                    <p>&nbsp;</p>
			                    </td>
			                    <td style=""height:20px; width:114px"">
			                    <p>&nbsp;</p>
			                    </td>
		                    </tr>
		                    <tr>
			                    <td style=""height:20px; width:133px"">
			                    <p><strong>Lager-grupp</strong></p>
			                    </td>
			                    <td style=""height:20px; width:114px"">
			                    <p><strong>012-345 67 16</strong></p>
			                    </td>
		                    </tr>
		                    <tr>
			                    <td style=""height:20px; width:133px"">
			                    <p><strong>Logistik-grupp</strong></p>
			                    </td>
			                    <td style=""height:20px; width:114px"">
			                    <p><strong>012-345 67 10</strong></p>
			                    </td>
		                    </tr>
		                    <tr>
			                    <td style=""height:20px; width:133px"">
			                    <p><strong>Verkstads-grupp</strong></p>
			                    </td>
			                    <td style=""height:20px; width:114px"">
			                    <p><strong>012-345 67 15</strong></p>
			                    </td>
		                    </tr>
		                    <tr>
			                    <td style=""height:20px; width:133px"">
			                    <p>&nbsp;</p>
			                    </td>
			                    <td style=""height:20px; width:114px"">
			                    <p>&nbsp;</p>
			                    </td>
		                    </tr>
		                    <tr>
			                    <td style=""height:20px; width:133px"">
			                    <p><strong>Eva</strong></p>
			                    </td>
			                    <td style=""height:20px; width:114px"">
			                    <p><strong>012-345 67 34</strong></p>
			                    </td>
		                    </tr>
		                    <tr>
			                    <td style=""height:20px; width:133px"">
			                    <p><strong>Karin</strong></p>
			                    </td>
			                    <td style=""height:20px; width:114px"">
			                    <p><strong>012-345 67 17</strong></p>
			                    </td>
		                    </tr>
	                    </tbody>
                    </table>
                    <p>&nbsp;</p>
                    <p>&nbsp;</p>",
                CreatedDateTime = createdDateTime,
                CreatedDate = createdDateTime.ToString("yyyy-MM-dd"),
                CreatedTime = createdDateTime.ToString("HH:mm"),
            });

            // Each call hands back a new list holding the seven items in the order they were
            // added.
            return items;
        }
    }
}
