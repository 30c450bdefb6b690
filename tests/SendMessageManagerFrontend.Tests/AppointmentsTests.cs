using System.Reflection;
using AngleSharp.Dom;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Localization;
using MudBlazor;
using SendMessageManagerFrontend.Dialogs;
using SendMessageManagerFrontend.DTOs;
using SendMessageManagerFrontend.Resources;
using SendMessageManagerFrontend.Services;
using static SendMessageManagerFrontend.Tests.Ui;

namespace SendMessageManagerFrontend.Tests;

public class AppointmentsTests(StandIn standIn) : IClassFixture<StandIn>
{
    /// <summary>
    /// Upper bound on how long each WaitForAssertion polls before the test fails.
    /// </summary>
    private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

    /// <summary>Monday of this week; in bUnit the browser's zone, which the page uses, is UTC.</summary>
    private static readonly DateOnly WeekStart =
        DateOnly.FromDateTime(DateTime.UtcNow).AddDays(-(((int)DateTime.UtcNow.DayOfWeek + 6) % 7));

    /// <summary>
    /// Gives a UTC instant that is day days after WeekStart at hour:00. WeekStart steps back
    /// (DayOfWeek+6)%7 days, so Sunday (0) goes back 6 and Wednesday (3) goes back 2. At(8, 12) is
    /// therefore next week's Tuesday at noon, which only shows after paging forward.
    /// </summary>
    private static DateTime At(int day, int hour) => WeekStart.AddDays(day).ToDateTime(new TimeOnly(hour, 0), DateTimeKind.Utc);

    private ContactDto SeedContact(Guid userId, string name, string phone)
    {
        var c = new ContactDto(Guid.NewGuid(), phone, name, null, null, false, true, false, null, null, false, null, null,
            [], null, null, null, null, null, DateTime.UtcNow, null, "55");
        lock (standIn.Store.Sync) standIn.Store.Contacts.Add(new(userId, c));
        return c;
    }

    /// <summary>
    /// Adds an active provider with 08:00 to 18:00 hours for userId and returns it so tests can
    /// select it in autocompletes.
    /// </summary>
    private ServiceProviderResponse SeedProvider(Guid userId, string name)
    {
        var p = new ServiceProviderResponse(Guid.NewGuid(), name, "Clínica", true, DateTime.UtcNow, "", "55", "08:00", "18:00",
            false, [], null!, null!);
        lock (standIn.Store.Sync) standIn.Store.ServiceProviders.Add(new(userId, p));
        return p;
    }

    /// <summary>
    /// Adds a 45-minute Scheduled appointment. With a series id it is marked recurring on Monday,
    /// Wednesday and Friday, with that id as series master and the start date as series start.
    /// Without one it is a single appointment.
    /// </summary>
    private AppointmentResponse SeedAppointment(Guid userId, ContactDto c, ServiceProviderResponse p, DateTime start, Guid? series = null)
    {
        var a = new AppointmentResponse(Guid.NewGuid(), c.Id, c.Name, p.Id, p.Name, null, start, start.AddMinutes(45), 45,
            series is not null, series is null ? null : [DayOfWeek.Monday, DayOfWeek.Wednesday, DayOfWeek.Friday], [],
            AppointmentStatus.Scheduled, series, series is null ? null : DateOnly.FromDateTime(start), false, false, false, false,
            AppointmentCreatedBy.Manual, DateTime.UtcNow, "Equipe");
        lock (standIn.Store.Sync) standIn.Store.Appointments.Add(new(userId, a));
        return a;
    }

    /// <summary>
    /// Copies this user's appointments under the lock and orders them by start, so index 0 is the
    /// earliest.
    /// </summary>
    private List<AppointmentResponse> AppointmentsOf(Guid userId)
    {
        lock (standIn.Store.Sync)
            return standIn.Store.Appointments.Where(a => a.UserId == userId).Select(a => a.Item).OrderBy(a => a.StartDateTime).ToList();
    }

    /// <summary>
    /// Single throws unless exactly one handoff has this phone. Callers pass digits only, even when
    /// the inbound message used a formatted number.
    /// </summary>
    private HumanHandoffResponse HandoffOf(string phone)
    {
        lock (standIn.Store.Sync) return standIn.Store.Handoffs.Single(h => h.Item.Phone == phone).Item;
    }



    /// <summary>
    /// scope is a CSS prefix: ".mud-dialog" keeps the search inside an open dialog, and an empty
    /// scope searches the whole app. Text must match the trimmed button text exactly.
    /// </summary>
    private static IElement Button(IRenderedComponent<App> app, string text, string scope = "") =>
        app.FindAll(scope + " button").First(b => b.TextContent.Trim() == text);

    /// <summary>Finds and clicks in one go, as a re-render in between would drop the found handler.</summary>
    private static void Click(IRenderedComponent<App> app, Func<IElement> find) => Ui.Do(app, () => find().Click());

    /// <summary>
    /// index counts matching buttons in render order, so index 1 is the second card's button.
    /// </summary>
    private static IRenderedComponent<MudIconButton> IconButton(IRenderedComponent<App> app, string icon, int index = 0) =>
        PageIconButtons(app, icon).ElementAt(index);

    /// <summary>The page's icon buttons with that icon; a snackbar's close button is no part of the page.</summary>
    private static IEnumerable<IRenderedComponent<MudIconButton>> PageIconButtons(IRenderedComponent<App> app, string icon) =>
        app.FindComponent<Layout.MainLayout>().FindComponents<MudIconButton>().Where(b => b.Instance.Icon == icon);

    /// <summary>
    /// Two cards fall in this week (Tuesday and Wednesday) and one in next week. Paging forward
    /// shows 1 card and Today brings back 2. The p2 filter leaves only Dr. Beto's Wednesday card.
    /// </summary>
    [Fact]
    public async Task WeekCalendarPagesWeeksFiltersByProviderAndRefreshesLive()
    {
        await using var ctx = new AppTestContext(standIn);
        var user = await ctx.SignInAsync(standIn, "calendar@x");
        var ana = SeedContact(user.Id, "Ana", "5511911110001");
        var p1 = SeedProvider(user.Id, "Dra. Clara");
        var p2 = SeedProvider(user.Id, "Dr. Beto");
        SeedAppointment(user.Id, ana, p1, At(1, 12));
        SeedAppointment(user.Id, ana, p2, At(2, 12));
        SeedAppointment(user.Id, ana, p1, At(8, 12));

        var app = ctx.RenderApp("appointments");
        app.WaitForAssertion(() => Assert.Equal(2, app.FindAll(".appointment-card").Count), Wait);

        // ChevronRight moves one week ahead, where only the At(8, 12) appointment falls.
        Click(app, () => IconButton(app, Icons.Material.Filled.ChevronRight).Find("button"));
        app.WaitForAssertion(() => Assert.Single(app.FindAll(".appointment-card")), Wait);

        Click(app, () => app.FindComponents<MudButton>().First(b => b.Instance.StartIcon == Icons.Material.Filled.Today).Find("button"));
        app.WaitForAssertion(() => Assert.Equal(2, app.FindAll(".appointment-card").Count), Wait);

        var filter = app.FindComponent<MudAutocomplete<ServiceProviderResponse>>();
        // Picks the provider through the autocomplete's API rather than by typing and choosing
        // from its popover.
        await filter.InvokeAsync(() => filter.Instance.SelectOptionAsync(p2));
        app.WaitForAssertion(() => Assert.Contains("Dr. Beto", Assert.Single(app.FindAll(".appointment-card")).TextContent), Wait);

        // Another device books for the same provider; the hub's ReceiveAppointmentsChanged reloads the week.
        SeedAppointment(user.Id, ana, p2, At(3, 12));
        // Reads the private delegate behind OnAppointmentsChanged by reflection so the test can
        // raise it as a hub message would. This relies on the field sharing the event's name.
        var signalR = ctx.Services.GetRequiredService<BroadcastSignalRService>();
        var changed = (Action)typeof(BroadcastSignalRService).GetField(nameof(BroadcastSignalRService.OnAppointmentsChanged),
            BindingFlags.Instance | BindingFlags.NonPublic)!.GetValue(signalR)!;
        // Runs on the renderer's dispatcher. The p2 filter is still on, so the expected 2 cards
        // are Wednesday's and the newly seeded Thursday one.
        await app.InvokeAsync(changed);
        app.WaitForAssertion(() => Assert.Equal(2, app.FindAll(".appointment-card").Count), Wait);
    }

    [Fact]
    public async Task EveningAppointmentsShowUnderTheirOwnDayAndWeekInTheUsersZone()
    {
        // The browser and the profile both in São Paulo (UTC-3), where 21:30 is the next day in UTC.
        var previous = Environment.GetEnvironmentVariable("TZ");
        // Setting TZ changes the process's local zone only after ClearCachedData drops the cached
        // TimeZoneInfo.Local. The finally block restores both so later tests see the original
        // zone.
        Environment.SetEnvironmentVariable("TZ", "America/Sao_Paulo");
        TimeZoneInfo.ClearCachedData();
        try
        {
            await using var ctx = new AppTestContext(standIn);
            var user = await ctx.SignInAsync(standIn, "evening@x");
            // The zone comes from the signed-in profile, not the process.
            var zone = TimeZoneInfo.FindSystemTimeZoneById(user.TimeZone);
            var today = DateOnly.FromDateTime(TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, zone));
            // Monday is worked out in the user's zone, because late in the evening the UTC date
            // may already be the next day.
            var monday = today.AddDays(-(((int)today.DayOfWeek + 6) % 7));
            // Turns a local wall time into UTC. In UTC-3, Wednesday 21:30 becomes Thursday 00:30
            // UTC.
            DateTime Local(int day, int hour, int minute) =>
                TimeZoneInfo.ConvertTimeToUtc(monday.AddDays(day).ToDateTime(new TimeOnly(hour, minute)), zone);
            var ana = SeedContact(user.Id, "Ana", "5511911110009");
            var provider = SeedProvider(user.Id, "Dra. Clara");
            SeedAppointment(user.Id, ana, provider, Local(2, 21, 30));
            // Sunday 22:00 local is Monday 01:00 UTC of the next week, so grouping by UTC would
            // push this card out of the week.
            SeedAppointment(user.Id, ana, provider, Local(6, 22, 0));

            var app = ctx.RenderApp("appointments");
            app.WaitForAssertion(() =>
            {
                var days = app.FindAll(".day-appointments");
                // days[2] is the Wednesday column, and the end is start plus 45 minutes: 21:30 to
                // 22:15.
                Assert.Contains("21:30 - 22:15", Assert.Single(days[2].QuerySelectorAll(".appointment-card")).TextContent);
                Assert.Contains("22:00 - 22:45", Assert.Single(days[6].QuerySelectorAll(".appointment-card")).TextContent);
            }, Wait);
        }
        finally
        {
            Environment.SetEnvironmentVariable("TZ", previous);
            TimeZoneInfo.ClearCachedData();
        }
    }

    [Fact]
    public async Task DoubleClickBooksAWeeklySeriesAndOneOccurrenceCanBeMoved()
    {
        await using var ctx = new AppTestContext(standIn);
        var user = await ctx.SignInAsync(standIn, "booking@x");
        var bia = SeedContact(user.Id, "Bia", "5511911110002");
        var provider = SeedProvider(user.Id, "Dra. Clara");
        var app = ctx.RenderApp("appointments");
        // Both waits ensure the week has loaded before the double-click, so the handler belongs to
        // the final render.
        app.WaitForAssertion(() => Assert.Equal(7, app.FindAll(".day-appointments").Count), Wait);
        app.WaitForAssertion(() => Assert.Empty(app.FindAll(".mud-skeleton")), Wait);

        // Double-clicking the Wednesday column opens a new appointment for that day.
        app.FindAll(".day-appointments")[2].DoubleClick();
        var dialog = app.WaitForComponent<AppointmentDialog>();
        await dialog.InvokeAsync(() => dialog.FindComponent<MudAutocomplete<ServiceProviderResponse>>().Instance.SelectOptionAsync(provider));
        dialog.FindComponent<MudAutocomplete<ContactDto>>().Find("input").Input("bi");
        Click(app, () => app.FindAll(".mud-popover-open .mud-list-item").Single(i => i.TextContent.Contains("Bia - 5511911110002")));
        // Confirms the chosen list item was bound to the contact field before saving.
        Assert.Equal(bia.Id, dialog.FindComponent<MudAutocomplete<ContactDto>>().Instance.Value!.Id);
        // Turning the switch on makes the booking recurring.
        dialog.FindComponent<MudSwitch<bool>>().Find("input").Change(true);
        Click(app, () => Button(app, T(ctx, "Save"), ".mud-dialog"));

        // The weekly series is expected to create 27 occurrences, all under one series master id,
        // all on Wednesday and starting this week. ToLocalTime is correct here because the local
        // zone is UTC in this test.
        app.WaitForAssertion(() => Assert.Equal(27, AppointmentsOf(user.Id).Count), Wait);
        var series = AppointmentsOf(user.Id);
        Assert.Single(series.Select(a => a.SeriesMasterId).Distinct());
        Assert.All(series, a => Assert.Equal(WeekStart.AddDays(2).DayOfWeek, a.StartDateTime.ToLocalTime().DayOfWeek));
        Assert.Equal(WeekStart.AddDays(2), DateOnly.FromDateTime(series[0].StartDateTime.ToLocalTime()));

        Click(app, () => app.Find(".appointment-card .card-main"));
        dialog = app.WaitForComponent<AppointmentDialog>();
        Click(app, () => Button(app, T(ctx, "EditThisOccurrence"), ".mud-dialog"));
        var time = dialog.FindComponent<MudTimePicker>();
        // Sets the time by invoking the picker's TimeChanged callback directly instead of using
        // its UI.
        await time.InvokeAsync(() => time.Instance.TimeChanged.InvokeAsync(new TimeSpan(14, 0, 0)));
        Click(app, () => Button(app, T(ctx, "Save"), ".mud-dialog"));

        // Moved to 14:00, the first occurrence is still the earliest. It stops being recurring,
        // while the rest keep their 9:00 start.
        app.WaitForAssertion(() => Assert.Equal(14, AppointmentsOf(user.Id)[0].StartDateTime.ToLocalTime().Hour), Wait);
        var after = AppointmentsOf(user.Id);
        Assert.Equal(27, after.Count);
        Assert.False(after[0].IsRecurring);
        Assert.All(after.Skip(1), a => Assert.Equal(9, a.StartDateTime.ToLocalTime().Hour));
    }

    /// <summary>
    /// The series has Monday, Wednesday and Friday occurrences at noon. Monday is confirmed,
    /// Wednesday cancelled alone, and then cancelling the series also cancels the confirmed Monday.
    /// </summary>
    [Fact]
    public async Task AnOccurrenceIsConfirmedAndCancelledAloneThenTheSeriesIsCancelled()
    {
        await using var ctx = new AppTestContext(standIn);
        var user = await ctx.SignInAsync(standIn, "cancel@x");
        var caio = SeedContact(user.Id, "Caio", "5511911110003");
        var provider = SeedProvider(user.Id, "Dra. Clara");
        var series = Guid.NewGuid();
        var (mon, wed, fri) = (SeedAppointment(user.Id, caio, provider, At(0, 12), series),
            SeedAppointment(user.Id, caio, provider, At(2, 12), series), SeedAppointment(user.Id, caio, provider, At(4, 12), series));
        AppointmentStatus StatusOf(AppointmentResponse a) => AppointmentsOf(user.Id).Single(x => x.Id == a.Id).Status;

        var app = ctx.RenderApp("appointments");
        app.WaitForAssertion(() => Assert.Equal(3, app.FindAll(".appointment-card").Count), Wait);

        // Index 0 is Monday's card, the first in render order.
        Click(app, () => IconButton(app, Icons.Material.Filled.Check).Find("button"));
        app.WaitForAssertion(() => Assert.Equal(AppointmentStatus.Confirmed, StatusOf(mon)), Wait);
        // A confirmed card still has its cancel button. Waiting for all three keeps the index
        // below pointing at Wednesday after the re-render.
        app.WaitForAssertion(() => Assert.Equal(3, PageIconButtons(app, Icons.Material.Filled.Close).Count()), Wait);

        Click(app, () => IconButton(app, Icons.Material.Filled.Close, 1).Find("button"));
        Click(app, () => Button(app, T(ctx, "CancelThisOnlyButton"), ".mud-dialog"));
        app.WaitForAssertion(() => Assert.Equal(AppointmentStatus.Cancelled, StatusOf(wed)), Wait);
        // Cancelling one occurrence leaves its siblings untouched.
        Assert.Equal(AppointmentStatus.Scheduled, StatusOf(fri));

        // The cancelled card loses its cancel button, so index 1 now points at Friday.
        app.WaitForAssertion(() => Assert.Equal(2, PageIconButtons(app, Icons.Material.Filled.Close).Count()), Wait);
        Click(app, () => IconButton(app, Icons.Material.Filled.Close, 1).Find("button"));
        Click(app, () => Button(app, T(ctx, "CancelSeriesButton"), ".mud-dialog"));
        app.WaitForAssertion(() => Assert.All(AppointmentsOf(user.Id), a => Assert.Equal(AppointmentStatus.Cancelled, a.Status)), Wait);
    }

    /// <summary>
    /// Creates a provider through the dialog, then edits and deletes it, reading the store after
    /// each save.
    /// </summary>
    [Fact]
    public async Task ServiceProvidersAreCreatedEditedAndDeleted()
    {
        await using var ctx = new AppTestContext(standIn);
        var user = await ctx.SignInAsync(standIn, "providers@x");
        List<ServiceProviderResponse> Providers()
        {
            lock (standIn.Store.Sync) return standIn.Store.ServiceProviders.Where(p => p.UserId == user.Id).Select(p => p.Item).ToList();
        }

        var app = ctx.RenderApp("service-providers");
        Click(app, () => app.FindComponents<MudButton>().First(b => b.Instance.StartIcon == Icons.Material.Filled.Add).Find("button"));
        var dialog = app.WaitForComponent<ServiceProviderDialog>();
        var fields = dialog.FindComponents<MudTextField<string>>();
        // The first text field is the name and the second the specialty.
        fields[0].Find("input").Change("Dra. Clara");
        fields[1].Find("input").Change("Dermatologia");
        Click(app, () => Button(app, T(ctx, "Save"), ".mud-dialog"));
        app.WaitForAssertion(() => Assert.Equal("Dermatologia", Assert.Single(Providers()).Specialty), Wait);
        // No work days were picked, so the saved provider gets Monday to Friday.
        Assert.Equal([DayOfWeek.Monday, DayOfWeek.Tuesday, DayOfWeek.Wednesday, DayOfWeek.Thursday, DayOfWeek.Friday], Providers()[0].WorkDays);

        Click(app, () => IconButton(app, Icons.Material.Filled.Edit).Find("button"));
        dialog = app.WaitForComponent<ServiceProviderDialog>();
        dialog.FindComponents<MudTextField<string>>()[0].Find("input").Change("Dra. Clara Souza");
        Click(app, () => Button(app, T(ctx, "Save"), ".mud-dialog"));
        app.WaitForAssertion(() => Assert.Equal("Dra. Clara Souza", Assert.Single(Providers()).Name), Wait);

        Click(app, () => IconButton(app, Icons.Material.Filled.Delete).Find("button"));
        Click(app, () => Button(app, T(ctx, "Delete"), ".mud-dialog"));
        app.WaitForAssertion(() => Assert.Empty(Providers()), Wait);
    }

    [Fact]
    public async Task CareSettingsAreSavedWithAnEmojiInTheTemplateAndKeptOnReload()
    {
        await using var ctx = new AppTestContext(standIn);
        var user = await ctx.SignInAsync(standIn, "care@x");
        // Every getEmojiCursor call returns 3, so the emoji goes in after "Oi " in "Oi {nome}".
        ctx.JSInterop.Setup<int>("getEmojiCursor", _ => true).SetResult(3);

        var app = ctx.RenderApp("care-config");
        Ui.Do(app, () => app.Find("textarea#care-reminder-template, #care-reminder-template textarea").Change("Oi {nome}"));
        Click(app, () => app.Find(".emoji-btn"));
        var emoji = app.Find(".emoji-char").TextContent;
        Click(app, () => app.Find(".emoji-char"));
        var keyword = app.FindComponents<MudTextField<string>>().First(f => f.Instance.Label == T(ctx, "NewKeyword"));
        keyword.Find("input").Change("Beleza");
        Click(app, () => Button(app, T(ctx, "Add")));
        Click(app, () => Button(app, T(ctx, "Save")));

        // The expected template comes from that cursor: "Oi " + emoji + "{nome}".
        var template = "Oi " + emoji + "{nome}";
        app.WaitForAssertion(() =>
        {
            lock (standIn.Store.Sync) Assert.Equal(template, standIn.Store.ReminderConfigs[user.Id].ReminderMessageTemplate);
        }, Wait);
        // The keyword typed as "Beleza" is stored in lower case.
        Assert.Contains("beleza", standIn.Store.ReminderConfigs[user.Id].ConfirmKeywords);

        // A second context with the same email shows the template is read back from the store, not
        // kept in page state.
        await using var ctx2 = new AppTestContext(standIn);
        await ctx2.SignInAsync(standIn, "care@x");
        var reloaded = ctx2.RenderApp("care-config");
        reloaded.WaitForAssertion(() => Assert.Equal(template,
            reloaded.FindComponents<MudTextField<string>>().First(f => f.Instance.Label == T(ctx, "ReminderMessageTemplate")).Instance.Value), Wait);
    }

    /// <summary>
    /// Two inbound messages from one number, the second asking for a person, create a waiting
    /// request. Claiming it sets the status to Human, and resuming with a note sets Resumed and
    /// adds the note as the last entry.
    /// </summary>
    [Fact]
    public async Task AnInboundRequestForAPersonIsClaimedAndResumedWithANote()
    {
        await using var ctx = new AppTestContext(standIn);
        var user = await ctx.SignInAsync(standIn, "handoff@x");
        await standIn.InboundAsync(user.Email, "+55 11 92222-0001", "Bom dia");
        await standIn.InboundAsync(user.Email, "+55 11 92222-0001", "Quero falar com um atendente");

        var app = ctx.RenderApp("human-handoffs");
        Click(app, () => Button(app, T(ctx, "HumanHandoffClaim")));
        app.WaitForAssertion(() => Assert.Equal("Human", HandoffOf("5511922220001").Status), Wait);

        Ui.Do(app, () => app.FindComponents<MudTextField<string>>().Single().Find("textarea").Change("Liguei e resolvi"));
        Click(app, () => Button(app, T(ctx, "HumanHandoffResume")));
        // The first Resume opens a confirmation and the second, inside the dialog, confirms it.
        Click(app, () => Button(app, T(ctx, "HumanHandoffResume"), ".mud-dialog"));
        app.WaitForAssertion(() => Assert.Equal("Resumed", HandoffOf("5511922220001").Status), Wait);
        Assert.Equal("Liguei e resolvi", HandoffOf("5511922220001").Entries[^1].Text);

        // The resumed request leaves the default list, which then shows the empty text. Turning
        // the last switch on and refreshing brings it back with its resumed label.
        app.WaitForAssertion(() => Assert.Contains(T(ctx, "HumanHandoffEmpty"), app.Markup), Wait);
        app.FindComponents<MudSwitch<bool>>().Last().Find("input").Change(true);
        Click(app, () => Button(app, T(ctx, "HumanHandoffRefresh")));
        app.WaitForAssertion(() => Assert.Contains(T(ctx, "HumanHandoffStatusResumed"), app.Markup), Wait);
    }

    [Fact]
    public async Task ClaimingWithAStaleRevisionShowsTheConflict()
    {
        await using var ctx = new AppTestContext(standIn);
        var user = await ctx.SignInAsync(standIn, "stale@x");
        await standIn.InboundAsync(user.Email, "5511922220002", "Preciso de um humano");

        var app = ctx.RenderApp("human-handoffs");
        app.WaitForAssertion(() => Assert.Contains("5511922220002", app.Markup), Wait);
        // The second message arrives after the page loaded, so the claim is sent with the revision
        // the page already holds.
        await standIn.InboundAsync(user.Email, "5511922220002", "Alô?");
        Click(app, () => Button(app, T(ctx, "HumanHandoffClaim")));

        app.WaitForAssertion(() => Assert.Contains(T(ctx, "HumanHandoffConflict"), app.Find(".mud-alert-filled-error, .mud-alert-text-error").TextContent), Wait);
        // The rejected claim leaves the request Waiting.
        Assert.Equal("Waiting", HandoffOf("5511922220002").Status);
    }

    [Fact]
    public async Task AdminsClaimTheSubscriptionSupportQueue()
    {
        await using var ctx = new AppTestContext(standIn);
        await ctx.SignInAsync(standIn, "support@x", "admin");
        // The message goes to the "system" account rather than a user.
        await standIn.InboundAsync("system", "5511922220003", "Quero falar com uma pessoa sobre minha assinatura");

        var app = ctx.RenderApp("admin/system-support");
        Click(app, () => Button(app, T(ctx, "HumanHandoffClaim")));
        app.WaitForAssertion(() => Assert.Equal("Human", HandoffOf("5511922220003").Status), Wait);
        // A handoff in the system queue has Guid.Empty as its user id.
        lock (standIn.Store.Sync) Assert.Equal(Guid.Empty, standIn.Store.Handoffs.Single(h => h.Item.Phone == "5511922220003").UserId);
    }
}
