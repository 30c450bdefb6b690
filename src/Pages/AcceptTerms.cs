using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using MudBlazor;
using SendMessageManagerFrontend.DTOs;
using SendMessageManagerFrontend.Layout;
using SendMessageManagerFrontend.Resources;
using SendMessageManagerFrontend.Services;
using Blazored.LocalStorage;

namespace SendMessageManagerFrontend.Pages;

[Authorize]
[Route("/accept-terms")]
[Layout(typeof(LoginLayout))]
public class AcceptTerms : ComponentBase
{
    private const string TermsIcon = "<g><rect fill=\"none\" height=\"24\" width=\"24\" x=\"0\"/></g><g><g><rect height=\"20\" transform=\"matrix(0.7075 -0.7067 0.7067 0.7075 -5.6854 13.7194)\" width=\"4\" x=\"11.73\" y=\"3.73\"/><rect height=\"8\" transform=\"matrix(0.707 -0.7072 0.7072 0.707 0.3157 11.246)\" width=\"4\" x=\"11.73\" y=\"1.24\"/><rect height=\"8\" transform=\"matrix(0.7071 -0.7071 0.7071 0.7071 -8.1722 7.7256)\" width=\"4\" x=\"3.24\" y=\"9.73\"/><rect height=\"2\" width=\"12\" x=\"1\" y=\"21\"/></g></g>";

    [Inject] private LanguageService LanguageService { get; set; } = null!;
    [Inject] private IStringLocalizer<Strings> L { get; set; } = null!;
    [Inject] private IDialogService DialogService { get; set; } = null!;
    [Inject] private ISnackbar Snackbar { get; set; } = null!;
    [Inject] private NavigationManager NavigationManager { get; set; } = null!;
    [Inject] private AuthenticationStateProvider AuthStateProvider { get; set; } = null!;
    [Inject] private IAuthService AuthService { get; set; } = null!;
    [Inject] private IAuthApi AuthApi { get; set; } = null!;
    [Inject] private ILocalStorageService LocalStorage { get; set; } = null!;

    private string? _termsHtml;
    private bool _isProcessing;
    private bool _isReady;
    private UserDto? _user;
    private bool _agreed;
    private string _lang = "pt-BR";
    private LegalDocumentDto? _documents;
    private int _documentLoadId;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (!_isReady)
        {
            builder.OpenComponent<MudContainer>(0);
            builder.AddComponentParameter(1, "MaxWidth", MaxWidth.False);
            builder.AddComponentParameter(2, "Class", "mt-8");
            builder.AddComponentParameter(3, "Style", "max-width:800px;");
            builder.AddAttribute(4, "ChildContent", (RenderFragment)(container =>
            {
                container.OpenComponent<MudPaper>(5);
                container.AddComponentParameter(6, "Class", "pa-8");
                container.AddComponentParameter(7, "Elevation", 4);
                container.AddAttribute(8, "ChildContent", (RenderFragment)(paper =>
                {
                    paper.OpenComponent<MudStack>(9);
                    paper.AddComponentParameter(10, "Spacing", 2);
                    paper.AddComponentParameter(11, "AlignItems", AlignItems.Center);
                    paper.AddAttribute(12, "ChildContent", (RenderFragment)(stack =>
                    {
                        stack.OpenComponent<MudProgressCircular>(13);
                        stack.AddComponentParameter(14, "Color", Color.Primary);
                        stack.AddComponentParameter(15, "Indeterminate", true);
                        stack.CloseComponent();
                        stack.OpenComponent<MudText>(17);
                        stack.AddAttribute(18, "ChildContent", (RenderFragment)(text =>
                        {
                            text.AddContent(19, L["LoadingTerms"].Value);
                            text.AddContent(20, "...");
                        }));
                        stack.CloseComponent();
                    }));
                    paper.CloseComponent();
                }));
                container.CloseComponent();
            }));
            builder.CloseComponent();
            return;
        }

        builder.OpenComponent<MudContainer>(21);
        builder.AddComponentParameter(22, "MaxWidth", MaxWidth.False);
        builder.AddComponentParameter(23, "Class", "mt-8");
        builder.AddComponentParameter(24, "Style", "max-width:800px;");
        builder.AddAttribute(25, "ChildContent", (RenderFragment)(container =>
        {
            container.OpenComponent<MudPaper>(26);
            container.AddComponentParameter(27, "Class", "pa-8");
            container.AddComponentParameter(28, "Elevation", 4);
            container.AddAttribute(29, "ChildContent", (RenderFragment)(paper =>
            {
                paper.OpenComponent<MudStack>(30);
                paper.AddComponentParameter(31, "Spacing", 4);
                paper.AddComponentParameter(32, "AlignItems", AlignItems.Center);
                paper.AddAttribute(33, "ChildContent", (RenderFragment)(header =>
                {
                    header.OpenComponent<MudIcon>(34);
                    header.AddComponentParameter(35, "Icon", TermsIcon);
                    header.AddComponentParameter(36, "Size", Size.Large);
                    header.AddComponentParameter(37, "Color", Color.Primary);
                    header.CloseComponent();
                    header.OpenComponent<MudText>(39);
                    header.AddComponentParameter(40, "Typo", Typo.h5);
                    header.AddComponentParameter(41, "Align", Align.Center);
                    header.AddAttribute(42, "ChildContent", (RenderFragment)(text =>
                    {
                        text.AddContent(43, L["TermsOfService"].Value);
                    }));
                    header.CloseComponent();
                }));
                paper.CloseComponent();

                paper.OpenComponent<MudStack>(45);
                paper.AddComponentParameter(46, "Row", true);
                paper.AddComponentParameter(47, "Justify", Justify.Center);
                paper.AddComponentParameter(48, "Class", "mt-4 mb-2");
                paper.AddAttribute(49, "ChildContent", (RenderFragment)(languages =>
                {
                    languages.OpenComponent<MudButton>(50);
                    languages.AddComponentParameter(51, "Variant", _lang == "pt-BR" ? Variant.Filled : Variant.Outlined);
                    languages.AddComponentParameter(52, "Disabled", _isProcessing);
                    languages.AddComponentParameter(53, "Color", Color.Primary);
                    languages.AddComponentParameter(54, "Size", Size.Small);
                    languages.AddComponentParameter(55, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ChangeLanguage("pt-BR")));
                    languages.AddAttribute(56, "ChildContent", (RenderFragment)(text =>
                    {
                        text.AddContent(57, "PT");
                    }));
                    languages.CloseComponent();

                    languages.OpenComponent<MudButton>(59);
                    languages.AddComponentParameter(60, "Variant", _lang == "en-US" ? Variant.Filled : Variant.Outlined);
                    languages.AddComponentParameter(61, "Disabled", _isProcessing);
                    languages.AddComponentParameter(62, "Color", Color.Primary);
                    languages.AddComponentParameter(63, "Size", Size.Small);
                    languages.AddComponentParameter(64, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ChangeLanguage("en-US")));
                    languages.AddAttribute(65, "ChildContent", (RenderFragment)(text =>
                    {
                        text.AddContent(66, "EN");
                    }));
                    languages.CloseComponent();
                }));
                paper.CloseComponent();

                paper.OpenElement(68, "div");
                paper.AddAttribute(69, "class", "mt-2");
                paper.AddAttribute(70, "style", "border:1px solid var(--mud-palette-lines-default);border-radius:4px;padding:20px;max-height:400px;overflow-y:auto;background:var(--mud-palette-background-gray);font-size:0.9rem;line-height:1.6;");
                if (_termsHtml == null)
                {
                    paper.OpenComponent<MudStack>(71);
                    paper.AddComponentParameter(72, "Spacing", 2);
                    paper.AddComponentParameter(73, "AlignItems", AlignItems.Center);
                    paper.AddAttribute(74, "ChildContent", (RenderFragment)(loading =>
                    {
                        loading.OpenComponent<MudProgressCircular>(75);
                        loading.AddComponentParameter(76, "Color", Color.Primary);
                        loading.AddComponentParameter(77, "Indeterminate", true);
                        loading.AddComponentParameter(78, "Size", Size.Small);
                        loading.CloseComponent();
                        loading.OpenComponent<MudText>(80);
                        loading.AddAttribute(81, "ChildContent", (RenderFragment)(text =>
                        {
                            text.AddContent(82, L["LoadingTerms"].Value);
                            text.AddContent(83, "...");
                        }));
                        loading.CloseComponent();
                    }));
                    paper.CloseComponent();
                }
                else
                {
                    paper.AddContent(84, (MarkupString)_termsHtml);
                }
                paper.CloseElement();

                if (_documents != null)
                {
                    if (!_documents.IsPublished)
                    {
                        paper.OpenComponent<MudAlert>(85);
                        paper.AddComponentParameter(86, "Severity", Severity.Info);
                        paper.AddAttribute(87, "ChildContent", (RenderFragment)(alert =>
                        {
                            alert.AddContent(88, L["LegalDocumentsUnderReview"].Value);
                        }));
                        paper.CloseComponent();
                    }

                    paper.OpenComponent<MudText>(89);
                    paper.AddComponentParameter(90, "Typo", Typo.h6);
                    paper.AddComponentParameter(91, "Class", "mt-4");
                    paper.AddAttribute(92, "ChildContent", (RenderFragment)(text =>
                    {
                        text.AddContent(93, L["PrivacyPolicy"].Value);
                    }));
                    paper.CloseComponent();

                    paper.OpenElement(95, "div");
                    paper.AddAttribute(96, "class", "mt-2 pa-4");
                    paper.AddAttribute(97, "style", "max-height:400px;overflow-y:auto;");
                    paper.AddContent(98, (MarkupString)_documents.PrivacyHtml);
                    paper.CloseElement();
                }
                else if (_termsHtml != null)
                {
                    paper.OpenComponent<MudButton>(99);
                    paper.AddComponentParameter(100, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, LoadTerms));
                    paper.AddComponentParameter(101, "Color", Color.Primary);
                    paper.AddAttribute(102, "ChildContent", (RenderFragment)(text =>
                    {
                        text.AddContent(103, L["LegalDocumentsRetry"].Value);
                    }));
                    paper.CloseComponent();
                }

                paper.OpenComponent<MudStack>(104);
                paper.AddComponentParameter(105, "Spacing", 2);
                paper.AddComponentParameter(106, "Class", "mt-6");
                paper.AddAttribute(107, "ChildContent", (RenderFragment)(actions =>
                {
                    actions.OpenComponent<MudCheckBox<bool>>(108);
                    actions.AddComponentParameter(109, "Disabled", _documents?.IsPublished != true || _isProcessing);
                    actions.AddComponentParameter(110, "Color", Color.Success);
                    actions.AddComponentParameter(111, "Label", L["LegalAcknowledgement"].Value);
                    actions.AddComponentParameter(112, "Value", _agreed);
                    actions.AddComponentParameter(113, "ValueChanged", EventCallback.Factory.Create<bool>(this, value =>
                    {
                        _agreed = value;
                    }));
                    actions.CloseComponent();

                    actions.OpenComponent<MudButton>(115);
                    actions.AddComponentParameter(116, "Variant", Variant.Filled);
                    actions.AddComponentParameter(117, "Color", Color.Success);
                    actions.AddComponentParameter(118, "FullWidth", true);
                    actions.AddComponentParameter(119, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, DoAcceptTerms));
                    actions.AddComponentParameter(120, "Disabled", !_agreed || _documents?.IsPublished != true || _isProcessing);
                    actions.AddComponentParameter(121, "Size", Size.Large);
                    actions.AddAttribute(122, "ChildContent", (RenderFragment)(text =>
                    {
                        text.AddContent(123, L["IAgreeWithTerms"].Value);
                    }));
                    actions.CloseComponent();

                    actions.OpenComponent<MudButton>(125);
                    actions.AddComponentParameter(126, "Variant", Variant.Outlined);
                    actions.AddComponentParameter(127, "Color", Color.Primary);
                    actions.AddComponentParameter(128, "FullWidth", true);
                    actions.AddComponentParameter(129, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, DeclineTerms));
                    actions.AddComponentParameter(130, "Disabled", _isProcessing);
                    actions.AddAttribute(131, "ChildContent", (RenderFragment)(text =>
                    {
                        text.AddContent(132, L["IDoNotAgree"].Value);
                    }));
                    actions.CloseComponent();

                    actions.OpenComponent<MudButton>(134);
                    actions.AddComponentParameter(135, "Variant", Variant.Text);
                    actions.AddComponentParameter(136, "Color", Color.Error);
                    actions.AddComponentParameter(137, "FullWidth", true);
                    actions.AddComponentParameter(138, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, DeleteAccount));
                    actions.AddComponentParameter(139, "Disabled", _isProcessing);
                    actions.AddAttribute(140, "ChildContent", (RenderFragment)(text =>
                    {
                        text.AddContent(141, L["DeleteMyAccount"].Value);
                    }));
                    actions.CloseComponent();
                }));
                paper.CloseComponent();
            }));
            container.CloseComponent();
        }));
        builder.CloseComponent();
    }

    protected override async Task OnInitializedAsync()
    {
        var authState = await AuthStateProvider.GetAuthenticationStateAsync();
        if (authState.User.Identity?.IsAuthenticated != true)
        {
            try
            {
                await LocalStorage.RemoveItemAsync("user");
            }
            catch
            {
                // The redirect removes access; a stale cached profile is harmless here.
            }

            NavigationManager.NavigateTo("/login", false);
            return;
        }

        var authProvider = (CustomAuthStateProvider)AuthStateProvider;
        var sessionVersion = authProvider.SessionVersion;
        var response = await AuthApi.GetMeAsync(false);
        if (!response.IsSuccessStatusCode || response.Content == null)
        {
            await AuthService.LogoutAsync(false);
            NavigationManager.NavigateTo("/login", false);
            return;
        }

        if (!authProvider.AcceptVerifiedUser(response.Content, sessionVersion, true))
        {
            NavigationManager.NavigateTo("/", false);
            return;
        }

        _user = response.Content;
        try
        {
            await LocalStorage.SetItemAsync("user", _user);
        }
        catch
        {
            // Authentication state already has the verified profile for this session.
        }
        _lang = LanguageService.CurrentLanguage == "en-US" ? "en-US" : "pt-BR";

        await LoadTerms();
        _isReady = true;
    }

    private async Task ChangeLanguage(string lang)
    {
        _lang = lang;
        await LoadTerms();
        StateHasChanged();
    }

    private async Task LoadTerms()
    {
        var loadId = ++_documentLoadId;
        _documents = null;
        _agreed = false;
        _termsHtml = null;

        try
        {
            var response = await AuthApi.GetLegalDocumentsAsync(_lang);
            if (loadId != _documentLoadId)
            {
                return;
            }

            if (!response.IsSuccessStatusCode ||
                response.Content == null ||
                string.IsNullOrWhiteSpace(response.Content.TermsHtml) ||
                string.IsNullOrWhiteSpace(response.Content.PrivacyHtml))
            {
                throw new InvalidOperationException("Legal documents could not be loaded.");
            }

            _documents = response.Content;
            _termsHtml = _documents.TermsHtml;
        }
        catch
        {
            if (loadId != _documentLoadId)
            {
                return;
            }

            _termsHtml = _lang == "en-US" ?
                "<p>Terms of Service are temporarily unavailable.</p>" :
                "<p>Termos de Uso indisponíveis no momento.</p>";
        }
    }

    private async Task DoAcceptTerms()
    {
        if (!_agreed || _documents?.IsPublished != true || _isProcessing)
        {
            return;
        }

        var authProvider = (CustomAuthStateProvider)AuthStateProvider;
        var sessionVersion = authProvider.SessionVersion;
        _isProcessing = true;
        StateHasChanged();

        try
        {
            var response = await AuthApi.AcceptTermsAsync(new AcceptLegalDocumentsRequest(
                _documents.Version,
                _documents.Language,
                _documents.TermsSha256,
                _documents.PrivacySha256));
            if (response.IsSuccessStatusCode)
            {
                if (!await AcceptConsentProfileAsync(authProvider, sessionVersion))
                {
                    _isProcessing = false;
                    NavigationManager.NavigateTo("/", false);
                    return;
                }

                NavigationManager.NavigateTo("/onboarding", false);
                return;
            }

            Snackbar.Add(L["ErrorAcceptingTerms"], Severity.Error);
            await LoadTerms();
        }
        catch
        {
            Snackbar.Add(L["ErrorAcceptingTerms"], Severity.Error);
        }
        finally
        {
            _isProcessing = false;
        }
    }

    private async Task DeclineTerms()
    {
        var result = await DialogService.ShowMessageBoxAsync(
            L["TermsDeclined"],
            L["TermsDeclinedMessage"],
            yesText: L["Logout"],
            cancelText: L["Cancel"]);

        if (result == true)
        {
            await LocalStorage.RemoveItemAsync("user");
            await AuthService.LogoutAsync();
            NavigationManager.NavigateTo("/login?deleted=1", false);
        }
    }

    private async Task DeleteAccount()
    {
        var result = await DialogService.ShowMessageBoxAsync(
            L["DeleteAccount"],
            L["DeleteAccountConfirmation"],
            yesText: L["Delete"],
            cancelText: L["Cancel"]);
        if (result == true)
        {
            _isProcessing = true;
            StateHasChanged();
            try
            {
                var response = await AuthApi.DeleteAccountAsync();
                if (response.IsSuccessStatusCode)
                {
                    await LocalStorage.RemoveItemAsync("user");
                    NavigationManager.NavigateTo("/login?deleted=1", false);
                }
                else
                {
                    Snackbar.Add(L["ErrorDeletingAccount"], Severity.Error);
                }
            }
            catch
            {
                Snackbar.Add(L["ErrorDeletingAccount"], Severity.Error);
            }
            finally
            {
                _isProcessing = false;
            }
        }
    }

    private async Task<bool> AcceptConsentProfileAsync(
        CustomAuthStateProvider authProvider,
        long sessionVersion)
    {
        if (_user == null)
        {
            return true;
        }

        var updated = new UserDto(
            _user.Id,
            _user.Name,
            _user.Email,
            _user.PhoneNumber,
            _user.PhoneNumberVerified,
            _user.IsActive,
            _user.Role,
            _user.IsBanned,
            true,
            DateTime.UtcNow.ToString("o"),
            _user.IsSuperAdmin,
            _user.TimeZone,
            !string.IsNullOrEmpty(_user.DialCode)
                ? _user.DialCode
                : _user.CountryCode,
            _user.CountryIsoCode,
            _user.DialCode,
            _user.Roles,
            _user.Theme,
            _user.AvatarUrl,
            _user.ScheduledDeletionAt);
        if (!authProvider.AcceptVerifiedUser(updated, sessionVersion, false))
        {
            return false;
        }

        try
        {
            await LocalStorage.SetItemAsync("user", updated);
        }
        catch
        {
            // Authentication state already has the verified profile for this session.
        }
        return true;
    }
}
