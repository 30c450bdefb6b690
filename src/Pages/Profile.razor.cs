/*
 * Backs the authorized /profile page, where the current user verifies a phone number with a sent
 * code, edits name and time zone, manages an avatar through a crop dialog, switches theme, changes
 * email, exports data and schedules or cancels account deletion. The user record loaded in
 * OnInitializedAsync is kept in _user; after each successful server call it is replaced by an
 * updated copy, which most handlers also write to local storage under the "user" key. Long-running
 * actions set a per-feature loading flag and call StateHasChanged before and after awaiting, so
 * the UI shows progress. The avatar flow runs in order: file selection reads the image and opens
 * the crop dialog, JS functions under avatarCrop drive that dialog, and ConfirmCrop uploads the
 * image and then clears all crop state. A one-second resend cooldown loop and a ThemeService event
 * subscription are started here and released in Dispose.
 */
using System.ComponentModel.DataAnnotations;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using MudBlazor;
using Refit;
using SendMessageManagerFrontend.Components;
using SendMessageManagerFrontend.Components.Profile;
using SendMessageManagerFrontend.Dialogs;
using SendMessageManagerFrontend.DTOs;
using SendMessageManagerFrontend.Resources;
using SendMessageManagerFrontend.Services;

namespace SendMessageManagerFrontend.Pages;

[Microsoft.AspNetCore.Authorization.Authorize]
[Route("/profile")]
public partial class Profile : ComponentBase, IDisposable
{
    /// <summary>
    /// Used directly for raw requests whose bytes are passed to the browser: the avatar download
    /// and the data export.
    /// </summary>
    [Inject] private HttpClient Http { get; set; } = default!;
    [Inject] private IStringLocalizer<Strings> L { get; set; } = default!;
    [Inject] private IJSRuntime JSRuntime { get; set; } = default!;
    [Inject] private TimeZoneService TimeZoneService { get; set; } = default!;
    [Inject] private IWhatsAppService WhatsAppService { get; set; } = default!;
    [Inject] private IDialogService DialogService { get; set; } = default!;
    [Inject] private ThemeService ThemeService { get; set; } = default!;
    [Inject] private ILocalStorageService LocalStorage { get; set; } = default!;
    [Inject] private NavigationManager NavigationManager { get; set; } = default!;
    [Inject] private ISnackbar Snackbar { get; set; } = default!;
    [Inject] private IPhoneVerificationApi PhoneVerificationApi { get; set; } = default!;
    [Inject] private IAuthApi AuthApi { get; set; } = default!;
    [Inject] private IAuthService AuthService { get; set; } = default!;

    /// <summary>
    /// Holds the current user. It is null when AuthService returns no user, and every handler that
    /// rebuilds it checks for null first.
    /// </summary>
    private UserDto? _user;
    private string? _avatarUrl;
    /// <summary>
    /// Holds the national part of the phone number only. The dial code comes from
    /// _selectedCountryCode and is prepended when a request is sent.
    /// </summary>
    private string _phoneNumber = "";
    private string _code = "";
    private bool _codeSent;
    private bool _verified;
    private bool _isLoading;
    private string? _error;
    /// <summary>
    /// Counts the seconds left before a resend is allowed. It is set to 60 by StartCooldown and
    /// decremented by CooldownLoopAsync.
    /// </summary>
    private int _resendCooldown;
    /// <summary>
    /// Owned by this component; it is cancelled and disposed in StopCooldown, which both
    /// StartCooldown and Dispose call.
    /// </summary>
    private CancellationTokenSource? _cooldownCts;
    private bool _showPhoneForm;
    private string _editedName = "";
    private bool _showNameEdit;
    private bool _isNameLoading;
    private string _selectedTimeZone = "";
    private bool _showTimeZoneEdit;
    private bool _isTimeZoneLoading;
    /// <summary>
    /// Filled only when a user is loaded, so the time zone picker stays empty for a null user.
    /// </summary>
    private List<TimeZoneItem> _timeZones = new();
    private bool _isExporting;
    private bool _isAvatarLoading;

    private bool _isWhatsAppConnected;

    private bool _showCropDialog;
    private string? _cropImageDataUrl;
    private double _cropZoom = 1.0;
    private double _cropOffsetX = 0;
    private double _cropOffsetY = 0;
    private string? _pendingAvatarFileName;
    private string? _pendingAvatarContentType;
    /// <summary>
    /// Keeps the original file bytes between selection and ConfirmCrop; these bytes are what gets
    /// uploaded.
    /// </summary>
    private byte[]? _pendingAvatarBytes;
    private double _cropImageNaturalWidth;
    private double _cropImageNaturalHeight;

    /// <summary>
    /// Side length of the square crop area that every display-size and centering calculation is
    /// measured against.
    /// </summary>
    private const double CropContainerSize = 280;
    /// <summary>
    /// Initial ISO-style code, kept only when OnInitializedAsync finds neither a country ISO code
    /// nor a dial code on the user.
    /// </summary>
    private string _selectedCountryCode = "BR";

    private double _cropDisplayWidth
    {
        get => ComputeCropDisplaySize().Width;
    }

    private double _cropDisplayHeight
    {
        get => ComputeCropDisplaySize().Height;
    }

    /// <summary>
    /// Scales the image so that its shorter side fills the crop container times the zoom, keeping
    /// the aspect ratio. Example: an 800x400 image at zoom 1 has ratio 2, so the height is 280 and
    /// the width 560. A 400x800 image gets a width of 280 and a height of 560. When the dimensions
    /// are unknown (zero), a square of 280 times the zoom is returned.
    /// </summary>
    private (double Width, double Height) ComputeCropDisplaySize()
    {
        if (_cropImageNaturalWidth <= 0 || _cropImageNaturalHeight <= 0)
            return (CropContainerSize * _cropZoom, CropContainerSize * _cropZoom);

        double aspectRatio = _cropImageNaturalWidth / _cropImageNaturalHeight;
        if (aspectRatio >= 1.0)
        {
            double h = CropContainerSize * _cropZoom;
            return (h * aspectRatio, h);
        }
        double w = CropContainerSize * _cropZoom;
        return (w, w / aspectRatio);
    }

    protected override async Task OnInitializedAsync()
    {
        // The user must be loaded before the phone, country, avatar and form-visibility state
        // below can be derived from it.
        _user = await AuthService.GetCurrentUserAsync();

        // Failures of the WhatsApp status call are swallowed, so the page still loads and the
        // connection simply reads as false.
        try
        {
            var status = await WhatsAppService.GetStatusAsync();
            _isWhatsAppConnected = status?.Ready ?? false;
        }
        catch { }

        if (_user != null)
        {
            _timeZones = TimeZoneProvider.GetAll();

            if (!string.IsNullOrEmpty(_user.PhoneNumber))
            {
                // The stored number may include the dial code, so it is stripped to the national
                // digits that the phone input expects.
                _phoneNumber = StripCountryCode(_user.PhoneNumber, ResolveEffectiveDialCode(_user));
            }

            // Prefers the stored ISO code and falls back to the effective dial code.
            // NormalizeToIsoCode turns either form into the value the country picker uses.
            string countryCode = !string.IsNullOrEmpty(_user.CountryIsoCode)
                ? _user.CountryIsoCode
                : ResolveEffectiveDialCode(_user);
            if (!string.IsNullOrEmpty(countryCode))
            {
                _selectedCountryCode = CountryHelper.NormalizeToIsoCode(countryCode);
            }

            _avatarUrl = _user.AvatarUrl;
        }

        // An unverified phone opens the verification form at once.
        if (_user != null && !_user.PhoneNumberVerified)
        {
            _showPhoneForm = true;
        }

        // Subscribed here and removed in Dispose; without the removal the service would keep
        // calling into a discarded component.
        ThemeService.OnThemeChanged += OnThemeChangedFromService;
    }

    private async Task ShowPhoneVerificationDialog()
    {
        var options = new DialogOptions
        {
            MaxWidth = MaxWidth.Small,
            FullWidth = true
        };

        var dialog = await DialogService.ShowAsync<Dialogs.PhoneVerificationDialog>(L["PhoneVerification"], options);
        var result = await dialog.Result;

        // Only a confirmed dialog forces a server refresh of the user, so the page picks up the
        // newly verified number.
        if (result != null && !result.Canceled)
        {
            _user = await AuthService.GetCurrentUserAsync(forceRefresh: true);
            StateHasChanged();
        }
    }

    /// <summary>
    /// Throws away unsaved input by restoring the country and national number from the stored user,
    /// using the same derivation as OnInitializedAsync.
    /// </summary>
    private void CancelPhoneForm()
    {
        _showPhoneForm = false;
        _selectedCountryCode = CountryHelper.NormalizeToIsoCode(
             !string.IsNullOrEmpty(_user?.CountryIsoCode)
                ? _user.CountryIsoCode
                : ResolveEffectiveDialCode(_user));
        _phoneNumber = string.IsNullOrEmpty(_user?.PhoneNumber)
            ? ""
            : StripCountryCode(_user.PhoneNumber, ResolveEffectiveDialCode(_user));
    }

    private async Task SendCode()
    {
        // Only emptiness is checked here; digits are extracted below, so any formatting characters
        // in the input are ignored.
        if (string.IsNullOrWhiteSpace(_phoneNumber))
        {
            _error = L["EnterPhoneNumber"];
            return;
        }

        _isLoading = true;
        _error = null;
        // Renders before the await so the loading state is visible while the request runs.
        StateHasChanged();

        string dialDigits = CountryHelper.NormalizeToDialDigits(_selectedCountryCode);
        // Builds the full number from dial digits plus only the digits of the input. For example,
        // "(11) 98765-4321" contributes "11987654321" after the selected country's dial digits.
        string fullPhoneNumber = dialDigits + new string([.. _phoneNumber.Where(char.IsDigit)]);

        try
        {
            var response = await PhoneVerificationApi.SendCodeAsync(new SendPhoneCodeRequest(fullPhoneNumber, dialDigits));

            if (response.IsSuccessStatusCode)
            {
                _codeSent = true;
                // A successful send starts a fresh 60-second cooldown and replaces any cooldown
                // already running.
                StartCooldown();
            }
            else
            {
                _error = ExtractError(response.Error?.GetResponseContent(), L["FailedToSendCode"]);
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
    /// Rebuilds the full number the same way SendCode does. The number verified is therefore
    /// whatever the country and phone fields hold at verify time.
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

        try
        {
            string dialDigits = CountryHelper.NormalizeToDialDigits(_selectedCountryCode);
            string fullPhoneNumber = dialDigits + new string([.. _phoneNumber.Where(char.IsDigit)]);

            var response = await PhoneVerificationApi.VerifyCodeAsync(new VerifyPhoneCodeRequest(fullPhoneNumber, _code, dialDigits));

            if (response.IsSuccessStatusCode)
            {
                _verified = true;
                var currentUser = await AuthService.GetCurrentUserAsync();
                if (currentUser != null)
                {
                    // Builds a new record with the verified full number, the dial digits and the
                    // normalized ISO code, copying the other fields from the current user, so the
                    // page and local storage reflect the verification without another fetch.
                    var updated = new UserDto(
                        currentUser.Id, currentUser.Name, currentUser.Email,
                        fullPhoneNumber, true, currentUser.IsActive,
                        currentUser.Role, currentUser.IsBanned, true, null,
                        currentUser.IsSuperAdmin, currentUser.TimeZone, dialDigits,
                        CountryHelper.NormalizeToIsoCode(_selectedCountryCode), dialDigits,
                        currentUser.Roles, currentUser.Theme, currentUser.AvatarUrl, currentUser.ScheduledDeletionAt);
                    await LocalStorage.SetItemAsync("user", updated);
                    _user = updated;
                }
                Snackbar.Add(L["PhoneVerifiedSuccess"], Severity.Success);
            }
            else
            {
                _error = ExtractError(response.Error?.GetResponseContent(), L["InvalidCode"]);
                // Clears the rejected code so the user types a fresh one.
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
    /// Clears the old code and error before sending again. A successful resend restarts the
    /// cooldown through SendCode.
    /// </summary>
    private async Task ResendCode()
    {
        _code = "";
        _error = null;
        await SendCode();
    }

    /// <summary>
    /// Resets the verification flow and hides the form; the stored user is left unchanged.
    /// </summary>
    private void DismissVerification()
    {
        _verified = false;
        _codeSent = false;
        _code = "";
        _showPhoneForm = false;
    }

    /// <summary>
    /// Stops any earlier loop first, so only one countdown ever ticks. The loop is not awaited, so
    /// this method returns at once.
    /// </summary>
    private void StartCooldown()
    {
        StopCooldown();
        _resendCooldown = 60;
        _cooldownCts = new CancellationTokenSource();
        _ = CooldownLoopAsync(_cooldownCts.Token);
    }

    private async Task CooldownLoopAsync(CancellationToken cancellationToken)
    {
        try
        {
            // The timer is disposed when the loop exits by breaking or by cancellation.
            using var timer = new PeriodicTimer(TimeSpan.FromSeconds(1));
            while (await timer.WaitForNextTickAsync(cancellationToken))
            {
                // After 60 ticks the counter reaches 0, and the next tick ends the loop.
                if (_resendCooldown <= 0) break;
                _resendCooldown--;
                // Timer continuations may run outside the renderer's context, so the re-render
                // goes through InvokeAsync.
                await InvokeAsync(StateHasChanged);
            }
        }
        catch (OperationCanceledException) when (cancellationToken.IsCancellationRequested) { }
    }

    private void StopCooldown()
    {
        // Cancel runs before Dispose so the running loop sees the cancellation; the
        // null-conditional calls make this a no-op when no cooldown exists.
        _cooldownCts?.Cancel();
        _cooldownCts?.Dispose();
        _cooldownCts = null;
    }

    /// <summary>
    /// Formats 11 digits as "(11) 98765-4321" and 10 digits as "(11) 3456-7890". Any other length
    /// is returned as bare digits.
    /// </summary>
    private static string FormatPhone(string phone)
    {
        if (string.IsNullOrEmpty(phone)) return "";
        var digits = new string([.. phone.Where(char.IsDigit)]);
        if (digits.Length == 11)
            return $"({digits[..2]}) {digits.Substring(2, 5)}-{digits[7..]}";
        if (digits.Length == 10)
            return $"({digits[..2]}) {digits.Substring(2, 4)}-{digits[6..]}";
        return digits;
    }

    /// <summary>
    /// Falls back in order: the user's DialCode, then CountryCode, then "55" when both are empty or
    /// the user is null.
    /// </summary>
    private static string ResolveEffectiveDialCode(UserDto? user)
    {
        if (user == null) return "55";
        if (!string.IsNullOrEmpty(user.DialCode)) return user.DialCode;
        if (string.IsNullOrEmpty(user.CountryCode)) return "55";
        return user.CountryCode;
    }

    /// <summary>
    /// Returns markup, so the flag SVG string is rendered as HTML rather than as escaped text.
    /// </summary>
    private static MarkupString FormatPhoneWithCountry(string phone, string countryCode)
    {
        string nationalNumber = StripCountryCode(phone, countryCode);
        string formatted = FormatPhone(nationalNumber);
        var country = CountryHelper.GetByCode(countryCode);
        if (country != null)
        {
            var flagSvg = CountryHelper.GetCountryFlagSvg(country.Flag, 18);
            return new MarkupString($"{flagSvg} {country.DialCode} {formatted}");
        }
        return new MarkupString(formatted);
    }

    /// <summary>
    /// Removes the normalized dial digits only when the digit string starts with them. If the
    /// normalized dial digits are "55", then "+55 11 98765-4321" becomes "11987654321", and a
    /// number without that prefix keeps all its digits.
    /// </summary>
    private static string StripCountryCode(string phone, string countryCode)
    {
        var digits = new string([.. phone.Where(char.IsDigit)]);
        string normalizedDial = CountryHelper.NormalizeToDialDigits(countryCode);
        if (!string.IsNullOrEmpty(normalizedDial) && digits.StartsWith(normalizedDial, StringComparison.Ordinal))
        {
            return digits[normalizedDial.Length..];
        }
        return digits;
    }

    /// <summary>
    /// A body that is a JSON string literal, such as "\"Invalid code\"", is unquoted by
    /// deserializing it. Any other non-empty body is returned as it is, and an empty or null body
    /// gives the fallback.
    /// </summary>
    private static string ExtractError(string? content, string fallback)
    {
        if (string.IsNullOrEmpty(content)) return fallback;
        if (content.StartsWith('"') && content.EndsWith('"'))
            return System.Text.Json.JsonSerializer.Deserialize<string>(content) ?? fallback;
        return content;
    }

    private void ShowNameEdit()
    {
        // Seeds the editor with the current name, or with an empty string when there is no user.
        _editedName = _user?.Name ?? "";
        _showNameEdit = true;
    }

    private void CancelNameEdit()
    {
        _showNameEdit = false;
        _editedName = "";
    }

    private async Task SaveName()
    {
        // Whitespace-only names are rejected without a message; other names are sent exactly as
        // typed.
        if (string.IsNullOrWhiteSpace(_editedName)) return;

        _isNameLoading = true;
        StateHasChanged();

        try
        {
            var response = await AuthApi.UpdateNameAsync(new(_editedName));

            if (response.IsSuccessStatusCode)
            {
                Snackbar.Add(L["NameUpdated"], Severity.Success);
                if (_user != null)
                {
                    // A with-expression copies the record with only the name changed, and that
                    // copy becomes both the stored and the displayed user.
                    var updatedUser = _user with { Name = _editedName };
                    await LocalStorage.SetItemAsync("user", updatedUser);
                    _user = updatedUser;
                }
                _showNameEdit = false;
            }
            else
            {
                Snackbar.Add(L["NameUpdateFailed"], Severity.Error);
            }
        }
        catch (Exception ex)
        {
            Snackbar.Add($"{L["ErrorWithDetailPrefix"]}: {ex.Message}", Severity.Error);
        }
        finally
        {
            _isNameLoading = false;
            StateHasChanged();
        }
    }

    private void ShowTimeZoneEdit()
    {
        // Defaults the picker to "America/Sao_Paulo" when the user has no time zone.
        _selectedTimeZone = !string.IsNullOrEmpty(_user?.TimeZone) ? _user.TimeZone : "America/Sao_Paulo";
        _showTimeZoneEdit = true;
    }

    private void CancelTimeZoneEdit()
    {
        _showTimeZoneEdit = false;
        _selectedTimeZone = "";
    }

    private async Task SaveTimeZone()
    {
        if (string.IsNullOrWhiteSpace(_selectedTimeZone)) return;

        _isTimeZoneLoading = true;
        StateHasChanged();

        try
        {
            var response = await AuthApi.UpdateTimeZoneAsync(new(_selectedTimeZone));

            if (response.IsSuccessStatusCode)
            {
                Snackbar.Add(L["TimeZoneUpdated"], Severity.Success);
                if (_user != null)
                {
                    // Rebuilds the user with the selected time zone. The dial-code argument
                    // prefers DialCode and falls back to CountryCode, matching
                    // ResolveEffectiveDialCode.
                    var updatedUser = new UserDto(
                        _user.Id, _user.Name, _user.Email,
                        _user.PhoneNumber, _user.PhoneNumberVerified,
                        _user.IsActive, _user.Role, _user.IsBanned, true, null,
                        _user.IsSuperAdmin, _selectedTimeZone, !string.IsNullOrEmpty(_user.DialCode) ? _user.DialCode : _user.CountryCode,
                        _user.CountryIsoCode, _user.DialCode,
                        _user.Roles,
                        _user.Theme, _user.AvatarUrl, _user.ScheduledDeletionAt);
                    await LocalStorage.SetItemAsync("user", updatedUser);
                    _user = updatedUser;
                }
                _showTimeZoneEdit = false;
            }
            else
            {
                Snackbar.Add(L["TimeZoneUpdateFailed"], Severity.Error);
            }
        }
        catch (Exception ex)
        {
            Snackbar.Add($"{L["ErrorWithDetailPrefix"]}: {ex.Message}", Severity.Error);
        }
        finally
        {
            _isTimeZoneLoading = false;
            StateHasChanged();
        }
    }

    /// <summary>
    /// Releases the two long-lived resources: the theme event handler and the cooldown loop.
    /// </summary>
    public void Dispose()
    {
        ThemeService.OnThemeChanged -= OnThemeChangedFromService;
        StopCooldown();
    }

    private void OnThemeChangedFromService(bool isDarkMode)
    {
        // The event can fire outside the renderer's context, so the re-render is marshalled
        // through InvokeAsync.
        _ = InvokeAsync(StateHasChanged);
    }

    private async Task OnThemeChanged(bool isDarkMode)
    {
        // Persists the choice through ThemeService, which raises the OnThemeChanged event handled
        // above.
        await ThemeService.SaveThemeAsync(isDarkMode);
        Snackbar.Add(isDarkMode ? L["DarkThemeActivated"] : L["LightThemeActivated"], Severity.Success);
    }

    private async Task TriggerAvatarUpload()
    {
        // Clicks the hidden file input whose element id must match "avatar-file-input" in the
        // markup.
        await JSRuntime.InvokeVoidAsync("eval", "document.getElementById('avatar-file-input').click()");
    }

    private async Task SetAvatarFromWhatsApp()
    {
        _isAvatarLoading = true;
        StateHasChanged();
        try
        {
            var response = await AuthApi.SetAvatarFromWhatsAppAsync();
            if (response.IsSuccessStatusCode && response.Content != null)
            {
                _avatarUrl = response.Content.AvatarUrl;
                if (_user != null)
                {
                    var updated = _user with { AvatarUrl = _avatarUrl };
                    await LocalStorage.SetItemAsync("user", updated);
                    _user = updated;
                }

                // Tells ThemeService about the new URL so that its subscribers can update as well.
                ThemeService.NotifyAvatarChanged(_avatarUrl);
                Snackbar.Add(L["AvatarUpdated"], Severity.Success);
            }
            else
            {
                Snackbar.Add(L["WhatsAppPhotoError"], Severity.Error);
            }
        }
        catch
        {
            Snackbar.Add(L["WhatsAppPhotoError"], Severity.Error);
        }
        finally
        {
            _isAvatarLoading = false;
            StateHasChanged();
        }
    }

    private async Task OnAvatarFileSelected(InputFileChangeEventArgs e)
    {
        var file = e.File;
        // Returns silently when no file was picked.
        if (file == null || e.FileCount == 0) return;

        var allowedTypes = new[] { "image/jpeg", "image/png", "image/gif" };
        // Only JPEG, PNG and GIF content types are accepted, as reported by the browser.
        if (!allowedTypes.Contains(file.ContentType))
        {
            Snackbar.Add(L["InvalidImageFormat"], Severity.Error);
            return;
        }

        // 512000 bytes is 500 × 1024. The same limit is passed to OpenReadStream, which enforces
        // it again while reading.
        if (file.Size > 512000)
        {
            Snackbar.Add(L["ImageMaxSize500KB"], Severity.Error);
            return;
        }

        try
        {
            using var stream = file.OpenReadStream(512000);
            using var ms = new MemoryStream();
            await stream.CopyToAsync(ms);
            var base64 = Convert.ToBase64String(ms.ToArray());

            // A data URL lets the crop dialog and the JS dimension probe show the image without
            // uploading it first.
            var dataUrl = "data:" + file.ContentType + ";base64," + base64;
            _cropImageDataUrl = dataUrl;

            // Get natural image dimensions
            var dimensions = await JSRuntime.InvokeAsync<ImageDimensions?>("avatarCrop.getImageDimensions", dataUrl);
            // Missing dimensions become zero, which makes ComputeCropDisplaySize fall back to a
            // square.
            _cropImageNaturalWidth = dimensions?.Width ?? 0;
            _cropImageNaturalHeight = dimensions?.Height ?? 0;
            _cropZoom = 1.0;
            // Zoom is reset before centering because the offsets depend on the display size at the
            // current zoom.
            CenterCropImage();

            _pendingAvatarFileName = file.Name;
            _pendingAvatarContentType = file.ContentType;
            _pendingAvatarBytes = ms.ToArray();
            _showCropDialog = true;
            // The dialog must be rendered before the JS crop functions look up its element.
            StateHasChanged();

            // The short delay gives the render time to put "avatar-crop-area" into the DOM before
            // initCrop and centerImage run.
            await Task.Delay(100);
            await JSRuntime.InvokeVoidAsync("avatarCrop.initCrop", "avatar-crop-area");
            await JSRuntime.InvokeVoidAsync("avatarCrop.centerImage", "avatar-crop-area");
        }
        catch (Exception ex)
        {
            Snackbar.Add($"{L["ErrorLoadingImage"]}: {ex.Message}", Severity.Error);
        }
    }

    /// <summary>
    /// Offsets the image so it is centered in the container, which gives negative values on the
    /// overflowing axis. Example: a 560x280 display size gives X = (280 − 560) / 2 = −140 and Y =
    /// 0.
    /// </summary>
    private void CenterCropImage()
    {
        var (displayW, displayH) = ComputeCropDisplaySize();
        _cropOffsetX = (CropContainerSize - displayW) / 2;
        _cropOffsetY = (CropContainerSize - displayH) / 2;
    }

    private async Task RemoveAvatar()
    {
        _isAvatarLoading = true;
        StateHasChanged();
        try
        {
            // An empty URL is sent to clear the avatar on the server.
            var response = await AuthApi.UpdateAvatarAsync(new UpdateAvatarRequest(""));
            if (response.IsSuccessStatusCode)
            {
                _avatarUrl = null;
                if (_user != null)
                {
                    var updated = _user with { AvatarUrl = "" };
                    await LocalStorage.SetItemAsync("user", updated);
                    _user = updated;
                }

                // Passes null so ThemeService subscribers clear the avatar as well.
                ThemeService.NotifyAvatarChanged(null);
                Snackbar.Add(L["ProfilePhotoRemoved"], Severity.Success);
            }
            else
            {
                Snackbar.Add(L["ProfilePhotoRemoveFailed"], Severity.Error);
            }
        }
        catch (Exception ex)
        {
            Snackbar.Add($"{L["ErrorWithDetailPrefix"]}: {ex.Message}", Severity.Error);
        }
        finally
        {
            _isAvatarLoading = false;
            StateHasChanged();
        }
    }

    private async Task DownloadAvatar()
    {
        // Does nothing when there is no avatar.
        if (string.IsNullOrEmpty(_avatarUrl)) return;

        try
        {
            var response = await Http.GetAsync(_avatarUrl);
            if (response.IsSuccessStatusCode)
            {
                var bytes = await response.Content.ReadAsByteArrayAsync();
                var contentType = response.Content.Headers.ContentType?.MediaType ?? "image/png";
                // Picks the file extension from the response media type: JPEG gives .jpg, GIF
                // gives .gif, and anything else, including a missing header, gives .png.
                var ext = contentType switch
                {
                    "image/jpeg" => ".jpg",
                    "image/gif" => ".gif",
                    _ => ".png"
                };
                await JSRuntime.InvokeVoidAsync("downloadFileFromStream", "avatar" + ext, contentType, bytes);
            }
            else
            {
                Snackbar.Add(L["AttachmentUnavailable"], Severity.Warning);
            }
        }
        catch (Exception ex)
        {
            Snackbar.Add($"{L["ErrorWithDetailPrefix"]}: {ex.Message}", Severity.Error);
        }
    }

    private async Task CropZoomIn()
    {
        // Zooming is handled by the JS crop module for the same element id that initCrop received.
        await JSRuntime.InvokeVoidAsync("avatarCrop.zoomIn", "avatar-crop-area");
    }

    private async Task CropZoomOut()
    {
        await JSRuntime.InvokeVoidAsync("avatarCrop.zoomOut", "avatar-crop-area");
    }

    /// <summary>
    /// Clears every piece of crop and pending-upload state. The finally block of ConfirmCrop
    /// performs the same resets, so the two must stay in sync.
    /// </summary>
    private void CancelCrop()
    {
        _showCropDialog = false;
        _cropImageDataUrl = null;
        _pendingAvatarBytes = null;
        _pendingAvatarFileName = null;
        _pendingAvatarContentType = null;
        _cropImageNaturalWidth = 0;
        _cropImageNaturalHeight = 0;
        _cropZoom = 1.0;
        _cropOffsetX = 0;
        _cropOffsetY = 0;
    }

    private async Task ConfirmCrop()
    {
        // Without pending bytes or an image there is nothing to upload, so the dialog is simply
        // closed.
        if (_pendingAvatarBytes == null || string.IsNullOrEmpty(_cropImageDataUrl))
        {
            CancelCrop();
            return;
        }

        var cropParams = await JSRuntime.InvokeAsync<CropParams?>("avatarCrop.getCropParams", "avatar-crop-area");
        // A null result from JS keeps the dialog open and uploads nothing.
        if (cropParams == null)
        {
            Snackbar.Add(L["CropParamsError"], Severity.Error);
            return;
        }

        _isAvatarLoading = true;
        StateHasChanged();
        try
        {
            using var ms = new MemoryStream(_pendingAvatarBytes);
            // Falls back to "avatar.jpg" and "image/jpeg" when the pending name or type is
            // missing.
            var fileName = _pendingAvatarFileName ?? "avatar.jpg";
            var contentType = _pendingAvatarContentType ?? "image/jpeg";

            var streamPart = new StreamPart(ms, fileName, contentType);
            var response = await AuthApi.UploadAvatarAsync(streamPart);

            if (response.IsSuccessStatusCode && response.Content != null)
            {
                _avatarUrl = response.Content.AvatarUrl;
                if (_user != null)
                {
                    var updated = _user with { AvatarUrl = _avatarUrl };
                    await LocalStorage.SetItemAsync("user", updated);
                    _user = updated;
                }

                ThemeService.NotifyAvatarChanged(_avatarUrl);
                Snackbar.Add(L["ProfilePhotoUpdated"], Severity.Success);
            }
            else
            {
                // Shows the raw error body when the server returns one, otherwise the localized
                // failure text.
                var msg = response.Error?.GetResponseContent() ?? L["ProfilePhotoUploadFailed"];
                Snackbar.Add(msg, Severity.Error);
            }
        }
        catch (Exception ex)
        {
            Snackbar.Add($"{L["ErrorWithDetailPrefix"]}: {ex.Message}", Severity.Error);
        }
        finally
        {
            // Runs after success, failure or exception alike, so the dialog always closes and the
            // pending bytes are released.
            _isAvatarLoading = false;
            _showCropDialog = false;
            _cropImageDataUrl = null;
            _pendingAvatarBytes = null;
            _pendingAvatarFileName = null;
            _pendingAvatarContentType = null;
            _cropImageNaturalWidth = 0;
            _cropImageNaturalHeight = 0;
            _cropZoom = 1.0;
            _cropOffsetX = 0;
            _cropOffsetY = 0;
            StateHasChanged();
        }
    }

    private async Task ShowEmailChangeDialog()
    {
        var options = new DialogOptions
        {
            MaxWidth = MaxWidth.Small,
            FullWidth = true
        };

        var dialog = await DialogService.ShowAsync<Dialogs.EmailChangeDialog>(L["ChangeEmail"], options);
        var result = await dialog.Result;

        // A confirmed email change forces a server refresh of the user so the page shows the new
        // address.
        if (result != null && !result.Canceled)
        {
            _user = await AuthService.GetCurrentUserAsync(forceRefresh: true);
            StateHasChanged();
        }
    }

    /// <summary>
    /// Both records are filled from JS interop results by property name.
    /// </summary>
    private sealed record ImageDimensions(double Width, double Height);
    private sealed record CropParams(double OffsetX, double OffsetY, double Zoom, double DisplayWidth, double DisplayHeight);
    /// <summary>
    /// True only when a user is loaded and has a scheduled deletion date.
    /// </summary>
    private bool _hasScheduledDeletion => _user?.ScheduledDeletionAt.HasValue == true;

    private async Task ShowDeleteDialogAsync()
    {
        var options = new DialogOptions { MaxWidth = MaxWidth.Small, FullWidth = true };
        var dialog = await DialogService.ShowAsync<Dialogs.DeleteAccountDialog>(L["DeleteAccount"], options);
        var result = await dialog.Result;

        // Deletion is scheduled only after the dialog is confirmed. On success the user is logged
        // out right away.
        if (result != null && !result.Canceled)
        {
            var success = await AuthService.ScheduleDeletionAsync();
            if (success)
            {
                Snackbar.Add(L["AccountDeletionScheduled"], Severity.Warning);
                await AuthService.LogoutAsync();
            }
            else
            {
                Snackbar.Add("Erro ao agendar exclusão", Severity.Error);
            }
        }
    }

    private async Task CancelDeletionAsync()
    {
        // When cancellation fails, nothing is shown and the page state stays unchanged.
        var success = await AuthService.CancelDeletionAsync();
        if (success)
        {
            // The refreshed server copy is also written to local storage, so the cached user no
            // longer carries the deletion date.
            _user = await AuthService.GetCurrentUserAsync(forceRefresh: true);
            if (_user != null) await LocalStorage.SetItemAsync("user", _user);
            Snackbar.Add(L["AccountDeletionCancelled"], Severity.Success);
            StateHasChanged();
        }
    }

    private async Task ExportDataAsync()
    {
        _isExporting = true;
        StateHasChanged();
        try
        {
            var response = await Http.GetAsync("/api/v1/me/export");

            if (response.IsSuccessStatusCode)
            {
                byte[] bytes = await response.Content.ReadAsByteArrayAsync();
                // The file name uses the current date in the user's time zone rather than in UTC,
                // so near midnight it matches the user's local day, in the form yyyyMMdd.
                var tz = await TimeZoneService.GetUserTimeZoneAsync();
                var nowInTz = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, tz);
                var fileName = $"smm-data-export-{nowInTz:yyyyMMdd}.zip";
                await JSRuntime.InvokeVoidAsync("downloadFileFromStream", fileName, "application/zip", bytes);
                Snackbar.Add(L["DataExportSuccess"], Severity.Success);
            }
            else
            {
                Snackbar.Add(L["DataExportError"], Severity.Error);
            }
        }
        catch
        {
            Snackbar.Add(L["DataExportError"], Severity.Error);
        }
        finally
        {
            _isExporting = false;
            StateHasChanged();
        }
    }
}
