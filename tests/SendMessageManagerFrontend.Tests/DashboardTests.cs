/*
 * Tests of the dashboards page and of the figures the dashboard service computes, run against the
 * shared StandIn fixture. The first four tests seed dashboards, widgets and contacts into the
 * store under its lock, render "dashboards", drive the MudBlazor dialogs and widget cards, and
 * read counters from each card's .counter-value. The last three skip the page: DataAsync creates a
 * dashboard and widget through IDashboardService and returns the computed result, so filters,
 * periods and empty rates are checked as plain numbers. Each test signs in with its own email so
 * data in the shared store stays apart.
 */
using System.Reflection;
using AngleSharp.Dom;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Localization;
using SendMessageManagerFrontend.DTOs;
using SendMessageManagerFrontend.Resources;
using SendMessageManagerFrontend.Services;
using static SendMessageManagerFrontend.Tests.Ui;

namespace SendMessageManagerFrontend.Tests;

public class DashboardTests(StandIn standIn) : IClassFixture<StandIn>
{
    private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

    [Fact]
    public async Task UserCreatesRenamesAndDeletesADashboard()
    {
        await using var ctx = new AppTestContext(standIn);
        var user = await ctx.SignInAsync(standIn, "dash-crud@x");
        var app = ctx.RenderApp("dashboards");

        Click(app, () => Button(app, T(ctx, "NewDashboard")));
        // Change types into the dialog's first input, which here is the dashboard name.
        Change(app, "Vendas");
        Click(app, () => DialogButton(app, T(ctx, "Create")));
        // The new dashboard starts with no widgets, so the page shows the NoWidgets text.
        app.WaitForAssertion(() => Assert.Equal("Vendas", Dashboards(user.Id).Single().Name), Wait);
        app.WaitForAssertion(() => Assert.Contains(T(ctx, "NoWidgets"), app.Markup), Wait);

        Click(app, () => Button(app, T(ctx, "Edit")));
        Change(app, "Vendas 2026");
        Click(app, () => DialogButton(app, T(ctx, "Save")));
        app.WaitForAssertion(() => Assert.Equal("Vendas 2026", Dashboards(user.Id).Single().Name), Wait);

        // The first click opens a confirmation and the second confirms it inside the dialog, which
        // is why DialogButton is used for the second.
        Click(app, () => Button(app, T(ctx, "Delete")));
        Click(app, () => DialogButton(app, T(ctx, "Delete")));
        app.WaitForAssertion(() => Assert.Empty(Dashboards(user.Id)), Wait);
    }

    [Fact]
    public async Task UserAddsEditsAndDeletesWidgetsAndSeesTheirFigures()
    {
        await using var ctx = new AppTestContext(standIn);
        var user = await ctx.SignInAsync(standIn, "dash-widgets@x");
        // Three contacts, tagged vip, none and vip.
        SeedContacts(user.Id, ["vip"], [], ["vip"]);
        // A subscriber counter narrowed to the "vip" tag.
        Seed(user.Id, Widget("Assinantes", WidgetType.Counter, WidgetMetric.NewSubscribers,
            new WidgetFilterDto("Tags", FilterOperator.Equals, "vip")));
        var app = ctx.RenderApp("dashboards");
        // Only the two vip contacts count under the tag filter.
        app.WaitForAssertion(() => Assert.Equal("2", Card(app, "Assinantes").QuerySelector(".counter-value")?.TextContent), Wait);

        Click(app, () => Button(app, T(ctx, "AddWidget")));
        // Only the title is set. The stored widget's metric is TotalContacts, so that is what the
        // dialog uses when no metric is picked.
        Change(app, "Contatos");
        Click(app, () => DialogButton(app, T(ctx, "Add")));
        app.WaitForAssertion(() => Assert.Equal("3", Card(app, "Contatos").QuerySelector(".counter-value")?.TextContent), Wait);
        Assert.Equal(WidgetMetric.TotalContacts, Dashboards(user.Id).Single().Widgets.Single(w => w.Title == "Contatos").Metric);

        // Edit: drop the tag filter, and the subscriber figure counts every contact.
        Click(app, () => Card(app, "Assinantes").QuerySelectorAll(".widget-actions button")[0]);
        // The button inside the dialog's filter grid removes the one tag filter.
        Click(app, () => app.Find(".mud-dialog .mud-grid.mb-2 button"));
        Click(app, () => DialogButton(app, T(ctx, "Save")));
        app.WaitForAssertion(() => Assert.Equal("3", Card(app, "Assinantes").QuerySelector(".counter-value")?.TextContent), Wait);
        Assert.Empty(Dashboards(user.Id).Single().Widgets.Single(w => w.Title == "Assinantes").Filters);

        // Deleting a widget needs no confirmation: the card goes, and the store keeps only the
        // subscriber widget.
        Click(app, () => Card(app, "Contatos").QuerySelectorAll(".widget-actions button")[2]);
        app.WaitForAssertion(() => Assert.DoesNotContain(app.FindAll(".widget-title"), t => t.TextContent == "Contatos"), Wait);
        Assert.Single(Dashboards(user.Id).Single().Widgets);
    }

    [Fact]
    public async Task UserZoomsAChart()
    {
        await using var ctx = new AppTestContext(standIn);
        var user = await ctx.SignInAsync(standIn, "dash-zoom@x");
        // The second contact carries the "novo" tag, which must show up as a label in the zoomed
        // chart.
        SeedContacts(user.Id, ["vip"], ["vip", "novo"]);
        Seed(user.Id, Widget("Por tag", WidgetType.Chart, WidgetMetric.ContactsByTag));
        var app = ctx.RenderApp("dashboards");
        app.WaitForAssertion(() => Assert.NotNull(Card(app, "Por tag").QuerySelector(".mud-chart")), Wait);

        // Button index 3 opens the zoom view, whose markup carries the chart's tag labels.
        Click(app, () => Card(app, "Por tag").QuerySelectorAll(".widget-actions button")[3]);
        app.WaitForAssertion(() => Assert.Contains("novo", app.Find(".mudblazor-chart-zoom").TextContent), Wait);
    }

    [Fact]
    public async Task WidgetsRefreshWhenTheUsersFiguresArePushed()
    {
        await using var ctx = new AppTestContext(standIn);
        var user = await ctx.SignInAsync(standIn, "dash-live@x");
        Seed(user.Id, Widget("Contatos", WidgetType.Counter, WidgetMetric.TotalContacts));
        var app = ctx.RenderApp("dashboards");
        // There are no contacts yet, so the counter starts at 0.
        app.WaitForAssertion(() => Assert.Equal("0", Card(app, "Contatos").QuerySelector(".counter-value")?.TextContent), Wait);

        // The page joins the user's dashboard group, which the service joins on the hub once connected.
        var signalR = ctx.Services.GetRequiredService<BroadcastSignalRService>();
        // ToString("N") writes the Id as 32 hex digits without hyphens, the form the private field
        // holds once the page has asked to join.
        app.WaitForAssertion(() => Assert.Equal(user.Id.ToString("N"), typeof(BroadcastSignalRService)
            .GetField("_pendingUserDashboard", BindingFlags.NonPublic | BindingFlags.Instance)!.GetValue(signalR)), Wait);

        // The new contact reaches only the store, so the counter changes only after the event
        // below.
        SeedContacts(user.Id, ["vip"]);
        // The hub's UserDashboardStatsUpdated handler raises this event.
        var handler = (Action<UserDashboardStatsDto>)typeof(BroadcastSignalRService)
            .GetField(nameof(BroadcastSignalRService.OnUserDashboardStatsUpdated), BindingFlags.NonPublic | BindingFlags.Instance)!
            .GetValue(signalR)!;
        // The payload is null, yet the counter moves to 1, so the page refetches its figures on
        // this event instead of reading the pushed stats.
        handler(null!);
        app.WaitForAssertion(() => Assert.Equal("1", Card(app, "Contatos").QuerySelector(".counter-value")?.TextContent), Wait);
    }

    [Fact]
    public async Task AFilterNarrowsACount()
    {
        // The context is created in SignInAsync and disposed through the await using below.
        var (ctx, user) = await SignInAsync("dash-filter@x");
        await using var _ = ctx;
        // Three contacts: one tagged vip, one tagged novo and one untagged.
        SeedContacts(user.Id, ["vip"], ["novo"], []);

        // The unfiltered count is 3, and the vip Equals filter leaves 1.
        Assert.Equal(3, (await DataAsync(ctx, Widget("Todos", WidgetType.Counter, WidgetMetric.TotalContacts))).Value);
        Assert.Equal(1, (await DataAsync(ctx, Widget("VIP", WidgetType.Counter, WidgetMetric.TotalContacts,
            new WidgetFilterDto("Tags", FilterOperator.Equals, "vip")))).Value);
    }

    [Fact]
    public async Task APeriodExcludesOlderMessages()
    {
        var (ctx, user) = await SignInAsync("dash-period@x");
        await using var _ = ctx;
        // Two messages from within the last hour and one from forty days back.
        SeedMessages(user.Id, DateTime.UtcNow, DateTime.UtcNow.AddHours(-1), DateTime.UtcNow.AddDays(-40));

        // With no period set, the count includes all three messages.
        Assert.Equal(3, (await DataAsync(ctx, Widget("Sempre", WidgetType.Counter, WidgetMetric.MessagesSent))).Value);
        // The with-expression copies the widget and changes only Period.
        var lastWeek = Widget("Semana", WidgetType.Chart, WidgetMetric.MessagesOverTime) with { Period = "Last7Days" };
        var series = (await DataAsync(ctx, lastWeek)).Series!;
        Assert.Equal(2, series.Sum(p => p.Value));
        // Series labels are yyyy-MM-dd days. The points must add up to the two recent messages,
        // and the 40-day-old message's day must be absent.
        Assert.DoesNotContain(series, p => p.Label == DateTime.UtcNow.AddDays(-40).ToString("yyyy-MM-dd"));
    }

    [Fact]
    public async Task ARateWithNoMessagesIsZero()
    {
        var (ctx, _) = await SignInAsync("dash-rate@x");
        await using var __ = ctx;

        // With no messages the read rate comes out as 0, even though there is nothing to divide
        // by.
        Assert.Equal(0, (await DataAsync(ctx, Widget("Leitura", WidgetType.Counter, WidgetMetric.ReadRate))).Value);
    }


    /// <summary>Finds and clicks in one go on the renderer, as the app re-renders all the time.</summary>
    private static void Click(IRenderedComponent<App> app, Func<IElement> find) => Do(app, () => find().Click());

    /// <summary>Types into the open dialog's first field.</summary>
    private static void Change(IRenderedComponent<App> app, string value) => Do(app, () => app.Find(".mud-dialog input").Change(value));

    /// <summary>
    /// Matches the exact text after trimming and takes the last match in the document, unlike
    /// ContactsTests.Button, which takes the first prefix match.
    /// </summary>
    private static IElement Button(IRenderedComponent<App> app, string text) =>
        app.FindAll("button").Last(b => b.TextContent.Trim() == text);

    private static IElement DialogButton(IRenderedComponent<App> app, string text) =>
        app.FindAll(".mud-dialog button").Last(b => b.TextContent.Trim() == text);

    /// <summary>
    /// Single throws unless exactly one card has the title, so the lookup also checks that titles
    /// are unique. Inside WaitForAssertion, that throw means retry.
    /// </summary>
    private static IElement Card(IRenderedComponent<App> app, string title) =>
        app.FindAll(".widget-card").Single(c => c.QuerySelector(".widget-title")?.TextContent == title);

    /// <summary>
    /// Returns the context undisposed. The caller owns it and disposes it with await using.
    /// </summary>
    private async Task<(AppTestContext, Backend.StoredUser)> SignInAsync(string email)
    {
        var ctx = new AppTestContext(standIn);
        return (ctx, await ctx.SignInAsync(standIn, email));
    }

    /// <summary>Adds the widget to a new dashboard through the app's service and asks for its data.</summary>
    private static async Task<WidgetDataResult> DataAsync(AppTestContext ctx, WidgetDto widget)
    {
        // Each call makes a fresh dashboard named "D", so widgets from earlier calls never share
        // one.
        var service = ctx.Services.GetRequiredService<IDashboardService>();
        var dashboard = await service.CreateDashboardAsync(new CreateDashboardRequest { Name = "D" });
        var created = await service.CreateWidgetAsync(dashboard!.Id, new CreateWidgetRequest
        {
            Title = widget.Title, Type = widget.Type, Metric = widget.Metric, Filters = widget.Filters, Period = widget.Period,
        });
        // The null-forgiving operators assume both creates succeed. A failed one would surface
        // here as a NullReferenceException.
        return (await service.GetWidgetDataAsync(dashboard.Id, created!.Id))!;
    }

    /// <summary>
    /// Chart widgets get the Bar chart type and all others get none. The filters are copied into
    /// the widget's list.
    /// </summary>
    private static WidgetDto Widget(string title, WidgetType type, WidgetMetric metric, params WidgetFilterDto[] filters) =>
        new(Guid.NewGuid(), title, type, type == WidgetType.Chart ? WidgetChartType.Bar : null, metric, [.. filters],
            null, null, 0, 0, 3, 2, 0);

    /// <summary>
    /// Takes a snapshot of the user's dashboards under the lock.
    /// </summary>
    private List<DashboardDto> Dashboards(Guid userId)
    {
        lock (standIn.Store.Sync)
            return standIn.Store.Dashboards.Where(d => d.UserId == userId).Select(d => d.Item).ToList();
    }

    private void Seed(Guid userId, params WidgetDto[] widgets)
    {
        // Wraps the given widgets in one new dashboard titled "Painel", owned by userId.
        lock (standIn.Store.Sync)
            standIn.Store.Dashboards.Add(new(userId, new DashboardDto(Guid.NewGuid(), "Painel", "", [.. widgets], "{}", false, DateTime.UtcNow, null)));
    }

    /// <summary>One opted-in contact per tag list.</summary>
    private void SeedContacts(Guid userId, params List<string>[] tags)
    {
        // All seeded contacts share the name "C" and one phone. Only their tags differ, and the
        // tags are all the counts read.
        lock (standIn.Store.Sync)
            foreach (var t in tags)
                standIn.Store.Contacts.Add(new(userId, new ContactDto(Guid.NewGuid(), "5511900000000", "C", null, null, true, true,
                    false, null, null, true, DateTime.UtcNow, null, t, null, null, null, null, null, DateTime.UtcNow, null, "55")));
    }

    private void SeedMessages(Guid userId, params DateTime[] createdAt)
    {
        // Each message is an outbound, delivered text. The stored wrapper's CreatedAt is set to
        // the same moment as the message's own dates, so period filtering sees the given time.
        lock (standIn.Store.Sync)
            foreach (var at in createdAt)
                standIn.Store.Messages.Add(new(userId, new MessageDto(Guid.NewGuid(), "5511900000000", "Oi", MessageType.Text,
                    MessageStatus.Delivered, MessageDirection.Outbound, null, at, at, null, null, 2)) { CreatedAt = at });
    }
}
