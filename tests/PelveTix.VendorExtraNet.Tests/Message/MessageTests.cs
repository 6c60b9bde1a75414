/*
 * Exercises messaging end to end: vgadmin creates messages and recipient selections through the
 * Message controller's form posts, and vgvendor reads and answers them through the inbox
 * endpoints. Most tests begin with Send, which posts a message and scrapes its id from the
 * vendor's inbox. That id then addresses the item, answer, info and delete calls. Responses pass
 * through Text, which HTML-decodes them so that encoded characters compare as plain text. One test
 * bypasses HTTP and calls MessageService and IVendorExtraNetStorage from a DI scope to compare
 * stored timestamps.
 */
using System.Net;
using System.Text.RegularExpressions;
using Microsoft.Extensions.DependencyInjection;
using PelveTix.VendorExtraNet.Core.Data;
using PelveTix.VendorExtraNet.Core.Definitions;
using PelveTix.VendorExtraNet.Core.Models.Message;
using PelveTix.VendorExtraNet.Core.Services.Message;

namespace PelveTix.VendorExtraNet.Tests.Message;

/// <summary>
/// The message jobs through the program on PostgreSQL: vgadmin sends and manages, vgvendor reads and answers.
/// </summary>
[Collection("App")]
public class MessageTests
{
    /// <summary>
    /// vgvendor's user id, posted as the UserIds recipient and expected back inside selection JSON.
    /// </summary>
    private const string Vendor = VendorExtraNetAuthInMemoryTestData.UserId_VegetableGrowerUser;
    private readonly AppFixture _app;

    public MessageTests(AppFixture app) => _app = app;

    /// <summary>
    /// Awaits the request, then its body, then decodes entities; without decoding, &amp;quot; or an
    /// encoded å in the markup would fail plain Contains checks.
    /// </summary>
    private static async Task<string> Text(Task<HttpResponseMessage> response) =>
        WebUtility.HtmlDecode(await (await response).Content.ReadAsStringAsync());

    /// <summary>vgadmin sends a message to vgvendor; returns vgvendor's client, the message id and vgvendor's inbox.</summary>
    private async Task<(HttpClient Vendor, string Id, string Inbox)> Send(string topic, string type)
    {
        var admin = await _app.SignedIn("vgadmin");
        // The message text has a newline on purpose, which the item view later renders as <br/>.
        var sent = await admin.PostForm("/VendorExtraNet/Message/SaveAdd", ("Subject", topic), ("Message", "Rad ett\nRad tva"),
            ("Sender", "Kontoret"), ("MessageType", type), ("MessageLevel", "Important"), ("UserIds", Vendor));
        // A successful save ends on Message/List; a refused save re-renders the form instead, as
        // the refusal test shows.
        Assert.Equal("/VendorExtraNet/Message/List", sent.RequestMessage!.RequestUri!.AbsolutePath);
        var vendor = await _app.SignedIn("vgvendor");
        var inbox = await Text(vendor.GetAsync("/VendorExtraNet/Message/GetMessagesForInbox/0"));
        // The tempered part ((?!</tr>).)* lets the match run from a data-message id to the topic
        // without crossing a row end, so the id comes from the topic's own row. Singleline lets it
        // span newlines. For example, rows data-message="7"…Old</tr> and data-message="8"…topic
        // yield 8.
        var id = Regex.Match(inbox, "data-message=\"(\\d+)\"((?!</tr>).)*" + topic, RegexOptions.Singleline).Groups[1].Value;
        // Groups[1].Value is empty when no row matched, so this fails early with a clear cause.
        Assert.NotEmpty(id);
        return (vendor, id, inbox);
    }

    [Fact]
    public async Task SentMessageIsUnreadInTheInboxUntilOpened()
    {
        Assert.Contains(Vendor, await Text((await _app.SignedIn("vgadmin")).GetAsync("/VendorExtraNet/Message/GetUserListDataTable")));
        var (vendor, id, inbox) = await Send("Skord vecka 12", "SeeMessage");

        // A new message's row starts with the Ny cell, the unread marker.
        Assert.Matches($"<tr data-message=\"{id}\"[^>]*>\\s*<td>Ny</td>", inbox);
        // The widget lists unread messages, so the topic shows up only before the message is
        // opened.
        Assert.Contains($"Inbox/{id}\">Skord vecka 12</a>", await Text(vendor.GetAsync("/VendorExtraNet/Message/Widget")));
        // Opening the item marks the message read, which the next two asserts rely on; the newline
        // posted in Send appears here as <br/>.
        Assert.Contains("Rad ett<br/>Rad tva", await Text(vendor.GetAsync("/VendorExtraNet/Message/GetMessageItem/" + id)));
        Assert.DoesNotContain("Skord vecka 12", await Text(vendor.GetAsync("/VendorExtraNet/Message/Widget")));
        // Once read, the first inbox cell is empty.
        Assert.Matches($"<tr data-message=\"{id}\"[^>]*>\\s*<td></td>", await Text(vendor.GetAsync("/VendorExtraNet/Message/GetMessagesForInbox/0")));
    }

    [Fact]
    public async Task YesAnswerShowsInInfo()
    {
        var (vendor, id, _) = await Send("Kommer du till stamman", "AnswerYesOrNo");
        // A yes-or-no message renders answer choices, Nej among them.
        Assert.Contains("value=\"Nej\"", await Text(vendor.GetAsync("/VendorExtraNet/Message/GetMessageItem/" + id)));

        Assert.Contains("\"isValid\":true", await Text(vendor.PostForm("/VendorExtraNet/Message/AnswerToMessage", ("id", id), ("answer", "Ja"))));

        var info = await Text((await _app.SignedIn("vgadmin")).GetAsync("/VendorExtraNet/Message/Info/" + id));
        // The info row holds the recipient's name, two timestamps matched only by their four-digit
        // year, and the answer Ja.
        Assert.Matches("<td>VendorExtraNet Vegtable Grower User</td><td>\\d{4}-.*</td><td>\\d{4}-.*</td><td>Ja</td>", info);
    }

    [Fact]
    public async Task EmptyAnswerMissingSubjectAndNoRecipientAreRefused()
    {
        var (vendor, id, _) = await Send("Skriv ett svar", "WriteMessage");
        Assert.Contains("Answer is required", await Text(vendor.PostForm("/VendorExtraNet/Message/AnswerToMessage", ("id", id), ("answer", ""))));

        var admin = await _app.SignedIn("vgadmin");
        // Subject is left out, and so are type and level; the refused form comes back with the
        // typed text still in its textarea.
        var noSubject = await Text(admin.PostForm("/VendorExtraNet/Message/SaveAdd", ("Message", "Text utan amne"), ("Sender", "Kontoret"), ("UserIds", Vendor)));
        Assert.Contains("Subject is required", noSubject);
        Assert.Contains("Text utan amne</textarea>", noSubject);
        // Without UserIds the save is refused with the must-choose-users text.
        Assert.Contains("Måste välja användare", await Text(admin.PostForm("/VendorExtraNet/Message/SaveAdd", ("Subject", "Till ingen"), ("Message", "x"), ("Sender", "Kontoret"))));
    }

    [Fact]
    public async Task TheListShowsTheTenantsMessagesWithItsDemoOnesUntilDeleted()
    {
        var (_, id, _) = await Send("Tas bort snart", "Acknowledge");
        var admin = await _app.SignedIn("vgadmin");
        // vesuperadmin picks the flower grower tenant, giving an admin who sees another tenant's
        // data.
        var flowerAdmin = await _app.SignedIn("vesuperadmin");
        await flowerAdmin.PostForm("/Account/ChoosedTenantSignedIn", ("tenantId", "FGTEST_PelveTix_Tenant_FlowerGrower"));
        var list = await Text(admin.GetAsync("/VendorExtraNet/Message/MessageListItems"));
        Assert.Contains("\"topic\":\"Tas bort snart\"", list);
        Assert.Contains("\"topic\":\"Medlemsbrev 2021\"", list); // demo data of the tenant
        Assert.DoesNotContain("Tas bort snart", await Text(flowerAdmin.GetAsync("/VendorExtraNet/Message/MessageListItems")));

        // Deletion is looked up within the caller's tenant, so the other tenant gets not-found and
        // the message survives, as the next line checks.
        Assert.Contains("Could not find message", await Text(flowerAdmin.PostForm("/VendorExtraNet/Message/Delete", ("id", id))));
        Assert.Contains("Tas bort snart", await Text(admin.GetAsync("/VendorExtraNet/Message/MessageListItems")));
        Assert.Contains("\"isValid\":true", await Text(admin.PostForm("/VendorExtraNet/Message/Delete", ("id", id))));
        Assert.DoesNotContain("Tas bort snart", await Text(admin.GetAsync("/VendorExtraNet/Message/MessageListItems")));
    }

    [Fact]
    public async Task SavedSelectionComesBackAndCanBeEditedAndDeleted()
    {
        var admin = await _app.SignedIn("vgadmin");
        // A selection without Name is refused.
        Assert.Contains("Name is required", await Text(admin.PostForm("/VendorExtraNet/Message/SaveAddSelection", ("Description", "utan namn"))));
        await admin.PostForm("/VendorExtraNet/Message/SaveAddSelection", ("Name", "Odlarna"), ("Description", "Alla"), ("UserIds", Vendor));
        // GetSelections is a POST returning JSON; the regex relies on id being serialized directly
        // before name.
        var id = Regex.Match(await Text(admin.PostForm("/VendorExtraNet/Message/GetSelections")), "\"id\":(\\d+),\"name\":\"Odlarna\"").Groups[1].Value;

        Assert.Contains($"\"userIds\":[\"{Vendor}\"]", await Text(admin.PostForm("/VendorExtraNet/Message/GetSelectionValues", ("selectionId", id))));

        // The edit posts no UserIds, so the selection's user list becomes empty, as the next
        // assert shows.
        await admin.PostForm("/VendorExtraNet/Message/SaveEditSelection", ("Id", id), ("Name", "Odlarna 2"), ("Description", "Alla"));
        Assert.Contains("\"userIds\":[]", await Text(admin.PostForm("/VendorExtraNet/Message/GetSelectionValues", ("selectionId", id))));
        Assert.Contains("value=\"Odlarna 2\"", await Text(admin.GetAsync("/VendorExtraNet/Message/EditSelection/" + id)));
        var flowerAdmin = await _app.SignedIn("vesuperadmin");
        await flowerAdmin.PostForm("/Account/ChoosedTenantSignedIn", ("tenantId", "FGTEST_PelveTix_Tenant_FlowerGrower"));
        // Another tenant cannot delete the selection; it is still listed afterwards.
        Assert.Contains("Could not find selection", await Text(flowerAdmin.PostForm("/VendorExtraNet/Message/DeleteSelection", ("id", id))));
        Assert.Contains("Odlarna 2", await Text(admin.GetAsync("/VendorExtraNet/Message/MessageSelectionListItems")));
        await admin.PostForm("/VendorExtraNet/Message/DeleteSelection", ("id", id));
        Assert.DoesNotContain("Odlarna", await Text(admin.GetAsync("/VendorExtraNet/Message/MessageSelectionListItems")));
    }

    [Fact]
    public async Task UpdatedMessageKeepsItsCreationTimeAndLinksItsNewRecipient()
    {
        var id = int.Parse((await Send("Andras snart", "SeeMessage")).Id);
        using (var scope = _app.Services.CreateScope())
        {
            // CreatedUtc is read before the update so it can be compared after it.
            var created = scope.ServiceProvider.GetRequiredService<IVendorExtraNetStorage>().MessageItems.Single(x => x.Id == id).CreatedUtc;
            // The delay makes the clock move on, so an update that overwrote CreatedUtc with the
            // current time would give a different value.
            await Task.Delay(20);
            // Calls the service directly with the tenant id and replaces the recipients with the
            // apple grower user only.
            var response = scope.ServiceProvider.GetRequiredService<MessageService>().Update(new UpdateMessageModel
            {
                Id = id, Topic = "Andrad", Message = "Ny text", Sender = "Kontoret",
                MessageUserIds = { VendorExtraNetAuthInMemoryTestData.UserId_VegetableAppleGrowerUser }
            }, "VGTEST_PelveTix_Tenant_VegetableGrower");
            Assert.True(response.IsValid);
            Assert.Equal(created, scope.ServiceProvider.GetRequiredService<IVendorExtraNetStorage>().MessageItems.Single(x => x.Id == id).CreatedUtc);
        }

        // The new recipient must now see the changed topic in their inbox.
        var apple = await _app.SignedIn("vgapplevendor");
        Assert.Contains("Andrad", await Text(apple.GetAsync("/VendorExtraNet/Message/GetMessagesForInbox/0")));
    }
}
