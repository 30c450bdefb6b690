/*
 * Runs a phone-number verification page whose markup is built by hand in BuildRenderTree, where
 * the flags _verified and _codeSent choose among a number-entry view, a code-entry view and a
 * success view. OnInitializedAsync reads the change and setup query flags and loads the current
 * user from the custom auth provider. It redirects when there is no user or the phone is already
 * verified, and otherwise pre-fills the country and number from the stored profile. SendCode posts
 * the dial digits plus the typed digits and starts a 60-second resend countdown driven by a
 * PeriodicTimer loop. VerifyCode posts the same number with the code, rebuilds the user record
 * with the verified phone, hands it to the auth provider under the session version read before the
 * request, caches it in local storage and moves on to onboarding.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using MudBlazor;
using Refit;
using SendMessageManagerFrontend.DTOs;
using SendMessageManagerFrontend.Resources;
using SendMessageManagerFrontend.Services;
using System.Web;

namespace SendMessageManagerFrontend.Pages;

/// <summary>
/// The route accepts unauthenticated requests; the page does its own check in OnInitializedAsync
/// and sends visitors without a verified user to /login.
/// </summary>
[AllowAnonymous]
[Layout(typeof(Layout.LoginLayout))]
[Route("/verify-phone")]
public class VerifyPhone : ComponentBase, IDisposable
{
    /// <summary>
    /// SVG path markup passed as the Icon parameter of the header MudIcon; the check markup below
    /// is used the same way in the success view.
    /// </summary>
    private const string PhoneIconSvg = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M16 1H8C6.34 1 5 2.34 5 4v16c0 1.66 1.34 3 3 3h8c1.66 0 3-1.34 3-3V4c0-1.66-1.34-3-3-3zm-2 20h-4v-1h4v1zm3.25-3H6.75V4h10.5v14z\"/>";
    private const string CheckIconSvg = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M12 2C6.48 2 2 6.48 2 12s4.48 10 10 10 10-4.48 10-10S17.52 2 12 2zm-2 15-5-5 1.41-1.41L10 14.17l7.59-7.59L19 8l-9 9z\"/>";

    /// <summary>
    /// Localized strings; ResendCooldown is used as a format template, and the .Value form is taken
    /// where a component parameter expects a plain string.
    /// </summary>
    [Inject] private IStringLocalizer<Strings> L { get; set; } = default!;
    [Inject] private NavigationManager NavigationManager { get; set; } = default!;
    /// <summary>
    /// Must be a CustomAuthStateProvider at runtime: OnInitializedAsync and VerifyCode cast it
    /// directly, so any other registration throws InvalidCastException.
    /// </summary>
    [Inject] private AuthenticationStateProvider AuthStateProvider { get; set; } = default!;
    [Inject] private IPhoneVerificationApi PhoneVerificationApi { get; set; } = default!;
    [Inject] private IAuthApi AuthApi { get; set; } = default!;
    [Inject] private ILocalStorageService LocalStorage { get; set; } = default!;

    /// <summary>
    /// Local part of the number, as typed or as recovered from the profile; the dial digits come
    /// from _selectedCountryCode and are only joined to it when a request is built.
    /// </summary>
    private string _phoneNumber = "";
    private string _code = "";
    /// <summary>
    /// Country code bound to the select; "BR" is the starting value, the value StartEditNumber
    /// restores, and the last resort when the profile yields nothing.
    /// </summary>
    private string _selectedCountryCode = "BR";
    /// <summary>
    /// _verified and _codeSent pick the view in BuildRenderTree: verified wins, then number entry
    /// while no code has been sent, otherwise code entry.
    /// </summary>
    private bool _codeSent;
    private bool _verified;
    private bool _isLoading;
    private string? _error;
    /// <summary>
    /// Seconds left before resend is allowed; counted down by CooldownLoopAsync and forced back to
    /// 0 by ChangeNumber.
    /// </summary>
    private int _resendCooldown;
    private bool _canResend => _resendCooldown == 0;
    /// <summary>
    /// When true, the entry view shows the masked stored number with a change button instead of the
    /// input fields, unless _editingNumber has been set by StartEditNumber, ChangeNumber or change
    /// mode.
    /// </summary>
    private bool _hasExistingPhone;
    private bool _editingNumber;
    /// <summary>
    /// Both come from the query string; either one stops the redirect for users whose phone is
    /// already verified, and change mode also swaps the title and instructions and adds a Cancel
    /// button.
    /// </summary>
    private bool _isChangeMode;
    private bool _isSetupMode;
    /// <summary>
    /// Owned by this component: created in StartCooldown, then cancelled and disposed in
    /// StopCooldown, which each restart, number change and Dispose goes through.
    /// </summary>
    private CancellationTokenSource? _cooldownCts;

    /// <summary>
    /// Sequence numbers are fixed literals so the renderer can match frames between renders; each
    /// section helper uses its own range (100s, 200s, 300s) so the three views never collide inside
    /// the shared card fragment.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudContainer>(0);
        builder.AddComponentParameter(1, "MaxWidth", MaxWidth.False);
        builder.AddComponentParameter(2, "Class", "mt-8");
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(container =>
        {
            container.OpenComponent<MudPaper>(4);
            container.AddComponentParameter(5, "Class", "pa-8");
            container.AddComponentParameter(6, "Elevation", 4);
            container.AddAttribute(7, "ChildContent", (RenderFragment)(card =>
            {
                card.OpenComponent<MudStack>(8);
                card.AddComponentParameter(9, "Spacing", 4);
                card.AddComponentParameter(10, "AlignItems", AlignItems.Center);
                card.AddAttribute(11, "ChildContent", (RenderFragment)(header =>
                {
                    header.OpenComponent<MudIcon>(12);
                    header.AddComponentParameter(13, "Icon", PhoneIconSvg);
                    header.AddComponentParameter(14, "Size", Size.Large);
                    header.AddComponentParameter(15, "Color", Color.Primary);
                    header.CloseComponent();

                    header.OpenComponent<MudText>(16);
                    header.AddComponentParameter(17, "Typo", Typo.h5);
                    header.AddComponentParameter(18, "Align", Align.Center);
                    header.AddAttribute(19, "ChildContent", (RenderFragment)(title =>
                    {
                        // The title is the only header part that changes between modes; the icon
                        // is always the phone markup.
                        title.AddContent(20, _isChangeMode ? L["ChangePhone"] : L["PhoneVerification"]);
                    }));
                    header.CloseComponent();
                }));
                card.CloseComponent();

                // Exactly one section is rendered per pass, so any error alert belongs to the
                // entry or code view and the success view never shows _error.
                if (_verified)
                {
                    BuildVerifiedSection(card);
                }
                else if (!_codeSent)
                {
                    BuildPhoneEntrySection(card);
                }
                else
                {
                    BuildCodeEntrySection(card);
                }
            }));
            container.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Success view; its Continue button goes to the root path, while a completed VerifyCode also
    /// navigates to /onboarding right after setting _verified.
    /// </summary>
    private void BuildVerifiedSection(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudStack>(100);
        builder.AddComponentParameter(101, "Spacing", 4);
        builder.AddComponentParameter(102, "AlignItems", AlignItems.Center);
        builder.AddComponentParameter(103, "Class", "mt-6");
        builder.AddAttribute(104, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenComponent<MudIcon>(105);
            content.AddComponentParameter(106, "Icon", CheckIconSvg);
            content.AddComponentParameter(107, "Size", Size.Large);
            content.AddComponentParameter(108, "Color", Color.Success);
            content.CloseComponent();

            content.OpenComponent<MudText>(109);
            content.AddComponentParameter(110, "Typo", Typo.body1);
            content.AddComponentParameter(111, "Align", Align.Center);
            content.AddAttribute(112, "ChildContent", (RenderFragment)(text =>
            {
                text.AddContent(113, L["PhoneVerifiedSuccess"]);
            }));
            content.CloseComponent();

            content.OpenComponent<MudButton>(114);
            content.AddComponentParameter(115, "Variant", Variant.Filled);
            content.AddComponentParameter(116, "Color", Color.Primary);
            content.AddComponentParameter(117, "FullWidth", true);
            content.AddComponentParameter(118, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, GoToHome));
            content.AddAttribute(119, "ChildContent", (RenderFragment)(text =>
            {
                text.AddContent(120, L["Continue"]);
            }));
            content.CloseComponent();
        }));
        builder.CloseComponent();
    }

    private void BuildPhoneEntrySection(RenderTreeBuilder builder)
    {
        builder.OpenElement(200, "div");
        builder.AddAttribute(201, "class", "mt-6");

        // Change mode asks for a new number; every other mode, setup included, shows the general
        // explanation text.
        if (_isChangeMode)
        {
            builder.OpenComponent<MudText>(202);
            builder.AddComponentParameter(203, "Typo", Typo.body2);
            builder.AddComponentParameter(204, "Align", Align.Center);
            builder.AddComponentParameter(205, "Class", "mb-4");
            builder.AddAttribute(206, "ChildContent", (RenderFragment)(text =>
            {
                text.AddContent(207, L["EnterNewWhatsAppNumber"]);
            }));
            builder.CloseComponent();
        }
        else
        {
            builder.OpenComponent<MudText>(208);
            builder.AddComponentParameter(209, "Typo", Typo.body2);
            builder.AddComponentParameter(210, "Align", Align.Center);
            builder.AddComponentParameter(211, "Class", "mb-4");
            builder.AddAttribute(212, "ChildContent", (RenderFragment)(text =>
            {
                text.AddContent(213, L["PhoneVerificationExplanation"]);
            }));
            builder.CloseComponent();
        }

        // An existing stored number is shown read-only until the user opts to edit it, which
        // avoids overwriting the pre-filled value by accident.
        if (_hasExistingPhone && !_editingNumber)
        {
            builder.OpenComponent<MudText>(214);
            builder.AddComponentParameter(215, "Typo", Typo.body2);
            builder.AddComponentParameter(216, "Align", Align.Center);
            builder.AddComponentParameter(217, "Class", "mb-2");
            builder.AddComponentParameter(218, "Color", Color.Primary);
            builder.AddAttribute(219, "ChildContent", (RenderFragment)(text =>
            {
                // Rendered as the country's dial code plus the last four digits, so a stored local
                // part of 11987654321 appears as that dial code followed by ...4321.
                text.AddContent(220, FormatPhoneWithCountry(_phoneNumber, _selectedCountryCode));
            }));
            builder.CloseComponent();

            builder.OpenComponent<MudButton>(221);
            builder.AddComponentParameter(222, "Variant", Variant.Text);
            builder.AddComponentParameter(223, "Size", Size.Small);
            builder.AddComponentParameter(224, "FullWidth", true);
            builder.AddComponentParameter(225, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, StartEditNumber));
            builder.AddComponentParameter(226, "Color", Color.Warning);
            builder.AddAttribute(227, "ChildContent", (RenderFragment)(text =>
            {
                text.AddContent(228, L["ChangeNumberLabel"]);
            }));
            builder.CloseComponent();
        }
        else
        {
            builder.OpenComponent<MudStack>(229);
            builder.AddComponentParameter(230, "Row", true);
            builder.AddComponentParameter(231, "Spacing", 2);
            builder.AddComponentParameter(232, "AlignItems", AlignItems.End);
            builder.AddAttribute(233, "ChildContent", (RenderFragment)(row =>
            {
                // Value plus ValueChanged form a manual two-way binding; because the callback's
                // receiver is this component, each selection re-renders the page.
                row.OpenComponent<MudSelect<string>>(234);
                row.AddComponentParameter(235, "Label", L["Country"].Value);
                row.AddComponentParameter(236, "Variant", Variant.Outlined);
                row.AddComponentParameter(237, "Margin", Margin.Dense);
                row.AddComponentParameter(238, "Disabled", _isLoading);
                row.AddComponentParameter(239, "Style", "min-width: 126px;");
                row.AddComponentParameter(240, "Value", _selectedCountryCode);
                row.AddComponentParameter(241, "ValueChanged", EventCallback.Factory.Create<string>(this, value => _selectedCountryCode = value));
                row.AddAttribute(242, "ChildContent", (RenderFragment)(options =>
                {
                    // The same sequence numbers 243 to 260 repeat for every country, and the
                    // renderer matches these sibling items in order, so the list order from
                    // CountryHelper.Countries decides which frames are reused.
                    foreach (var country in CountryHelper.Countries)
                    {
                        options.OpenComponent<MudSelectItem<string>>(243);
                        options.AddComponentParameter(244, "Value", country.Code);
                        options.AddAttribute(245, "ChildContent", (RenderFragment)(item =>
                        {
                            item.OpenComponent<MudStack>(246);
                            item.AddComponentParameter(247, "Row", true);
                            item.AddComponentParameter(248, "Spacing", 1);
                            item.AddComponentParameter(249, "AlignItems", AlignItems.Center);
                            item.AddAttribute(250, "ChildContent", (RenderFragment)(line =>
                            {
                                // The flag content is produced by CountryHelper at size 18 and
                                // added as it is returned, ahead of the dial code and name.
                                line.AddContent(251, CountryHelper.GetCountryFlagSvg(country.Flag, 18));

                                line.OpenComponent<MudText>(252);
                                line.AddComponentParameter(253, "Typo", Typo.body2);
                                line.AddAttribute(254, "ChildContent", (RenderFragment)(text =>
                                {
                                    text.AddContent(255, country.DialCode);
                                }));
                                line.CloseComponent();

                                line.OpenComponent<MudText>(256);
                                line.AddComponentParameter(257, "Typo", Typo.caption);
                                line.AddComponentParameter(258, "Color", Color.Secondary);
                                line.AddAttribute(259, "ChildContent", (RenderFragment)(text =>
                                {
                                    text.AddContent(260, country.Name);
                                }));
                                line.CloseComponent();
                            }));
                            item.CloseComponent();
                        }));
                        options.CloseComponent();
                    }
                }));
                row.CloseComponent();

                row.OpenComponent<MudTextField<string>>(261);
                row.AddComponentParameter(262, "Label", L["WhatsAppNumber"].Value);
                row.AddComponentParameter(263, "Margin", Margin.Dense);
                row.AddComponentParameter(264, "Disabled", _isLoading);
                row.AddComponentParameter(265, "Variant", Variant.Outlined);
                row.AddComponentParameter(266, "Style", "flex:2; min-width: 196px;");
                row.AddComponentParameter(267, "Value", _phoneNumber);
                // Edits land in _phoneNumber as typed, punctuation included; SendCode and
                // VerifyCode strip non-digits when they build the request.
                row.AddComponentParameter(268, "ValueChanged", EventCallback.Factory.Create<string>(this, value => _phoneNumber = value));
                row.AddAttribute(269, "data-testid", "verify-phone-number");
                row.CloseComponent();
            }));
            builder.CloseComponent();
        }

        builder.OpenComponent<MudButton>(270);
        builder.AddComponentParameter(271, "Variant", Variant.Filled);
        builder.AddComponentParameter(272, "Color", Color.Primary);
        builder.AddComponentParameter(273, "FullWidth", true);
        builder.AddComponentParameter(274, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, SendCode));
        // _isLoading also disables the select and the text field, so nothing can change the number
        // while a send is in flight.
        builder.AddComponentParameter(275, "Disabled", _isLoading);
        builder.AddComponentParameter(276, "Class", "mt-4");
        builder.AddAttribute(277, "ChildContent", (RenderFragment)(content =>
        {
            if (_isLoading)
            {
                content.OpenComponent<MudProgressCircular>(278);
                content.AddComponentParameter(279, "Size", Size.Small);
                content.AddComponentParameter(280, "Indeterminate", true);
                content.AddComponentParameter(281, "Class", "mr-2");
                content.CloseComponent();
            }
            content.AddContent(282, L["SendCodeViaWhatsApp"]);
        }));
        builder.CloseComponent();

        // Only change mode offers a way back without sending; it returns to the root path and
        // leaves the stored phone untouched.
        if (_isChangeMode)
        {
            builder.OpenComponent<MudButton>(283);
            builder.AddComponentParameter(284, "Variant", Variant.Text);
            builder.AddComponentParameter(285, "Color", Color.Inherit);
            builder.AddComponentParameter(286, "FullWidth", true);
            builder.AddComponentParameter(287, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, GoToHome));
            builder.AddComponentParameter(288, "Class", "mt-2");
            builder.AddAttribute(289, "ChildContent", (RenderFragment)(text =>
            {
                text.AddContent(290, L["Cancel"]);
            }));
            builder.CloseComponent();
        }

        // SendCode's empty-number check sets _error without touching _isLoading, so this alert can
        // appear with the controls still enabled.
        if (!string.IsNullOrEmpty(_error))
        {
            builder.OpenComponent<MudAlert>(291);
            builder.AddComponentParameter(292, "Severity", Severity.Error);
            builder.AddComponentParameter(293, "Class", "mt-4");
            builder.AddAttribute(294, "ChildContent", (RenderFragment)(text =>
            {
                text.AddContent(295, _error);
            }));
            builder.CloseComponent();
        }

        builder.CloseElement();
    }

    private void BuildCodeEntrySection(RenderTreeBuilder builder)
    {
        builder.OpenElement(300, "div");
        builder.AddAttribute(301, "class", "mt-6");

        builder.OpenComponent<MudText>(302);
        builder.AddComponentParameter(303, "Typo", Typo.body2);
        builder.AddComponentParameter(304, "Align", Align.Center);
        builder.AddComponentParameter(305, "Class", "mb-4");
        builder.AddAttribute(306, "ChildContent", (RenderFragment)(text =>
        {
            text.AddContent(307, L["CodeSentToWhatsApp"]);
            text.AddContent(308, " ");
            // Only the last four characters of the raw input are shown, non-digits included, so a
            // typed 98765-4321 appears as ...4321.
            text.AddContent(309, FormatPhone(_phoneNumber));
            text.AddContent(310, ".");
        }));
        builder.CloseComponent();

        builder.OpenComponent<MudTextField<string>>(311);
        builder.AddComponentParameter(312, "Label", L["VerificationCode"].Value);
        builder.AddComponentParameter(313, "Margin", Margin.Dense);
        builder.AddComponentParameter(314, "Disabled", _isLoading);
        builder.AddComponentParameter(315, "InputType", InputType.Text);
        builder.AddComponentParameter(316, "Variant", Variant.Outlined);
        builder.AddComponentParameter(317, "Value", _code);
        // The code is kept as text, so leading zeros survive; VerifyCode sends it unchanged apart
        // from the empty check.
        builder.AddComponentParameter(318, "ValueChanged", EventCallback.Factory.Create<string>(this, value => _code = value));
        builder.AddAttribute(319, "data-testid", "verify-code");
        builder.CloseComponent();

        builder.OpenComponent<MudButton>(320);
        builder.AddComponentParameter(321, "Variant", Variant.Filled);
        builder.AddComponentParameter(322, "Color", Color.Primary);
        builder.AddComponentParameter(323, "FullWidth", true);
        builder.AddComponentParameter(324, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, VerifyCode));
        builder.AddComponentParameter(325, "Disabled", _isLoading);
        builder.AddComponentParameter(326, "Class", "mt-4");
        builder.AddAttribute(327, "ChildContent", (RenderFragment)(content =>
        {
            if (_isLoading)
            {
                content.OpenComponent<MudProgressCircular>(328);
                content.AddComponentParameter(329, "Size", Size.Small);
                content.AddComponentParameter(330, "Indeterminate", true);
                content.AddComponentParameter(331, "Class", "mr-2");
                content.CloseComponent();
            }
            content.AddContent(332, L["Verify"]);
        }));
        builder.CloseComponent();

        builder.OpenComponent<MudStack>(333);
        builder.AddComponentParameter(334, "Row", true);
        builder.AddComponentParameter(335, "Justify", Justify.SpaceBetween);
        builder.AddComponentParameter(336, "Class", "mt-4");
        builder.AddAttribute(337, "ChildContent", (RenderFragment)(row =>
        {
            row.OpenComponent<MudButton>(338);
            row.AddComponentParameter(339, "Variant", Variant.Text);
            row.AddComponentParameter(340, "Size", Size.Small);
            row.AddComponentParameter(341, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ResendCode));
            // Resend is blocked only here in the UI: the button stays disabled while
            // _resendCooldown is above zero or a request is running, and SendCode itself does not
            // look at the countdown.
            row.AddComponentParameter(342, "Disabled", !_canResend || _isLoading);
            row.AddAttribute(343, "ChildContent", (RenderFragment)(content =>
            {
                if (_resendCooldown > 0)
                {
                    content.OpenElement(344, "span");
                    // The localized ResendCooldown text is used as a format string with the
                    // remaining seconds as its first argument, and it refreshes each second
                    // through CooldownLoopAsync.
                    content.AddContent(345, string.Format(L["ResendCooldown"], _resendCooldown));
                    content.CloseElement();
                }
                else
                {
                    content.OpenElement(346, "span");
                    content.AddContent(347, L["ResendCode"]);
                    content.CloseElement();
                }
            }));
            row.CloseComponent();

            row.OpenComponent<MudButton>(348);
            row.AddComponentParameter(349, "Variant", Variant.Text);
            row.AddComponentParameter(350, "Size", Size.Small);
            row.AddComponentParameter(351, "Color", Color.Warning);
            // ChangeNumber stays enabled while loading, unlike the other buttons in this view.
            row.AddComponentParameter(352, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ChangeNumber));
            row.AddAttribute(353, "ChildContent", (RenderFragment)(text =>
            {
                text.AddContent(354, L["ChangeNumberLabel"]);
            }));
            row.CloseComponent();
        }));
        builder.CloseComponent();

        if (!string.IsNullOrEmpty(_error))
        {
            builder.OpenComponent<MudAlert>(355);
            builder.AddComponentParameter(356, "Severity", Severity.Error);
            builder.AddComponentParameter(357, "Class", "mt-4");
            builder.AddAttribute(358, "ChildContent", (RenderFragment)(text =>
            {
                text.AddContent(359, _error);
            }));
            builder.CloseComponent();
        }

        builder.CloseElement();
    }

    protected override async Task OnInitializedAsync()
    {
        var uri = NavigationManager.ToAbsoluteUri(NavigationManager.Uri);
        var query = HttpUtility.ParseQueryString(uri.Query);
        // Only the exact values change=true and setup=1 switch the modes on; any other value, or a
        // missing key, leaves them off.
        _isChangeMode = query["change"] == "true";
        _isSetupMode = query["setup"] == "1";

        // Loads the user through the custom provider rather than the generic authentication state,
        // because the phone and country fields of UserDto are needed below.
        var user = await ((CustomAuthStateProvider)AuthStateProvider).GetVerifiedUserAsync();

        if (user is null)
        {
            NavigationManager.NavigateTo("/login", forceLoad: false);
            return;
        }

        // Redirects only when the phone is verified, a number is present and neither mode was
        // requested; a verified user arriving with change or setup stays on the page.
        if (user.PhoneNumberVerified && !string.IsNullOrWhiteSpace(user.PhoneNumber) && !_isChangeMode && !_isSetupMode)
        {
            NavigationManager.NavigateTo("/onboarding", forceLoad: false);
            return;
        }

        // Runs before change mode is applied, so the country and number are pre-filled even when
        // the fields are opened for editing.
        InitializeExistingPhone(user);

        if (_isChangeMode)
        {
            // Change mode skips the masked display and opens the input fields directly, already
            // holding the stored number.
            _editingNumber = true;
        }
    }

    /// <summary>
    /// Compares digits only: returns the remainder after the normalized dial digits, null when
    /// those digits are empty or not a prefix, and an empty string when the number is just the
    /// prefix. With dial digits 44 and a stored "+44 20 7946", the digits 44207946 become 207946.
    /// </summary>
    private static string? StripCountryCode(string phone, string countryCode)
    {
        var digits = new string(phone.Where(char.IsDigit).ToArray());
        var dialDigits = CountryHelper.NormalizeToDialDigits(countryCode);

        if (!string.IsNullOrEmpty(dialDigits) && digits.StartsWith(dialDigits))
        {
            return digits[dialDigits.Length..];
        }

        return null;
    }

    /// <summary>
    /// Switches the masked display to the input fields and clears both the number and the country,
    /// so the user starts from the default country rather than the stored one.
    /// </summary>
    private void StartEditNumber()
    {
        _editingNumber = true;
        _phoneNumber = "";
        _selectedCountryCode = "BR";
    }

    /// <summary>
    /// Reads _phoneNumber and _selectedCountryCode as they are at click time; ResendCode reuses it,
    /// so both sends go to whatever those fields hold.
    /// </summary>
    private async Task SendCode()
    {
        // Returns before any flag changes; the message still appears because an EventCallback
        // handler re-renders its receiver when it completes.
        if (string.IsNullOrWhiteSpace(_phoneNumber))
        {
            _error = L["EnterPhoneNumber"];
            return;
        }

        _isLoading = true;
        _error = null;
        // Renders the spinner and disabled controls before the awaited request; without it they
        // would only appear after the call returns.
        StateHasChanged();

        var dialDigits = CountryHelper.NormalizeToDialDigits(_selectedCountryCode);
        // The number sent is the dial digits followed by the digits of the input; if the dial
        // digits were 1 and the field held (555) 010-0199, the request carries 15550100199.
        var fullPhoneNumber = dialDigits + new string(_phoneNumber.Where(char.IsDigit).ToArray());

        try
        {
            var request = new SendPhoneCodeRequest(fullPhoneNumber, dialDigits);
            var response = await PhoneVerificationApi.SendCodeAsync(request);

            if (response.IsSuccessStatusCode)
            {
                _codeSent = true;
                // Clearing _hasExistingPhone makes a later ChangeNumber show the editable fields
                // rather than the masked stored number.
                _hasExistingPhone = false;
                StartCooldown();
            }
            else
            {
                var content = response.Error.GetResponseContent();
                // Uses the API's message body when there is one, falling back to the localized
                // FailedToSendCode text for an empty body.
                _error = ExtractError(content, L["FailedToSendCode"]);
            }
        }
        catch (Exception ex)
        {
            // Transport and parsing failures, including a JsonException from ExtractError, end up
            // here and show the exception message after a localized prefix.
            _error = $"{L["ErrorWithDetailPrefix"]}: {ex.Message}";
        }
        finally
        {
            // Runs on every path, including the early return after a session mismatch in
            // VerifyCode's counterpart, so the controls are always re-enabled.
            _isLoading = false;
            StateHasChanged();
        }
    }

    /// <summary>
    /// Sends the typed code together with the number rebuilt from the same fields SendCode used;
    /// the code-entry view offers no way to edit them except ChangeNumber, which returns to the
    /// entry view.
    /// </summary>
    private async Task VerifyCode()
    {
        if (string.IsNullOrWhiteSpace(_code))
        {
            _error = L["EnterVerificationCode"];
            return;
        }

        _isLoading = true;
        _error = null;
        StateHasChanged();

        var dialDigits = CountryHelper.NormalizeToDialDigits(_selectedCountryCode);
        var fullPhoneNumber = dialDigits + new string(_phoneNumber.Where(char.IsDigit).ToArray());
        var authProvider = (CustomAuthStateProvider)AuthStateProvider;
        // Read before any await, so the value handed to AcceptVerifiedUser reflects the session as
        // it was when the request started.
        var sessionVersion = authProvider.SessionVersion;

        try
        {
            var request = new VerifyPhoneCodeRequest(fullPhoneNumber, _code, dialDigits);
            var response = await PhoneVerificationApi.VerifyCodeAsync(request);

            if (response.IsSuccessStatusCode)
            {
                // Set before the profile update, so the success view is shown even when the steps
                // below stop early or the user lookup returns null.
                _verified = true;

                // Update user state
                var user = await authProvider.GetVerifiedUserAsync();
                if (user is not null)
                {
                    var countryIso = CountryHelper.NormalizeToIsoCode(_selectedCountryCode);
                    // Positional arguments must follow UserDto's constructor order exactly; only
                    // the phone number, the verified flag and the three country fields change, all
                    // others are copied from the current user.
                    var updatedUser = new UserDto(
                        user.Id,
                        user.Name,
                        user.Email,
                        fullPhoneNumber,
                        true, // PhoneNumberVerified
                        user.IsActive,
                        user.Role,
                        user.IsBanned,
                        user.TermsAccepted,
                        user.TermsAcceptedAt,
                        user.IsSuperAdmin,
                        user.TimeZone,
                        dialDigits,   // CountryCode = dial code
                        countryIso,   // CountryIsoCode = ISO (BR)
                        dialDigits,   // DialCode
                        user.Roles,
                        user.Theme,
                        user.AvatarUrl,
                        user.ScheduledDeletionAt
                    );
                    // A false result stops before caching or navigating and reports SessionExpired
                    // instead.
                    if (!authProvider.AcceptVerifiedUser(updatedUser, sessionVersion, allowIdentityChange: false))
                    {
                        _error = L["SessionExpired"];
                        // The return is inside the try, so the finally block still clears
                        // _isLoading and re-renders.
                        return;
                    }
                    try
                    {
                        // Stored under the "user" key so the cached profile matches what the auth
                        // provider now holds; a storage failure is ignored and does not block
                        // navigation.
                        await LocalStorage.SetItemAsync("user", updatedUser);
                    }
                    catch
                    {
                        // Cache update is best-effort.
                    }

                    // Navigate to onboarding
                    NavigationManager.NavigateTo("/onboarding", forceLoad: false);
                }
            }
            else
            {
                var content = response.Error.GetResponseContent();
                _error = ExtractError(content, L["InvalidCode"]);
                // Clearing the rejected code empties the field so the next attempt starts fresh.
                _code = "";
            }
        }
        catch (Exception ex)
        {
            _error = $"{L["ErrorWithDetailPrefix"]}: {ex.Message}";
        }
        finally
        {
            _isLoading = false;
            StateHasChanged();
        }
    }

    /// <summary>
    /// Clears the previous code and error first, then sends again to the same number; SendCode
    /// restarts the countdown on success.
    /// </summary>
    private async Task ResendCode()
    {
        _code = "";
        _error = null;
        await SendCode();
    }

    /// <summary>
    /// Returns to the entry view with empty, editable fields and stops the countdown; the selected
    /// country is kept.
    /// </summary>
    private void ChangeNumber()
    {
        _codeSent = false;
        _code = "";
        _error = null;
        _editingNumber = true;
        _phoneNumber = "";
        StopCooldown();
        // StopCooldown only cancels the loop, so the counter is zeroed here to avoid a stale value
        // when the code view is shown again.
        _resendCooldown = 0;
    }

    private void StartCooldown()
    {
        // Stops any running loop first, so two loops never decrement the same counter.
        StopCooldown();
        _resendCooldown = 60;
        _cooldownCts = new CancellationTokenSource();
        // The loop runs fire-and-forget; its task is discarded, and it ends by cancellation or by
        // reaching zero.
        _ = CooldownLoopAsync(_cooldownCts.Token);
    }

    /// <summary>
    /// Cancellation makes WaitForNextTickAsync throw OperationCanceledException, which the filter
    /// swallows only when this loop's own token was cancelled.
    /// </summary>
    private async Task CooldownLoopAsync(CancellationToken cancellationToken)
    {
        try
        {
            using var timer = new PeriodicTimer(TimeSpan.FromSeconds(1));
            // Starting from 60, each tick lowers the counter by one and re-renders; after the
            // sixtieth tick it reads 0 and shows ResendCode, and the next tick leaves the loop.
            while (await timer.WaitForNextTickAsync(cancellationToken))
            {
                if (_resendCooldown <= 0) break;
                _resendCooldown--;
                // The timer continuation may not run on the renderer's context, so the re-render
                // is marshalled through InvokeAsync.
                await InvokeAsync(StateHasChanged);
            }
        }
        catch (OperationCanceledException) when (cancellationToken.IsCancellationRequested)
        {
            // Cooldown cancelled.
        }
    }

    /// <summary>
    /// Cancels before disposing so a waiting loop sees the cancellation, then drops the reference
    /// so a second call does nothing.
    /// </summary>
    private void StopCooldown()
    {
        _cooldownCts?.Cancel();
        _cooldownCts?.Dispose();
        _cooldownCts = null;
    }

    private void GoToHome()
    {
        NavigationManager.NavigateTo("/", forceLoad: false);
    }

    /// <summary>
    /// Keeps the last four characters behind "..."; inputs of four characters or fewer are returned
    /// unchanged.
    /// </summary>
    private static string FormatPhone(string phone)
    {
        if (phone.Length > 4)
        {
            return "..." + phone[^4..];
        }

        return phone;
    }

    /// <summary>
    /// Masks digits only, unlike FormatPhone, and returns a MarkupString, so the text is added as
    /// raw markup rather than encoded text.
    /// </summary>
    private static MarkupString FormatPhoneWithCountry(string phone, string? countryCode)
    {
        var country = CountryHelper.GetByCode(countryCode);
        var masked = new string(phone.Where(char.IsDigit).ToArray());
        if (masked.Length > 4)
        {
            masked = "..." + masked[^4..];
        }
        return new MarkupString(country.DialCode + " " + masked);
    }

    /// <summary>
    /// Turns an error body into display text: empty or null gives the fallback, a quoted JSON
    /// string is unescaped, and anything else is shown as it is.
    /// </summary>
    private static string ExtractError(string? content, string fallback)
    {
        if (string.IsNullOrEmpty(content)) return fallback;

        // API returns: "message" (JSON string with quotes)
        if (content.StartsWith('"') && content.EndsWith('"'))
        {
            // A body of "Code expired" with its quotes becomes Code expired; a body that starts
            // and ends with quotes but is not valid JSON throws here.
            return System.Text.Json.JsonSerializer.Deserialize<string>(content) ?? fallback;
        }

        // Non-string bodies, such as a JSON object, are returned as raw text.
        return content;
    }

    /// <summary>
    /// Called when the component is torn down, so the countdown loop stops ticking after the page
    /// is left.
    /// </summary>
    public void Dispose()
    {
        StopCooldown();
    }

    /// <summary>
    /// Fills the country and number from the stored profile and marks that a phone exists; the
    /// entry view then shows it masked until editing starts.
    /// </summary>
    private void InitializeExistingPhone(UserDto user)
    {
        // Country is taken from the first non-empty of CountryIsoCode, DialCode and CountryCode,
        // then normalized to an ISO code.
        var countryRef = user.CountryIsoCode;
        if (string.IsNullOrEmpty(countryRef))
        {
            countryRef = user.DialCode;
        }
        if (string.IsNullOrEmpty(countryRef))
        {
            countryRef = user.CountryCode;
        }
        if (!string.IsNullOrEmpty(countryRef))
        {
            _selectedCountryCode = CountryHelper.NormalizeToIsoCode(countryRef);
        }
        if (string.IsNullOrEmpty(_selectedCountryCode))
        {
            _selectedCountryCode = "BR";
        }

        if (!string.IsNullOrEmpty(user.PhoneNumber))
        {
            var stored = user.PhoneNumber;
            // The prefix to strip prefers DialCode, then CountryCode, and uses "55" only when
            // CountryCode is null; an empty CountryCode is passed on as empty.
            var dialForStrip = string.IsNullOrEmpty(user.DialCode) ? (user.CountryCode ?? "55") : user.DialCode;
            var stripped = StripCountryCode(stored, dialForStrip);
            // An empty result, whether no prefix matched or nothing followed it, falls through to
            // using the full stored number.
            if (!string.IsNullOrEmpty(stripped))
            {
                _phoneNumber = stripped;
            }
            else
            {
                // Sets "BR" only when the raw number has no leading plus, is at least 10
                // characters long and the profile country normalizes to BR; the full stored string
                // then goes into the input unchanged.
                if (!user.PhoneNumber.StartsWith('+') && CountryHelper.NormalizeToIsoCode(countryRef) == "BR" && user.PhoneNumber.Length >= 10)
                {
                    _selectedCountryCode = "BR";
                }
                _phoneNumber = user.PhoneNumber;
            }
            // Set whenever a stored number exists, even when it could not be split from its dial
            // code.
            _hasExistingPhone = true;
        }
    }
}
