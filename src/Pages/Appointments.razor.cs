/*
 * Shows one week of appointments, starting on a Monday and optionally filtered to one provider,
 * and lets the user create, edit, confirm and cancel them through MudBlazor dialogs backed by the
 * appointment service. Initialization first resolves the user's time zone, then computes the
 * current week start, fetches providers and loads the week. Only after that does it subscribe to
 * the SignalR broadcast, so changes made elsewhere reload the week; Dispose removes that
 * subscription. Week navigation and each successful action update state and then call
 * LoadWeekAsync, which sets the loading flag around the fetch.
 */
using System.Globalization;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using MudBlazor;
using SendMessageManagerFrontend.DTOs;
using SendMessageManagerFrontend.Resources;
using SendMessageManagerFrontend.Services;
using IDialogService = MudBlazor.IDialogService;

namespace SendMessageManagerFrontend.Pages;

[Authorize]
public partial class Appointments : ComponentBase, IDisposable
{
    [Inject] private TimeZoneService TimeZoneService { get; set; } = null!;
    [Inject] private IStringLocalizer<Strings> L { get; set; } = null!;
    [Inject] private ISnackbar Snackbar { get; set; } = null!;
    [Inject] private IDialogService DialogService { get; set; } = null!;
    [Inject] private BroadcastSignalRService SignalRService { get; set; } = null!;
    [Inject] private AppointmentService AppointmentService { get; set; } = null!;

    private List<AppointmentResponse> _appointments = new();
    private List<ServiceProviderResponse> _providers = new();
    /// <summary>
    /// Always a Monday: it is set by GetCurrentWeekStart and only ever moved in steps of seven
    /// days.
    /// </summary>
    private DateOnly _weekStart;
    /// <summary>
    /// Null means no provider filter, so GetWeekAsync receives a null id.
    /// </summary>
    private ServiceProviderResponse? _selectedProvider;
    private bool _isLoading = true;
    /// <summary>
    /// Stays null until initialization resolves it; GetToday falls back to TimeZoneInfo.Local
    /// meanwhile.
    /// </summary>
    private TimeZoneInfo? _userTimeZone;

    protected override async Task OnInitializedAsync()
    {
        // Must run before GetCurrentWeekStart so that "today" and the week start follow the user's
        // zone.
        _userTimeZone = await TimeZoneService.GetUserTimeZoneAsync();
        _weekStart = GetCurrentWeekStart();
        _providers = await AppointmentService.GetServiceProvidersAsync();
        await LoadWeekAsync();
        SignalRService.OnAppointmentsChanged += HandleAppointmentsChanged;
    }

    /// <summary>
    /// Declared async void because it is an event handler. InvokeAsync runs the reload on the
    /// component's dispatcher, since the broadcast event may fire outside it. The explicit
    /// StateHasChanged is needed because LoadWeekAsync renders only its loading state.
    /// </summary>
    private async void HandleAppointmentsChanged()
    {
        await InvokeAsync(LoadWeekAsync);
        StateHasChanged();
    }

    public void Dispose()
    {
        // Without this, the shared service would keep calling into a disposed component.
        SignalRService.OnAppointmentsChanged -= HandleAppointmentsChanged;
    }

    private async Task LoadWeekAsync()
    {
        _isLoading = true;
        // Renders the loading state before the fetch is awaited.
        StateHasChanged();

        var response = await AppointmentService.GetWeekAsync(_weekStart, _selectedProvider?.Id);
        // A null response leaves an empty week rather than keeping stale data.
        _appointments = response?.Appointments ?? [];

        // No render here. UI event callers re-render after their handler completes, and the
        // SignalR path renders explicitly.
        _isLoading = false;
    }

    private async Task<IEnumerable<ServiceProviderResponse>> SearchProvidersAsync(string searchText, CancellationToken ct)
    {
        // A blank search lists every provider; otherwise the match is a case-insensitive substring
        // of the name.
        if (string.IsNullOrWhiteSpace(searchText))
            return _providers;

        return _providers.Where(p => p.Name.Contains(searchText, StringComparison.OrdinalIgnoreCase));
    }

    private async Task PreviousWeek()
    {
        _weekStart = _weekStart.AddDays(-7);
        await LoadWeekAsync();
    }

    private async Task NextWeek()
    {
        _weekStart = _weekStart.AddDays(7);
        await LoadWeekAsync();
    }

    private async Task GoToToday()
    {
        _weekStart = GetCurrentWeekStart();
        await LoadWeekAsync();
    }

    private async Task NewAppointment()
    {
        await OpenNewAppointmentDialog();
    }

    private async Task NewAppointmentForDate(DateOnly date)
    {
        await OpenNewAppointmentDialog(date);
    }

    /// <summary>
    /// NewAppointment passes no date and NewAppointmentForDate passes the chosen day, which the
    /// dialog receives as PreselectedDate.
    /// </summary>
    private async Task OpenNewAppointmentDialog(DateOnly? preselectedDate = null)
    {
        var parameters = new DialogParameters<Dialogs.AppointmentDialog>
        {
            { d => d.SelectedProvider, _selectedProvider },
            { d => d.PreselectedDate, preselectedDate }
        };

        var options = new DialogOptions { MaxWidth = MaxWidth.Large, FullWidth = true };
        var dialog = await DialogService.ShowAsync<Dialogs.AppointmentDialog>(
            L["NewAppointment"], parameters, options);

        var result = await dialog.Result;
        // Only a returned AppointmentResponse counts as a creation; a cancelled dialog or any
        // other data changes nothing.
        if (result?.Data is AppointmentResponse apt)
        {
            if (apt.SkippedDates?.Count > 0)
            {
                // Skipped recurrence dates are shown as day/month. For example, 3 and 10 March
                // become "03/03, 10/03", and that text is passed as the format argument to the
                // RecurrenceConflicts text.
                var dates = string.Join(", ", apt.SkippedDates.Select(d => d.ToString("dd/MM")));
                Snackbar.Add(string.Format(L["RecurrenceConflicts"].Value, dates), Severity.Warning);
            }
            else
            {
                Snackbar.Add(L["AppointmentCreated"], Severity.Success);
            }
            await LoadWeekAsync();
        }
    }

    private async Task EditAppointment(AppointmentResponse apt)
    {
        // Cancelled appointments cannot be opened for editing.
        if (apt.Status == AppointmentStatus.Cancelled) return;

        var parameters = new DialogParameters<Dialogs.AppointmentDialog>
        {
            { d => d.IsEditing, true },
            { d => d.ExistingAppointment, apt }
        };

        var options = new DialogOptions { MaxWidth = MaxWidth.Large, FullWidth = true };
        var dialog = await DialogService.ShowAsync<Dialogs.AppointmentDialog>(
            apt.ProviderName, parameters, options);

        var result = await dialog.Result;
        // Any close that is not a cancel is treated as a successful update, whatever data it
        // carries.
        if (result is not null && !result.Canceled)
        {
            Snackbar.Add(L["AppointmentUpdated"], Severity.Success);
            await LoadWeekAsync();
        }
    }

    private async Task ConfirmAppointment(AppointmentResponse apt)
    {
        try
        {
            // A null result shows nothing and skips the reload. Service exceptions become an error
            // snackbar.
            var result = await AppointmentService.ConfirmAsync(apt.Id);
            if (result is not null)
            {
                Snackbar.Add(L["AppointmentConfirmed"], Severity.Success);
                await LoadWeekAsync();
            }
        }
        catch (Exception ex)
        {
            Snackbar.Add(ex.Message, Severity.Error);
        }
    }

    private async Task CancelAppointmentSlot(AppointmentResponse apt)
    {
        var isRecurring = apt.IsRecurring;

        var parameters = new DialogParameters<Dialogs.CancelAppointmentDialog>
        {
            { d => d.Message, L["CancelAppointmentConfirm"] },
            { d => d.ShowSeriesOption, isRecurring }
        };
        var options = new DialogOptions { MaxWidth = MaxWidth.ExtraSmall, FullWidth = true };
        var dialog = await DialogService.ShowAsync<Dialogs.CancelAppointmentDialog>(
            L["CancelAppointment"], parameters, options);

        var result = await dialog.Result;
        // The dialog returns a string. The value "series" cancels the whole series, and any other
        // string cancels only this appointment. The series choice is offered only for recurring
        // appointments.
        if (result?.Data is string decision)
        {
            var cancelSeries = decision == "series";
            try
            {
                var success = await AppointmentService.CancelAsync(apt.Id, cancelSeries);
                if (success)
                {
                    Snackbar.Add(L["AppointmentCancelled"], Severity.Success);
                    await LoadWeekAsync();
                }
            }
            catch (Exception ex)
            {
                Snackbar.Add(ex.Message, Severity.Error);
            }
        }
    }

    // ── Date Helpers ──

    private DateOnly GetCurrentWeekStart()
    {
        var today = GetToday();
        // DayOfWeek counts Sunday as 0, so this is the number of days since Monday. Sunday gives
        // (0-1+7)%7 = 6 and Wednesday gives 2, so both map back to that week's Monday.
        var diff = ((int)today.DayOfWeek - 1 + 7) % 7;
        return today.AddDays(-diff);
    }

    private bool IsToday(DateOnly date) => date == GetToday();

    private DateOnly GetToday()
    {
        var tz = _userTimeZone ?? TimeZoneInfo.Local;
        // The current UTC instant is converted into the zone before the date is taken, so the date
        // near midnight follows the user, not the server.
        return DateOnly.FromDateTime(TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, tz));
    }

    /// <summary>
    /// Keeps only the calendar date and stamps it as UTC without converting. The grid passes it
    /// the local start time, so an appointment is filed under the day its card's time belongs to.
    /// </summary>
    private static DateTime StartOfDay(DateTime dt) =>
        new DateTime(dt.Year, dt.Month, dt.Day, 0, 0, 0, DateTimeKind.Utc);

    private static string GetDayStyle(bool isToday)
    {
        return $"font-weight: {(isToday ? "700" : "400")}";
    }

    /// <summary>
    /// Fixed abbreviations, not taken from the localizer; any value outside the seven named days
    /// falls back to the enum name.
    /// </summary>
    private static string GetDayName(DayOfWeek day) => day switch
    {
        DayOfWeek.Monday => "Seg",
        DayOfWeek.Tuesday => "Ter",
        DayOfWeek.Wednesday => "Qua",
        DayOfWeek.Thursday => "Qui",
        DayOfWeek.Friday => "Sex",
        DayOfWeek.Saturday => "Sáb",
        DayOfWeek.Sunday => "Dom",
        _ => day.ToString()
    };

    /// <summary>
    /// Any status not listed here gets the "scheduled" class.
    /// </summary>
    private static string GetStatusClass(AppointmentStatus s) => s switch
    {
        AppointmentStatus.Confirmed => "confirmed",
        AppointmentStatus.Cancelled => "cancelled",
        AppointmentStatus.Pending => "pending",
        _ => "scheduled"
    };

    private static bool IsOutOfWorkingHours(AppointmentResponse apt, ServiceProviderResponse provider)
    {
        // If either working-hours string fails to parse, the appointment is never flagged.
        if (!TimeSpan.TryParse(provider.WorkStartTime, CultureInfo.InvariantCulture, out var start) ||
            !TimeSpan.TryParse(provider.WorkEndTime, CultureInfo.InvariantCulture, out var end))
        {
            return false;
        }

        // Uses the machine's local zone through ToLocalTime, not _userTimeZone, because this
        // method is static.
        var localStart = apt.StartDateTime.ToLocalTime();
        var localEnd = apt.EndDateTime.ToLocalTime();
        var dayOfWeek = localStart.DayOfWeek;
        // An empty WorkDays list allows every day; otherwise an appointment starting on an
        // unlisted day is out of hours.
        if (provider.WorkDays.Length > 0 && !provider.WorkDays.Contains(dayOfWeek))
        {
            return true;
        }

        var timeStart = localStart.TimeOfDay;
        var timeEnd = localEnd.TimeOfDay;

        // Only times of day are compared. For example, with hours 09:00–18:00, an appointment from
        // 17:30 to 18:30 ends after 18:00 and is flagged.
        return timeStart < start || timeEnd > end;
    }
}
