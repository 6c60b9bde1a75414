/*
 * Replaces the main menu's content with the vendor extranet entries. The top level holds overview,
 * profile, messages, settlements, forecast, deliveries, statistics, impersonation and contact.
 * Most links carry a named authorization policy. Forecast and contact are instead shown according
 * to boolean feature settings read from the request context. The layer answers only for the "MAIN"
 * menu identifier and reports order 11 for sequencing among layers.
 */
using Microsoft.AspNetCore.Http;
using PelveTix.Shared.Server.Helpers;
using PelveTix.Shared.Server.Services.Menu;
using PelveTix.VendorExtraNet.Core.Definitions;

namespace PelveTix.VendorExtraNet.Server.Configuration.MenuLayers;

public class VendorExtraNet_MainMenuLayer : MenuLayerBase
{
    public override string LayerHandle => "CUSTOM_MAIN";

    /// <summary>
    /// Sequencing value among menu layers. Its effect depends on how the menu service orders
    /// layers, which is not decided here.
    /// </summary>
    public override double LayerOrder => 11d;

    /// <summary>
    /// Exact, case-sensitive match, so only the "MAIN" menu gets these entries.
    /// </summary>
    public override bool IsApplicableForMenuIdentifier(string menuIdentifier)
    {
        return menuIdentifier == "MAIN";
    }

    public override void Apply(SubMenu rootNode, IMenuUrlBuilder menuUrlBuilder)
    {
        // Clearing first discards any children already on the root, so the menu holds only the
        // entries added below.
        rootNode.ClearChildren();

        rootNode.AddLink("Översikt", menuUrlBuilder.Action("Index", "Home", new { area = "VendorExtraNet" }), sortOrder: 20);

        rootNode.AddLink("Profil", menuUrlBuilder.Action("VendorProfile", "Profile", new { area = "VendorExtraNet" }),
            sortOrder: 100).Policy("Odlaportal_Policy_Profile");

        // The profile link and this submenu both use sort order 100. Inside it, "Hantera" and
        // "Inbox" share 120, so their relative order is not set by this code.
        var menuMessages = rootNode.AddSubMenu("Meddelanden", sortOrder: 100, itemClass: "Message-Menu-Item");
        menuMessages.AddLink("Urval", menuUrlBuilder.Action("SelectionList", "Message", new { area = "VendorExtraNet" }),
            sortOrder: 110).Policy("Odlaportal_Policy_MessageAdmin");
        menuMessages.AddLink("Hantera", menuUrlBuilder.Action("List", "Message", new { area = "VendorExtraNet" }),
            sortOrder: 120).Policy("Odlaportal_Policy_MessageAdmin");
        // The inbox link repeats the submenu's item class and uses its own policy, separate from
        // the admin policy guarding the other two message links.
        menuMessages.AddLink("Inbox", menuUrlBuilder.Action("Inbox", "Message", new { area = "VendorExtraNet" }),
            sortOrder: 120, itemClass: "Message-Menu-Item").Policy("Odlaportal_Policy_MessageInbox");

        rootNode.AddLink("Avräkningar", menuUrlBuilder.Action("Index", "Settlements", new { area = "VendorExtraNet" }),
                sortOrder: 300)
            .Policy("Odlaportal_Policy_Settlements");

        // No policy here. Visibility comes from the forecast feature setting evaluated per
        // request, so a setting change shows or hides the link without code changes.
        rootNode.AddLink("Prognos", menuUrlBuilder.Action("Index", "Forecast", new { area = "VendorExtraNet" }),
                sortOrder: 350)
            .RequireCustomAccessCheck((user, context, provider) =>
            {
                return context.GetSettingBooleanValue(VendorExtraNetSettingsDefinition.Features.ForecastPage.Key);
            });

        // The delivery links get no sort order argument, so their order depends on the menu
        // defaults. Statistics and the article overview share one policy.
        var currentDeliveriesMenu = rootNode.AddSubMenu("Leveranser", sortOrder: 400, itemClass: null, htmlPrepend: "<i class=\"lev-item\">&nbsp;</i>");
        currentDeliveriesMenu.AddLink("Leveransstatistik", menuUrlBuilder.Action("Statistics", "CurrentDeliveries", new { area = "VendorExtraNet" })).Policy("Odlaportal_Policy_CurrentDeliveriesStatistics");
        currentDeliveriesMenu.AddLink("Aktuella leveranser", menuUrlBuilder.Action("Index", "CurrentDeliveries", new { area = "VendorExtraNet" })).Policy("Odlaportal_Policy_CurrentDeliveries");
        currentDeliveriesMenu.AddLink("Aggr. Aktuella lev.", menuUrlBuilder.Action("Aggregated", "CurrentDeliveries", new { area = "VendorExtraNet" })).Policy("Odlaportal_Policy_AggregatedCurrentDeliveries");
        currentDeliveriesMenu.AddLink("Artiklar översikt", menuUrlBuilder.Action("ArticleDeliveries", "CurrentDeliveries", new { area = "VendorExtraNet" })).Policy("Odlaportal_Policy_CurrentDeliveriesStatistics");
        currentDeliveriesMenu.AddLink("Ändra fraktsedel", menuUrlBuilder.Action("ChangeFreightDocument", "FreightDocument", new { area = "VendorExtraNet" })).Policy("Odlaportal_Policy_ChangeFreightDocument");
        currentDeliveriesMenu.AddLink("Fraktsedlar", menuUrlBuilder.Action("List", "FreightDocument", new { area = "VendorExtraNet" })).Policy("Odlaportal_Policy_FreightDocuments");
        currentDeliveriesMenu.AddLink("Kvalitet", menuUrlBuilder.Action("List", "Quality", new { area = "VendorExtraNet" })).Policy("Odlaportal_Policy_Quality");

        var statisticsMenu = rootNode.AddSubMenu("Statistik", sortOrder: 500);
        statisticsMenu.AddLink("Dina priser dag/kultur", menuUrlBuilder.Action("Index", "YourPrices", new { area = "VendorExtraNet" })).Policy("Odlaportal_Policy_YourPricesPerDayAndCulture");
        statisticsMenu.AddLink("Returer/reklamationer", menuUrlBuilder.Action("Index", "ReturnShipments", new { area = "VendorExtraNet" })).Policy("Odlaportal_Policy_ReturnShipment");

        // Points into the Admin area rather than VendorExtraNet and uses the base impersonation
        // policy.
        rootNode.AddLink("Personifiera", menuUrlBuilder.Action("Index", "Impersonate", new { area = "Admin" }),
                sortOrder: 600)
            .Policy("PelveTix_Base_Policy_Impersonate");

        // Like the forecast link, shown only when the contact feature setting is true.
        rootNode.AddLink("Kontakt", menuUrlBuilder.Action("Contact", "Home", new { area = "VendorExtraNet" }),
                sortOrder: 700)
            .RequireCustomAccessCheck((user, context, provider) =>
            {
                return context.GetSettingBooleanValue(VendorExtraNetSettingsDefinition.Features.ContactPage.Key);
            });
    }
}
