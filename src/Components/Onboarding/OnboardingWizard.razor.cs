using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using MudBlazor;
using SendMessageManagerFrontend.DTOs;
using SendMessageManagerFrontend.Resources;
using SendMessageManagerFrontend.Services;

namespace SendMessageManagerFrontend.Components.Onboarding;

/// <summary>
/// First-run steps: the user's time zone. Afterwards the user goes on to phone verification or Home.
/// </summary>
public partial class OnboardingWizard : ComponentBase
{
    [Inject] private IStringLocalizer<Strings> L { get; set; } = default!;
    [Inject] private IAuthApi AuthApi { get; set; } = default!;
    [Inject] private IAuthService AuthService { get; set; } = default!;
    [Inject] private TimeZoneService TimeZoneService { get; set; } = default!;
    [Inject] private NavigationManager NavigationManager { get; set; } = default!;
    [Inject] private ISnackbar Snackbar { get; set; } = default!;

    private readonly List<TimeZoneItem> _timeZones = TimeZoneProvider.GetAll();
    /// <summary>Empty until the user is known to need this step; the step shows once it is set.</summary>
    private string _selectedTimeZone = "";

    protected override async Task OnInitializedAsync()
    {
        var user = await AuthService.GetCurrentUserAsync(true);
        if (!string.IsNullOrEmpty(user?.TimeZone))
        {
            GoOn(user);
            return;
        }

        // The browser's zone is preselected: the local zone when its offset matches, else the
        // first listed zone with that offset.
        var offset = (await TimeZoneService.GetUserTimeZoneAsync()).BaseUtcOffset;
        var localId = TimeZoneProvider.GetLocalId();
        _selectedTimeZone = _timeZones.Select(z => z.Value)
            .Where(id => TimeZoneInfo.FindSystemTimeZoneById(id).GetUtcOffset(DateTime.UtcNow) == offset)
            .OrderBy(id => id != localId)
            .FirstOrDefault() ?? localId;
    }

    private async Task OnPreviewInteraction(StepperInteractionEventArgs args)
    {
        if (args.Action != StepAction.Complete) return;

        var response = await AuthApi.UpdateTimeZoneAsync(new UpdateTimeZoneRequest(_selectedTimeZone));
        if (!response.IsSuccessStatusCode)
        {
            Snackbar.Add(L["TimeZoneUpdateFailed"], Severity.Error);
            args.Cancel = true;
            return;
        }

        GoOn(await AuthService.GetCurrentUserAsync(true));
    }

    private void GoOn(UserDto? user) =>
        NavigationManager.NavigateTo(user is { PhoneNumberVerified: true } && !string.IsNullOrWhiteSpace(user.PhoneNumber)
            ? "/"
            : "/verify-phone?setup=1");
}
