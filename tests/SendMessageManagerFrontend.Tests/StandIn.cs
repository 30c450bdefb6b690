using System.Net.Http.Json;
using SendMessageManagerFrontend.Resources;
using Microsoft.Extensions.Localization;
using Microsoft.AspNetCore.Components;
using AngleSharp.Dom;
using System.Net;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.AspNetCore.Mvc.Testing.Handlers;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Microsoft.Extensions.Http;
using MudBlazor;

namespace SendMessageManagerFrontend.Tests;

/// <summary>The stand-in backend, hosted in-process for the whole test class.</summary>
public sealed class StandIn : WebApplicationFactory<Backend.Store>
{
    public Backend.Store Store => Services.GetRequiredService<Backend.Store>();

    /// <summary>Posts a message to the simulated WhatsApp gateway, as a sender's phone would.</summary>
    public async Task InboundAsync(string to, string from, string text, string? name = null)
    {
        using var http = CreateClient();
        (await http.PostAsJsonAsync("/api/gateway/inbound", new { to, from, text, name })).EnsureSuccessStatusCode();
    }
}

/// <summary>
/// A bUnit context with the app's own service registration, whose HTTP clients reach the in-process
/// stand-in and keep its cookies, as a browser would.
/// </summary>
public class AppTestContext : BunitContext
{
    public CookieContainer Cookies { get; } = new();

    public AppTestContext(StandIn standIn)
    {
        // The pages answer through an in-process server; on a busy machine that takes more than
        // bUnit's one second, so a wait without its own timeout gets the suite's ten.
        DefaultWaitTimeout = TimeSpan.FromSeconds(10);
        JSInterop.Mode = JSRuntimeMode.Loose;
        // bUnit's placeholders give way to the app's own authorization services.
        Services.RemoveAll<Microsoft.AspNetCore.Authorization.IAuthorizationService>();
        Services.RemoveAll<Microsoft.AspNetCore.Authorization.IAuthorizationPolicyProvider>();
        Program.AddAppServices(Services, standIn.Server.BaseAddress);
        Services.ConfigureAll<HttpClientFactoryOptions>(o => o.HttpMessageHandlerBuilderActions.Add(b =>
            b.PrimaryHandler = new CookieContainerHandler(Cookies) { InnerHandler = standIn.Server.CreateHandler() }));
        Services.AddSingleton<Microsoft.Extensions.Configuration.IConfiguration>(new Microsoft.Extensions.Configuration.ConfigurationBuilder().Build());
    }

    /// <summary>
    /// Signs in as a user who has accepted the terms, chosen a time zone and verified a phone, as
    /// the stand-in's sign-in page would leave them, and returns that user.
    /// </summary>
    public async Task<Backend.StoredUser> SignInAsync(StandIn standIn, string email, string role = "user")
    {
        var user = standIn.Store.FindOrCreateUser(email, role);
        user.TermsAccepted = true;
        user.TermsAcceptedAt ??= DateTime.UtcNow;
        if (user.TimeZone == "") user.TimeZone = "America/Sao_Paulo";
        user.PhoneNumber ??= "5511999990000";
        user.PhoneVerified = true;
        var (access, refresh) = standIn.Store.CreateSession(user.Id);
        Cookies.Add(standIn.Server.BaseAddress, new Cookie(Backend.Store.AccessCookie, access));
        Cookies.Add(standIn.Server.BaseAddress, new Cookie(Backend.Store.RefreshCookie, refresh));
        await Services.GetRequiredService<SendMessageManagerFrontend.Services.CustomAuthStateProvider>()
            .NotifyUserLoggedIn("", "", user.ToDto(), (int)Backend.Store.AccessLifetime.TotalSeconds);
        return user;
    }

    /// <summary>
    /// Disposes on the renderer's dispatcher, where the pages' continuations run, so a page still
    /// finishing an action (adding a snackbar, say) never runs while its services are disposed.
    /// </summary>
    protected override ValueTask DisposeAsyncCore() =>
        new(Renderer.Dispatcher.InvokeAsync(() => base.DisposeAsyncCore().AsTask()));

    /// <summary>Renders the app's root component at the given address.</summary>
    public IRenderedComponent<App> RenderApp(string uri)
    {
        Services.GetRequiredService<Microsoft.AspNetCore.Components.NavigationManager>().NavigateTo(uri);
        return Render<App>();
    }
}

/// <summary>Ways of acting on and reading the rendered app that several test classes share.</summary>
internal static class Ui
{
    /// <summary>The app's text for a key, in the culture the page renders in.</summary>
    public static string T(AppTestContext ctx, string key) =>
        ctx.Services.GetRequiredService<IStringLocalizer<Strings>>()[key].Value;

    /// <summary>Acts on an element once it is there, found and acted on without a render in between.</summary>
    public static void Do(IRenderedComponent<App> app, Action act) =>
        app.WaitForAssertion(() => app.InvokeAsync(act).GetAwaiter().GetResult(), TimeSpan.FromSeconds(10));

    public static TResult Wait<TResult>(IRenderedComponent<App> app, Func<TResult?> get) where TResult : class
    {
        TResult? result = null;
        app.WaitForAssertion(() => Assert.NotNull(result = get()), TimeSpan.FromSeconds(5));
        return result!;
    }

    public static IElement Button(IRenderedComponent<App> app, string text, string scope = "") =>
        Wait(app, () => app.FindAll($"{scope} button").FirstOrDefault(b => b.TextContent.Trim() == text));

    /// <summary>
    /// Waits until the component stops re-rendering: the layout re-renders the page once its own
    /// start-up ends, and pages reload after each action; tests act on the settled page.
    /// </summary>
    public static async Task SettleAsync<TComponent>(IRenderedComponent<App> app) where TComponent : IComponent
    {
        var component = app.FindComponent<TComponent>();
        for (var seen = -1; seen != component.RenderCount;)
        {
            seen = component.RenderCount;
            await Task.Delay(300);
        }
    }
}
