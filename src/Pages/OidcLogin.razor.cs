/*
 * Finishes a sign-in that returns from an external OIDC provider. On initialization it reads the
 * query string and maps any oidc_error value to a message. Otherwise it fetches the session named
 * by sid from the backend, builds a UserDto from it and saves that to local storage. It then
 * passes the access cookie lifetime and the user to the custom auth state provider and routes the
 * user onward. The render tree shows a spinner while _error is null and an alert with a
 * back-to-login button once it is set.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using MudBlazor;
using System.Net.Http.Json;
using System.Web;
using SendMessageManagerFrontend.DTOs;
using SendMessageManagerFrontend.Layout;
using SendMessageManagerFrontend.Resources;
namespace SendMessageManagerFrontend.Pages;
/// <summary>
/// Reachable without an authenticated user, since the login state is only established inside
/// OnInitializedAsync.
/// </summary>
[AllowAnonymous]
[Layout(typeof(LoginLayout))]
[Route("/oidc-login")]
public class OidcLogin : ComponentBase
{
    [Inject]
    private IStringLocalizer<Strings> L { get; set; } = default!;
    [Inject]
    private HttpClient Http { get; set; } = default!;
    [Inject]
    private SendMessageManagerFrontend.Services.IPhoneVerificationApi PhoneVerificationApi { get; set; } = default!;
    [Inject]
    private NavigationManager NavigationManager { get; set; } = default!;
    [Inject]
    private AuthenticationStateProvider AuthStateProvider { get; set; } = default!;
    [Inject]
    private ILocalStorageService LocalStorage { get; set; } = default!;

    /// <summary>
    /// Null means sign-in is still in progress; any non-null value switches the render from the
    /// spinner to the error alert and button.
    /// </summary>
    private string? _error;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudContainer>(0);
        builder.AddComponentParameter(1, "MaxWidth", MaxWidth.ExtraSmall);
        builder.AddComponentParameter(2, "Class", "mt-8");
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(paperBuilder =>
        {
            paperBuilder.OpenComponent<MudPaper>(4);
            paperBuilder.AddComponentParameter(5, "Class", "pa-8");
            paperBuilder.AddComponentParameter(6, "Elevation", 4);
            paperBuilder.AddComponentParameter(7, "Style", "text-align:center");
            paperBuilder.AddAttribute(8, "ChildContent", (RenderFragment)(contentBuilder =>
            {
                // The early return keeps the alert and the spinner from ever rendering together.
                if (_error != null)
                {
                    contentBuilder.OpenComponent<MudAlert>(9);
                    contentBuilder.AddComponentParameter(10, "Severity", Severity.Error);
                    contentBuilder.AddComponentParameter(11, "Class", "mb-4");
                    contentBuilder.AddAttribute(12, "ChildContent", (RenderFragment)(alertBuilder =>
                    {
                        alertBuilder.AddContent(13, _error);
                    }));
                    contentBuilder.CloseComponent();
                    contentBuilder.AddMarkupContent(14, "\n            ");
                    contentBuilder.OpenComponent<MudButton>(15);
                    contentBuilder.AddComponentParameter(16, "Variant", Variant.Filled);
                    contentBuilder.AddComponentParameter(17, "Color", Color.Primary);
                    // The button only navigates to /login; it does not clear _error or retry the
                    // sign-in.
                    contentBuilder.AddComponentParameter(18, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, GoToLogin));
                    contentBuilder.AddComponentParameter(19, "FullWidth", true);
                    contentBuilder.AddAttribute(20, "ChildContent", (RenderFragment)(buttonBuilder =>
                    {
                        buttonBuilder.AddContent(21, L["BackToLogin"].Value);
                    }));
                    contentBuilder.CloseComponent();
                    return;
                }

                contentBuilder.OpenComponent<MudProgressCircular>(22);
                contentBuilder.AddComponentParameter(23, "Indeterminate", true);
                contentBuilder.AddComponentParameter(24, "Size", Size.Large);
                contentBuilder.CloseComponent();
                contentBuilder.AddMarkupContent(25, "\n            ");
                contentBuilder.OpenComponent<MudText>(26);
                contentBuilder.AddComponentParameter(27, "Typo", Typo.body1);
                contentBuilder.AddComponentParameter(28, "Class", "mt-4");
                contentBuilder.AddAttribute(29, "ChildContent", (RenderFragment)(textBuilder =>
                {
                    textBuilder.AddContent(30, L["AuthenticatingWithGalroTix"].Value);
                }));
                contentBuilder.CloseComponent();
            }));
            paperBuilder.CloseComponent();
        }));
        builder.CloseComponent();
    }

    protected override async Task OnInitializedAsync()
    {
        var uri = NavigationManager.ToAbsoluteUri(NavigationManager.Uri);
        var query = HttpUtility.ParseQueryString(uri.Query);
        // The oidc_error parameter is checked before sid, so an error reported by the provider
        // wins even when a sid is also present.
        var oidcError = query["oidc_error"];

        if (!string.IsNullOrEmpty(oidcError))
        {
            // Known codes map to localized text, and two security-check codes share one hard-coded
            // message. Any other code is inserted into the ErrorWithDetail format, so for example
            // "server_error" appears verbatim inside that template.
            _error = oidcError switch
            {
                "access_denied" => L["AccessDenied"].Value,
                "invalid_token" => L["InvalidToken"].Value,
                "token_exchange_failed" => L["TokenExchangeFailed"].Value,
                "account_unavailable" => L["AccountUnavailable"].Value,
                "timeout-or-duplicate" or "turnstile_expired" => "A verificação de segurança expirou. Tente entrar novamente.",
                _ => string.Format(L["ErrorWithDetail"], oidcError)
            };
            // No explicit re-render is needed here because nothing has been awaited yet, so the
            // first render already sees _error.
            return;
        }

        var sid = query["sid"];

        // A missing, empty or dot-segment sid is fatal. There is nothing to look up without it.
        if (string.IsNullOrEmpty(sid) || sid is "." or "..")
        {
            _error = L["NoTokenReceived"].Value;
            StateHasChanged();
            return;
        }

        try
        {
            // The sid from the query string is escaped and put into the URL path. A failed request or
            // a non-success status throws and lands in the catch below.
            var session = await Http.GetFromJsonAsync<OidcSessionResponse>($"/api/v1/oidc/session/{Uri.EscapeDataString(sid)}");

            // A response body of JSON null deserializes to null and is treated as an expired
            // session rather than as an exception.
            if (session is null)
            {
                _error = L["SessionExpired"].Value;
                StateHasChanged();
                return;
            }

            // Null Roles falls back to ["user"]. The primary role is the first of super-admin,
            // admin or guest that the list contains. For example, ["admin","super-admin"] gives
            // "super-admin", while ["editor"] gives "user".
            var roles = session.Roles ?? ["user"];
            var primaryRole = new[] { "super-admin", "admin", "guest" }.FirstOrDefault(roles.Contains) ?? "user";
            // Guid.Parse throws on a malformed UserId, and the outer catch turns that into an
            // error message. CountryCode falls back to DialCode and then to an empty string.
            var user = new UserDto(
                Guid.Parse(session.UserId), session.Name, session.Email,
                session.PhoneNumber ?? "", session.PhoneVerified, true,
                primaryRole, false, session.TermsAccepted, session.TermsAcceptedAt,
                roles.Contains("super-admin"), session.TimeZone ?? "",
                session.CountryCode ?? session.DialCode ?? "",
                session.CountryIsoCode, session.DialCode ?? "", roles,
                session.Theme ?? "", session.AvatarUrl ?? "");

            // A storage failure is swallowed so the login still completes; the user then lives
            // only in the auth provider's state.
            try { await LocalStorage.SetItemAsync("user", user); } catch { }

            // The access JWT is in an HttpOnly cookie and cannot be read by JS.
            // Use the TTL returned by the session endpoint to track expiry client-side.
            ((SendMessageManagerFrontend.Services.CustomAuthStateProvider)AuthStateProvider)
                .PrepareLoginAccessCookieLifetime(session.AccessCookieExpiresIn);

            // The cast here throws InvalidCastException if the registered provider is a different
            // type, and the outer catch reports that. The first two arguments are passed as empty
            // strings.
            await ((SendMessageManagerFrontend.Services.CustomAuthStateProvider)AuthStateProvider).NotifyUserLoggedIn("", "", user);

            // Navigation happens only after the provider has been notified, so the target page
            // sees the user as logged in.
            NavigateAfterLogin(session);
        }
        catch (Exception ex)
        {
            // The shown text combines the localized label with the raw exception message, for
            // example a failed HTTP status or a parse error.
            _error = $"{L["AuthProcessingError"]}: {ex.Message}";
            StateHasChanged();
        }
    }

    private void GoToLogin() => NavigationManager.NavigateTo("/login");

    /// <summary>
    /// Routing checks run in a fixed order: terms first, then time zone, then phone. Each missing
    /// step redirects and stops, so a user lacking both terms and a time zone lands on
    /// /accept-terms first.
    /// </summary>
    private void NavigateAfterLogin(OidcSessionResponse session)
    {
        if (!session.TermsAccepted)
        {
            NavigationManager.NavigateTo("/accept-terms");
            return;
        }

        if (string.IsNullOrEmpty(session.TimeZone))
        {
            NavigationManager.NavigateTo("/onboarding");
            return;
        }

        // A verified flag alone is not enough; a number that is empty or only whitespace also
        // sends the user to phone setup.
        if (!session.PhoneVerified || string.IsNullOrWhiteSpace(session.PhoneNumber))
        {
            NavigationManager.NavigateTo("/verify-phone?setup=1");
            return;
        }

        NavigationManager.NavigateTo("/");
    }
}
