/*
 * Seeds four demo messages into the tenant's IVendorExtraNetStorage when the tenant has none yet.
 * It sets MessageDemoDataPalette.ReferenceDate to the provider's current time. It then builds each
 * item through the palette factory, with creation dates offset back from that time, and saves once
 * at the end. RestoreData just calls InjectData, so a restore adds nothing while messages exist
 * for the tenant.
 */
using System;
using System.Linq;
using PelveTix.Shared.Core.Configuration;
using PelveTix.Shared.Core.Data.Demo;
using PelveTix.Shared.Core.Types;
using PelveTix.VendorExtraNet.Core.Data.Entities.Message;
using System.Reflection;
using Microsoft.Extensions.DependencyInjection;
using PelveTix.Shared.Core.Helpers.DateTimeProvider;

namespace PelveTix.VendorExtraNet.Core.Data.DataImporters.DemoTest
{
    public class VendorExtraNetDemoTestMessageDataSetup : IDemoTestDataSetup
    {
        #region Implementation of IModuleNameConfigSortableConfigInjector
        public string GetModuleName()
        {
            return "VendorExtraNet";
        }

        public string GetName()
        {
            // Reflection yields the declaring type's name, here
            // "VendorExtraNetDemoTestMessageDataSetup".
            return MethodBase.GetCurrentMethod().DeclaringType.Name;
        }

        public double GetSortOrder()
        {
            // 60.2 places this setup just after the general VendorExtraNet setup at 60.1 in sort
            // order.
            return 60.2;
        }

        public ConfigStartModeType GetStartMode()
        {
            return ConfigStartModeType.TenantLevel;
        }

        public string GetDescription()
        {
            return "";
        }

        #endregion

        #region Implementation of IModuleNameConfigInjector

        public DemoTestStatusType DemoTestStatusType
        {
            get
            {
                return DemoTestStatusType.InMemory;
            }
        }

        public void InjectData(IServiceProvider serviceProvider, string tenantId)
        {
            var vendorExtraNetStorage = serviceProvider.GetService<IVendorExtraNetStorage>();

            // Must precede the factory calls, which read ReferenceDate; left at DateTime.MinValue,
            // the AddDays(-4) below would throw ArgumentOutOfRangeException.
            MessageDemoDataPalette.ReferenceDate = serviceProvider.GetService<IDateTimeProvider>().Now();

            // Any existing message item for the tenant skips the whole block, so one leftover item
            // means none of the four are added and repeated calls do not duplicate them.
            if (!vendorExtraNetStorage.MessageItems.Any(x => x.TenantId == tenantId))
            {
                // CreatedUtc is four days back while ModifiedUtc falls back to ReferenceDate
                // itself; with a reference of the 10th, created is the 6th and modified the 10th.
                vendorExtraNetStorage.Add(MessageDemoDataPalette.Entities.MessageItem("Medlemsbrev 2021",
@"Till våra Odlare

                Nu närmar sig säsongen 2021 och Fruktgruppen gör sig redo för ännu en bra säsong tillsammans med alla er.Med samma stora fokus på hög upplevd medlemsnytta i form av flexibilitet och god service.

                    Inför säsongen så skulle Styrelsen vilja att alla medlemmar ser över lastningsförhållanden ute på gårdarna, både för att få effektiva och bra lastningar men också ur ett arbetsmiljöperspektiv för att undvika skador.

                    Säkerställ så att:

                1.Det finns god belysning utvändigt och invändigt

                2.Att lastbryggor är servade och fungerar som de ska, att ytor är plana och utan håligheter

                3.Att det finns en tydlig instruktion för de lastbryggor som behövs styras av chauffören

                4.Det finns gott markarbete vid lastning, att underlaget är plant, att det inte står vatten

                Som odlare och delägare i Fruktgruppen hjälps vi åt för en bra säsong!

                Styrelsen genom Förnamn Efternamn, Ordförande        ",
                    sender: "Ordförande", tenantId: tenantId,
                    messageLevel: MessageLevel.Information, messageType: MessageType.SeeMessage,
                    createdUtc: MessageDemoDataPalette.ReferenceDate.AddDays(-4)));
                
                // Important level with Acknowledge type, created three days before the reference
                // date.
                vendorExtraNetStorage.Add(MessageDemoDataPalette.Entities.MessageItem("Digital stämma 25 mars 2021",
@"Stämman kommer att hållas den 25 mars klockan 15.00

                Kallelse kommer att skickas ut till alla medlemmar enligt stadgarna.

                    Tyvärr blir även årets stämma digital.

                    Vill du komma i kontakt med valberedningen se info nedan.",
                    sender: "Marknadsavdelningen", tenantId: tenantId,
                    messageLevel: MessageLevel.Important, messageType: MessageType.Acknowledge,
                    createdUtc: MessageDemoDataPalette.ReferenceDate.AddDays(-3)));
                
                // Same level, type and three-day offset as the previous item, so both share one
                // creation timestamp.
                vendorExtraNetStorage.Add(MessageDemoDataPalette.Entities.MessageItem("IT service",
@"Skrev fel tid, så jag postar igen informationen. 

                Nu på lördag kommer vi att ha stort service fönster från klockan 18 - 22.

                    Det innebär att ni kommer inte att kunna skriva ut etiketter eller logga in till odlarwebben, samt ringa till Odlarhuset under tiden.

                    Har ni frågor är ni välkomna att ringa till 000 XXX XX XX.

                    Hälsningar:  IT arbetarna ",
                    sender: "IT Arbetarna", tenantId: tenantId,
                    messageLevel: MessageLevel.Important, messageType: MessageType.Acknowledge,
                    createdUtc: MessageDemoDataPalette.ReferenceDate.AddDays(-3)));
                
                // Warning level with WriteMessage type, the most recent item at two days back.
                vendorExtraNetStorage.Add(MessageDemoDataPalette.Entities.MessageItem("Töm fulla mailboxar",
                    @"Hej, 

                Från och till får vi meddelande om att era e-mailboxar är fulla. Då kommer inte fakturor fram till er och inte heller meddelande som vi skickar ut till alla medlemmar. 

                Vänligen se över och töm era inkorgar. 

                Det är bra om man dagligen raderar skräpmail och även tömmer papperskorgen. ",
                    sender: "IT", tenantId: tenantId,
                    messageLevel: MessageLevel.Warning, messageType: MessageType.WriteMessage,
                    createdUtc: MessageDemoDataPalette.ReferenceDate.AddDays(-2)));

                // Called once after all four adds and only inside the guard, so a skipped seed
                // saves nothing.
                vendorExtraNetStorage.SaveChanges();
            }
        }

        public void RestoreData(IServiceProvider serviceProvider, string tenantId)
        {
            // Restoring is the same guarded injection, leaving existing tenant messages untouched.
            InjectData(serviceProvider, tenantId);
        }

        #endregion
    }
}
