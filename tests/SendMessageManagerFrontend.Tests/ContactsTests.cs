/*
 * End-to-end tests of the contacts page, each rendering the whole app in an AppTestContext against
 * the StandIn fixture that all tests in the class share. Every test signs in under its own email
 * so that rows in the shared store stay apart. Each test seeds contacts straight into
 * standIn.Store under its Sync lock, then drives the page through MudBlazor's markup and checks
 * both the rendered table and the store. The static helpers at the end find fields, buttons and
 * rows by label, text or icon, and they are internal so GroupsTests can reuse them along with
 * Wait.
 */
using AngleSharp.Dom;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Localization;
using MudBlazor;
using SendMessageManagerFrontend.DTOs;
using SendMessageManagerFrontend.Resources;
using SendMessageManagerFrontend.Services;
using static SendMessageManagerFrontend.Tests.Ui;

namespace SendMessageManagerFrontend.Tests;

public class ContactsTests(StandIn standIn) : IClassFixture<StandIn>
{
    /// <summary>
    /// Upper bound for every WaitForAssertion here. The page loads and reloads asynchronously, so
    /// most checks poll until they pass or ten seconds run out.
    /// </summary>
    internal static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

    [Fact]
    public async Task ContactsAreSearchedFilteredByTagSortedAndRefreshedLive()
    {
        await using var ctx = new AppTestContext(standIn);
        var user = await ctx.SignInAsync(standIn, "browse@contacts");
        Seed(standIn, user.Id, "Alice", "5511911110001", tags: ["vip"]);
        Seed(standIn, user.Id, "Bob", "5511911110002", tags: ["lead"]);
        Seed(standIn, user.Id, "Carol", "5511911110003", tags: ["vip"]);
        var app = ctx.RenderApp("contacts");
        app.WaitForAssertion(() => Assert.Equal(["Alice", "Bob", "Carol"], Names(app)), Wait);

        // The lower-case "bob" still finds "Bob", so the search ignores case. The field is looked
        // up inside the lambda because the table re-renders after every change.
        Do(app, () => Field(app, T(ctx, "Search")).Change("bob"));
        app.WaitForAssertion(() => Assert.Equal(["Bob"], Names(app)), Wait);
        Do(app, () => Field(app, T(ctx, "Search")).Change("nobody"));
        // With no match the table shows its empty-state text instead of rows, so the check reads
        // the whole table's text rather than Names.
        app.WaitForAssertion(() => Assert.Contains(T(ctx, "AddFirstContact"), app.Find("table").TextContent), Wait);
        Do(app, () => Field(app, T(ctx, "Search")).Change(""));
        app.WaitForAssertion(() => Assert.Equal(["Alice", "Bob", "Carol"], Names(app)), Wait);
        // The vip filter stays on for the rest of the test, which is why none of the later checks
        // ever show Bob.
        Pick(app, T(ctx, "FilterByTag"), "vip");
        app.WaitForAssertion(() => Assert.Equal(["Alice", "Carol"], Names(app)), Wait);

        // The sort label is found again for the second click because the first click re-renders
        // it. After two clicks the rows run by name descending, with Carol before Alice.
        Do(app, () => app.FindAll(".mud-table-sort-label").First(l => l.TextContent.Contains(T(ctx, "Name"))).Click());
        Do(app, () => app.FindAll(".mud-table-sort-label").First(l => l.TextContent.Contains(T(ctx, "Name"))).Click());
        app.WaitForAssertion(() => Assert.Equal(["Carol", "Alice"], Names(app)), Wait);

        // Dora goes only into the store, so the page cannot show her until it reloads.
        Seed(standIn, user.Id, "Dora", "5511911110004", tags: ["vip"]);
        var hub = ctx.Services.GetRequiredService<BroadcastSignalRService>();
        // OnContactsChanged is read as a private instance field and invoked directly, in place of
        // a push from the hub. The field holds null until something subscribes, so this step
        // relies on the rendered page having attached its handler.
        var raise = (Action)typeof(BroadcastSignalRService).GetField("OnContactsChanged",
            System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)!.GetValue(hub)!;
        raise();
        // Dora lands first, so the reload keeps both the vip filter and the descending name sort.
        app.WaitForAssertion(() => Assert.Equal(["Dora", "Carol", "Alice"], Names(app)), Wait);
    }

    [Fact]
    public async Task AContactIsCreatedOnlyWithAPhoneAndThenEdited()
    {
        await using var ctx = new AppTestContext(standIn);
        var user = await ctx.SignInAsync(standIn, "create@contacts");
        var app = ctx.RenderApp("contacts");
        Do(app, () => Button(app, T(ctx, "NewContact")).Click());
        // The dialog opens asynchronously, and waiting for its name field avoids typing into a
        // field that is not there yet.
        app.WaitForAssertion(() => Field(app, T(ctx, "NameRequired")), Wait);
        Do(app, () => Field(app, T(ctx, "NameRequired")).Input("Eve"));
        // Tags are typed as one comma-separated string. The store later holds ["vip", "lead"], so
        // the parts are split and trimmed.
        Do(app, () => Field(app, T(ctx, "TagsComma")).Change("vip, lead"));
        // The menu shows "Bissexual", while the store's entry has NameEn "Bisexual". The check
        // after saving ties the two together by Id.
        Pick(app, T(ctx, "SexualOrientation"), "Bissexual");

        // Saving without a phone must fail. The dialog stays open and nothing reaches the store,
        // and this is checked at once, without waiting.
        Do(app, () => Button(app, T(ctx, "Save"), ".mud-dialog").Click());
        Assert.NotEmpty(app.FindAll(".mud-dialog"));
        Assert.Empty(ContactsOf(standIn, user.Id));

        // Once the required phone is filled, the same Save succeeds and closes the dialog.
        Do(app, () => Field(app, T(ctx, "PhoneRequired")).Input("11987654321"));
        Do(app, () => Button(app, T(ctx, "Save"), ".mud-dialog").Click());
        app.WaitForAssertion(() => Assert.Equal(["Eve"], Names(app)), Wait);
        var eve = Assert.Single(ContactsOf(standIn, user.Id));
        Assert.Equal("11987654321", eve.PhoneNumber);
        Assert.Equal(["vip", "lead"], eve.Tags);
        Assert.Equal(Backend.Store.SexualOrientations.Single(o => o.NameEn == "Bisexual").Id, eve.SexualOrientationId);

        // Editing goes through the row's Edit icon. The single stored contact afterwards shows
        // that the save updated Eve rather than adding a second contact.
        Do(app, () => IconButton(Row(app, "Eve"), Icons.Material.Filled.Edit).Click());
        app.WaitForAssertion(() => Field(app, T(ctx, "NameRequired")), Wait);
        Do(app, () => Field(app, T(ctx, "NameRequired")).Input("Eve Lima"));
        Do(app, () => Button(app, T(ctx, "Save"), ".mud-dialog").Click());
        app.WaitForAssertion(() => Assert.Equal(["Eve Lima"], Names(app)), Wait);
        Assert.Equal("Eve Lima", Assert.Single(ContactsOf(standIn, user.Id)).Name);
    }

    [Fact]
    public async Task ContactsAreDeletedOneOrSelectedAndAnOptedOutOneIsReactivated()
    {
        await using var ctx = new AppTestContext(standIn);
        var user = await ctx.SignInAsync(standIn, "delete@contacts");
        // Pairs each name with its index, so the phones run 5511922220000, 5511922220001 and
        // 5511922220002.
        foreach (var (name, i) in new[] { "Ana", "Bia", "Cau" }.Select((n, i) => (n, i)))
            Seed(standIn, user.Id, name, $"551192222000{i}");
        // The opted-out contact is still listed, hence four rows. Its Id is kept for the
        // reactivation check.
        var optedOut = Seed(standIn, user.Id, "Duda", "5511922220009", optOut: true);
        var app = ctx.RenderApp("contacts");
        app.WaitForAssertion(() => Assert.Equal(4, Names(app).Count), Wait);

        Do(app, () => IconButton(Row(app, "Ana"), Icons.Material.Filled.Delete).Click());
        // Deleting asks for confirmation. Confirm clicks the dialog button whose text starts with
        // the given label.
        Confirm(app, T(ctx, "Delete"));
        app.WaitForAssertion(() => Assert.Equal(["Bia", "Cau", "Duda"], Names(app)), Wait);

        // Bia and Cau are ticked through their rows' MudBlazor checkbox inputs, then
        // DeleteSelected removes both with one confirmation. The store check after it shows they
        // are gone from the backend, not only hidden.
        Do(app, () => Row(app, "Bia").QuerySelector("input.mud-checkbox-input")!.Change(true));
        Do(app, () => Row(app, "Cau").QuerySelector("input.mud-checkbox-input")!.Change(true));
        Do(app, () => Button(app, T(ctx, "DeleteSelected")).Click());
        Confirm(app, T(ctx, "Delete"));
        app.WaitForAssertion(() => Assert.Equal(["Duda"], Names(app)), Wait);
        Assert.Equal(["Duda"], ContactsOf(standIn, user.Id).Select(c => c.Name));

        // The CheckCircle icon on the opted-out row reactivates it. After confirming, OptOut is
        // cleared in the store.
        Do(app, () => IconButton(Row(app, "Duda"), Icons.Material.Filled.CheckCircle).Click());
        Confirm(app, T(ctx, "Reactivate"));
        app.WaitForAssertion(() => Assert.False(ContactsOf(standIn, user.Id).Single(c => c.Id == optedOut.Id).OptOut), Wait);
    }

    [Fact]
    public async Task AnInboundOptOutWordOptsTheSendersContactOut()
    {
        await using var ctx = new AppTestContext(standIn);
        var user = await ctx.SignInAsync(standIn, "optout@contacts");
        Seed(standIn, user.Id, "Gil", "5511966660001");
        // The sender's number is written with a plus, spaces and a dash, yet it reaches Gil, who
        // is stored as 5511966660001, so the match ignores that formatting.
        await standIn.InboundAsync("optout@contacts", "+55 11 96666-0001", "sair");
        var app = ctx.RenderApp("contacts");

        // The opted-out row is recognised by its CheckCircle button, the same one the previous
        // test uses to reactivate.
        app.WaitForAssertion(() => IconButton(Row(app, "Gil"), Icons.Material.Filled.CheckCircle), Wait);
        Assert.Contains(T(ctx, "OptOut"), Row(app, "Gil").TextContent);
        Assert.False(Assert.Single(ContactsOf(standIn, user.Id)).IsActive);
    }

    [Fact]
    public async Task ACsvImportReportsImportedDuplicateInvalidAndMissingPhoneRows()
    {
        await using var ctx = new AppTestContext(standIn);
        var user = await ctx.SignInAsync(standIn, "csv@contacts");
        Seed(standIn, user.Id, "Old", "5511933330001");
        var app = ctx.RenderApp("contacts");
        Do(app, () => Button(app, T(ctx, "Import")).Click());
        app.WaitForAssertion(() => app.FindComponent<InputFile>(), Wait);

        // A semicolon-separated file with a header and four data rows: a valid new phone, the
        // seeded phone again, a non-numeric phone and an empty one.
        app.FindComponent<InputFile>().UploadFiles(InputFileContent.CreateFromText(
            "Nome;Telefone\nNina;+55 11 93333-0002\nOld again;5511933330001\nBad;abc\nNo phone;\n", "contacts.csv"));
        // The header box is expected to be ticked on its own, since the first line holds column
        // names.
        app.WaitForAssertion(() => Assert.True(app.Find(".mud-dialog input[type=checkbox]").HasAttribute("checked")), Wait);
        Do(app, () => Button(app, T(ctx, "ImportCSV"), ".mud-dialog").Click());

        // There is one result row per data row. The success row shows Nina's phone reduced to
        // digits, the duplicate gets a warning, and the two bad phones both count as errors.
        app.WaitForAssertion(() => Assert.Equal(4, app.FindAll(".mud-dialog tbody tr").Count), Wait);
        var rows = app.FindAll(".mud-dialog tbody tr");
        Assert.Single(rows, r => r.InnerHtml.Contains("mud-success-text") && r.TextContent.Contains("5511933330002"));
        Assert.Single(rows, r => r.InnerHtml.Contains("mud-warning-text") && r.TextContent.Contains("Old again"));
        Assert.Equal(2, rows.Count(r => r.InnerHtml.Contains("mud-error-text")));
        // The duplicate did not overwrite the seeded contact: the store still holds "Old", not
        // "Old again". Order sorts the names for a stable comparison.
        Assert.Equal(["Nina", "Old"], ContactsOf(standIn, user.Id).Select(c => c.Name).Order());
    }

    [Fact]
    public async Task TheDialogsCsvExampleWithoutAHeaderImportsEveryColumn()
    {
        await using var ctx = new AppTestContext(standIn);
        var user = await ctx.SignInAsync(standIn, "csv-example@contacts");
        var app = ctx.RenderApp("contacts");
        Do(app, () => Button(app, T(ctx, "Import")).Click());
        app.WaitForAssertion(() => app.FindComponent<InputFile>(), Wait);

        // One comma-separated line, with the columns in the order name, phone, dial code, email,
        // company and tags.
        app.FindComponent<InputFile>().UploadFiles(InputFileContent.CreateFromText(
            "João Silva,11987654321,55,joao@exemplo.com,Empresa X,cliente\n", "contacts.csv"));
        // The dialog takes the line for a header; the box is unticked after that guess.
        app.WaitForAssertion(() => Assert.True(app.Find(".mud-dialog input[type=checkbox]").HasAttribute("checked")), Wait);
        // Unticking the box makes the line data, so exactly one contact is created from it.
        Do(app, () => app.Find(".mud-dialog input[type=checkbox]").Change(false));
        Do(app, () => Button(app, T(ctx, "ImportCSV"), ".mud-dialog").Click());

        app.WaitForAssertion(() => Assert.Single(ContactsOf(standIn, user.Id)), Wait);
        var joao = ContactsOf(standIn, user.Id)[0];
        Assert.Equal(("João Silva", "11987654321", "55", "joao@exemplo.com", "Empresa X"),
            (joao.Name, joao.PhoneNumber, joao.DialCode, joao.Email, joao.Company));
        // The last column becomes the tag list.
        Assert.Equal(["cliente"], joao.Tags);
    }

    [Fact]
    public async Task TheWhatsAppAddressBookIsImportedWhileConnected()
    {
        await using var ctx = new AppTestContext(standIn);
        var user = await ctx.SignInAsync(standIn, "wa-import@contacts");
        var known = Seed(standIn, user.Id, "Zé", "5511944440001");
        // The address book and the connection status are set in one locked block, so other users
        // of the store's lock see both changes together.
        lock (standIn.Store.Sync)
        {
            // José Silva shares Zé's phone, Hidden has no phone and Luz is new.
            standIn.Store.WhatsAppAddressBook[user.Id] = [new("José Silva", "5511944440001"), new("Hidden", null), new("Luz", "5511944440002")];
            standIn.Store.SetWhatsAppStatus(user.Id, "connected");
        }
        var app = ctx.RenderApp("contacts");
        Do(app, () => Button(app, T(ctx, "Import")).Click());
        // The WhatsApp import button is disabled until the page reads the connected status, so the
        // test waits for the attribute to go.
        app.WaitForAssertion(() => Assert.False(Button(app, T(ctx, "ImportFromWhatsApp"), ".mud-dialog").HasAttribute("disabled")), Wait);
        Do(app, () => Button(app, T(ctx, "ImportFromWhatsApp"), ".mud-dialog").Click());

        app.WaitForAssertion(() => Assert.Equal(["Hidden", "José Silva", "Luz"], Names(app)), Wait);
        var contacts = ContactsOf(standIn, user.Id);
        // The known number keeps its Id but takes the address-book name. Hidden is stored with an
        // empty phone rather than skipped.
        Assert.Equal("José Silva", contacts.Single(c => c.Id == known.Id).Name);
        Assert.Equal("", contacts.Single(c => c.Name == "Hidden").PhoneNumber);
    }

    [Fact]
    public async Task SendersOfInboundMessagesAreImportedFromWhatsApp()
    {
        await using var ctx = new AppTestContext(standIn);
        var user = await ctx.SignInAsync(standIn, "wa-inbound@contacts");
        standIn.Store.SetWhatsAppStatus(user.Id, "connected");
        // The fourth argument gives this sender the name Rui. The second sender has no name.
        await standIn.InboundAsync("wa-inbound@contacts", "5511977770001", "Oi", "Rui");
        await standIn.InboundAsync("wa-inbound@contacts", "5511977770002", "Oi");
        // A contact saved without its DDI is the same number, and keeps its name.
        Seed(standIn, user.Id, "Eva", "11977770003");
        await standIn.InboundAsync("wa-inbound@contacts", "5511977770003", "Oi");
        var app = ctx.RenderApp("contacts");
        Do(app, () => Button(app, T(ctx, "Import")).Click());
        app.WaitForAssertion(() => Assert.False(Button(app, T(ctx, "ImportFromWhatsApp"), ".mud-dialog").HasAttribute("disabled")), Wait);
        Do(app, () => Button(app, T(ctx, "ImportFromWhatsApp"), ".mud-dialog").Click());

        app.WaitForAssertion(() =>
        {
            // The nameless sender is listed under its number, and Eva keeps her saved name.
            Assert.Equal(["5511977770002", "Eva", "Rui"], Names(app));
            // Rui and the nameless sender are new while Eva already existed, matching the counts 2
            // and 1 formatted into the summary.
            Assert.Contains(string.Format(T(ctx, "WhatsAppImportSummary"), 2, 1), app.Markup);
        }, Wait);
    }

    [Fact]
    public async Task AContactsDetailsOpenFromItsRow()
    {
        await using var ctx = new AppTestContext(standIn);
        var user = await ctx.SignInAsync(standIn, "details@contacts");
        Seed(standIn, user.Id, "Iris", "5511955550001", email: "iris@mail.test", notes: "Prefers mornings");
        var app = ctx.RenderApp("contacts");
        app.WaitForAssertion(() => Row(app, "Iris"), Wait);

        // The Visibility icon opens a dialog, and the check looks inside it for the seeded email
        // and notes.
        Do(app, () => IconButton(Row(app, "Iris"), Icons.Material.Filled.Visibility).Click());
        app.WaitForAssertion(() =>
        {
            var dialog = app.Find(".mud-dialog");
            Assert.Contains("iris@mail.test", dialog.TextContent);
            Assert.Contains("Prefers mornings", dialog.TextContent);
        }, Wait);
    }



    /// <summary>
    /// Builds a ContactDto from positional fields, with dial code "55" and the current UTC time,
    /// adds it for userId under the store's lock, and returns it so tests can compare Ids. optOut
    /// is passed both as-is and inverted, and missing tags become an empty list.
    /// </summary>
    internal static ContactDto Seed(StandIn standIn, Guid userId, string name, string phone, List<string>? tags = null,
        bool optOut = false, string? email = null, string? notes = null)
    {
        var contact = new ContactDto(Guid.NewGuid(), phone, name, email, null, false, !optOut, optOut, null, null, false,
            null, null, tags ?? [], notes, null, null, null, null, DateTime.UtcNow, null, "55");
        lock (standIn.Store.Sync) standIn.Store.Contacts.Add(new Backend.Owned<ContactDto>(userId, contact));
        return contact;
    }

    /// <summary>
    /// Copies the user's contacts into a list while holding the lock, so callers can enumerate the
    /// result after the lock is released.
    /// </summary>
    internal static List<ContactDto> ContactsOf(StandIn standIn, Guid userId)
    {
        lock (standIn.Store.Sync) return standIn.Store.Contacts.Where(c => c.UserId == userId).Select(c => c.Item).ToList();
    }

    /// <summary>The names in the page's table, in order (the third cell of each row).</summary>
    private static List<string> Names(IRenderedComponent<App> app) =>
        app.FindAll("tbody.mud-table-body tr td:nth-child(3)").Select(td => td.TextContent.Trim()).ToList();

    /// <summary>
    /// Matches by substring and takes the first row in document order, so "Eve" would also match
    /// "Eve Lima". First throws when nothing matches, which lets WaitForAssertion keep polling.
    /// </summary>
    internal static IElement Row(IRenderedComponent<App> app, string text) =>
        app.FindAll("tbody tr").First(r => r.TextContent.Contains(text));

    /// <summary>
    /// The label text must match exactly after trimming. When several controls share a label, Last
    /// picks the match nearest the end of the document. The result is that control's input or
    /// textarea.
    /// </summary>
    internal static IElement Field(IRenderedComponent<App> app, string label) =>
        app.FindAll(".mud-input-control").Last(c => c.QuerySelector("label")?.TextContent.Trim() == label)
            .QuerySelector("input, textarea")!;

    /// <summary>
    /// With no scope the selector is plain "button", and with ".mud-dialog" it becomes ".mud-dialog
    /// button". StartsWith lets a label match a longer button text, and the first such button in
    /// the document wins.
    /// </summary>
    internal static IElement Button(IRenderedComponent<App> app, string text, string scope = "") =>
        app.FindAll($"{scope} button".Trim()).First(b => b.TextContent.Trim().StartsWith(text));

    /// <summary>
    /// MudBlazor icon constants are SVG markup. This takes the path data after the last d=" up to
    /// the next quote, and returns the first button in scope whose markup contains it.
    /// </summary>
    internal static IElement IconButton(IElement scope, string icon)
    {
        var path = icon[(icon.LastIndexOf("d=\"") + 3)..];
        path = path[..path.IndexOf('"')];
        return scope.QuerySelectorAll("button").First(b => b.InnerHtml.Contains(path));
    }

    /// <summary>Opens a select by its label and picks the item with the given text.</summary>
    internal static void Pick(IRenderedComponent<App> app, string label, string item)
    {
        // The select opens on mouse-down. The item is clicked in a separate step so that the open
        // popover has rendered, and its text must match exactly.
        Do(app, () => app.FindAll("div.mud-input-control.mud-select").Last(c => c.QuerySelector("label")?.TextContent.Trim() == label).MouseDown());
        Do(app, () => app.FindAll(".mud-popover-open .mud-list-item").First(i => i.TextContent.Trim() == item).Click());
    }

    internal static void Confirm(IRenderedComponent<App> app, string yes) => Do(app, () => Button(app, yes, ".mud-dialog").Click());
}
