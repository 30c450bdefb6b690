/*
 * Renders the anonymous login page by building its render tree by hand instead of from markup,
 * with a title, a language picker, a sign-in prompt, the identity-provider login button, an
 * optional developer login and an error alert. Startup loads the language and turns an oidc_error
 * query value into a message in _error. The button handlers change _isLoading and _error, and the
 * next render reads both fields. The language menu keeps its open state in _langMenuOpen. The
 * chosen culture is passed to LanguageService, which the selector reads back to show the current
 * flag and check mark.
 */
using System.Web;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using MudBlazor;
using SendMessageManagerFrontend.Layout;
using SendMessageManagerFrontend.Resources;
using SendMessageManagerFrontend.Services;

namespace SendMessageManagerFrontend.Pages;

[AllowAnonymous]
[Layout(typeof(LoginLayout))]
[Route("/login")]
public class Login : ComponentBase
{
    [Inject] private LanguageService LanguageService { get; set; } = default!;
    [Inject] private IStringLocalizer<Strings> L { get; set; } = default!;
    [Inject] private NavigationManager NavigationManager { get; set; } = default!;
    [Inject] private AuthenticationStateProvider AuthStateProvider { get; set; } = default!;
    [Inject] private IAuthService AuthService { get; set; } = default!;

    /// <summary>
    /// True while the identity-provider login call is running; it disables the main button and
    /// shows a spinner inside it.
    /// </summary>
    private bool _isLoading = false;
    /// <summary>
    /// Message shown in the error alert; null or empty hides the alert entirely.
    /// </summary>
    private string? _error;

    /// <summary>
    /// Whether the language drop-down is drawn; it is only rendered, not hidden with CSS, so a
    /// closed menu has no elements in the tree.
    /// </summary>
    private bool _langMenuOpen = false;
    private void ToggleLangMenu() => _langMenuOpen = !_langMenuOpen;
    private void CloseLangMenu() => _langMenuOpen = false;

    /// <summary>
    /// Outer shell: a narrow container holding an elevated paper whose content comes from
    /// RenderCard, passed as a method-group RenderFragment.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudContainer>(0);
        builder.AddComponentParameter(1, "MaxWidth", MaxWidth.ExtraSmall);
        builder.AddComponentParameter(2, "Class", "mt-8");
        builder.AddComponentParameter(3, "ChildContent", (RenderFragment)(container =>
        {
            container.OpenComponent<MudPaper>(0);
            container.AddComponentParameter(1, "Class", "pa-8");
            container.AddComponentParameter(2, "Elevation", 4);
            container.AddComponentParameter(3, "ChildContent", (RenderFragment)RenderCard);
            container.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Each block uses its own band of literal sequence numbers (0, 10, 20, 30, 40, 60) so the
    /// renderer's diff matches blocks by position even when the conditional dev and error blocks
    /// come and go; keep the numbers fixed literals when editing.
    /// </summary>
    private void RenderCard(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudStack>(0);
        builder.AddComponentParameter(1, "Spacing", 4);
        builder.AddComponentParameter(2, "AlignItems", AlignItems.Center);
        builder.AddComponentParameter(3, "ChildContent", (RenderFragment)RenderTitle);
        builder.CloseComponent();

        builder.OpenComponent<MudStack>(10);
        builder.AddComponentParameter(11, "Row", true);
        builder.AddComponentParameter(12, "Justify", Justify.FlexEnd);
        builder.AddComponentParameter(13, "Class", "mt-2 mb-2");
        builder.AddComponentParameter(14, "ChildContent", (RenderFragment)RenderLanguageSelector);
        builder.CloseComponent();

        builder.OpenComponent<MudText>(20);
        builder.AddComponentParameter(21, "Typo", Typo.body2);
        builder.AddComponentParameter(22, "Align", Align.Center);
        builder.AddComponentParameter(23, "Class", "mb-6");
        builder.AddComponentParameter(24, "ChildContent", (RenderFragment)(text => text.AddContent(0, L["LoginToContinue"].Value)));
        builder.CloseComponent();

        builder.OpenComponent<MudButton>(30);
        builder.AddComponentParameter(31, "Variant", Variant.Filled);
        builder.AddComponentParameter(32, "Color", Color.Primary);
        builder.AddComponentParameter(33, "FullWidth", true);
        builder.AddComponentParameter(34, "Size", Size.Large);
        // Blocks repeat clicks while a login call is pending.
        builder.AddComponentParameter(35, "Disabled", _isLoading);
        builder.AddComponentParameter(36, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleOidcLogin));
        builder.AddComponentParameter(37, "ChildContent", (RenderFragment)RenderLoginButtonContent);
        builder.CloseComponent();

        // Read from the process environment on every render of the card, so the developer section
        // appears only when the variable is exactly "true"; "True" or "1" does not match.
        if (Environment.GetEnvironmentVariable("DEV_LOGIN_ENABLED") == "true")
        {
            builder.OpenComponent<MudDivider>(40);
            builder.AddComponentParameter(41, "Class", "my-4");
            builder.CloseComponent();

            builder.OpenComponent<MudText>(42);
            builder.AddComponentParameter(43, "Typo", Typo.caption);
            builder.AddComponentParameter(44, "Color", Color.Warning);
            builder.AddComponentParameter(45, "Align", Align.Center);
            builder.AddComponentParameter(46, "ChildContent", (RenderFragment)(text => text.AddContent(0, "DEV MODE")));
            builder.CloseComponent();

            builder.OpenComponent<MudButton>(47);
            builder.AddComponentParameter(48, "Variant", Variant.Outlined);
            builder.AddComponentParameter(49, "Color", Color.Secondary);
            builder.AddComponentParameter(50, "FullWidth", true);
            builder.AddComponentParameter(51, "Size", Size.Small);
            builder.AddComponentParameter(52, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleDevLogin));
            builder.AddComponentParameter(53, "ChildContent", (RenderFragment)(text => text.AddContent(0, L["LoginAsDevUser"].Value)));
            builder.CloseComponent();
        }

        // The message is added as text content, not markup, so any query-string text it carries is
        // displayed literally.
        if (!string.IsNullOrEmpty(_error))
        {
            builder.OpenComponent<MudAlert>(60);
            builder.AddComponentParameter(61, "Severity", Severity.Error);
            builder.AddComponentParameter(62, "Class", "mt-4");
            builder.AddComponentParameter(63, "ChildContent", (RenderFragment)(text => text.AddContent(0, _error)));
            builder.CloseComponent();
        }
    }

    private void RenderTitle(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudIcon>(0);
        builder.AddComponentParameter(1, "Icon", Icons.Material.Filled.Chat);
        builder.AddComponentParameter(2, "Size", Size.Large);
        builder.AddComponentParameter(3, "Color", Color.Success);
        builder.CloseComponent();

        builder.OpenComponent<MudText>(4);
        builder.AddComponentParameter(5, "Typo", Typo.h5);
        builder.AddComponentParameter(6, "Align", Align.Center);
        builder.AddComponentParameter(7, "ChildContent", (RenderFragment)(text => text.AddContent(0, "SendMessageManager")));
        builder.CloseComponent();
    }

    /// <summary>
    /// Relative wrapper so the absolutely positioned menu below anchors under the flag button,
    /// aligned to its right edge.
    /// </summary>
    private void RenderLanguageSelector(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "style", "position:relative;display:inline-flex");

        builder.OpenComponent<MudIconButton>(2);
        builder.AddComponentParameter(3, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ToggleLangMenu));
        builder.AddComponentParameter(4, "Color", Color.Inherit);
        builder.AddComponentParameter(5, "Size", Size.Small);
        builder.AddComponentParameter(6, "ChildContent", (RenderFragment)(flag => flag.AddContent(0, GetFlagSvg(LanguageService.CurrentLanguage, 20))));
        builder.CloseComponent();

        if (_langMenuOpen)
        {
            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "style", "position:absolute;top:100%;right:0;z-index:9999;min-width:180px");
            // Clicks that reach this wrapper close the menu, such as clicks on the paper's
            // padding.
            builder.AddAttribute(12, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CloseLangMenu));

            builder.OpenComponent<MudPaper>(13);
            builder.AddComponentParameter(14, "Elevation", 8);
            builder.AddComponentParameter(15, "Class", "py-2");
            // Each option gets its own region sequence (0 and 1), so the options can reuse the
            // same inner sequence numbers.
            builder.AddComponentParameter(16, "ChildContent", (RenderFragment)(menu =>
            {
                RenderLanguageOption(menu, 0, "pt-BR", "Português (BR)");
                RenderLanguageOption(menu, 1, "en-US", "English (US)");
            }));
            builder.CloseComponent();

            builder.CloseElement();
        }

        builder.CloseElement();
    }

    /// <summary>
    /// Draws one clickable menu row with a flag, a label and, for the active culture, a check mark.
    /// OpenRegion gives the row a private sequence space, which lets the inner numbers 0 to 10
    /// repeat across calls without colliding.
    /// </summary>
    private void RenderLanguageOption(RenderTreeBuilder builder, int sequence, string culture, string label)
    {
        builder.OpenRegion(sequence);

        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "style", "cursor:pointer;padding:8px 16px;display:flex;align-items:center;gap:8px");
        // Stops the click from bubbling to the wrapper's CloseLangMenu handler, so choosing a
        // language leaves the menu open and only the check mark moves on the next render.
        builder.AddEventStopPropagationAttribute(2, "onclick", true);
        builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnLanguageChanged(culture)));
        builder.AddContent(4, GetFlagSvg(culture, 20));

        builder.OpenElement(5, "span");
        builder.AddContent(6, label);
        builder.CloseElement();

        // Exact string comparison with the culture code, so a current language such as "en" would
        // mark neither option.
        if (LanguageService.CurrentLanguage == culture)
        {
            builder.OpenComponent<MudIcon>(7);
            builder.AddComponentParameter(8, "Icon", Icons.Material.Filled.Check);
            builder.AddComponentParameter(9, "Size", Size.Small);
            builder.AddComponentParameter(10, "Class", "ml-auto");
            builder.CloseComponent();
        }

        builder.CloseElement();

        builder.CloseRegion();
    }

    /// <summary>
    /// Spinner first, then the login icon and the localized label; the spinner appears only while
    /// _isLoading is true.
    /// </summary>
    private void RenderLoginButtonContent(RenderTreeBuilder builder)
    {
        if (_isLoading)
        {
            builder.OpenComponent<MudProgressCircular>(0);
            builder.AddComponentParameter(1, "Size", Size.Small);
            builder.AddComponentParameter(2, "Indeterminate", true);
            builder.AddComponentParameter(3, "Class", "mr-2");
            builder.CloseComponent();
        }

        builder.OpenComponent<MudIcon>(4);
        builder.AddComponentParameter(5, "Icon", Icons.Material.Filled.Login);
        builder.AddComponentParameter(6, "Class", "mr-2");
        builder.CloseComponent();

        builder.AddContent(7, L["LoginWithGalroTix"].Value);
    }

    /// <summary>
    /// Loads the saved language before the first full render, then inspects the current URL for an
    /// error handed back by the login flow.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        await LanguageService.InitializeAsync();
        
        // ToAbsoluteUri makes sure Uri.Query is available, and ParseQueryString URL-decodes it;
        // for "/login?oidc_error=access_denied", Get returns "access_denied".
        var uri = NavigationManager.ToAbsoluteUri(NavigationManager.Uri);
        var queryParams = HttpUtility.ParseQueryString(uri.Query);
        var oidcError = queryParams.Get("oidc_error");
        if (!string.IsNullOrEmpty(oidcError))
        {
            // Known codes map to fixed Portuguese messages that do not go through the localizer.
            // Any other code falls through to a generic prefix followed by the raw code, so "foo"
            // becomes "Erro na autenticação: foo".
            _error = oidcError switch
            {
                "account_unavailable" => "Falha ao fazer login: O usuário está com problemas técnicos para entrar, entre em contato com o administrador.",
                "access_denied" => "Acesso negado pelo provedor de identidade.",
                "invalid_token" => "Token inválido recebido do provedor.",
                "token_exchange_failed" => "Falha na troca de tokens.",
                "timeout-or-duplicate" or "turnstile_expired" => "A verificação de segurança expirou. Tente entrar novamente.",
                _ => $"Erro na autenticação: {oidcError}"
            };
        }
    }

    /// <summary>
    /// Clears any earlier error and shows the loading state before awaiting the auth service. A
    /// failure is turned into an alert message, and the loading state is reset whether or not the
    /// call throws.
    /// </summary>
    private async Task HandleOidcLogin()
    {
        _isLoading = true;
        _error = null;
        // Forces a render now so the disabled button and spinner appear before the awaited call
        // starts.
        StateHasChanged();

        try
        {
            await AuthService.LoginWithOidcAsync();
        }
        catch (Exception ex)
        {
            // Only the exception message is shown; the exception itself is not rethrown, so the
            // page stays usable for another attempt.
            _error = "Erro ao conectar: " + ex.Message;
        }
        _isLoading = false;
        StateHasChanged();
    }

    private async Task OnLanguageChanged(string culture)
    {
        await LanguageService.SetLanguageAsync(culture);
    }

    /// <summary>
    /// No loading flag or error handling here: if the dev login throws, the navigation below does
    /// not run.
    /// </summary>
    private async Task HandleDevLogin()
    {
        await AuthService.LoginAsDevUserAsync();
        // Client-side navigation to the root without a full page reload or replacing the history
        // entry.
        NavigationManager.NavigateTo("/", forceLoad: false, replace: false);
    }

    /// <summary>
    /// Returns inline SVG markup that is rendered as raw HTML; size sets both width and height, so
    /// a size of 20 gives a 20×20 icon drawn from the 24-unit viewBox. Any culture other than the
    /// two listed gets a plain grey circle.
    /// </summary>
    private static MarkupString GetFlagSvg(string culture, int size = 22) => culture switch
    {
        "pt-BR" => new MarkupString($"<svg width=\"{size}\" height=\"{size}\" viewBox=\"0 0 24 24\" style=\"border-radius:50%;overflow:hidden;vertical-align:middle\"><rect width=\"24\" height=\"24\" fill=\"#009c3b\"/><polygon points=\"12,3 21,12 12,21 3,12\" fill=\"#ffdf00\"/><circle cx=\"12\" cy=\"12\" r=\"4.5\" fill=\"#002776\"/></svg>"),
        "en-US" => new MarkupString($"<svg width=\"{size}\" height=\"{size}\" viewBox=\"0 0 24 24\" style=\"border-radius:50%;overflow:hidden;vertical-align:middle\"><rect width=\"24\" height=\"24\" fill=\"#b31942\"/><rect width=\"24\" height=\"2.4\" y=\"4\" fill=\"white\"/><rect width=\"24\" height=\"2.4\" y=\"8.8\" fill=\"white\"/><rect width=\"24\" height=\"2.4\" y=\"13.6\" fill=\"white\"/><rect width=\"24\" height=\"2.4\" y=\"18\" fill=\"white\"/><rect width=\"10\" height=\"13.6\" y=\"4\" fill=\"#0a3161\"/><rect width=\"10\" height=\"2.4\" y=\"8\" fill=\"white\"/><rect width=\"10\" height=\"2.4\" y=\"13\" fill=\"white\"/></svg>"),
        _ => new MarkupString($"<svg width=\"{size}\" height=\"{size}\" viewBox=\"0 0 24 24\" style=\"border-radius:50%;overflow:hidden;vertical-align:middle\"><circle cx=\"12\" cy=\"12\" r=\"10\" fill=\"#ccc\"/></svg>")
    };
}
