/*
 * Runs a dialog in which the signed-in user enters a phone number, requests a verification code
 * and then submits it. On initialization it loads the verified user to preselect the country and
 * to split any stored number into local digits. SendCode joins the country's dial digits to the
 * typed digits and stores the result in _fullPhoneNumber. VerifyCode and CloseSuccess reuse
 * whatever value is stored there. A successful send starts a 60-second resend countdown driven by
 * a periodic timer, which ChangeNumber, a new send and Dispose cancel.
 */
using System.Linq;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using MudBlazor;
using SendMessageManagerFrontend.DTOs;
using SendMessageManagerFrontend.Resources;
using SendMessageManagerFrontend.Services;

namespace SendMessageManagerFrontend.Dialogs;
public partial class PhoneVerificationDialog : IDisposable
{
    [Inject] private AuthenticationStateProvider AuthStateProvider { get; set; } = null!;
    [Inject] private Microsoft.Extensions.Localization.IStringLocalizer<Strings> L { get; set; } = null!;
    [Inject] private ISnackbar Snackbar { get; set; } = null!;
    [Inject] private IPhoneVerificationApi PhoneVerificationApi { get; set; } = null!;
    [Inject] private IDialogService DialogService { get; set; } = null!;

    [CascadingParameter] private IMudDialogInstance MudDialog { get; set; } = null!;

    private string _phoneNumber = "";
    private string _code = "";
    private string _selectedCountryCode = "BR";
    private bool _codeSent;
    private bool _verified;
    private bool _isLoading;
    private string? _error;
    private int _resendCooldown;
    private bool _hasExistingPhone;
    private bool _editingNumber;
    private CancellationTokenSource? _cooldownCts;
    private bool _canResend => _resendCooldown == 0;
    private string? _fullPhoneNumber;
    protected override async Task OnInitializedAsync()
    {
        // A direct cast, so initialization throws InvalidCastException if the registered provider
        // is any other type.
        var authProvider = (CustomAuthStateProvider)AuthStateProvider;
        var user = await authProvider.GetVerifiedUserAsync();

        if (user is not null)
        {
            // Resolve the user's country — prefer ISO code, fall back to dial code
            var userCountry = user.CountryIsoCode;
            if (string.IsNullOrEmpty(userCountry))
                userCountry = user.DialCode;
            if (string.IsNullOrEmpty(userCountry))
                userCountry = user.CountryCode;

            // Set country selector based on user's existing country
            if (!string.IsNullOrEmpty(userCountry))
            {
                // The selector holds an ISO code, so a stored dial code is converted first; if
                // conversion yields empty, the next check restores "BR".
                _selectedCountryCode = CountryHelper.NormalizeToIsoCode(userCountry);
            }

            // Default to BR if still not set
            if (string.IsNullOrEmpty(_selectedCountryCode))
            {
                _selectedCountryCode = "BR";
            }

            // Parse existing phone number
            if (!string.IsNullOrEmpty(user.PhoneNumber))
            {
                var fullPhone = user.PhoneNumber;
                // Prefers DialCode, then CountryCode, then "55". For example, "+55 11 98765-4321"
                // with "55" becomes the digits "5511987654321", and stripping the prefix leaves
                // "11987654321".
                var calling = string.IsNullOrEmpty(user.DialCode)
                    ? (user.CountryCode ?? "55")
                    : user.DialCode!;
                var stripped = StripCountryCode(fullPhone, calling);
                // StripCountryCode returns the full digit string when there is no prefix, so this
                // is empty only when the number held no digits beyond the calling code.
                if (!string.IsNullOrEmpty(stripped))
                {
                    _phoneNumber = stripped;
                }
                else if (!fullPhone.StartsWith('+') && CountryHelper.NormalizeToIsoCode(userCountry) == "BR"
                         && fullPhone.Length >= 10)
                {
                    // No country prefix and a Brazilian-length number → BR
                    _selectedCountryCode = "BR";
                    _phoneNumber = fullPhone;
                }
                else
                {
                    _phoneNumber = fullPhone;
                }
                _hasExistingPhone = true;
            }

            // Seeds the full number with the stored value, so CloseSuccess has something to return
            // before any code is sent.
            _fullPhoneNumber = user.PhoneNumber;
        }
    }

    private async Task SendCode()
    {
        if (string.IsNullOrWhiteSpace(_phoneNumber))
        {
            _error = L["EnterPhoneNumber"];
            return;
        }

        _isLoading = true;
        _error = null;
        // Renders the loading state before the await, so the user sees it while the request is in
        // flight.
        StateHasChanged();

        var dialDigits = CountryHelper.NormalizeToDialDigits(_selectedCountryCode);
        // The full number is dial digits followed by only the digits the user typed, with no plus
        // sign. If the dial digits were "55", "(11) 98765-4321" would become "5511987654321".
        _fullPhoneNumber = dialDigits + new string(_phoneNumber.Where(char.IsDigit).ToArray());

        try
        {
            var response = await PhoneVerificationApi.SendCodeAsync(new SendPhoneCodeRequest(_fullPhoneNumber, dialDigits));

            if (response.IsSuccessStatusCode)
            {
                _codeSent = true;
                StartCooldown();
            }
            else
            {
                // Reads the error body; an empty body gives the localized fallback, and a JSON
                // parse failure inside ExtractError lands in the catch below.
                _error = ExtractError(response.Error.GetResponseContent(), L["FailedToSendCode"]);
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

        try
        {
            var dialDigits = CountryHelper.NormalizeToDialDigits(_selectedCountryCode);
            var response = await PhoneVerificationApi.VerifyCodeAsync(new VerifyPhoneCodeRequest(_fullPhoneNumber ?? "", _code, dialDigits));

            if (response.IsSuccessStatusCode)
            {
                _verified = true;
                // Phone verified successfully
            }
            else
            {
                _error = ExtractError(response.Error.GetResponseContent(), L["InvalidCode"]);
                // Clears the rejected code so the user must type it again.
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

    private async Task ResendCode()
    {
        _code = "";
        _error = null;
        // SendCode rebuilds _fullPhoneNumber from the current input and, on success, restarts the
        // countdown.
        await SendCode();
    }

    private void ChangeNumber()
    {
        _codeSent = false;
        _code = "";
        _error = null;
        _phoneNumber = "";
        StopCooldown();
        // StopCooldown only cancels the loop, so the counter is zeroed here to make _canResend
        // true again.
        _resendCooldown = 0;
    }

    private void StartEditNumber()
    {
        _editingNumber = true;
        _phoneNumber = "";
    }

    private void StartCooldown()
    {
        // Cancels any earlier loop so that two timers never decrement the same counter.
        StopCooldown();
        _resendCooldown = 60;
        _cooldownCts = new CancellationTokenSource();
        // Not awaited: the countdown runs in the background while this method returns, and it ends
        // on cancellation or when the counter reaches zero.
        CooldownLoopAsync(_cooldownCts.Token);
    }

    private async Task CooldownLoopAsync(CancellationToken cancellationToken)
    {
        try
        {
            using var timer = new PeriodicTimer(TimeSpan.FromSeconds(1));
            while (await timer.WaitForNextTickAsync(cancellationToken))
            {
                // Once the counter is at zero the loop exits, which disposes the timer.
                if (_resendCooldown <= 0) break;
                _resendCooldown--;
                // Timer continuations can run outside the renderer's context, so the re-render is
                // marshalled through InvokeAsync.
                await InvokeAsync(StateHasChanged);
            }
        }
        catch (OperationCanceledException) when (cancellationToken.IsCancellationRequested)
        {
            // Expected when component is disposed or cooldown is reset
        }
    }

    private void StopCooldown()
    {
        // Cancels before disposing, so a pending WaitForNextTickAsync ends with the cancellation
        // that the loop's filter expects.
        _cooldownCts?.Cancel();
        _cooldownCts?.Dispose();
        _cooldownCts = null;
    }

    private void CloseSuccess()
    {
        MudDialog.Close(DialogResult.Ok(_fullPhoneNumber));
    }
    /// <summary>
    /// Groups 11 digits as "(11) 98765-4321" and 10 digits as "(11) 3265-4321"; any other length
    /// returns the bare digits.
    /// </summary>
    private static string FormatPhone(string phone)
    {
        if (string.IsNullOrEmpty(phone)) return "";
        var digits = new string(phone.Where(char.IsDigit).ToArray());
        if (digits.Length == 11)
            return $"({digits.Substring(0, 2)}) {digits.Substring(2, 5)}-{digits.Substring(7)}";
        if (digits.Length == 10)
            return $"({digits.Substring(0, 2)}) {digits.Substring(2, 4)}-{digits.Substring(6)}";
        return digits;
    }

    private static MarkupString FormatPhoneWithCountry(string phone, string countryCode)
    {
        var country = CountryHelper.GetByCode(countryCode);
        // The same countryCode is used both to look up the displayed dial code and to strip the
        // prefix from the number.
        var formatted = FormatPhone(StripCountryCode(phone, countryCode));
        return new MarkupString(country.DialCode + " " + formatted);
    }

    private static string StripCountryCode(string phone, string countryCode)
    {
        var digits = new string(phone.Where(char.IsDigit).ToArray());
        var callingDigits = CountryHelper.NormalizeToDialDigits(countryCode);
        if (!string.IsNullOrEmpty(callingDigits) && digits.StartsWith(callingDigits, StringComparison.Ordinal))
            return digits.Substring(callingDigits.Length);
        return digits;
    }

    /// <summary>
    /// Null or empty content yields the fallback. A quoted body such as "\"Invalid\"" is unescaped
    /// to Invalid, and malformed JSON makes Deserialize throw.
    /// </summary>
    private static string ExtractError(string? content, string fallback)
    {
        if (string.IsNullOrEmpty(content))
            return fallback;
        // Response may be simple text or JSON-encoded string.
        // If it's a JSON string (starts and ends with quotes), deserialize it.
        if (content.StartsWith('"') && content.EndsWith('"'))
            return System.Text.Json.JsonSerializer.Deserialize<string>(content) ?? fallback;
        // Plain-text bodies are shown exactly as received.
        return content;
    }

    /// <summary>
    /// Cancels the countdown so the timer loop stops re-rendering after the dialog closes.
    /// </summary>
    public void Dispose()
    {
        StopCooldown();
    }
}
