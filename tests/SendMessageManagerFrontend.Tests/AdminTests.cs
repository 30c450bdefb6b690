/*
 * Drives the admin page end to end: each test signs an AppTestContext in against the StandIn
 * server shared by the whole class, seeds that server's Store directly under Store.Sync, renders
 * the "admin" route, works its MudBlazor controls, and checks both the markup and the Store. The
 * helpers find controls by visible text or label, and every check after an action goes through
 * WaitForAssertion, since loads and updates reach the page asynchronously. Each test uses its own
 * e-mail addresses, because FindOrCreateUser hands back the existing user for a repeated address.
 * Tests that need exact counts first clear or reset the shared state they read.
 */
using System.Net;
using System.Reflection;
using AngleSharp.Dom;
using Backend;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Localization;
using MudBlazor;
using SendMessageManagerFrontend.DTOs;
using SendMessageManagerFrontend.Resources;
using SendMessageManagerFrontend.Services;
using static SendMessageManagerFrontend.Tests.Ui;

namespace SendMessageManagerFrontend.Tests;

public class AdminTests(StandIn standIn) : IClassFixture<StandIn>
{
    /// <summary>
    /// Upper bound for each WaitForAssertion; bUnit re-runs the assertion as the page renders until
    /// it passes or this much time has gone.
    /// </summary>
    private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

    /// <summary>
    /// Renders the admin route and returns only once the jobs section and the notifier's status
    /// have both loaded, so that later clicks don't race the page's first loads.
    /// </summary>
    private IRenderedComponent<App> OpenAdmin(AppTestContext ctx)
    {
        var app = ctx.RenderApp("admin");
        app.WaitForAssertion(() =>
        {
            Assert.Contains(T(ctx, "BackgroundJobs"), Text(app));
            // The notifier's status is the last thing the page loads before it subscribes to the hub;
            // the figures can show before that, when the layout re-renders the page.
            Assert.DoesNotContain($"{T(ctx, "Status")}: -", Text(app));
        }, Wait);
        return app;
    }


    /// <summary>The rendered text, decoded (markup encodes accented letters).</summary>
    private static string Text(IRenderedComponent<App> app) => string.Concat(app.Nodes.Select(n => n.TextContent));

    /// <summary>
    /// First table row whose text contains the given text; the first match wins, so the text must
    /// pick out a single row.
    /// </summary>
    private static IElement Row(IRenderedComponent<App> app, string text) =>
        app.FindAll("tr").First(r => r.TextContent.Contains(text));

    /// <summary>
    /// The index counts buttons in the row's last cell, in order. The users table uses 0 for
    /// MakeAdmin/RemoveAdmin, 1 for Disconnect, 2 for ForceLogout, 3 for Ban/Unban and 4 for
    /// Delete. The jobs table uses 0 for requeue and 1 for Delete.
    /// </summary>
    private static void ClickRowButton(IRenderedComponent<App> app, string text, int index) =>
        Ui.Do(app, () => Row(app, text).QuerySelectorAll("td:last-child button")[index].Click());

    /// <summary>
    /// Matches the trimmed text exactly and clicks on the renderer's dispatcher; the returned task
    /// lets the caller await the click handler.
    /// </summary>
    private static Task Click(IRenderedComponent<App> app, string text) =>
        app.InvokeAsync(() => app.FindAll("button").First(b => b.TextContent.Trim() == text).Click());

    /// <summary>
    /// Takes the last matching dialog action, so if more than one dialog is in the markup, the one
    /// rendered later is used.
    /// </summary>
    private static void Confirm(IRenderedComponent<App> app, string yes) =>
        Ui.Do(app, () => app.FindAll(".mud-dialog-actions button").Last(b => b.TextContent.Trim() == yes).Click());

    /// <summary>
    /// Fires a change with the new value on the switch's input, which is the event the switch's
    /// bound value follows.
    /// </summary>
    private static Task Toggle(IRenderedComponent<App> app, string label, bool value) =>
        app.InvokeAsync(() => app.FindComponents<MudSwitch<bool>>().First(s => s.Instance.Label == label).Find("input").Change(value));

    /// <summary>
    /// An Immediate MudTextField updates its value on input events and any other field on change
    /// events, so this fires whichever one the field listens to; the other event would leave the
    /// bound value as it was.
    /// </summary>
    private static Task Type(IRenderedComponent<App> app, string label, string value) =>
        app.InvokeAsync(() =>
        {
            var field = app.FindComponents<MudTextField<string>>().First(f => f.Instance.Label == label);
            var input = field.Find("input");
            return field.Instance.Immediate ? input.InputAsync(new() { Value = value }) : input.ChangeAsync(new() { Value = value });
        });

    /// <summary>
    /// Sets the value through ValueChanged instead of opening the dropdown; passing null clears the
    /// selection.
    /// </summary>
    private static Task Select(IRenderedComponent<App> app, string label, string? value) =>
        app.InvokeAsync(() => app.FindComponents<MudSelect<string>>().First(s => s.Instance.Label == label).Instance.ValueChanged.InvokeAsync(value));

    /// <summary>
    /// A repeated address reuses the stored user, and ??= fills the phone number only when it is
    /// missing. The write takes Sync, as every Store change does.
    /// </summary>
    private StoredUser Seed(string email, string role = "user")
    {
        var user = standIn.Store.FindOrCreateUser(email, role);
        lock (standIn.Store.Sync) user.PhoneNumber ??= "5511988887777";
        return user;
    }

    /// <summary>
    /// Adds an outbound message of the given status for the user straight into the Store, bypassing
    /// the API.
    /// </summary>
    private void SeedMessage(Guid userId, MessageStatus status, string content = "hello", DateTime? sentAt = null)
    {
        lock (standIn.Store.Sync)
            standIn.Store.Messages.Add(new StoredMessage(userId, new MessageDto(Guid.NewGuid(), "5511900000000", content,
                MessageType.Text, status, MessageDirection.Outbound, null, sentAt, null, null, null, 2048)));
    }

    [Fact]
    public async Task DashboardShowsStoredFiguresAndFollowsTheHub()
    {
        await using var ctx = new AppTestContext(standIn);
        await ctx.SignInAsync(standIn, "dash-admin@x", "admin");
        // A failed message for another user, so that today's failed count is at least one.
        SeedMessage(Seed("dash-user@x").Id, MessageStatus.Failed, "see https://x.y");

        var app = OpenAdmin(ctx);
        int total, failedToday;
        // Expected figures are read from the shared Store at this point because other tests in the
        // class add users and messages too, so fixed numbers would not hold.
        lock (standIn.Store.Sync)
        {
            total = standIn.Store.Users.Count;
            failedToday = standIn.Store.Messages.Count(m => m.Item.Status == MessageStatus.Failed && m.CreatedAt.Date == DateTime.UtcNow.Date);
        }
        app.WaitForAssertion(() =>
        {
            Assert.Contains($"{failedToday} {T(ctx, "Failed")}", Text(app));
            // Wrapping the total in ">" and "</" matches it only as a whole element's text: a
            // total of 12 does not pass on a cell showing 112.
            Assert.Contains($">{total}</", app.Markup);
        }, Wait);

        // An AdminDashboardUpdated push replaces the figures and reloads the users.
        Seed("dash-late@x");
        // Reads the backing delegate of the field-like event by reflection, so the test calls the
        // page's own subscription without a live SignalR connection.
        var signalR = ctx.Services.GetRequiredService<BroadcastSignalRService>();
        var handler = (Action<AdminDashboardDto>)typeof(BroadcastSignalRService)
            .GetField(nameof(BroadcastSignalRService.OnAdminDashboardUpdated), BindingFlags.Instance | BindingFlags.NonPublic)!.GetValue(signalR)!;
        // 4321 sits in the DTO's third position, which the page shows beside "Today"; the call
        // runs on the renderer's dispatcher, like a real push would.
        await app.InvokeAsync(() => handler(new AdminDashboardDto(0, 0, 4321, 0, 0, 0, 0, 0, 0, 0, false, 0, 0, 0, [], [])));
        app.WaitForAssertion(() =>
        {
            Assert.Contains($"4321 {T(ctx, "Today")}", Text(app));
            // dash-late@x was seeded after the page loaded, so it appears only if the push reloads
            // the users.
            Assert.Contains("dash-late@x", app.Markup);
        }, Wait);
    }

    [Fact]
    public async Task AdminActsOnAUserAfterEachConfirmation()
    {
        await using var ctx = new AppTestContext(standIn);
        await ctx.SignInAsync(standIn, "acts-admin@x", "admin");
        var user = Seed("acts-user@x");
        // A second session of the user, kept apart from the page, so that ForceLogout can be shown
        // to revoke it on the server.
        var (access, _) = standIn.Store.CreateSession(user.Id);
        var app = OpenAdmin(ctx);

        // A cancelled confirmation changes nothing.
        ClickRowButton(app, "acts-user@x", 3);
        Confirm(app, T(ctx, "Cancel"));
        ClickRowButton(app, "acts-user@x", 3);
        Confirm(app, T(ctx, "Ban"));
        app.WaitForAssertion(() => Assert.Contains(T(ctx, "Banned"), Row(app, "acts-user@x").TextContent), Wait);
        Assert.True(user.IsBanned);
        ClickRowButton(app, "acts-user@x", 3);
        Confirm(app, T(ctx, "Unban"));
        app.WaitForAssertion(() => Assert.DoesNotContain(T(ctx, "Banned"), Row(app, "acts-user@x").TextContent), Wait);
        Assert.False(user.IsBanned);

        // Button 0 toggles the role: MakeAdmin first, then RemoveAdmin, checked against the stored
        // Role each time.
        ClickRowButton(app, "acts-user@x", 0);
        Confirm(app, T(ctx, "MakeAdmin"));
        app.WaitForAssertion(() => Assert.Contains("admin", Row(app, "acts-user@x").TextContent), Wait);
        Assert.Equal("admin", user.Role);
        ClickRowButton(app, "acts-user@x", 0);
        Confirm(app, T(ctx, "RemoveAdmin"));
        app.WaitForAssertion(() => Assert.Equal("user", user.Role), Wait);

        // Marks the user's WhatsApp session connected directly in the Store so that button 1's
        // Disconnect has a session to end.
        standIn.Store.SetWhatsAppStatus(user.Id, "connected");
        ClickRowButton(app, "acts-user@x", 1);
        Confirm(app, T(ctx, "Disconnect"));
        app.WaitForAssertion(() => Assert.False(standIn.Store.IsWhatsAppConnected(user.Id)), Wait);

        ClickRowButton(app, "acts-user@x", 2);
        Confirm(app, T(ctx, "ForceLogout"));
        app.WaitForAssertion(() => Assert.Contains(T(ctx, "UserLoggedOut"), Text(app)), Wait);
        // A fresh client that carries only the old access cookie; a 401 from /auth/me proves the
        // session was dropped on the server, not just in the admin's view.
        using var client = standIn.CreateClient();
        client.DefaultRequestHeaders.Add("Cookie", $"{Store.AccessCookie}={access}");
        Assert.Equal(HttpStatusCode.Unauthorized, (await client.GetAsync("/api/v1/auth/me")).StatusCode);

        // Delete must remove the user from both the Store and the rendered table.
        ClickRowButton(app, "acts-user@x", 4);
        Confirm(app, T(ctx, "Delete"));
        app.WaitForAssertion(() =>
        {
            lock (standIn.Store.Sync) Assert.DoesNotContain(user, standIn.Store.Users);
            Assert.DoesNotContain("acts-user@x", app.Markup);
        }, Wait);
    }

    [Fact]
    public async Task ABanEndsTheUsersSessionsAndRefusesSignInUntilUnbanned()
    {
        await using var ctx = new AppTestContext(standIn);
        await ctx.SignInAsync(standIn, "ban-admin@x", "admin");
        var user = Seed("ban-user@x");
        var (access, _) = standIn.Store.CreateSession(user.Id);
        // Redirects are not followed, so that SignIn can read the Location header of the sign-in
        // response.
        using var client = standIn.CreateClient(new() { AllowAutoRedirect = false });
        client.DefaultRequestHeaders.Add("Cookie", $"{Store.AccessCookie}={access}");
        async Task<string> SignIn() => (await client.PostAsync("/api/standin/sign-in", new FormUrlEncodedContent(
            new Dictionary<string, string> { ["email"] = "ban-user@x", ["role"] = "user" }))).Headers.Location!.ToString();
        var app = OpenAdmin(ctx);

        ClickRowButton(app, "ban-user@x", 3);
        Confirm(app, T(ctx, "Ban"));
        app.WaitForAssertion(() => Assert.True(user.IsBanned), Wait);
        // The access token issued before the ban is refused from then on.
        Assert.Equal(HttpStatusCode.Unauthorized, (await client.GetAsync("/api/v1/auth/me")).StatusCode);
        Assert.Equal("/login?oidc_error=account_unavailable", await SignIn());
        // The list reloads after the ban; the row then offers Unban in the Ban button's place.
        app.WaitForAssertion(() => Assert.Contains(T(ctx, "Banned"), Row(app, "ban-user@x").TextContent), Wait);

        ClickRowButton(app, "ban-user@x", 3);
        Confirm(app, T(ctx, "Unban"));
        app.WaitForAssertion(() => Assert.False(user.IsBanned), Wait);
        // Once unbanned, signing in proceeds to the OIDC step instead of the login error.
        Assert.StartsWith("/oidc-login?sid=", await SignIn());
    }

    [Fact]
    public async Task UsersTableFiltersBySearchRoleAndBan()
    {
        await using var ctx = new AppTestContext(standIn);
        await ctx.SignInAsync(standIn, "filter-admin@x", "admin");
        Seed("filter-banned@x").IsBanned = true;
        Seed("filter-plain@x");
        Seed("unfiltered@x");
        var app = OpenAdmin(ctx);

        // Upper case checks that search ignores case. "unfiltered@x" contains "filter" but not
        // "filter-", so it has to drop out.
        await Type(app, T(ctx, "Search"), "FILTER-");
        app.WaitForAssertion(() =>
        {
            Assert.Contains("filter-plain@x", app.Markup);
            Assert.DoesNotContain("unfiltered@x", app.Markup);
        }, Wait);

        // With only banned users shown, filter-plain@x goes while filter-banned@x stays.
        await Toggle(app, T(ctx, "Banned"), true);
        app.WaitForAssertion(() => Assert.DoesNotContain("filter-plain@x", app.Markup), Wait);
        Assert.Contains("filter-banned@x", app.Markup);

        // The ban switch goes off again first, so the search and the role filter alone decide:
        // only filter-admin@x matches both.
        await Toggle(app, T(ctx, "Banned"), false);
        await Select(app, T(ctx, "Role"), "admin");
        app.WaitForAssertion(() =>
        {
            Assert.Contains("filter-admin@x", app.Markup);
            Assert.DoesNotContain("filter-plain@x", app.Markup);
        }, Wait);
    }

    [Fact]
    public async Task SuperAdminTogglesBothSwitchesWhileAnAdminSeesOnlyProxyRotation()
    {
        // The admin's context is disposed in its own block before the super-admin's one is
        // created. The admin must see ProxyRotation but neither the invite-only switch nor the
        // invite form.
        await using (var adminCtx = new AppTestContext(standIn))
        {
            await adminCtx.SignInAsync(standIn, "switch-admin@x", "admin");
            var adminApp = OpenAdmin(adminCtx);
            adminApp.WaitForAssertion(() => Assert.Contains(T(adminCtx, "ProxyRotation"), Text(adminApp)), Wait);
            Assert.DoesNotContain(T(adminCtx, "InviteOnlyLogin"), Text(adminApp));
            Assert.DoesNotContain("Criar Convite", Text(adminApp));
        }

        await using var ctx = new AppTestContext(standIn);
        await ctx.SignInAsync(standIn, "switch-super@x", "super-admin");
        // Both switches start off, so each toggle to true is an observable change in the Store.
        standIn.Store.ProxyEnabled = false;
        standIn.Store.InviteOnly = false;
        var app = OpenAdmin(ctx);

        // Waiting for the invite-only switch shows the super-admin section has loaded before
        // anything is toggled.
        app.WaitForAssertion(() => Assert.Contains(T(ctx, "InviteOnlyLogin"), Text(app)), Wait);
        await Toggle(app, T(ctx, "ProxyRotation"), true);
        app.WaitForAssertion(() => Assert.True(standIn.Store.ProxyEnabled), Wait);
        await Toggle(app, T(ctx, "InviteOnlyLogin"), true);
        app.WaitForAssertion(() => Assert.True(standIn.Store.InviteOnly), Wait);
        await Toggle(app, T(ctx, "InviteOnlyLogin"), false);
        app.WaitForAssertion(() => Assert.False(standIn.Store.InviteOnly), Wait);
    }

    [Fact]
    public async Task NotifierConnectsByQrCancelsAndDisconnects()
    {
        await using var ctx = new AppTestContext(standIn);
        await ctx.SignInAsync(standIn, "notifier-admin@x", "admin");
        // Starts from a disconnected notifier. The 30 s scan delay is three times Wait, which the
        // cancel step counts on to find the QR code still pending.
        standIn.Store.DisconnectNotifier();
        standIn.Store.NotifierScanDelay = TimeSpan.FromSeconds(30);
        var app = OpenAdmin(ctx);

        // The page loads the notifier's status, and connects by itself if it finds one pending, before
        // it is ready: a click before that would race that load.
        app.WaitForAssertion(() => Assert.Contains($"{T(ctx, "Status")}: disconnected", Text(app)), Wait);
        Assert.Contains(T(ctx, "ConnectWhatsApp"), Text(app));
        await Click(app, T(ctx, "ConnectWhatsApp"));
        // The QR code must be on screen as an SVG data URI before Cancel is pressed.
        app.WaitForAssertion(() => Assert.StartsWith("data:image/svg+xml", app.Find($"img[alt='{T(ctx, "QRCode")}']").GetAttribute("src")), Wait);
        await Click(app, T(ctx, "Cancel"));
        app.WaitForAssertion(() => Assert.Equal("disconnected", standIn.Store.NotifierStatus), Wait);

        standIn.Store.NotifierScanDelay = TimeSpan.FromSeconds(1);
        // After the cancel, the page must come back to disconnected with the connect button before
        // the second round.
        app.WaitForAssertion(() =>
        {
            Assert.Contains($"{T(ctx, "Status")}: disconnected", Text(app));
            Assert.Contains(T(ctx, "ConnectWhatsApp"), Text(app));
        }, Wait);
        await Click(app, T(ctx, "ConnectWhatsApp"));
        Ui.Do(app, () => app.FindAll("button").First(b => b.TextContent.Trim() == T(ctx, "Disconnect")).Click());
        // After connecting, Disconnect must leave the stored notifier status disconnected.
        app.WaitForAssertion(() => Assert.Equal("disconnected", standIn.Store.NotifierStatus), Wait);
    }

    [Fact]
    public async Task JobsArePagedByStateRequeuedAndDeleted()
    {
        await using var ctx = new AppTestContext(standIn);
        await ctx.SignInAsync(standIn, "jobs-admin@x", "admin");
        // Jobs are cleared so that the counts are exact: 12 enqueued and 2 failed.
        lock (standIn.Store.Sync) standIn.Store.Jobs.Clear();
        for (var i = 0; i < 12; i++) standIn.Store.RecordJob("BroadcastDispatcher.Send", $"enqueued-{i:00}");
        var failed = standIn.Store.RecordJob("BroadcastDispatcher.Send", "broken-one", "Failed");
        var gone = standIn.Store.RecordJob("BroadcastDispatcher.Send", "gone-one", "Failed");
        var app = OpenAdmin(ctx);

        app.WaitForAssertion(() =>
        {
            Assert.Contains($"{T(ctx, "Enqueued")} (12)", Text(app));
            // The tab counts all 12 enqueued jobs, but only 10 rows are rendered, which is the
            // first page.
            Assert.Equal(10, app.FindAll("tr").Count(r => r.TextContent.Contains("enqueued-")));
        }, Wait);

        Ui.Do(app, () => app.FindAll(".mud-tab").First(t => t.TextContent.Contains(T(ctx, "HangfireFailed"))).Click());
        app.WaitForAssertion(() => Assert.Contains("broken-one", app.Markup), Wait);
        Assert.DoesNotContain("enqueued-00", app.Markup);

        // Button 0 on a failed row requeues it: the row leaves the failed tab and the stored
        // status becomes Enqueued.
        ClickRowButton(app, "broken-one", 0);
        app.WaitForAssertion(() => Assert.DoesNotContain("broken-one", app.Markup), Wait);
        lock (standIn.Store.Sync) Assert.Equal("Enqueued", standIn.Store.Jobs.Single(j => j.Id == failed).Status);

        // A job that vanished meanwhile: the delete is refused and the page carries on.
        lock (standIn.Store.Sync) standIn.Store.Jobs.RemoveAll(j => j.Id == gone);
        ClickRowButton(app, "gone-one", 1);
        Confirm(app, T(ctx, "Delete"));
        app.WaitForAssertion(() => Assert.Empty(app.FindAll(".mud-dialog")), Wait);
        Assert.Contains("gone-one", app.Markup);

        Ui.Do(app, () => app.FindAll(".mud-tab").First(t => t.TextContent.Contains(T(ctx, "Enqueued"))).Click());
        app.WaitForAssertion(() => Assert.Contains("enqueued-00", app.Markup), Wait);
        ClickRowButton(app, "enqueued-00", 1);
        Confirm(app, T(ctx, "Delete"));
        // The count stays at 12: the 12 first enqueued, minus enqueued-00 deleted, plus broken-one
        // requeued.
        app.WaitForAssertion(() => Assert.Contains($"{T(ctx, "Enqueued")} (12)", Text(app)), Wait);
        lock (standIn.Store.Sync) Assert.DoesNotContain(standIn.Store.Jobs, j => j.Arguments == "enqueued-00");
    }

    [Fact]
    public async Task ForcedRotationWaitsForActiveMessagesUnlessBypassed()
    {
        await using var ctx = new AppTestContext(standIn);
        await ctx.SignInAsync(standIn, "rotate-admin@x", "admin");
        var owner = Seed("rotate-owner@x");
        // A queued message gives the owner an active message, and a connected session plus
        // SyncProxyPool give the owner's instance a proxy, whose id is kept as the one to change.
        SeedMessage(owner.Id, MessageStatus.Queued);
        standIn.Store.SetWhatsAppStatus(owner.Id, "connected");
        standIn.Store.SyncProxyPool();
        var instance = Store.InstanceOf(owner);
        var before = standIn.Store.ProxyOf(instance)!.Id;
        var app = OpenAdmin(ctx);

        // Clicking the instance's chip opens the forced-rotation dialog, which warns of the active
        // messages.
        Ui.Do(app, () => app.FindAll(".mud-chip").First(c => c.TextContent.Contains(instance)).Click());
        app.WaitForAssertion(() => Assert.Contains(T(ctx, "ForceProxyRotationActiveMessagesWarning"), Text(app)), Wait);
        var confirm = app.FindAll(".mud-dialog-actions button").Single(b => b.TextContent.Contains(T(ctx, "ForceProxyRotationConfirm")));
        // Confirm stays disabled until the bypass checkbox is ticked; ticking it and confirming
        // must give the instance a different proxy.
        Assert.True(confirm.HasAttribute("disabled"));

        Ui.Do(app, () => app.Find(".mud-dialog input[type=checkbox]").Change(true));
        Ui.Do(app, () => app.FindAll(".mud-dialog-actions button").Single(b => b.TextContent.Contains(T(ctx, "ForceProxyRotationConfirm"))).Click());
        app.WaitForAssertion(() => Assert.NotEqual(before, standIn.Store.ProxyOf(instance)!.Id), Wait);
    }

    [Fact]
    public async Task SuperAdminListsFiltersCreatesAndDeletesInvites()
    {
        await using var ctx = new AppTestContext(standIn);
        await ctx.SignInAsync(standIn, "invite-super@x", "super-admin");
        lock (standIn.Store.Sync)
        {
            // Invites are cleared, then a single invite is added that was created 10 days ago and
            // expired 3 days ago, to serve the status filter.
            standIn.Store.Invites.Clear();
            standIn.Store.Invites.Add(new StoredInvite(Guid.NewGuid(), "OLDCODE1", "old@x", null, "Pro",
                DateTime.UtcNow.AddDays(-10), DateTime.UtcNow.AddDays(-3), 7, false));
        }
        var app = OpenAdmin(ctx);
        app.WaitForAssertion(() => Assert.Contains("OLDCODE1", app.Markup), Wait);

        // The invite form's labels and texts are matched literally here, without T.
        await Type(app, "Email", "new@x");
        await Click(app, "Criar");
        // The typed address stays in the field until the create returns, so wait for the new code in the list.
        StoredInvite created = null!;
        app.WaitForAssertion(() =>
        {
            lock (standIn.Store.Sync) created = standIn.Store.Invites.Single(i => i.Email == "new@x");
            Assert.Contains(created.Code, Text(app));
        }, Wait);
        // With only an e-mail given, the created invite gets plan Basic and 30 valid days.
        Assert.Equal(("Basic", 30), (created.Plan, created.ValidDays));

        // "expired" must hide the new invite and keep OLDCODE1; "pending" must hide OLDCODE1.
        await Select(app, "Status", "expired");
        app.WaitForAssertion(() => Assert.DoesNotContain(created.Code, app.Markup), Wait);
        Assert.Contains("OLDCODE1", app.Markup);
        await Select(app, "Status", "pending");
        app.WaitForAssertion(() => Assert.DoesNotContain("OLDCODE1", app.Markup), Wait);

        // The first button in the new invite's row deletes it, leaving only OLDCODE1 in the Store.
        Ui.Do(app, () => Row(app, created.Code).QuerySelector("button")!.Click());
        app.WaitForAssertion(() => { lock (standIn.Store.Sync) Assert.Single(standIn.Store.Invites); }, Wait);

        // An invite with no plan is refused.
        await Select(app, "Plano", null);
        await Type(app, "Email", "noplan@x");
        await Click(app, "Criar");
        app.WaitForAssertion(() => Assert.Contains("Erro ao criar convite.", Text(app)), Wait);
        lock (standIn.Store.Sync) Assert.DoesNotContain(standIn.Store.Invites, i => i.Email == "noplan@x");
    }

    [Fact]
    public async Task LastSuperAdminCannotBeDemoted()
    {
        await using var ctx = new AppTestContext(standIn);
        var me = await ctx.SignInAsync(standIn, "last-super@x", "super-admin");
        // Every other super-admin in the shared Store is demoted, so the signed-in one is the
        // last.
        lock (standIn.Store.Sync)
            foreach (var other in standIn.Store.Users.Where(u => u.Role == "super-admin" && u != me)) other.Role = "admin";
        var app = OpenAdmin(ctx);

        // Button 0 on the user's own row is RemoveAdmin; the server's refusal must show on the
        // page and the role must stay super-admin.
        ClickRowButton(app, "last-super@x", 0);
        Confirm(app, T(ctx, "RemoveAdmin"));
        app.WaitForAssertion(() => Assert.Contains("The last super-admin cannot be demoted.", app.Markup), Wait);
        Assert.Equal("super-admin", me.Role);
    }

    [Fact]
    public async Task PlainUserIsRefusedByPageAndApi()
    {
        await using var ctx = new AppTestContext(standIn);
        await ctx.SignInAsync(standIn, "plain-user@x");
        var app = ctx.RenderApp("admin");

        // The page shows NotAuthorized without the jobs section, and the API called from the same
        // signed-in context answers 403, so both the page and the server refuse a plain user.
        app.WaitForAssertion(() => Assert.Contains(T(ctx, "NotAuthorized"), Text(app)), Wait);
        Assert.DoesNotContain(T(ctx, "BackgroundJobs"), Text(app));
        var response = await ctx.Services.GetRequiredService<IAdminApi>().GetUsersAsync();
        Assert.Equal(HttpStatusCode.Forbidden, response.StatusCode);
    }
}
