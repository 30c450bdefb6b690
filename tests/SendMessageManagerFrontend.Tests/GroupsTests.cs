/*
 * Tests of the contact-groups and WhatsApp groups pages, run against the shared StandIn fixture.
 * They reuse the static helpers of ContactsTests through using static, including Seed for
 * contacts, and call Ui's members by name. Each test seeds contacts, groups and memberships
 * straight into the store under its lock, drives the page's dialogs and checks the store. The
 * private helpers return sorted snapshots, so comparisons do not depend on insertion order.
 */
using Microsoft.Extensions.DependencyInjection;
using MudBlazor;
using SendMessageManagerFrontend.DTOs;
using SendMessageManagerFrontend.Services;
using static SendMessageManagerFrontend.Tests.ContactsTests;

namespace SendMessageManagerFrontend.Tests;

public class GroupsTests(StandIn standIn) : IClassFixture<StandIn>
{
    [Fact]
    public async Task ContactGroupsAreCreatedSearchedEditedAndDeleted()
    {
        await using var ctx = new AppTestContext(standIn);
        var user = await ctx.SignInAsync(standIn, "crud@groups");
        // Beta exists before the page loads, yet the new Alpha is listed ahead of it, so the table
        // orders groups by name.
        SeedGroup(user.Id, "Beta");
        var app = ctx.RenderApp("contact-groups");
        Ui.Do(app, () => Button(app, Ui.T(ctx, "NewContactGroup")).Click());
        Ui.Do(app, () => Field(app, Ui.T(ctx, "Name")).Input("Alpha"));
        Ui.Do(app, () => Field(app, Ui.T(ctx, "Description")).Change("First clients"));
        Ui.Do(app, () => Button(app, Ui.T(ctx, "Save"), ".mud-dialog").Click());
        app.WaitForAssertion(() => Assert.Equal(["Alpha", "Beta"], GroupNames(app)), Wait);
        Assert.Equal("First clients", Groups(user.Id).Single(g => g.Name == "Alpha").Description);

        // The search box is found by its placeholder, and "alp" matches "Alpha" regardless of
        // case.
        Ui.Do(app, () => app.Find($"input[placeholder='{Ui.T(ctx, "Search")}']").Input("alp"));
        app.WaitForAssertion(() => Assert.Equal(["Alpha"], GroupNames(app)), Wait);

        // The search still shows only Alpha, so the Edit icon is taken from its row.
        Ui.Do(app, () => IconButton(Row(app, "Alpha"), Icons.Material.Filled.Edit).Click());
        Ui.Do(app, () => Field(app, Ui.T(ctx, "Name")).Input("Alpha Prime"));
        Ui.Do(app, () => Button(app, Ui.T(ctx, "Save"), ".mud-dialog").Click());
        // The new name keeps the row under the "alp" search, which lets the delete below find it.
        app.WaitForAssertion(() => Assert.Contains("Alpha Prime", Groups(user.Id).Select(g => g.Name)), Wait);

        Ui.Do(app, () => IconButton(Row(app, "Alpha Prime"), Icons.Material.Filled.Delete).Click());
        // After confirming, only Beta remains in the store.
        Confirm(app, Ui.T(ctx, "Delete"));
        app.WaitForAssertion(() => Assert.Equal(["Beta"], Groups(user.Id).Select(g => g.Name)), Wait);
    }

    [Fact]
    public async Task MembersAreAddedAndRemovedAndContactsAddedToTheSelectedGroups()
    {
        await using var ctx = new AppTestContext(standIn);
        var user = await ctx.SignInAsync(standIn, "members@groups");
        var ana = Seed(standIn, user.Id, "Ana", "5511966660001");
        var bia = Seed(standIn, user.Id, "Bia", "5511966660002");
        var cau = Seed(standIn, user.Id, "Cau", "5511966660003");
        var friends = SeedGroup(user.Id, "Friends", ana.Id);
        var family = SeedGroup(user.Id, "Family");
        var app = ctx.RenderApp("contact-groups");

        // The button in the fourth cell opens the members dialog for Friends, which starts with
        // Ana as its only member.
        Ui.Do(app, () => Row(app, "Friends").QuerySelector("td:nth-child(4) button")!.Click());
        // Bia's row is found inside the members dialog, since no group row contains her name.
        Ui.Do(app, () => Row(app, "Bia").QuerySelector("input.mud-checkbox-input")!.Change(true));
        // Saving adds Bia. Members sorts by name, so the expected list is Ana, then Bia.
        Ui.Do(app, () => IconButton(app.Find(".mud-dialog"), Icons.Material.Filled.Save).Click());
        app.WaitForAssertion(() => Assert.Equal([ana.Id, bia.Id], Members(friends.Id)), Wait);
        // Each member appears in its own paper element, and the RemoveCircle in Ana's element
        // removes her at once.
        Ui.Do(app, () => IconButton(app.FindAll(".mud-dialog .mud-paper").First(p => p.TextContent.Contains("Ana")),
            Icons.Material.Filled.RemoveCircle).Click());
        app.WaitForAssertion(() => Assert.Equal([bia.Id], Members(friends.Id)), Wait);
        Ui.Do(app, () => Button(app, Ui.T(ctx, "OK"), ".mud-dialog").Click());
        // After the dialog closes, the fourth cell of the Friends row shows the member count, now
        // 1.
        app.WaitForAssertion(() => Assert.Contains("1", Row(app, "Friends").QuerySelector("td:nth-child(4)")!.TextContent), Wait);

        // With both group rows ticked, AddContacts adds the picked contacts to each selected
        // group.
        Ui.Do(app, () => Row(app, "Friends").QuerySelector("input.mud-checkbox-input")!.Change(true));
        Ui.Do(app, () => Row(app, "Family").QuerySelector("input.mud-checkbox-input")!.Change(true));
        Ui.Do(app, () => Button(app, Ui.T(ctx, "AddContacts")).Click());
        Ui.Do(app, () => app.FindAll(".mud-dialog tbody tr").First(r => r.TextContent.Contains("Cau"))
            .QuerySelector("input.mud-checkbox-input")!.Change(true));
        Ui.Do(app, () => Button(app, Ui.T(ctx, "Save"), ".mud-dialog").Click());
        app.WaitForAssertion(() =>
        {
            Assert.Equal([bia.Id, cau.Id], Members(friends.Id));
            // Friends keeps Bia and gains Cau. Family had no members and now holds only Cau.
            Assert.Equal([cau.Id], Members(family.Id));
        }, Wait);
    }

    [Fact]
    public async Task AContactGroupBecomesAWhatsAppGroupWithItsMembers()
    {
        await using var ctx = new AppTestContext(standIn);
        var user = await ctx.SignInAsync(standIn, "convert@groups");
        var ana = Seed(standIn, user.Id, "Ana", "5511977770001");
        var bia = Seed(standIn, user.Id, "Bia", "5511977770002");
        SeedGroup(user.Id, "Runners", ana.Id, bia.Id);
        lock (standIn.Store.Sync) standIn.Store.SetWhatsAppStatus(user.Id, "connected");
        var app = ctx.RenderApp("contact-groups");

        // The last button in the row opens the WhatsApp conversion dialog.
        Ui.Do(app, () => Row(app, "Runners").QuerySelectorAll("button").Last().Click());
        Ui.Do(app, () => Button(app, Ui.T(ctx, "CreateGroup"), ".mud-dialog").Click());
        // The conversion needs a second confirmation before anything is created.
        Confirm(app, Ui.T(ctx, "YesConvert"));

        app.WaitForAssertion(() =>
        {
            lock (standIn.Store.Sync)
            {
                var group = standIn.Store.WhatsAppGroups.Single(g => g.UserId == user.Id).Item;
                Assert.Equal("Runners", group.Name);
                // The participant list starts with 5511999990000, followed by the members' phones
                // in their group order.
                Assert.Equal(["5511999990000", "5511977770001", "5511977770002"], standIn.Store.WhatsAppGroupParticipants[group.Id]);
                // The contact group stores the new WhatsApp group's JID, which links the two.
                Assert.Equal(group.GroupJid, Groups(user.Id).Single().WhatsAppGroupJid);
            }
        }, Wait);
    }

    [Fact]
    public async Task WhatsAppGroupsAreSyncedSearchedShownWithParticipantsAndDeleted()
    {
        await using var ctx = new AppTestContext(standIn);
        var user = await ctx.SignInAsync(standIn, "wa@groups");
        Seed(standIn, user.Id, "Tia Rosa", "5511988880001");
        lock (standIn.Store.Sync)
        {
            // Three groups exist on the WhatsApp side. Família includes Tia Rosa's number, so its
            // participants can be matched to her contact.
            standIn.Store.WhatsAppGatewayGroups[user.Id] =
            [
                new() { Jid = "1@g.us", Name = "Família", Owner = "5511999990000", Participants = ["5511999990000", "5511988880001"] },
                new() { Jid = "2@g.us", Name = "Trabalho", Participants = ["5511988880002"] },
                new() { Jid = "3@g.us", Name = "Futebol", Participants = ["5511988880003"] },
            ];
            // A stored group that the gateway does not report. The sync removes it, and afterwards
            // the store holds only the three gateway groups.
            standIn.Store.WhatsAppGroups.Add(new(user.Id, new WhatsAppGroupDto(Guid.NewGuid(), "Antigo", "9@g.us", 1, null, null, null)));
            standIn.Store.SetWhatsAppStatus(user.Id, "connected");
        }
        var app = ctx.RenderApp("groups");
        app.WaitForAssertion(() => Row(app, "Antigo"), Wait);

        // The list shows before the page has read the connection; until then the button is disabled.
        Ui.Do(app, () =>
        {
            // The check and the click happen in one action, so the button is not re-rendered
            // between them.
            var sync = Button(app, Ui.T(ctx, "SyncGroups"));
            Assert.False(sync.HasAttribute("disabled"));
            sync.Click();
        });
        // After syncing, the page lists the gateway's three groups by name, and Antigo is gone
        // from the table.
        app.WaitForAssertion(() => Assert.Equal(["Família", "Futebol", "Trabalho"], GroupNames(app)), Wait);
        Assert.Equal(["Família", "Futebol", "Trabalho"], StoredWhatsAppGroups(user.Id));

        Ui.Do(app, () => Field(app, Ui.T(ctx, "Search")).Input("fam"));
        app.WaitForAssertion(() => Assert.Equal(["Família"], GroupNames(app)), Wait);
        // The third cell's button opens the participants dialog. The known number shows the
        // contact's name and a formatted phone.
        Ui.Do(app, () => Row(app, "Família").QuerySelector("td:nth-child(3) button")!.Click());
        app.WaitForAssertion(() =>
        {
            var dialog = app.Find(".mud-dialog").TextContent;
            Assert.Contains("Tia Rosa", dialog);
            Assert.Contains("+55 (11) 98888-0001", dialog);
        }, Wait);
        Ui.Do(app, () => Button(app, Ui.T(ctx, "Close"), ".mud-dialog").Click());
        // The search is cleared so that Trabalho's row is visible again.
        Ui.Do(app, () => Field(app, Ui.T(ctx, "Search")).Input(""));

        Ui.Do(app, () => IconButton(Row(app, "Trabalho"), Icons.Material.Filled.Delete).Click());
        Confirm(app, Ui.T(ctx, "Delete"));
        // The page drops its selection once the delete returns, so select only after it has reloaded.
        app.WaitForAssertion(() => Assert.Equal(["Família", "Futebol"], GroupNames(app)), Wait);
        Assert.Equal(["Família", "Futebol"], StoredWhatsAppGroups(user.Id));

        // Both remaining groups are ticked and deleted with one confirmation, leaving nothing
        // stored.
        Ui.Do(app, () => Row(app, "Família").QuerySelector("input.mud-checkbox-input")!.Change(true));
        Ui.Do(app, () => Row(app, "Futebol").QuerySelector("input.mud-checkbox-input")!.Change(true));
        Ui.Do(app, () => Button(app, Ui.T(ctx, "DeleteSelected")).Click());
        Confirm(app, Ui.T(ctx, "Delete"));
        app.WaitForAssertion(() => Assert.Empty(StoredWhatsAppGroups(user.Id)), Wait);
    }

    [Fact]
    public async Task NoSyncWhileWhatsAppIsDisconnected()
    {
        await using var ctx = new AppTestContext(standIn);
        var user = await ctx.SignInAsync(standIn, "offline@groups");
        lock (standIn.Store.Sync)
            standIn.Store.WhatsAppGatewayGroups[user.Id] = [new() { Jid = "1@g.us", Name = "Família", Participants = ["5511988880001"] }];
        var app = ctx.RenderApp("groups");
        // No connected status is set, so the sync button stays disabled.
        app.WaitForAssertion(() => Assert.True(Button(app, Ui.T(ctx, "SyncGroups")).HasAttribute("disabled")), Wait);

        // Calling the group API directly checks that the backend refuses the sync too, not only
        // the button.
        var response = await ctx.Services.GetRequiredService<IGroupApi>().SyncGroupsAsync();
        Assert.False(response.IsSuccessStatusCode);
        Assert.Empty(StoredWhatsAppGroups(user.Id));
    }

    /// <summary>
    /// Creates a group for userId with no description and a fixed colour, and records one (group
    /// Id, contact Id) pair per member, all under one lock.
    /// </summary>
    private ContactGroupDto SeedGroup(Guid userId, string name, params Guid[] members)
    {
        var group = new ContactGroupDto(Guid.NewGuid(), name, null, "#1976D2", false, null, 0);
        lock (standIn.Store.Sync)
        {
            standIn.Store.ContactGroups.Add(new(userId, group));
            standIn.Store.GroupMembers.AddRange(members.Select(m => (group.Id, m)));
        }
        return group;
    }

    private List<ContactGroupDto> Groups(Guid userId)
    {
        lock (standIn.Store.Sync) return standIn.Store.ContactGroups.Where(g => g.UserId == userId).Select(g => g.Item).ToList();
    }

    private List<Guid> Members(Guid groupId)
    {
        // Orders member Ids by their contacts' names, so expected lists can be written in name
        // order. Single throws if a member Id has no contact.
        lock (standIn.Store.Sync)
            return standIn.Store.GroupMembers.Where(m => m.GroupId == groupId).Select(m => m.ContactId)
                .OrderBy(id => standIn.Store.Contacts.Single(c => c.Item.Id == id).Item.Name).ToList();
    }

    private List<string> StoredWhatsAppGroups(Guid userId)
    {
        // Sorts the group names, so comparisons ignore insertion order.
        lock (standIn.Store.Sync)
            return standIn.Store.WhatsAppGroups.Where(g => g.UserId == userId).Select(g => g.Item.Name).Order().ToList();
    }

    /// <summary>The names in the page's table, in order (the second cell of each row).</summary>
    private static List<string> GroupNames(IRenderedComponent<App> app) =>
        app.FindAll("tbody.mud-table-body tr td:nth-child(2)").Select(td => td.TextContent.Trim()).ToList();
}
