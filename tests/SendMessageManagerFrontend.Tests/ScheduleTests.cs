/*
 * Drives the rendered app through bUnit against the shared in-process Store to check the schedules
 * list, the schedule dialog, push broadcasts, batches and the message history. Each test signs in
 * a user with its own address and seeds that user's contacts, groups, schedules or messages
 * straight into the Store under Store.Sync. It then renders a route, clicks and types through
 * MudBlazor components, and waits until the Store or the markup shows the result. Every
 * interaction goes through Fire, which finds its element afresh on each retry, and every check
 * polls for up to Wait. Most button and label texts come from the app's localizer; a few
 * Portuguese labels are matched as literals.
 */
using AngleSharp.Dom;
using Backend;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Localization;
using MudBlazor;
using SendMessageManagerFrontend.Dialogs;
using SendMessageManagerFrontend.DTOs;
using SendMessageManagerFrontend.Resources;
using SendMessageManagerFrontend.Services;
using BatchBehaviorType = SendMessageManagerFrontend.DTOs.BatchBehaviorType;

namespace SendMessageManagerFrontend.Tests;

/// <summary>
/// IClassFixture hands every test in this class the same StandIn, so data from earlier tests stays
/// in the Store. That is why each test signs in with a distinct address and filters Store queries
/// by user id.
/// </summary>
public class ScheduleTests(StandIn standIn) : IClassFixture<StandIn>
{
    /// <summary>
    /// Upper bound for each WaitForAssertion polling loop. A condition still unmet after ten
    /// seconds fails the test.
    /// </summary>
    private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

    private Store Store => standIn.Store;

    private ContactDto AddContact(StoredUser user, string name, bool optOut = false)
    {
        // "55119" followed by a random number from 10000000 to 99999998 gives a 13-digit phone
        // such as 5511912345678. Contacts from different tests in the shared Store are therefore
        // unlikely to share a number.
        var contact = new ContactDto(Guid.NewGuid(), "55119" + Random.Shared.Next(10000000, 99999999), name, null, null, false, true, optOut,
            null, null, false, null, null, null, null, null, null, null, null, DateTime.UtcNow, null, null);
        // The app's endpoints change these lists from other threads, so seeding takes the same
        // lock they use.
        lock (Store.Sync) Store.Contacts.Add(new Owned<ContactDto>(user.Id, contact));
        return contact;
    }

    /// <summary>
    /// Returns the Owned wrapper rather than the DTO. The app replaces Item with new record copies,
    /// so holding the wrapper lets assertions read the latest state, as in alpha.Item.IsActive. The
    /// schedule has no contact groups or WhatsApp groups and starts on today's UTC date.
    /// </summary>
    private Owned<ScheduleDto> AddSchedule(StoredUser user, string name, bool isActive = true, ScheduleType type = ScheduleType.Daily,
        MessageType messageType = MessageType.Text, DateTime? lastExecutedAt = null, BatchBehaviorType behavior = BatchBehaviorType.HumanizedNormal,
        params ContactDto[] contacts)
    {
        var schedule = new Owned<ScheduleDto>(user.Id, new ScheduleDto(Guid.NewGuid(), name, "Hello", messageType, type, [], null,
            TimeSpan.FromSeconds(1), isActive, DateTime.UtcNow.Date, null, lastExecutedAt, false, null, false, null, null, false, null, null,
            null, null, behavior, null, contacts.ToList(), [], []));
        lock (Store.Sync) Store.Schedules.Add(schedule);
        return schedule;
    }

    /// <summary>
    /// First() throws while the button is not rendered yet. Inside Fire that exception only causes
    /// a retry.
    /// </summary>
    private static IElement Button(IRenderedComponent<App> app, string text) =>
        app.FindAll("button").First(b => b.TextContent.Trim() == text);

    /// <summary>
    /// Matches by substring, so the first card whose text contains the name wins.
    /// </summary>
    private static IElement Card(IRenderedComponent<App> app, string name) =>
        app.FindAll(".mud-card").First(c => c.TextContent.Contains(name));

    /// <summary>Acts on an element found afresh until it is no longer a stale copy of a re-rendered one.</summary>
    private static void Fire(IRenderedComponent<App> app, Func<Task> act) => app.WaitForAssertion(() =>
    {
        // Only a task that has already faulted is rethrown, for example an event raised on a node
        // that a re-render detached. WaitForAssertion then retries with a freshly found element. A
        // task that is still running is not awaited.
        var task = act();
        if (task.IsFaulted) throw task.Exception!.InnerException!;
    }, Wait);

    /// <summary>
    /// Takes a finder rather than an element so that every retry locates the current node.
    /// </summary>
    private static void Click(IRenderedComponent<App> app, Func<IElement> find) => Fire(app, () => find().ClickAsync(new()));

    /// <summary>
    /// InputAsync raises oninput, for fields bound as the user types.
    /// </summary>
    private static void Input(IRenderedComponent<App> app, Func<IElement> find, object value) =>
        Fire(app, () => find().InputAsync(new() { Value = value }));

    /// <summary>
    /// ChangeAsync raises onchange, which the checkboxes and switches respond to.
    /// </summary>
    private static void Change(IRenderedComponent<App> app, Func<IElement> find, object value) =>
        Fire(app, () => find().ChangeAsync(new() { Value = value }));

    /// <summary>
    /// Relies on the name being the first string text field inside ScheduleDialog.
    /// </summary>
    private static IElement NameField(IRenderedComponent<App> app) =>
        app.FindComponent<ScheduleDialog>().FindComponents<MudTextField<string>>()[0].Find("input");

    /// <summary>Waits until the schedule dialog has loaded its lists and filled in the schedule.</summary>
    private static void WaitForDialog(IRenderedComponent<App> app, string name) => app.WaitForAssertion(() =>
    {
        // A new, empty dialog may render no value attribute at all. The null-coalesce to "" lets
        // WaitForDialog(app, "") wait for it.
        Assert.Equal(name, NameField(app).GetAttribute("value") ?? "");
        // The start date is filled in last, once the lists have loaded; a pick made before would be reset.
        Assert.NotEmpty(app.FindComponent<ScheduleDialog>().FindComponent<MudDatePicker>().Find("input").GetAttribute("value") ?? "");
    }, Wait);

    /// <summary>
    /// Resolved from the context's services so texts match whatever culture the app renders with.
    /// </summary>
    private static IStringLocalizer<Strings> L(AppTestContext ctx) => ctx.Services.GetRequiredService<IStringLocalizer<Strings>>();

    [Fact]
    public async Task SchedulesListOnlyActiveOnesAndCanBeSwitchedOffAndDeleted()
    {
        await using var ctx = new AppTestContext(standIn);
        var user = await ctx.SignInAsync(standIn, "schedules-list@x");
        var alpha = AddSchedule(user, "Alpha");
        var gamma = AddSchedule(user, "Gamma");
        AddSchedule(user, "Beta", isActive: false);
        var app = ctx.RenderApp("schedules");
        // Gamma showing proves the list has loaded, so Beta's absence on the next line means it
        // was filtered out and not just not loaded yet.
        app.WaitForAssertion(() => Assert.Contains("Gamma", app.Markup), Wait);
        Assert.DoesNotContain("Beta", app.Markup);

        // The card's checkbox is its active switch; unchecking it should make the Store hold Alpha
        // as inactive.
        Change(app, () => Card(app, "Alpha").QuerySelector("input[type=checkbox]")!, false);
        app.WaitForAssertion(() => Assert.False(alpha.Item.IsActive), Wait);

        // The card's last button starts deletion, which a Delete confirmation then completes.
        Click(app, () => Card(app, "Gamma").QuerySelectorAll("button").Last());
        Click(app, () => Button(app, L(ctx)["Delete"]));
        // Owned is a plain class, so this checks that this exact wrapper left the list.
        app.WaitForAssertion(() => Assert.DoesNotContain(gamma, Store.Schedules), Wait);
    }

    [Fact]
    public async Task DuplicatingAScheduleShowsACopyWithTheSameMessageRecipientsAndRecurrence()
    {
        await using var ctx = new AppTestContext(standIn);
        var user = await ctx.SignInAsync(standIn, "schedules-duplicate@x");
        var promo = AddSchedule(user, "Promo semanal", type: ScheduleType.Weekly, contacts: AddContact(user, "Ana"));
        // Weekly recurrence is set on the stored item directly, after the schedule was added.
        promo.Item = promo.Item with { DaysOfWeek = [DayOfWeek.Monday, DayOfWeek.Friday] };
        var app = ctx.RenderApp("schedules");
        // The card's first button duplicates the schedule.
        Click(app, () => Card(app, "Promo semanal").QuerySelectorAll("button")[0]);

        // Two cards are expected to carry the name: the original and its copy.
        app.WaitForAssertion(() => Assert.Equal(2, app.FindAll(".mud-card").Count(c => c.TextContent.Contains("Promo semanal"))), Wait);
        lock (Store.Sync)
        {
            // This user owns only these two schedules, so the one with a different id is the copy.
            var copy = Store.Schedules.Single(s => s.UserId == user.Id && s.Item.Id != promo.Item.Id).Item;
            Assert.Equal((promo.Item.MessageContent, promo.Item.Type), (copy.MessageContent, copy.Type));
            Assert.Equal(promo.Item.DaysOfWeek, copy.DaysOfWeek);
            Assert.Equal(promo.Item.Contacts.Select(c => c.Id), copy.Contacts.Select(c => c.Id));
        }
    }

    [Fact]
    public async Task SwitchingOnAFileScheduleReactivatesItWithANewFileForTheSameGroup()
    {
        await using var ctx = new AppTestContext(standIn);
        var user = await ctx.SignInAsync(standIn, "schedules-reactivate@x");
        var team = new ContactGroupDto(Guid.NewGuid(), "Team", null, null, false, null, 0);
        lock (Store.Sync) Store.ContactGroups.Add(new(user.Id, team));
        var report = AddSchedule(user, "Report", isActive: false, messageType: MessageType.File);
        report.Item = report.Item with { ContactGroups = [team] };
        var app = ctx.RenderApp("schedules");
        // Waits until the switches exist before the next wait and the clicks below.
        app.WaitForAssertion(() => Assert.NotEmpty(app.FindAll(".mud-switch-input")), Wait);
        // The page ignores a switch while a load runs, and a late first load would hide Report again.
        app.WaitForAssertion(() => Assert.Contains(L(ctx)["NoSchedulesFound"].Value, app.Markup), Wait);
        // Turning the page's first switch off brings the inactive Report card into view, which the
        // next step needs.
        Change(app, () => app.FindAll(".mud-switch-input").First(), false);
        // Switching on a file schedule does not activate it at once. The lines below expect the
        // reactivate dialog while Report.IsActive is still false.
        Change(app, () => Card(app, "Report").QuerySelector("input[type=checkbox]")!, true);

        app.WaitForAssertion(() => Assert.Contains(L(ctx)["ReactivateSchedule"].Value, app.Markup), Wait);
        WaitForDialog(app, "Report");
        Assert.False(report.Item.IsActive);
        // The contact-group picker button reads "title (1)", showing that the dialog carried over
        // Report's group.
        app.WaitForAssertion(() => Assert.Contains(app.FindAll(".mud-dialog button"),
            b => b.TextContent.Trim() == L(ctx)["ScheduleDialogContactGroupsTitle"] + " (1)"), Wait);
        // A new 3-byte PDF is uploaded, since a reactivated file schedule is saved here with a
        // fresh file.
        app.FindComponent<InputFile>().UploadFiles(InputFileContent.CreateFromBinary([1, 2, 3], "report.pdf", contentType: "application/pdf"));
        Click(app, () => Button(app, L(ctx)["Save"]));

        app.WaitForAssertion(() =>
        {
            Assert.True(report.Item.IsActive);
            Assert.Equal([team.Id], report.Item.ContactGroups.Select(g => g.Id));
        }, Wait);
    }

    [Fact]
    public async Task EditingAScheduleSavesItAndTheResendChoiceSendsAgain()
    {
        await using var ctx = new AppTestContext(standIn);
        var user = await ctx.SignInAsync(standIn, "schedules-edit@x");
        var ana = AddContact(user, "Ana");
        var schedule = AddSchedule(user, "Morning", type: ScheduleType.Weekly, lastExecutedAt: DateTime.UtcNow, contacts: ana);
        // It ran today, so today is one of its days; the resend plans from the start of the user's day.
        var today = TimeZoneInfo.ConvertTimeBySystemTimeZoneId(DateTime.UtcNow, user.TimeZone).DayOfWeek;
        schedule.Item = schedule.Item with { DaysOfWeek = [today] };
        var app = ctx.RenderApp("schedules");
        // The card's second button opens the edit dialog.
        Click(app, () => Card(app, "Morning").QuerySelectorAll("button")[1]);
        WaitForDialog(app, "Morning");
        // The day select shows today's name through the localizer key equal to the enum name, for
        // example "Monday".
        Assert.Equal(L(ctx)[today.ToString()].Value, app.FindComponent<MudSelect<DayOfWeek>>().Find("input").GetAttribute("value"));

        Input(app, () => NameField(app), "Evening");
        Input(app, () => app.Find("#msg-content-field"), "Good evening");
        // The emoji picker inside the schedule dialog is opened, and its first emoji is then
        // chosen.
        Click(app, () => app.FindComponent<ScheduleDialog>().FindComponent<SendMessageManagerFrontend.Components.EmojiPicker>().Find(".emoji-btn"));
        Click(app, () => app.FindAll(".emoji-char").First());
        Click(app, () => Button(app, L(ctx)["Save"]));
        // After saving, the app offers to resend; the assertions expect a broadcast tied to this
        // schedule as a result.
        Click(app, () => Button(app, L(ctx)["YesResend"]));

        app.WaitForAssertion(() =>
        {
            Assert.Equal("Evening", schedule.Item.Name);
            // The expected text shows the chosen emoji ending up before the typed message.
            Assert.Equal("😀Good evening", schedule.Item.MessageContent);
            Assert.Equal([ana.Id], schedule.Item.Contacts.Select(c => c.Id));
            lock (Store.Sync) Assert.Contains(Store.Broadcasts, b => b.Item.ScheduleId == schedule.Item.Id);
        }, Wait);
    }

    [Fact]
    public async Task ANewScheduleIsCreatedWithRecipientsPickedFromContactsAContactGroupAndAWhatsAppGroup()
    {
        await using var ctx = new AppTestContext(standIn);
        var user = await ctx.SignInAsync(standIn, "schedules-create@x");
        var ana = AddContact(user, "Ana");
        var bia = AddContact(user, "Bia");
        var team = new ContactGroupDto(Guid.NewGuid(), "Team", null, null, false, null, 0);
        var family = new WhatsAppGroupDto(Guid.NewGuid(), "Family", "120363@g.us", 3, null, null, DateTime.UtcNow);
        lock (Store.Sync)
        {
            Store.ContactGroups.Add(new(user.Id, team));
            // Bia is reachable only through Team, while Ana is picked directly, so each recipient
            // source contributes one id.
            Store.GroupMembers.Add((team.Id, bia.Id));
            Store.WhatsAppGroups.Add(new(user.Id, family));
        }
        var app = ctx.RenderApp("schedules");
        Click(app, () => Button(app, L(ctx)["NewSchedule"]));
        WaitForDialog(app, "");
        Input(app, () => NameField(app), "Weekly");
        Input(app, () => app.Find("#msg-content-field"), "Hi all");

        // Opens the picker whose button reads "title (n)", clicks the item's clickable row,
        // confirms with OK, then waits until the button's count reads (1).
        void Pick(string picker, string item)
        {
            // Matching on the title plus " (" selects the picker button and not other dialog
            // buttons that start with the same words.
            Click(app, () => app.FindAll(".mud-dialog button").First(b => b.TextContent.StartsWith(picker + " (")));
            Click(app, () => app.FindComponent<ContactPickerDialog>().FindAll("div[style*=pointer]").First(d => d.TextContent.Contains(item)));
            Click(app, () => app.FindComponent<ContactPickerDialog>().FindAll("button").First(b => b.TextContent.Trim() == L(ctx)["OK"]));
            app.WaitForAssertion(() => Assert.Contains(app.FindAll(".mud-dialog button"), b => b.TextContent.Trim() == picker + " (1)"), Wait);
        }
        Pick(L(ctx)["Contacts"], "Ana");
        Pick(L(ctx)["ScheduleDialogContactGroupsTitle"], "Team");
        Pick(L(ctx)["NavGroups"], "Family");
        Click(app, () => Button(app, L(ctx)["Save"]));

        app.WaitForAssertion(() =>
        {
            Owned<ScheduleDto> schedule;
            // Single fails if saving created no schedule or more than one for this user.
            lock (Store.Sync) schedule = Store.Schedules.Single(s => s.UserId == user.Id);
            Assert.Equal(("Weekly", "Hi all"), (schedule.Item.Name, schedule.Item.MessageContent));
            Assert.Equal([ana.Id], schedule.Item.Contacts.Select(c => c.Id));
            Assert.Equal([team.Id], schedule.Item.ContactGroups.Select(g => g.Id));
            // Groups holds the picked WhatsApp groups; ContactGroups holds the contact groups.
            Assert.Equal([family.Id], schedule.Item.Groups.Select(g => g.Id));
        }, Wait);
    }

    [Fact]
    public async Task ANewScheduleNeedsAMessageAndARecipient()
    {
        await using var ctx = new AppTestContext(standIn);
        var user = await ctx.SignInAsync(standIn, "schedules-new@x");
        var app = ctx.RenderApp("schedules");
        Click(app, () => Button(app, L(ctx)["NewSchedule"]));
        WaitForDialog(app, "");
        Input(app, () => NameField(app), "Nobody");

        // The first save has a name but no message, so the message error is expected. After the
        // message is typed, the recipient error is expected.
        Click(app, () => Button(app, L(ctx)["Save"]));
        app.WaitForAssertion(() => Assert.Contains(L(ctx)["ValidateMessage"].Value, app.Markup), Wait);
        Input(app, () => app.Find("#msg-content-field"), "Hi");
        Click(app, () => Button(app, L(ctx)["Save"]));
        app.WaitForAssertion(() => Assert.Contains(L(ctx)["ValidateRecipient"].Value, app.Markup), Wait);

        // FindComponent throws if the dialog closed, so this confirms the failed saves kept it
        // open.
        app.FindComponent<ScheduleDialog>();
        lock (Store.Sync) Assert.DoesNotContain(Store.Schedules, s => s.UserId == user.Id);
    }

    [Fact]
    public async Task AnAttachmentOverTenMegabytesIsNotUploaded()
    {
        await using var ctx = new AppTestContext(standIn);
        var user = await ctx.SignInAsync(standIn, "schedules-big-file@x");
        AddSchedule(user, "Brochure", messageType: MessageType.File, contacts: AddContact(user, "Bia"));
        var app = ctx.RenderApp("schedules");
        Click(app, () => Card(app, "Brochure").QuerySelectorAll("button")[1]);
        WaitForDialog(app, "Brochure");

        // 10_485_761 is 10 × 1024 × 1024 + 1 bytes, one byte past the ten-megabyte limit.
        app.FindComponent<InputFile>().UploadFiles(InputFileContent.CreateFromBinary(new byte[10_485_761], "big.pdf", contentType: "application/pdf"));
        Click(app, () => Button(app, L(ctx)["Save"]));

        app.WaitForAssertion(() => Assert.Contains("mud-alert-filled-error", app.Markup), Wait);
        app.FindComponent<ScheduleDialog>();
        // The error alert alone is not enough: no attachment may be stored for this user.
        lock (Store.Sync) Assert.DoesNotContain(Store.Attachments, a => a.UserId == user.Id);
    }

    [Fact]
    public async Task APushBroadcastInProgressCanBeCancelledButAFinishedOneCannot()
    {
        await using var ctx = new AppTestContext(standIn);
        var user = await ctx.SignInAsync(standIn, "schedules-push@x");
        var contacts = new[] { AddContact(user, "Caio"), AddContact(user, "Duda"), AddContact(user, "Edu") };
        // Both broadcasts go to the same three contacts, so each row's progress ends in "/ 3",
        // which the wait below counts.
        var running = Store.StartBroadcast(AddSchedule(user, "Flash", type: ScheduleType.Push, behavior: BatchBehaviorType.Conservative, contacts: contacts));
        var finishing = Store.StartBroadcast(AddSchedule(user, "Sale", type: ScheduleType.Push, behavior: BatchBehaviorType.Conservative, contacts: contacts));
        var app = ctx.RenderApp("schedules");
        Click(app, () => app.FindAll(".mud-tab").First(t => t.TextContent.Contains(L(ctx)["PushActivities"])));
        app.WaitForAssertion(() => Assert.Equal(2, app.FindAll("tr").Count(r => r.TextContent.Contains("/ 3"))), Wait);

        // Sale is marked Completed behind the page's back, after its row is already shown as
        // cancellable. The Store should then refuse to cancel it.
        lock (Store.Sync) finishing.Status = BroadcastStatus.Completed;
        Click(app, () => app.FindAll("tr").First(r => r.TextContent.Contains("Sale")).QuerySelector("button")!);
        Click(app, () => Button(app, L(ctx)["Yes"]));
        Click(app, () => app.FindAll("tr").First(r => r.TextContent.Contains("Flash")).QuerySelector("button")!);
        Click(app, () => Button(app, L(ctx)["Yes"]));

        app.WaitForAssertion(() => Assert.Equal(BroadcastStatus.Cancelled, running.Status), Wait);
        Assert.Equal(BroadcastStatus.Completed, finishing.Status);
        // Exactly one snackbar may carry the cancel message: Flash's. Sale's cancel must not
        // report success.
        app.WaitForAssertion(() => Assert.Single(app.FindAll(".mud-snackbar"), s => s.TextContent.Contains(L(ctx)["PushCancelled"])), Wait);
    }

    [Fact]
    public async Task ABatchCanBePausedAndResumedButOnlyResumedWhenPaused()
    {
        await using var ctx = new AppTestContext(standIn);
        var user = await ctx.SignInAsync(standIn, "batches@x");
        var broadcast = Store.StartBroadcast(AddSchedule(user, "Slow", type: ScheduleType.Push, behavior: BatchBehaviorType.Conservative,
            contacts: [AddContact(user, "Fabi"), AddContact(user, "Gil")]));
        StoredBatch batch;
        // StartBroadcast is expected to have created exactly one batch for this broadcast.
        lock (Store.Sync) batch = Store.Batches.Single(b => b.BroadcastId == broadcast.Id);
        var app = ctx.RenderApp("batches");

        Click(app, () => app.Find("button[aria-label=Pausar]"));
        app.WaitForAssertion(() => Assert.Equal(BatchStatus.Paused, batch.Status), Wait);
        app.WaitForAssertion(() => app.Find("button[aria-label=Continuar]"), Wait);
        // The Store flips the batch back to Running while the page still offers Continuar.
        // Resuming must then fail with the error text.
        lock (Store.Sync) batch.Status = BatchStatus.Running;
        Click(app, () => app.Find("button[aria-label=Continuar]"));
        app.WaitForAssertion(() => Assert.Contains("Erro ao retomar batch", app.Markup), Wait);

        lock (Store.Sync) batch.Status = BatchStatus.Paused;
        Click(app, () => app.Find("button[aria-label=Continuar]"));
        app.WaitForAssertion(() => Assert.Equal(BatchStatus.Running, batch.Status), Wait);
    }

    [Fact]
    public async Task TheMessageHistoryFiltersShowsDetailsWithTheAttachmentAndResendsAFailedMessage()
    {
        await using var ctx = new AppTestContext(standIn);
        var user = await ctx.SignInAsync(standIn, "messages@x");
        // Tokyo is UTC+9, so 12:00 UTC on 2 January 2025 should be shown as "02/01/2025 21:00".
        user.TimeZone = "Asia/Tokyo";
        var hana = AddContact(user, "Hana");
        var attachment = new AttachmentDto(Guid.NewGuid(), "a.pdf", "menu.pdf", "application/pdf", 3, AttachmentType.Pdf, DateTime.UtcNow, "");
        // All seeded messages share one send time and point to Hana's contact id; only the Ivo
        // message has the attachment.
        StoredMessage Message(string to, MessageStatus status, AttachmentDto? file = null) =>
            new(user.Id, new MessageDto(Guid.NewGuid(), to, "Hi " + to, MessageType.Text, status, MessageDirection.Outbound,
                null, new DateTime(2025, 1, 2, 12, 0, 0, DateTimeKind.Utc), null, null, file, 5, ContactName: to)) { ContactId = hana.Id };
        var failed = Message("Hana", MessageStatus.Failed);
        lock (Store.Sync)
        {
            // The attachment is stored with its bytes so the download below has content to stream.
            Store.Attachments.Add(new StoredAttachment(user.Id, attachment, [1, 2, 3]));
            Store.Messages.AddRange([Message("Ivo", MessageStatus.Read, attachment), failed]);
        }
        var app = ctx.RenderApp("messages");
        app.WaitForAssertion(() => Assert.Contains("Hi Ivo", app.Markup), Wait);
        // Times follow the profile's time zone (UTC+9), not the browser's (UTC in bUnit); the rows can
        // show before the page has read the profile, so the zone is awaited.
        app.WaitForAssertion(() => Assert.Contains("02/01/2025 21:00", app.FindAll("tr").First(r => r.TextContent.Contains("Hi Ivo")).TextContent), Wait);

        var status = app.FindComponent<MudSelect<MessageStatus?>>();
        // Raises the status select's ValueChanged directly, which sets the filter without opening
        // the dropdown.
        await app.InvokeAsync(() => status.Instance.ValueChanged.InvokeAsync(MessageStatus.Failed));
        app.WaitForAssertion(() => Assert.DoesNotContain("Hi Ivo", app.Markup), Wait);
        await app.InvokeAsync(() => status.Instance.ValueChanged.InvokeAsync(null));
        app.WaitForAssertion(() => Assert.Contains("Hi Ivo", app.Markup), Wait);

        // The first button in Ivo's row opens the details, where the attachment link appears.
        Click(app, () => app.FindAll("tr").First(r => r.TextContent.Contains("Hi Ivo")).QuerySelector("button")!);
        Click(app, () => app.FindAll("a").First(a => a.TextContent == "menu.pdf"));
        // The download goes through JS interop; its first argument is checked to be the file name.
        app.WaitForAssertion(() => Assert.Equal("menu.pdf",
            ctx.JSInterop.VerifyInvoke("downloadFileFromStream").Arguments[0]), Wait);

        // The second button in the failed row resends. The new message's ResentFromId links it to
        // the failed one.
        Click(app, () => app.FindAll("tr").First(r => r.TextContent.Contains("Hi Hana")).QuerySelectorAll("button")[1]);
        app.WaitForAssertion(() =>
        {
            lock (Store.Sync) Assert.Contains(Store.Messages, m => m.Item.ResentFromId == failed.Item.Id);
        }, Wait);
    }
}
