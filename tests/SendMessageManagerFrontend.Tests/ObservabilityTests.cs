/*
 * Exercises the admin observability page and the refusal of admin pages to a plain user. The first
 * test seeds 30 request-log entries under store.Sync and signs in as admin. It then checks that
 * the total request count rises after a refresh and that the log table shows 25 rows a page. The
 * second test renders two admin pages and calls three admin API routes as a plain user, expecting
 * a not-authorized message on each page and 403 from each route.
 */
using System.Globalization;
using System.Net;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Localization;
using SendMessageManagerFrontend.Resources;

namespace SendMessageManagerFrontend.Tests;

public class ObservabilityTests(StandIn standIn) : IClassFixture<StandIn>
{
    private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

    [Fact]
    public async Task TheFiguresGrowAsTheAppIsUsedAndTheLogsPage()
    {
        lock (standIn.Store.Sync)
            for (var i = 0; i < 30; i++)
                standIn.Store.RequestLog.Add(new(DateTimeOffset.UtcNow, "GET /api/v1/missing", 404, 1, "someone"));
        await using var ctx = new AppTestContext(standIn);
        await ctx.SignInAsync(standIn, "obs-admin@x", "admin");
        var L = ctx.Services.GetRequiredService<IStringLocalizer<Strings>>();
        var app = ctx.RenderApp("admin/observability");
        // Reads the heading of the first metric card as the total request count, parsing group
        // separators of the current culture, such as 1,234.
        long TotalRequests() => long.Parse(app.Find(".ops-metric-card h6").TextContent, NumberStyles.Number, CultureInfo.CurrentCulture);

        app.WaitForAssertion(() =>
        {
            Assert.Equal(2, app.FindAll(".ai-health__card").Count);
            // The route this page reads from appears in the markup, as does the text request_log.
            Assert.Contains("GET /api/v1/admin/observability", app.Markup);
            Assert.Contains("request_log", app.Markup);
            Assert.Matches($@"{L["Total"]}: \d", app.Markup);
        }, Wait);
        var before = TotalRequests();
        // The 30 seeded entries alone guarantee this floor.
        Assert.True(before >= 30);

        await app.InvokeAsync(() => app.FindAll("button").First(b => b.TextContent.Trim() == L["Refresh"]).Click());
        // The refresh issues further requests, so the total must climb above the earlier reading.
        app.WaitForAssertion(() => Assert.True(TotalRequests() > before), Wait);

        // 25 log entries a page, newest first; the next page holds the rest.
        var logTable = () => app.FindAll("table").Last(t => t.TextContent.Contains("/api/v1/missing"));
        app.WaitForAssertion(() => Assert.Equal(25, logTable().QuerySelectorAll("tbody tr").Length), Wait);
        await app.InvokeAsync(() => app.Find("button[aria-label=next]").Click());
        app.WaitForAssertion(() =>
        {
            // With at least 30 entries, the second page holds at least 5 rows, and fewer than 25
            // shows that it is not a full page.
            Assert.InRange(logTable().QuerySelectorAll("tbody tr").Length, 5, 24);
            Assert.False(app.Find("button[aria-label=previous]").HasAttribute("disabled"));
        }, Wait);
    }

    [Fact]
    public async Task APlainUserIsRefused()
    {
        // Each page gets a fresh context, disposed at the end of its iteration, so no state from
        // one page carries into the next.
        foreach (var page in new[] { "admin/observability", "admin/proxies" })
        {
            await using var ctx = new AppTestContext(standIn);
            await ctx.SignInAsync(standIn, "obs-user@x");
            var L = ctx.Services.GetRequiredService<IStringLocalizer<Strings>>();
            var app = ctx.RenderApp(page);
            app.WaitForAssertion(() => Assert.Contains(L["NotAuthorized"].Value, app.Markup), Wait);
            Assert.Empty(app.FindAll(".mud-table, .ops-metric-card"));

            // Calling the routes directly shows that the backend refuses the plain user too, not
            // only the page.
            var http = ctx.Services.GetRequiredService<IHttpClientFactory>().CreateClient("Authenticated");
            foreach (var route in new[] { "api/v1/admin/observability", "api/v1/admin/proxy/pool", "api/v1/admin/traffic/by-date?dateValue=2026-01-01T00:00:00" })
                Assert.Equal(HttpStatusCode.Forbidden, (await http.GetAsync(route)).StatusCode);
        }
    }
}
