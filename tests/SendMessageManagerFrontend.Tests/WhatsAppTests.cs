/*
 * Tests for the rendered app on the "whatsapp" route, run against one StandIn fixture that the
 * whole class shares. Each test signs in its own user, sets that user's WhatsApp session state in
 * the fixture's store, and drives the page by clicking buttons found by their localized text. It
 * then waits for the expected markup and checks the session state left in the store.
 */
using AngleSharp.Dom;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Http;
using Microsoft.Extensions.Localization;
using SendMessageManagerFrontend.Resources;

namespace SendMessageManagerFrontend.Tests;

public class WhatsAppTests(StandIn standIn) : IClassFixture<StandIn>
{
    /// <summary>
    /// Returns the first button whose trimmed text equals the given text. The optional scope is put
    /// before " button" as a CSS selector, so ".mud-dialog" searches only inside the dialog. First
    /// throws when nothing matches, which lets this serve as a retry condition inside
    /// WaitForAssertion.
    /// </summary>
    private static IElement Button(IRenderedComponent<App> app, string text, string scope = "") =>
        app.FindAll(scope + " button").First(b => b.TextContent.Trim() == text);

    [Fact]
    public async Task ConnectShowsAQrCodeUntilThePhoneScansIt()
    {
        await using var ctx = new AppTestContext(standIn);
        // Each test uses its own address, so sessions in the shared fixture's store do not carry
        // over between tests.
        var user = await ctx.SignInAsync(standIn, "wa-connect@x");
        // The one-second delay should keep the QR image on the page long enough for the first wait
        // to see it before the ready state replaces it.
        standIn.Store.WhatsAppSessionOf(user.Id).ScanDelay = TimeSpan.FromSeconds(1);
        var L = ctx.Services.GetRequiredService<IStringLocalizer<Strings>>();
        var app = ctx.RenderApp("whatsapp");

        Ui.Do(app, () => Button(app, L["ConnectWhatsApp"]).Click());

        // The QR code is rendered as an inline PNG data URI.
        app.WaitForAssertion(() => Assert.StartsWith("data:image/png;base64,", app.Find("img[src^='data:']").GetAttribute("src")));
        // The longer timeout covers the scan delay. The image must also be gone, not just the
        // ready text shown.
        app.WaitForAssertion(() =>
        {
            Assert.Contains(L["WhatsAppReady"].Value, app.Markup);
            Assert.Empty(app.FindAll("img[src^='data:']"));
        }, TimeSpan.FromSeconds(10));
        Assert.True(standIn.Store.IsWhatsAppConnected(user.Id));
    }

    [Fact]
    public async Task DisconnectHappensOnlyAfterTheConfirmation()
    {
        await using var ctx = new AppTestContext(standIn);
        var user = await ctx.SignInAsync(standIn, "wa-disconnect@x");
        standIn.Store.SetWhatsAppStatus(user.Id, "connected");
        var L = ctx.Services.GetRequiredService<IStringLocalizer<Strings>>();
        var app = ctx.RenderApp("whatsapp");

        Ui.Do(app, () => Button(app, L["Disconnect"]).Click());
        app.WaitForAssertion(() => Assert.Contains(L["DisconnectConfirm"].Value, app.Find(".mud-dialog").TextContent));
        // The session is still connected here, which shows the first click only opened the
        // confirmation.
        Assert.True(standIn.Store.IsWhatsAppConnected(user.Id));

        // The dialog scope picks the confirming button rather than the page's button with the same
        // text.
        Ui.Do(app, () => Button(app, L["Disconnect"], ".mud-dialog").Click());

        app.WaitForAssertion(() => Assert.Contains(L["NoActiveSession"].Value, app.Markup), TimeSpan.FromSeconds(10));
        Assert.Equal("disconnected", standIn.Store.WhatsAppSessionOf(user.Id).Status);
    }

    [Fact]
    public async Task TheGatewaysErrorDetailIsShown()
    {
        await using var ctx = new AppTestContext(standIn);
        var user = await ctx.SignInAsync(standIn, "wa-fault@x");
        var session = standIn.Store.WhatsAppSessionOf(user.Id);
        (session.FaultStatusCode, session.FaultDetail) = (503, "Gateway offline");
        var L = ctx.Services.GetRequiredService<IStringLocalizer<Strings>>();
        var app = ctx.RenderApp("whatsapp");

        app.WaitForAssertion(() => Assert.Contains("Gateway offline", app.Find(".mud-alert").TextContent), TimeSpan.FromSeconds(10));
        Ui.Do(app, () => Button(app, L["ConnectWhatsApp"]).Click());
        app.WaitForAssertion(() => Assert.Contains("Gateway offline", app.Find(".mud-snackbar").TextContent), TimeSpan.FromSeconds(10));
        Assert.Equal("disconnected", session.Status);
    }

    [Fact]
    public async Task AConnectThatTimesOutIsReported()
    {
        await using var ctx = new AppTestContext(standIn);
        // ConfigureAll applies to every named client. The 3-second client timeout is shorter than
        // SlowConnect's 20-second delay, so the connect request ends by timing out.
        ctx.Services.ConfigureAll<HttpClientFactoryOptions>(o =>
        {
            o.HttpClientActions.Add(c => c.Timeout = TimeSpan.FromSeconds(3));
            o.HttpMessageHandlerBuilderActions.Add(b => b.AdditionalHandlers.Add(new SlowConnect()));
        });
        await ctx.SignInAsync(standIn, "wa-timeout@x");
        var L = ctx.Services.GetRequiredService<IStringLocalizer<Strings>>();
        var app = ctx.RenderApp("whatsapp");
        // Waits until the button exists, since Button throws while it is absent.
        app.WaitForAssertion(() => Button(app, L["ConnectWhatsApp"]), TimeSpan.FromSeconds(10));

        Ui.Do(app, () => Button(app, L["ConnectWhatsApp"]).Click());

        app.WaitForAssertion(() => Assert.Contains(L["WhatsAppConnectionTimeout"].Value, app.Find(".mud-alert").TextContent), TimeSpan.FromSeconds(10));
    }

    /// <summary>A network on which the gateway's answer to a connect takes longer than the client waits.</summary>
    private sealed class SlowConnect : DelegatingHandler
    {
        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            // Only connect requests are slowed. The delay observes the token, so it is cut short
            // when the client times out.
            if (request.RequestUri!.AbsolutePath.EndsWith("/whatsapp/connect")) await Task.Delay(TimeSpan.FromSeconds(20), cancellationToken);
            return await base.SendAsync(request, cancellationToken);
        }
    }
}
