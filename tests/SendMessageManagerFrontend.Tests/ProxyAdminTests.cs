using System.Reflection;
using System.Text.RegularExpressions;
using System.Text.Json;
using AngleSharp.Dom;
using Backend;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Localization;
using MudBlazor;
using SendMessageManagerFrontend.Components.ProxyAdmin;
using SendMessageManagerFrontend.Dialogs;
using SendMessageManagerFrontend.DTOs;
using SendMessageManagerFrontend.Resources;
using SendMessageManagerFrontend.Services;

namespace SendMessageManagerFrontend.Tests;

/// <summary>
/// One StandIn, and so one store, serves every test in this class through the xUnit class fixture.
/// </summary>
public class ProxyAdminTests(StandIn standIn) : IClassFixture<StandIn>
{
    /// <summary>
    /// Bounds every wait in this class, since the page answers through an in-process server.
    /// </summary>
    private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

    private Store Store => standIn.Store;

    /// <summary>The country's configuration alone, with the given maximum.</summary>
    private ProxyCountryConfigDto Country(string code, int max)
    {
        // Holding Store.Sync makes the remove-then-add one step for anything else that locks the
        // store.
        lock (Store.Sync)
        {
            // Removing first keeps at most one configuration per code, whatever an earlier test
            // left behind.
            Store.ProxyCountries.RemoveAll(c => c.CountryCode == code);
            // Only the code and the maximum are chosen here; the remaining fields get false and
            // zeros.
            var config = new ProxyCountryConfigDto(Guid.NewGuid(), code, max, false, 0, 0, 0);
            Store.ProxyCountries.Add(config);
            return config;
        }
    }

    /// <summary>
    /// Builds the MessageDto through its JSON form with the web defaults, so the anonymous object's
    /// camel-case names fill it. Every message is outbound, to one number, and 2048 bytes, so two
    /// of them make the 4 KB the statistics test expects.
    /// </summary>
    private static StoredMessage Message(Guid userId, MessageStatus status, DateTime sentAt, string? error = null) =>
        new(userId, JsonSerializer.Deserialize<MessageDto>(JsonSerializer.Serialize(new
        {
            id = Guid.NewGuid(), to = "5511988887777", status, direction = MessageDirection.Outbound, sentAt, messageSizeBytes = 2048, errorMessage = error
        }), JsonSerializerOptions.Web)!);

    /// <summary>The button of the last table row, within the scope, that holds the text.</summary>
    private static IElement? RowButton(IRenderedComponent<App> app, string text, string scope = "") =>
        app.FindAll(scope + " tr").LastOrDefault(r => r.TextContent.Contains(text))?.QuerySelector("button");

    /// <summary>Waits for the element, then finds and clicks it in one dispatch, as the page's tables may still be settling.</summary>
    private static async Task ClickAsync(IRenderedComponent<App> app, Func<IElement?> find)
    {
        // The finder is called again inside the dispatch below. If a re-render drops the element
        // between the wait and that call, the click throws instead of retrying.
        app.WaitForAssertion(() => Assert.NotNull(find()), Wait);
        await app.InvokeAsync(() => find()!.Click());
    }

    /// <summary>Waits until the page has loaded: the Redis pool is in and the activity no longer shows as loading.</summary>
    private static void WaitLoaded(IRenderedComponent<App> app) =>
        app.WaitForAssertion(() =>
        {
            // Both panels load on their own, so both are checked before a test acts.
            Assert.NotNull(app.FindComponent<RedisPoolStatusPanel>().Instance.RedisPoolStatus);
            Assert.False(app.FindComponent<ActivityLogsPanel>().Instance.Loading);
        }, Wait);

    /// <summary>
    /// Signs in with the admin role, which the admin/proxies page needs. The returned context is
    /// not disposed here, so each caller owns it and disposes it with await using. The localizer
    /// comes from that context, so the texts it gives match the page's culture.
    /// </summary>
    private async Task<(AppTestContext Ctx, IRenderedComponent<App> App, IStringLocalizer<Strings> L)> OpenAsync(string email)
    {
        var ctx = new AppTestContext(standIn);
        await ctx.SignInAsync(standIn, email, "admin");
        var app = ctx.RenderApp("admin/proxies");
        WaitLoaded(app);
        return (ctx, app, ctx.Services.GetRequiredService<IStringLocalizer<Strings>>());
    }

    [Fact]
    public async Task ACountrysMaximumIsEditedAndARefreshFillsThePool()
    {
        // The maximum starts at 1, so the jump to 3 shows up both in the panel and in the pool
        // size after the refresh.
        Country("AR", 1);
        var (ctx, app, L) = await OpenAsync("proxy-countries@x");
        await using var _ = ctx;

        var countries = app.FindComponent<CountryConfigPanel>();
        // Searches only the country panel and takes its first row with AR. RowButton, by contrast,
        // would look at the whole page and take the last match.
        await ClickAsync(app, () => countries.FindAll("tr").FirstOrDefault(r => r.TextContent.Contains("AR"))?.QuerySelector("button"));
        Ui.Do(app, () => app.Find(".mud-dialog input").Change("3"));
        // The Save button must match the localized text exactly once trimmed.
        await app.InvokeAsync(() => app.FindAll(".mud-dialog button").First(b => b.TextContent.Trim() == L["Save"]).Click());
        app.WaitForAssertion(() => Assert.Equal(3, app.FindComponent<CountryConfigPanel>().Instance.CountryConfigs.Single(c => c.CountryCode == "AR").MaxProxies), Wait);
        // Saving reloads the page's data, so the test waits for both panels again before clicking
        // refresh.
        WaitLoaded(app);

        await app.InvokeAsync(() => app.FindAll("button").First(b => b.TextContent.Contains(L["RefreshProxyList"])).Click());
        app.WaitForAssertion(() =>
        {
            // After the refresh, the pool holds as many AR proxies as the new maximum of 3, and
            // every one of them is listed by address in the proxy table.
            var pool = Store.ProxyPool.Where(p => p.CountryCode == "AR").ToList();
            Assert.Equal(3, pool.Count);
            Assert.All(pool, p => Assert.Contains(app.FindComponent<ProxyListTable>().Instance.Proxies, i => i.ProxyAddress == p.Address));
        }, Wait);
    }

    [Fact]
    public async Task ANegativeMaximumIsRefused()
    {
        // The test fills the add-country form with UY and a maximum of -3, then expects a failure
        // notice and no UY configuration in the store.
        var (ctx, app, L) = await OpenAsync("proxy-negative@x");
        await using var _ = ctx;
        var countries = app.FindComponent<CountryConfigPanel>();

        // Find and act in one dispatch, as the page's tables are still settling.
        await app.InvokeAsync(() => countries.Find("input[placeholder^='Ex']").Change("UY"));
        await app.InvokeAsync(() => countries.Find("input[type=number]").Change("-3"));
        await app.InvokeAsync(() => countries.FindAll("button").First(b => b.TextContent.Contains(L["AddCountry"])).Click());

        app.WaitForAssertion(() => Assert.Contains(L["OperationFailed"].Value, app.Find(".mud-snackbar").TextContent), Wait);
        // Checked once the failure notice is shown, which means the add request has already been
        // answered.
        Assert.DoesNotContain(Store.ProxyCountries, c => c.CountryCode == "UY");
    }

    [Fact]
    public async Task AnInstanceIsReassignedToAnotherProxy()
    {
        // The owner needs a connected WhatsApp status and a synced pool before the instance gets a
        // proxy assignment, which is recorded as the starting proxy.
        var owner = Store.FindOrCreateUser("proxy-owner@x");
        Store.SetWhatsAppStatus(owner.Id, "connected");
        // A maximum of 2 guarantees at least one pool proxy other than the instance's current one.
        Country("CL", 2);
        Store.SyncProxyPool();
        var instance = Store.InstanceName(owner.Id);
        var before = Store.ProxyAssignments().Single(a => a.InstanceName == instance).ProxyId;
        var (ctx, app, _) = await OpenAsync("proxy-reassign@x");
        await using var __ = ctx;

        // Opens the reassign dialog from the last page row that names the instance.
        await ClickAsync(app, () => RowButton(app, instance));
        // The target may be any proxy in the pool, from any country, as long as it differs from
        // the current one.
        var target = Store.ProxyPool.First(p => p.Id != before);
        // Scoped to the dialog, so the pool table behind it cannot supply the row.
        await ClickAsync(app, () => RowButton(app, target.Address, ".mud-dialog"));

        app.WaitForAssertion(() => Assert.Equal(target.Id, Store.ProxyOfInstance[instance]), Wait);
        // The success notice names the new proxy as address:port.
        app.WaitForAssertion(() => Assert.Contains($"{target.Address}:{target.Port}", app.Find(".mud-snackbar").TextContent), Wait);
    }

    [Fact]
    public async Task ReassigningToAProxyThatLeftThePoolFails()
    {
        var owner = Store.FindOrCreateUser("proxy-owner2@x");
        Store.SetWhatsAppStatus(owner.Id, "connected");
        Country("PE", 2);
        Store.SyncProxyPool();
        var instance = Store.InstanceName(owner.Id);
        var before = Store.ProxyAssignments().Single(a => a.InstanceName == instance).ProxyId;
        var (ctx, app, _) = await OpenAsync("proxy-gone@x");
        await using var __ = ctx;

        await ClickAsync(app, () => RowButton(app, instance));
        var target = Store.ProxyPool.First(p => p.Id != before);
        // The proxy leaves the pool after the dialog has listed it, so the dialog still offers a
        // proxy the store no longer has.
        lock (Store.Sync) Store.ProxyPool.Remove(target);
        await ClickAsync(app, () => RowButton(app, target.Address, ".mud-dialog"));

        // The page shows its reassign-failure text, and the instance keeps its original proxy.
        app.WaitForAssertion(() => Assert.Contains("Falha ao trocar proxy", app.Find(".mud-snackbar").TextContent), Wait);
        Assert.Equal(before, Store.ProxyOfInstance[instance]);
    }

    [Fact]
    public async Task AnEmptyPoolIsShownWithoutError()
    {
        lock (Store.Sync)
        {
            // With no pool proxies and no messages, the page must show its empty-pool and
            // no-errors texts.
            Store.ProxyPool.Clear();
            Store.Messages.Clear();
        }
        var (ctx, app, L) = await OpenAsync("proxy-empty@x");
        await using var _ = ctx;

        app.WaitForAssertion(() =>
        {
            Assert.Contains("Nenhum proxy no pool Redis.", app.Markup);
            Assert.Contains("Nenhum erro registrado no período.", app.Markup);
            // The country panel still renders beside the empty tables.
            Assert.Contains(L["CountryConfig"].Value, app.Markup);
            // No snackbar may appear, so loading empty data must not be reported as a failure.
            Assert.Empty(app.FindAll(".mud-snackbar"));
        }, Wait);
    }

    [Fact]
    public async Task AUsersStatisticsShowTheirMessagesByDay()
    {
        var sender = Store.FindOrCreateUser("proxy-sender@x");
        var now = DateTime.UtcNow;
        lock (Store.Sync)
        {
            // Three messages are from minutes ago: one delivered, one read, and one failed with a
            // reason that the error logs must show.
            Store.Messages.Add(Message(sender.Id, MessageStatus.Delivered, now.AddMinutes(-5)));
            Store.Messages.Add(Message(sender.Id, MessageStatus.Read, now.AddMinutes(-4)));
            Store.Messages.Add(Message(sender.Id, MessageStatus.Failed, now.AddMinutes(-3), "proxy timeout"));
            // A sent message two days back leaves yesterday empty, giving the series a zero
            // between two counts.
            Store.Messages.Add(Message(sender.Id, MessageStatus.Sent, now.AddDays(-2)));
        }
        var (ctx, app, L) = await OpenAsync("proxy-stats@x");
        await using var _ = ctx;
        // The error logs list the failed send with its reason.
        app.WaitForAssertion(() => Assert.Contains("proxy timeout", app.Markup), Wait);

        // Opens the statistics dialog from the sender's row, the last row holding their name.
        await ClickAsync(app, () => RowButton(app, sender.Name));

        var dialog = app.WaitForComponent<UserStatsDialog>();
        dialog.WaitForAssertion(() =>
        {
            // Tags and whitespace are stripped so that the delivered label and its count, 2, sit
            // next to each other in the text being searched.
            Assert.Equal(3, dialog.FindComponents<MudChart<double>>().Count);
            // Today: two sent and delivered, 4 KB; two more days in the charts, up to 31 in all.
            Assert.Contains(L["Delivered"].Value + "2", Regex.Replace(dialog.Markup, @"<[^>]+>|\s", ""));
        }, Wait);
        // The second chart's first series holds the sent counts, one per day.
        var sentSeries = dialog.FindComponents<MudChart<double>>()[1].Instance.ChartSeries[0];
        Assert.Equal(31, sentSeries.Data.Count());
        // Traced from the seeded messages. Two days ago the one Sent message gives 1. Yesterday
        // has nothing, so 0. Today the Delivered and Read messages give 2, and the Failed one is
        // not counted.
        Assert.Equal([1.0, 0.0, 2.0], sentSeries.Data.TakeLast(3));
    }

    [Fact]
    public async Task ASyncReloadsThePageAndAFailureAlertIsShown()
    {
        var (ctx, app, L) = await OpenAsync("proxy-live@x");
        await using var _ = ctx;
        // The country and pool sync come after the page has loaded, so the new EC proxy is not yet
        // on the page, as the next assertion confirms.
        Country("EC", 1);
        Store.SyncProxyPool();
        var added = Store.ProxyPool.Single(p => p.CountryCode == "EC");
        Assert.DoesNotContain(app.FindComponent<ProxyListTable>().Instance.Proxies, p => p.ProxyAddress == added.Address);

        var signalR = ctx.Services.GetRequiredService<BroadcastSignalRService>();
        // Reads the service's private field with the given name, which holds the delegate the page
        // subscribed, so the test can raise a hub message without a SignalR connection.
        object? Handler(string name) => typeof(BroadcastSignalRService).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic)!.GetValue(signalR);
        // Waits until the page has subscribed before raising anything.
        app.WaitForAssertion(() => Assert.NotNull(Handler(nameof(BroadcastSignalRService.OnProxyFailureAlert))), Wait);
        // Raising the sync-completed handler on the dispatcher makes the page reload its proxies,
        // which brings in the EC one.
        await app.InvokeAsync((Action)Handler(nameof(BroadcastSignalRService.OnProxySyncCompleted))!);
        app.WaitForAssertion(() => Assert.Contains(app.FindComponent<ProxyListTable>().Instance.Proxies, p => p.ProxyAddress == added.Address), Wait);

        await app.InvokeAsync(() => ((Action<ProxyFailureAlertDto>)Handler(nameof(BroadcastSignalRService.OnProxyFailureAlert))!)(new(4, 10, 4, 2, 3, 0, 0, DateTime.UtcNow)));
        // The alert text is formatted with 4 and 2, the first and fourth values of the alert. All
        // snackbars are joined, since other notices may be showing.
        app.WaitForAssertion(() => Assert.Contains(string.Format(L["ProxyFailureAlertMessage"], 4, 2), string.Concat(app.FindAll(".mud-snackbar").Select(s => s.TextContent))), Wait);
    }
}
