/*
 * Shows a MudBlazor dialog for creating or editing an appointment, with its render tree built by
 * hand in C#. OnInitializedAsync fills private form fields from the parameters: an existing
 * appointment, a preselected date, or today in the user's time zone. Each input writes back into
 * its field through a ValueChanged callback, and BuildDialogContent reads those fields on every
 * render. SaveAsync validates the fields and joins date and time into one local DateTime. It then
 * calls the create or update path, which closes the dialog with the service result or leaves an
 * error in the alert. When a recurring series member is edited, a toggle picks between editing the
 * whole series and editing only this occurrence; the single-occurrence choice hides the recurrence
 * controls.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using Microsoft.Extensions.Localization;
using SendMessageManagerFrontend.Resources;
using SendMessageManagerFrontend.DTOs;
using SendMessageManagerFrontend.Services;

namespace SendMessageManagerFrontend.Dialogs;

/// <summary>
/// Written as a plain ComponentBase with a hand-built render tree, so every control, binding and
/// conditional block lives in BuildRenderTree and BuildDialogContent.
/// </summary>
public class AppointmentDialog : ComponentBase
{
    /// <summary>
    /// Cascaded by the enclosing MudBlazor dialog. Cancel and both save paths close the dialog
    /// through this instance.
    /// </summary>
    [CascadingParameter] private IMudDialogInstance MudDialog { get; set; } = default!;
    [Inject] private TimeZoneService TimeZoneService { get; set; } = default!;
    [Inject] private IStringLocalizer<Strings> L { get; set; } = default!;
    [Inject] private ISnackbar Snackbar { get; set; } = default!;
    [Inject] private IContactApi ContactApi { get; set; } = default!;
    [Inject] private AppointmentService AppointmentService { get; set; } = default!;

    /// <summary>
    /// These parameters are read once in OnInitializedAsync, because OnParametersSet is not
    /// overridden. Values that change after initialization never reach the form fields.
    /// </summary>
    [Parameter] public bool IsEditing { get; set; }
    [Parameter] public AppointmentResponse? ExistingAppointment { get; set; }
    [Parameter] public ServiceProviderResponse? SelectedProvider { get; set; }
    [Parameter] public DateOnly? PreselectedDate { get; set; }

    /// <summary>
    /// Working form state: the render methods read these fields and the inputs' ValueChanged
    /// callbacks write them.
    /// </summary>
    private ContactDto? _selectedContact;
    private ServiceProviderResponse? _selectedProvider;
    private DateTime? _selectedDate;
    /// <summary>
    /// Default start time of 09:00. It is kept unless an existing appointment supplies its own
    /// time.
    /// </summary>
    private TimeSpan? _startTimeSpan = new TimeSpan(9, 0, 0);
    /// <summary>
    /// Default of 45 minutes, inside the numeric field's 15–480 range and on its 15-minute step.
    /// </summary>
    private int _durationMinutes = 45;
    private string? _notes;
    private bool _isRecurring;
    /// <summary>
    /// True after "edit this occurrence" is chosen. It hides the recurrence controls and is sent as
    /// SingleOccurrenceOnly on update.
    /// </summary>
    private bool _singleOccurrence;
    private DateTime? _recurrenceEndDate;
    /// <summary>
    /// Holds days in click order rather than week order, because ToggleDay appends to the end.
    /// </summary>
    private List<DayOfWeek> _selectedDays = new();
    private string? _error;
    private bool _saving;
    /// <summary>
    /// Copy of IsEditing. The title text and SaveAsync's create/update choice read it.
    /// </summary>
    private bool _isEditing;
    /// <summary>
    /// Stays null until the await in OnInitializedAsync completes; GetNowInUserTimeZone falls back
    /// to the local zone while it is null.
    /// </summary>
    private TimeZoneInfo? _userTimeZone;

    /// <summary>
    /// Display order starts on Monday. In the DayOfWeek enum, Sunday is 0.
    /// </summary>
    private static readonly DayOfWeek[] _allDays =
    {
        DayOfWeek.Monday,
        DayOfWeek.Tuesday,
        DayOfWeek.Wednesday,
        DayOfWeek.Thursday,
        DayOfWeek.Friday,
        DayOfWeek.Saturday,
        DayOfWeek.Sunday,
    };

    /// <summary>
    /// Sequence numbers are literal per call site so that Blazor's diff can match frames between
    /// renders. Keep them constant and unique within each builder when adding controls.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudDialog>(0);
        builder.AddAttribute(1, "TitleContent", (RenderFragment)(title =>
        {
            title.OpenComponent<MudText>(2);
            title.AddComponentParameter(3, "Typo", Typo.h6);
            title.AddAttribute(4, "ChildContent", (RenderFragment)(text =>
                text.AddContent(5, (string)(_isEditing ? L["EditAppointment"] : L["NewAppointment"]))));
            title.CloseComponent();
        }));
        builder.AddAttribute(6, "DialogContent", (RenderFragment)(content =>
        {
            content.OpenComponent<MudStack>(7);
            content.AddComponentParameter(8, "Spacing", 3);
            // BuildDialogContent runs again on every render. Conditional blocks appear or vanish
            // as the fields change.
            content.AddAttribute(9, "ChildContent", (RenderFragment)BuildDialogContent);
            content.CloseComponent();
        }));
        builder.AddAttribute(133, "DialogActions", (RenderFragment)(actions =>
        {
            actions.OpenComponent<MudButton>(134);
            actions.AddComponentParameter(135, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Cancel));
            actions.AddAttribute(136, "ChildContent", (RenderFragment)(text =>
                text.AddContent(137, (string)L["Cancel"])));
            actions.CloseComponent();

            actions.OpenComponent<MudButton>(139);
            actions.AddComponentParameter(140, "Variant", Variant.Filled);
            actions.AddComponentParameter(141, "Color", Color.Primary);
            actions.AddComponentParameter(142, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, SaveAsync));
            // The button stays disabled while _saving is true, from just before the save awaits
            // until its finally block. A second click therefore cannot start a parallel save.
            actions.AddComponentParameter(143, "Disabled", _saving);
            actions.AddAttribute(144, "ChildContent", (RenderFragment)(text =>
                text.AddContent(145, (string)(_saving ? L["Saving"] : L["Save"]))));
            actions.CloseComponent();
        }));
        builder.CloseComponent();
    }

    private void BuildDialogContent(RenderTreeBuilder builder)
    {
        // The series/occurrence toggle shows only when all three hold: editing mode, an existing
        // appointment flagged recurring, and a SeriesMasterId present. A recurring appointment
        // without a master id gets no toggle.
        if (_isEditing && (ExistingAppointment?.IsRecurring ?? false)
            && ExistingAppointment?.SeriesMasterId.HasValue == true)
        {
            builder.OpenComponent<MudPaper>(10);
            builder.AddComponentParameter(11, "Class", "pa-3");
            builder.AddComponentParameter(12, "Style", "background:var(--mud-palette-background-gray);border-radius:8px");
            builder.AddAttribute(13, "ChildContent", (RenderFragment)(paper =>
            {
                paper.OpenComponent<MudText>(14);
                paper.AddComponentParameter(15, "Typo", Typo.subtitle2);
                paper.AddComponentParameter(16, "Class", "mb-2");
                paper.AddComponentParameter(17, "Color", Color.Secondary);
                paper.AddAttribute(18, "ChildContent", (RenderFragment)(text =>
                    text.AddContent(19, (string)L["EditMode"])));
                paper.CloseComponent();

                paper.OpenComponent<MudStack>(21);
                paper.AddComponentParameter(22, "Row", true);
                paper.AddComponentParameter(23, "Spacing", 2);
                paper.AddAttribute(24, "ChildContent", (RenderFragment)(stack =>
                {
                    stack.OpenComponent<MudButton>(25);
                    // Both buttons read _singleOccurrence, so exactly one of them is filled, and
                    // that one marks the current choice.
                    stack.AddComponentParameter(26, "Variant", !_singleOccurrence ? Variant.Filled : Variant.Outlined);
                    stack.AddComponentParameter(27, "Color", Color.Primary);
                    stack.AddComponentParameter(28, "Size", Size.Small);
                    stack.AddComponentParameter(29, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, SelectSeriesEdit));
                    stack.AddAttribute(30, "ChildContent", (RenderFragment)(text =>
                        text.AddContent(31, (string)L["EditSeries"])));
                    stack.CloseComponent();

                    stack.OpenComponent<MudButton>(33);
                    stack.AddComponentParameter(34, "Variant", _singleOccurrence ? Variant.Filled : Variant.Outlined);
                    stack.AddComponentParameter(35, "Color", Color.Primary);
                    stack.AddComponentParameter(36, "Size", Size.Small);
                    stack.AddComponentParameter(37, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, SelectSingleEdit));
                    stack.AddAttribute(38, "ChildContent", (RenderFragment)(text =>
                        text.AddContent(39, (string)L["EditThisOccurrence"])));
                    stack.CloseComponent();
                }));
                paper.CloseComponent();
            }));
            builder.CloseComponent();
        }

        builder.OpenComponent<MudAutocomplete<ServiceProviderResponse>>(40);
        builder.AddComponentParameter(41, "Label", (string)L["ServiceProvider"]);
        // MudAutocomplete calls SearchProvidersAsync with the typed text and shows the returned
        // list.
        builder.AddComponentParameter(42, "SearchFunc",
            new Func<string, CancellationToken, Task<IEnumerable<ServiceProviderResponse>>>(SearchProvidersAsync));
        // The null check covers a cleared selection, which renders as empty text.
        builder.AddComponentParameter(43, "ToStringFunc",
            new Func<ServiceProviderResponse, string>(p => p is null ? "" : p.Name));
        builder.AddComponentParameter(44, "Clearable", true);
        // Clearing the text resets the value to null, which SaveAsync later rejects with its
        // provider message.
        builder.AddComponentParameter(45, "ResetValueOnEmptyText", true);
        builder.AddComponentParameter(46, "CoerceText", false);
        builder.AddComponentParameter(47, "AdornmentIcon", Icons.Material.Filled.Person);
        builder.AddComponentParameter(48, "AdornmentColor", Color.Primary);
        builder.AddComponentParameter(49, "Value", _selectedProvider);
        // The callback is created with this as receiver, so the component re-renders after
        // _selectedProvider changes.
        builder.AddComponentParameter(50, "ValueChanged",
            EventCallback.Factory.Create<ServiceProviderResponse>(this, value => { _selectedProvider = value; }));
        builder.CloseComponent();

        builder.OpenComponent<MudAutocomplete<ContactDto>>(52);
        builder.AddComponentParameter(53, "Label", (string)L["Contact"]);
        builder.AddComponentParameter(54, "SearchFunc",
            new Func<string, CancellationToken, Task<IEnumerable<ContactDto>>>(SearchContactsAsync));
        builder.AddComponentParameter(55, "ToStringFunc",
            new Func<ContactDto, string>(c => c is null ? "" : c.Name + " - " + c.PhoneNumber));
        builder.AddComponentParameter(56, "Clearable", true);
        builder.AddComponentParameter(57, "ResetValueOnEmptyText", true);
        builder.AddComponentParameter(58, "CoerceText", false);
        builder.AddComponentParameter(59, "AdornmentIcon", Icons.Material.Filled.Search);
        builder.AddComponentParameter(60, "AdornmentColor", Color.Primary);
        builder.AddComponentParameter(61, "Value", _selectedContact);
        builder.AddComponentParameter(62, "ValueChanged",
            EventCallback.Factory.Create<ContactDto>(this, value => { _selectedContact = value; }));
        builder.CloseComponent();

        builder.OpenComponent<MudGrid>(64);
        builder.AddAttribute(65, "ChildContent", (RenderFragment)(grid =>
        {
            grid.OpenComponent<MudItem>(66);
            grid.AddComponentParameter(67, "xs", 6);
            grid.AddAttribute(68, "ChildContent", (RenderFragment)(item =>
            {
                // Only the year, month and day of _selectedDate are used on save; the time of day
                // comes from the separate time picker.
                item.OpenComponent<MudDatePicker>(69);
                item.AddComponentParameter(70, "Label", (string)L["Date"]);
                item.AddComponentParameter(71, "DateFormat", "dd/MM/yyyy");
                item.AddComponentParameter(72, "Date", _selectedDate);
                item.AddComponentParameter(73, "DateChanged",
                    EventCallback.Factory.Create<DateTime?>(this, value => { _selectedDate = value; }));
                item.CloseComponent();
            }));
            grid.CloseComponent();

            grid.OpenComponent<MudItem>(75);
            grid.AddComponentParameter(76, "xs", 3);
            grid.AddAttribute(77, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<MudTimePicker>(78);
                item.AddComponentParameter(79, "Label", (string)L["StartTime"]);
                item.AddComponentParameter(80, "TimeFormat", "HH:mm");
                item.AddComponentParameter(81, "Time", _startTimeSpan);
                item.AddComponentParameter(82, "TimeChanged",
                    EventCallback.Factory.Create<TimeSpan?>(this, value => { _startTimeSpan = value; }));
                item.CloseComponent();
            }));
            grid.CloseComponent();

            grid.OpenComponent<MudItem>(84);
            grid.AddComponentParameter(85, "xs", 3);
            grid.AddAttribute(86, "ChildContent", (RenderFragment)(item =>
            {
                // The bounds allow durations from 15 to 480 minutes in 15-minute steps.
                item.OpenComponent<MudNumericField<int>>(87);
                item.AddComponentParameter(88, "Label", (string)L["DurationMin"]);
                item.AddComponentParameter(89, "Min", 15);
                item.AddComponentParameter(90, "Max", 480);
                item.AddComponentParameter(91, "Step", 15);
                item.AddComponentParameter(92, "Value", _durationMinutes);
                item.AddComponentParameter(93, "ValueChanged",
                    EventCallback.Factory.Create<int>(this, value => { _durationMinutes = value; }));
                item.CloseComponent();
            }));
            grid.CloseComponent();
        }));
        builder.CloseComponent();

        builder.OpenComponent<MudTextField<string>>(95);
        builder.AddComponentParameter(96, "Label", (string)L["Notes"]);
        builder.AddComponentParameter(97, "Lines", 2);
        builder.AddComponentParameter(98, "Value", _notes);
        builder.AddComponentParameter(99, "ValueChanged",
            EventCallback.Factory.Create<string>(this, value => { _notes = value; }));
        builder.CloseComponent();

        // The switch is hidden in single-occurrence mode, and SelectSingleEdit has already set
        // _isRecurring to false.
        if (!_singleOccurrence)
        {
            builder.OpenComponent<MudSwitch<bool>>(100);
            builder.AddComponentParameter(101, "Value", _isRecurring);
            builder.AddComponentParameter(102, "ValueChanged", EventCallback.Factory.Create<bool>(this, OnRecurringChanged));
            builder.AddComponentParameter(103, "Label", (string)L["RecurringAppointment"]);
            builder.AddComponentParameter(104, "Color", Color.Primary);
            builder.CloseComponent();
        }

        if (_isRecurring && !_singleOccurrence)
        {
            builder.OpenComponent<MudText>(105);
            builder.AddComponentParameter(106, "Typo", Typo.caption);
            builder.AddComponentParameter(107, "Color", Color.Secondary);
            builder.AddAttribute(108, "ChildContent", (RenderFragment)(text =>
                text.AddContent(109, (string)L["RecurringDaysLabel"])));
            builder.CloseComponent();

            builder.OpenComponent<MudStack>(111);
            builder.AddComponentParameter(112, "Row", true);
            builder.AddComponentParameter(113, "Spacing", 2);
            builder.AddAttribute(114, "ChildContent", (RenderFragment)(stack =>
            {
                // Every chip uses the same sequence numbers inside the loop, so Blazor pairs chips
                // between renders by position in _allDays.
                foreach (var day in _allDays)
                {
                    var selected = _selectedDays.Contains(day);
                    stack.OpenComponent<MudChip<DayOfWeek>>(115);
                    stack.AddComponentParameter(116, "Value", day);
                    stack.AddComponentParameter(117, "Text", GetShortDayName(day));
                    stack.AddComponentParameter(118, "Variant", selected ? Variant.Filled : Variant.Outlined);
                    stack.AddComponentParameter(119, "Color", selected ? Color.Primary : Color.Default);
                    stack.AddComponentParameter(120, "Style", "min-width:44px;padding:6px 10px;cursor:pointer");
                    // Each foreach iteration gets its own copy of day, so each chip's lambda
                    // toggles its own weekday. The EventCallback then re-renders the chip colours.
                    stack.AddComponentParameter(121, "OnClick",
                        EventCallback.Factory.Create<MouseEventArgs>(this, () => ToggleDay(day)));
                    stack.CloseComponent();
                }
            }));
            builder.CloseComponent();

            builder.OpenComponent<MudDatePicker>(122);
            builder.AddComponentParameter(123, "Label", (string)L["RecurrenceEndDate"]);
            builder.AddComponentParameter(124, "Clearable", true);
            builder.AddComponentParameter(125, "HelperText", (string)L["RecurrenceEndDateHelp"]);
            builder.AddComponentParameter(126, "DateFormat", "dd/MM/yyyy");
            builder.AddComponentParameter(127, "Date", _recurrenceEndDate);
            builder.AddComponentParameter(128, "DateChanged",
                EventCallback.Factory.Create<DateTime?>(this, value => { _recurrenceEndDate = value; }));
            builder.CloseComponent();
        }

        // The alert shows whichever message the last SaveAsync, create or update attempt left in
        // _error.
        if (!string.IsNullOrEmpty(_error))
        {
            builder.OpenComponent<MudAlert>(129);
            builder.AddComponentParameter(130, "Severity", Severity.Error);
            builder.AddAttribute(131, "ChildContent", (RenderFragment)(alert =>
                alert.AddContent(132, _error)));
            builder.CloseComponent();
        }
    }

    /// <summary>
    /// Fields assigned before the await are already set when Blazor renders while the time zone
    /// lookup is pending. Those include the title's editing flag and the provider.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        _isEditing = IsEditing;
        _selectedProvider = SelectedProvider;
        _userTimeZone = await TimeZoneService.GetUserTimeZoneAsync();

        if (ExistingAppointment is not null)
        {
            // ToLocalTime converts with the runtime's local time zone, not with _userTimeZone.
            var localStart = ExistingAppointment.StartDateTime.ToLocalTime();
            var localDate = localStart.Date;
            // Rebuilt at local midnight. For example, a local start of 14:30 on a given day
            // becomes that day at 00:00, and 14:30 goes to _startTimeSpan.
            _selectedDate = new DateTime(localDate.Year, localDate.Month,
                localDate.Day, 0, 0, 0, DateTimeKind.Local);
            // TimeOfDay may carry seconds. SaveAsync keeps only hours and minutes, so 14:30:45 is
            // saved as 14:30.
            _startTimeSpan = localStart.TimeOfDay;
            _durationMinutes = ExistingAppointment.DurationMinutes;
            _notes = ExistingAppointment.Notes;
            _isRecurring = ExistingAppointment.IsRecurring;
            _singleOccurrence = false;
            // An empty or null DaysOfWeek leaves the list empty. OnRecurringChanged can then seed
            // it when recurrence is switched on.
            if (ExistingAppointment.DaysOfWeek is { Length: > 0 })
                _selectedDays = ExistingAppointment.DaysOfWeek.ToList();
            // Built only from the appointment's provider id and name; the remaining constructor
            // arguments are fixed values. Setting it gives the autocomplete a value whose text
            // shows the provider's name.
            _selectedProvider = new ServiceProviderResponse(ExistingAppointment.ProviderId, ExistingAppointment.ProviderName, "", true, default, null, "55",
                null, null, false, [], null, null);
            // Built only from the contact id and name, which is enough for SaveAsync, since it
            // reads only the Id.
            _selectedContact = new ContactDto(ExistingAppointment.ContactId, "", ExistingAppointment.ContactName, null, null, false, false, false,
                null, null, false, null, null, [], null, null, null, null, null, default, null, "");
        }
        else if (PreselectedDate.HasValue)
        {
            // A DateOnly has no time part, so it becomes local midnight of that day.
            var d = PreselectedDate.Value;
            _selectedDate = new DateTime(d.Year, d.Month, d.Day, 0, 0, 0, DateTimeKind.Local);
        }
        else
        {
            // Today is taken in the user's zone. For example, 01:30 UTC in a zone at UTC-3 is
            // 22:30 of the previous day, so the form starts on the previous day.
            var now = GetNowInUserTimeZone();
            _selectedDate = new DateTime(now.Year, now.Month, now.Day, 0, 0, 0, DateTimeKind.Local);
        }
    }

    /// <summary>
    /// Turns the current UTC instant into wall-clock time in _userTimeZone, or in the runtime's
    /// local zone if none was loaded.
    /// </summary>
    private DateTime GetNowInUserTimeZone()
    {
        var tz = _userTimeZone ?? TimeZoneInfo.Local;
        return TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, tz);
    }

    /// <summary>
    /// Switching recurrence on with no days chosen seeds the weekday of the selected date; a
    /// Wednesday date preselects the Wednesday chip. Switching off leaves _selectedDays as they
    /// are.
    /// </summary>
    private void OnRecurringChanged(bool value)
    {
        _isRecurring = value;
        if (value && _selectedDate.HasValue && _selectedDays.Count == 0)
            _selectedDays.Add(_selectedDate.Value.DayOfWeek);
        StateHasChanged();
    }

    private void SelectSeriesEdit()
    {
        _singleOccurrence = false;
        StateHasChanged();
    }

    /// <summary>
    /// Choosing one occurrence also clears _isRecurring, so the update request describes a single,
    /// non-recurring change.
    /// </summary>
    private void SelectSingleEdit()
    {
        _singleOccurrence = true;
        _isRecurring = false;
        StateHasChanged();
    }

    /// <summary>
    /// Blank or whitespace text returns no results without calling the API. Any exception, failed
    /// status or missing content also yields an empty list, so errors look like "no matches".
    /// </summary>
    private async Task<IEnumerable<ContactDto>> SearchContactsAsync(string? searchText, CancellationToken ct)
    {
        if (string.IsNullOrWhiteSpace(searchText))
            return Enumerable.Empty<ContactDto>();

        try
        {
            var response = await ContactApi.GetContactsAsync(searchText, null, null, 1, 20);
            return response.IsSuccessStatusCode && response.Content is not null
                ? response.Content.Contacts
                : Enumerable.Empty<ContactDto>();
        }
        catch
        {
            return Enumerable.Empty<ContactDto>();
        }
    }

    /// <summary>
    /// Blank text returns the whole list, so opening the dropdown shows every provider. Otherwise
    /// names are filtered client-side by a case-insensitive substring match. The full list is
    /// requested from AppointmentService on each search.
    /// </summary>
    private async Task<IEnumerable<ServiceProviderResponse>> SearchProvidersAsync(string? searchText, CancellationToken ct)
    {
        try
        {
            var all = await AppointmentService.GetServiceProvidersAsync();
            if (string.IsNullOrWhiteSpace(searchText))
                return all;
            return all.Where(p => p.Name.Contains(searchText, StringComparison.OrdinalIgnoreCase));
        }
        catch
        {
            return Enumerable.Empty<ServiceProviderResponse>();
        }
    }

    /// <summary>
    /// The Contains check means a day is added once and removed once, so toggling never creates
    /// duplicates.
    /// </summary>
    private void ToggleDay(DayOfWeek day)
    {
        if (_selectedDays.Contains(day))
            _selectedDays.Remove(day);
        else
            _selectedDays.Add(day);
    }

    /// <summary>
    /// Checks run in the order contact, provider, date, and stop at the first one missing. These
    /// messages are hard-coded rather than taken from the localizer.
    /// </summary>
    private async Task SaveAsync()
    {
        _error = null;
        if (_selectedContact is null) { _error = "Selecione um contato."; return; }
        if (_selectedProvider is null) { _error = "Selecione um prestador."; return; }
        if (_selectedDate is null) { _error = "Informe uma data."; return; }

        // A cleared time picker falls back to 09:00. Seconds are dropped by building the TimeOnly
        // from hours and minutes only.
        var timeOnly = _startTimeSpan.HasValue
            ? new TimeOnly(_startTimeSpan.Value.Hours, _startTimeSpan.Value.Minutes)
            : new TimeOnly(9, 0);
        var dateVal = _selectedDate.Value;
        // The start is marked with DateTimeKind.Local and has zero seconds.
        var startDt = new DateTime(dateVal.Year, dateVal.Month, dateVal.Day,
            timeOnly.Hour, timeOnly.Minute, 0, DateTimeKind.Local);

        // Setting _saving and re-rendering before the await shows the disabled "saving" button
        // while the request runs.
        _saving = true;
        StateHasChanged();

        try
        {
            // Only the calendar day of the end date is sent; its time part is discarded.
            DateOnly? recurEnd = _recurrenceEndDate.HasValue
                ? DateOnly.FromDateTime(_recurrenceEndDate.Value) : null;

            // Updating needs both editing mode and an existing appointment. IsEditing without
            // ExistingAppointment falls through to create.
            if (_isEditing && ExistingAppointment is not null)
                await UpdateAppointmentAsync(ExistingAppointment.Id, _selectedContact.Id,
                    _selectedProvider.Id, startDt, recurEnd);
            else
                await CreateAppointmentAsync(_selectedContact.Id, _selectedProvider.Id,
                    startDt, recurEnd);
        }
        catch (Exception ex)
        {
            // Any exception from the create or update path appears as its message in the alert,
            // and the dialog stays open for another attempt.
            _error = ex.Message;
        }
        finally
        {
            // Resetting in finally re-enables the save button whether the save succeeded, returned
            // null or threw.
            _saving = false;
            StateHasChanged();
        }
    }

    private void Cancel() => MudDialog.Cancel();

    /// <summary>
    /// Short labels for the weekday chips. The default arm covers values outside the seven defined
    /// days.
    /// </summary>
    private static string GetShortDayName(DayOfWeek day) => day switch
    {
        DayOfWeek.Monday => "Seg",
        DayOfWeek.Tuesday => "Ter",
        DayOfWeek.Wednesday => "Qua",
        DayOfWeek.Thursday => "Qui",
        DayOfWeek.Friday => "Sex",
        DayOfWeek.Saturday => "Sáb",
        DayOfWeek.Sunday => "Dom",
        _ => day.ToString(),
    };

    /// <summary>
    /// Copies the current form state into an update request, and an empty day list is sent as null.
    /// A non-null result closes the dialog with Ok carrying that result. A null result leaves the
    /// dialog open with a hard-coded error.
    /// </summary>
    private async Task UpdateAppointmentAsync(Guid appointmentId, Guid contactId,
        Guid providerId, DateTime startDt, DateOnly? recurrenceEnd)
    {
        var request = new UpdateAppointmentRequest
        {
            ContactId = contactId,
            ProviderId = providerId,
            Notes = _notes,
            StartDateTime = startDt,
            DurationMinutes = _durationMinutes,
            IsRecurring = _isRecurring,
            SingleOccurrenceOnly = _singleOccurrence,
            DaysOfWeek = _selectedDays.Count > 0 ? _selectedDays.ToArray() : null,
            RecurrenceEndDate = recurrenceEnd,
        };
        var result = await AppointmentService.UpdateAsync(appointmentId, request);
        if (result is not null)
            MudDialog.Close(DialogResult.Ok(result));
        else
            _error = "Erro ao atualizar o atendimento.";
    }

    /// <summary>
    /// Same flow as the update path, but the request has no SingleOccurrenceOnly flag. A non-null
    /// result closes the dialog with Ok, and null leaves an error message in the alert.
    /// </summary>
    private async Task CreateAppointmentAsync(Guid contactId, Guid providerId,
        DateTime startDt, DateOnly? recurrenceEnd)
    {
        var request = new CreateAppointmentRequest
        {
            ContactId = contactId,
            ProviderId = providerId,
            Notes = _notes,
            StartDateTime = startDt,
            DurationMinutes = _durationMinutes,
            IsRecurring = _isRecurring,
            DaysOfWeek = _selectedDays.Count > 0 ? _selectedDays.ToArray() : null,
            RecurrenceEndDate = recurrenceEnd,
        };
        var result = await AppointmentService.CreateAsync(request);
        if (result is not null)
            MudDialog.Close(DialogResult.Ok(result));
        else
            _error = "Erro ao criar o atendimento.";
    }
}
