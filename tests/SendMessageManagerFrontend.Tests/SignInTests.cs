using System.Net;
using AngleSharp.Dom;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Mvc.Testing.Handlers;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Localization;
using MudBlazor;
using SendMessageManagerFrontend.DTOs;
using SendMessageManagerFrontend.Resources;
using SendMessageManagerFrontend.Services;
using static SendMessageManagerFrontend.Tests.Ui;

namespace SendMessageManagerFrontend.Tests;

public class SignInTests(StandIn standIn) : IClassFixture<StandIn>
{
    /// <summary>
    /// Bounds every wait in this class.
    /// </summary>
    private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);


    /// <summary>
    /// The app's current absolute address, used to check where navigation ended.
    /// </summary>
    private static string Uri(AppTestContext ctx) => ctx.Services.GetRequiredService<NavigationManager>().Uri;

    /// <summary>
    /// The first string text field's input. On the phone page, it serves for both the number and
    /// the code.
    /// </summary>
    private static IElement Number(IRenderedComponent<App> app) => app.FindComponent<MudTextField<string>>().Find("input");

    /// <summary>
    /// Matches the first button whose text contains the given text, and throws when there is none.
    /// Inside this class, it takes precedence over the statically imported Ui.Button.
    /// </summary>
    private static IElement Button(IRenderedComponent<App> app, string text) =>
        app.FindAll("button").First(b => b.TextContent.Contains(text));

    /// <summary>Submits the stand-in provider's sign-in form, as the browser would, and returns where it redirects.</summary>
    private async Task<string> SubmitProviderFormAsync(AppTestContext ctx, string email, string role = "user")
    {
        // Shares the context's cookie jar, so cookies the provider sets reach the app's own HTTP
        // clients.
        using var client = new HttpClient(new CookieContainerHandler(ctx.Cookies) { InnerHandler = standIn.Server.CreateHandler() })
            { BaseAddress = standIn.Server.BaseAddress };
        var response = await client.PostAsync("/api/standin/sign-in", new FormUrlEncodedContent(new Dictionary<string, string>
        {
            ["email"] = email, ["role"] = role, ["redirectUri"] = standIn.Server.BaseAddress + "oidc-login",
        }));
        // The redirect is not followed, so its Location is returned as the callback address to
        // render.
        Assert.Equal(HttpStatusCode.Redirect, response.StatusCode);
        return response.Headers.Location!.ToString();
    }

    [Fact]
    public async Task OidcButtonLeavesForTheProviderAndComesBackSignedIn()
    {
        await using var ctx = new AppTestContext(standIn);
        var app = ctx.RenderApp("login");
        Do(app, () => Button(app, T(ctx, "LoginWithGalroTix")).Click());
        app.WaitForAssertion(() => Assert.Contains("/api/standin/sign-in", Uri(ctx)), Wait);

        // A plain client, without the cookie jar, is enough to fetch the provider's form and
        // confirm it asks for an email.
        var html = await new HttpClient(standIn.Server.CreateHandler()).GetStringAsync(Uri(ctx));
        Assert.Contains("name=\"email\"", html);

        var back = await SubmitProviderFormAsync(ctx, "oidc@x", "admin");
        ctx.Services.GetRequiredService<NavigationManager>().NavigateTo(back);

        // A user freshly created by the provider has not accepted the terms, so the callback sends
        // them to the terms page.
        app.WaitForAssertion(() => Assert.EndsWith("/accept-terms", Uri(ctx)), Wait);
        var state = await ctx.Services.GetRequiredService<CustomAuthStateProvider>().GetAuthenticationStateAsync();
        Assert.True(state.User.IsInRole("admin"));
        Assert.Equal("oidc@x", state.User.FindFirst(System.Security.Claims.ClaimTypes.Email)?.Value);
    }

    [Fact]
    public async Task InviteOnlySignInLetsANewEmailInOnlyByItsPendingInvite()
    {
        await using var ctx = new AppTestContext(standIn);
        // A pending invite tied to the invited email, unused and valid for seven days.
        var invite = new Backend.StoredInvite(Guid.NewGuid(), "INVITED1", "invited@x", null, "Basic", DateTime.UtcNow, DateTime.UtcNow.AddDays(7), 7, false);
        lock (standIn.Store.Sync) standIn.Store.Invites.Add(invite);
        // Reset in finally, so the rest of the class signs in without invitations.
        standIn.Store.InviteOnly = true;
        try
        {
            // The uninvited email is refused at the callback with the page's sign-in failure text.
            var app = ctx.RenderApp(await SubmitProviderFormAsync(ctx, "uninvited@x"));
            app.WaitForAssertion(() => Assert.Contains("Falha ao fazer login", app.Markup), Wait);

            // The same context then signs in with the invited email and gets through to the terms
            // step.
            ctx.Services.GetRequiredService<NavigationManager>().NavigateTo(await SubmitProviderFormAsync(ctx, "invited@x"));
            app.WaitForAssertion(() => Assert.EndsWith("/accept-terms", Uri(ctx)), Wait);
        }
        finally
        {
            standIn.Store.InviteOnly = false;
        }
        // Admission by the invite marks it used.
        lock (standIn.Store.Sync) Assert.True(standIn.Store.Invites.Single(i => i.Id == invite.Id).IsUsed);
    }

    [Theory]
    [InlineData(false, "", false, "/accept-terms")]
    [InlineData(true, "", false, "/onboarding")]
    [InlineData(true, "America/Sao_Paulo", false, "/verify-phone?setup=1")]
    [InlineData(true, "America/Sao_Paulo", true, "/")]
    public async Task CallbackRoutesToTheFirstPendingStep(bool terms, string timeZone, bool phone, string expected)
    {
        await using var ctx = new AppTestContext(standIn);
        // Each row gets its own user. The time zone's length separates the empty zone from the set
        // one.
        var email = $"route-{terms}-{timeZone.Length}-{phone}@x";
        var user = standIn.Store.FindOrCreateUser(email);
        (user.TermsAccepted, user.TimeZone, user.PhoneVerified, user.PhoneNumber) = (terms, timeZone, phone, phone ? "5511999990000" : null);

        var app = ctx.RenderApp(await SubmitProviderFormAsync(ctx, email));

        // The base address ends in a slash, so the expected path is trimmed of its leading one
        // before joining them.
        app.WaitForAssertion(() => Assert.Equal(standIn.Server.BaseAddress + expected.TrimStart('/'), Uri(ctx)), Wait);
    }

    [Fact]
    public async Task CallbackWithAnExpiredSidShowsSessionExpired()
    {
        await using var ctx = new AppTestContext(standIn);
        var back = await SubmitProviderFormAsync(ctx, "expired@x");
        // Takes everything after the first "sid=", so sid must be the last query parameter of the
        // callback address.
        var sid = back[(back.IndexOf("sid=") + 4)..];
        // Taking the session from the store leaves the callback with a sid that no longer matches
        // anything.
        standIn.Store.TakeOidcSession(sid);

        var app = ctx.RenderApp("oidc-login?sid=" + sid);

        app.WaitForAssertion(() => Assert.Contains(T(ctx, "SessionExpired"), app.Markup), Wait);
        // The page stays at the callback address and shows the expired-session text instead of
        // redirecting.
        Assert.EndsWith("/oidc-login?sid=" + sid, Uri(ctx));
    }

    [Fact]
    public async Task DevSignInIsHiddenByDefaultAndSignsInTheDevelopmentUserWhenEnabled()
    {
        // A first context checks the login page without the variable: the dev button is absent.
        await using (var off = new AppTestContext(standIn))
        {
            var login = off.RenderApp("login");
            login.WaitForAssertion(() => Assert.Contains(T(off, "LoginWithGalroTix"), login.Markup), Wait);
            Assert.DoesNotContain(T(off, "LoginAsDevUser"), login.Markup);
        }

        await using var ctx = new AppTestContext(standIn);
        // The variable is set before rendering and cleared in finally, since it is process-wide.
        Environment.SetEnvironmentVariable("DEV_LOGIN_ENABLED", "true");
        try
        {
            var app = ctx.RenderApp("login");
            Do(app, () => Button(app, T(ctx, "LoginAsDevUser")).Click());
            // Any path other than /login counts as having left the login page signed in.
            app.WaitForAssertion(() => Assert.NotEqual("/login", new Uri(Uri(ctx)).AbsolutePath), Wait);
        }
        finally
        {
            Environment.SetEnvironmentVariable("DEV_LOGIN_ENABLED", null);
        }

        var state = await ctx.Services.GetRequiredService<CustomAuthStateProvider>().GetAuthenticationStateAsync();
        Assert.Equal("dev@localhost", state.User.FindFirst(System.Security.Claims.ClaimTypes.Email)?.Value);
    }

    [Fact]
    public async Task LanguageMenuSavesTheLanguageAndReloads()
    {
        await using var ctx = new AppTestContext(standIn);
        var app = ctx.RenderApp("login");
        // The language menu's trigger is the button inside the inline-flex styled block.
        Do(app, () => app.Find("div[style*=inline-flex] button").Click());
        Do(app, () => app.FindAll("span").First(s => s.TextContent == "English (US)").Click());

        // JS interop runs in loose mode, so calls are recorded rather than executed. The choice
        // must be saved in localStorage under appLanguage with a value containing en-US, followed
        // by a page reload.
        Assert.Contains(ctx.JSInterop.Invocations, i => i.Identifier == "localStorage.setItem" && i.Arguments.Contains("appLanguage")
            && i.Arguments.OfType<string>().Any(a => a.Contains("en-US")));
        Assert.Contains(ctx.JSInterop.Invocations, i => i.Identifier == "location.reload");
    }

    /// <summary>
    /// SignInAsync leaves every step done, so the user is then reset to the requested pending
    /// state. NotifyUserLoggedIn is called again so the app's auth state carries these pending
    /// values instead of the completed ones. The caller owns and disposes the returned context.
    /// </summary>
    private async Task<(AppTestContext Ctx, Backend.StoredUser User)> SignInPendingAsync(string email, bool terms, string timeZone = "")
    {
        var ctx = new AppTestContext(standIn);
        var user = await ctx.SignInAsync(standIn, email);
        (user.TermsAccepted, user.TimeZone, user.PhoneVerified, user.PhoneNumber) = (terms, timeZone, false, null);
        await ctx.Services.GetRequiredService<CustomAuthStateProvider>().NotifyUserLoggedIn("", "", user.ToDto(), (int)Backend.Store.AccessLifetime.TotalSeconds);
        return (ctx, user);
    }

    [Fact]
    public async Task AcceptingTheEnglishTermsRecordsThemAndGoesToOnboarding()
    {
        var (ctx, user) = await SignInPendingAsync("terms@x", terms: false);
        await using var _ = ctx;
        var app = ctx.RenderApp("accept-terms");
        // The page opens on its default terms before any language button is pressed.
        app.WaitForAssertion(() => Assert.Contains("Termos de Uso", app.Markup), Wait);

        var loading = "";
        // The markup is read in the same dispatch as the click, before the English terms arrive,
        // so the loading text is still present.
        Do(app, () => { Button(app, "EN").Click(); loading = app.Markup; });
        Assert.Contains(T(ctx, "LoadingTerms") + "...", loading);
        // The loading text is followed by exactly three dots, so the localized text must not
        // already end in a dot.
        Assert.DoesNotContain("....", loading);
        app.WaitForAssertion(() => Assert.Contains("Terms of Service", app.Markup), Wait);
        // The agree button is used only after the checkbox is ticked.
        Do(app, () => app.Find("input[type=checkbox]").Change(true));
        Do(app, () => Button(app, T(ctx, "IAgreeWithTerms")).Click());

        app.WaitForAssertion(() => Assert.EndsWith("/onboarding", Uri(ctx)), Wait);
        // Acceptance is recorded on the stored user, and the next pending step is onboarding.
        Assert.True(user.TermsAccepted);
    }

    [Fact]
    public async Task TermsChangedSinceReadingAreRefused()
    {
        var (ctx, user) = await SignInPendingAsync("terms-hash@x", terms: false);
        await using var _ = ctx;
        var app = ctx.RenderApp("accept-terms");
        app.WaitForAssertion(() => Assert.Contains("Termos de Uso", app.Markup), Wait);

        var published = standIn.Store.LegalDocuments["pt-BR"];
        // Swapping the published hash after the page has loaded its terms makes the acceptance no
        // longer match what is published. The original is restored in finally, since the store is
        // shared.
        standIn.Store.LegalDocuments["pt-BR"] = published with { TermsSha256 = "republished" };
        try
        {
            Do(app, () => app.Find("input[type=checkbox]").Change(true));
            Do(app, () => Button(app, T(ctx, "IAgreeWithTerms")).Click());
            app.WaitForAssertion(() => Assert.Contains(T(ctx, "ErrorAcceptingTerms"), app.Markup), Wait);
        }
        finally
        {
            standIn.Store.LegalDocuments["pt-BR"] = published;
        }
        // A refused acceptance leaves the user unaccepted and on the terms page.
        Assert.False(user.TermsAccepted);
        Assert.EndsWith("/accept-terms", Uri(ctx));
    }

    [Theory]
    [InlineData("IDoNotAgree", "Logout", false)]
    [InlineData("DeleteMyAccount", "Delete", true)]
    public async Task DecliningOrDeletingReturnsToLogin(string action, string confirm, bool deleted)
    {
        var (ctx, user) = await SignInPendingAsync($"decline-{deleted}@x", terms: false);
        await using var _ = ctx;
        var app = ctx.RenderApp("accept-terms");
        // Button throws until the action's button exists, and the wait retries on that.
        app.WaitForAssertion(() => Button(app, T(ctx, action)), Wait);

        Do(app, () => Button(app, T(ctx, action)).Click());
        Do(app, () => app.FindAll(".mud-dialog button").First(b => b.TextContent.Contains(T(ctx, confirm))).Click());

        app.WaitForAssertion(() => Assert.EndsWith("/login?deleted=1", Uri(ctx)), Wait);
        // The user is absent from the store exactly when the delete path was taken.
        Assert.Equal(deleted, !standIn.Store.Users.Contains(user));
        // Either way, the session is over, so the API refuses to say who is signed in.
        Assert.Equal(HttpStatusCode.Unauthorized, (await ctx.Services.GetRequiredService<IAuthApi>().GetMeAsync()).StatusCode);
    }

    [Theory]
    [InlineData(false, "/verify-phone?setup=1")]
    [InlineData(true, "/")]
    public async Task OnboardingSetsTheTimeZoneAndGoesOn(bool phoneVerified, string expected)
    {
        var (ctx, user) = await SignInPendingAsync($"onboarding-{phoneVerified}@x", terms: true);
        await using var _ = ctx;
        // A verified phone makes onboarding go to the root instead of phone verification.
        if (phoneVerified) (user.PhoneVerified, user.PhoneNumber) = (true, "5511988887777");
        var app = ctx.RenderApp("onboarding");
        app.WaitForAssertion(() => app.FindComponent<MudSelect<string>>(), Wait);

        // Setting the value through ValueChanged avoids opening the select's popover.
        await app.InvokeAsync(() => app.FindComponent<MudSelect<string>>().Instance.ValueChanged.InvokeAsync("America/Manaus"));
        // The stepper's last button finishes onboarding.
        Do(app, () => app.FindAll(".mud-stepper button").Last().Click());

        app.WaitForAssertion(() => Assert.Equal(standIn.Server.BaseAddress + expected.TrimStart('/'), Uri(ctx)), Wait);
        Assert.Equal("America/Manaus", user.TimeZone);
    }

    [Fact]
    public async Task PhoneIsVerifiedWithTheSentCodeAfterAWrongOne()
    {
        var (ctx, user) = await SignInPendingAsync("phone@x", terms: true, "America/Sao_Paulo");
        await using var _ = ctx;
        var app = ctx.RenderApp("verify-phone?setup=1");
        app.WaitForAssertion(() => app.FindComponent<MudSelect<string>>(), Wait);

        // Choosing PT means the stored number becomes dial code 351 plus the local number, which
        // gives 351912345678.
        await app.InvokeAsync(() => app.FindComponent<MudSelect<string>>().Instance.ValueChanged.InvokeAsync("PT"));
        Do(app, () => Number(app).Change("912345678"));
        Do(app, () => Button(app, T(ctx, "SendCodeViaWhatsApp")).Click());
        app.WaitForAssertion(() => Assert.Contains(T(ctx, "VerificationCode"), app.Markup), Wait);
        var sent = standIn.Store.PhoneCodes[user.Id];
        Assert.Equal("351912345678", sent.Phone);

        // Picks a code sure to be wrong: 111111 when the sent code is 000000, and 000000
        // otherwise.
        Do(app, () => Number(app).Change(sent.Code == "000000" ? "111111" : "000000"));
        Do(app, () => Button(app, T(ctx, "Verify")).Click());
        app.WaitForAssertion(() => Assert.Contains("Código inválido.", app.Markup), Wait);
        // A wrong code leaves the user unverified and on the page with the invalid-code text.
        Assert.False(user.PhoneVerified);

        Do(app, () => Number(app).Change(sent.Code));
        Do(app, () => Button(app, T(ctx, "Verify")).Click());

        // The right code completes setup and leads to the root address.
        app.WaitForAssertion(() => Assert.Equal(standIn.Server.BaseAddress + "", Uri(ctx)), Wait);
        Assert.True(user.PhoneVerified);
        // Verification stores the full number together with the dial code and the country.
        Assert.Equal(("351912345678", "351", "PT"), (user.PhoneNumber, user.DialCode, user.CountryIsoCode));
    }

    [Fact]
    public async Task ChangingTheNumberSendsANewCodeToTheNewNumber()
    {
        var (ctx, user) = await SignInPendingAsync("phone-change@x", terms: true, "America/Sao_Paulo");
        await using var _ = ctx;
        var app = ctx.RenderApp("verify-phone?setup=1");
        app.WaitForAssertion(() => Number(app), Wait);

        // No country is chosen, so the store receives each number with 55 in front.
        Do(app, () => Number(app).Change("11911112222"));
        Do(app, () => Button(app, T(ctx, "SendCodeViaWhatsApp")).Click());
        Do(app, () => Button(app, T(ctx, "ChangeNumberLabel")).Click());
        Do(app, () => Number(app).Change("11933334444"));
        Do(app, () => Button(app, T(ctx, "SendCodeViaWhatsApp")).Click());

        // The store keeps one code per user, so the second send replaces the first and targets the
        // new number.
        app.WaitForAssertion(() => Assert.Equal("5511933334444", standIn.Store.PhoneCodes[user.Id].Phone), Wait);
    }

    [Fact]
    public async Task LogoutFromTheMenuEndsTheSessionAndRefreshIsRefused()
    {
        await using var ctx = new AppTestContext(standIn);
        await ctx.SignInAsync(standIn, "logout@x");
        // Any address renders the layout, whose app bar holds the user menu that is opened next.
        var app = ctx.RenderApp("no-such-page");
        Do(app, () => app.Find(".mud-appbar [style*='cursor:pointer']").Click());
        Do(app, () => app.FindAll(".mud-menu-item").First(i => i.TextContent.Contains(T(ctx, "Logout"))).Click());

        app.WaitForAssertion(() => Assert.EndsWith("/login", Uri(ctx)), Wait);
        var api = ctx.Services.GetRequiredService<IAuthApi>();
        Assert.Equal(HttpStatusCode.Unauthorized, (await api.GetMeAsync()).StatusCode);
        // After logout, both asking who is signed in and refreshing the session are refused.
        Assert.Equal(HttpStatusCode.Unauthorized, (await api.RefreshAsync(new TokenApiModel("", ""))).StatusCode);
    }
}
