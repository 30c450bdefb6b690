/*
 * Renders a MudBlazor dialog form for creating or editing a service provider, with the UI built by
 * hand in BuildRenderTree. The opener's parameters are copied once in OnInitialized into private
 * fields. The inputs write back into those fields through ValueChanged callbacks, and each
 * callback re-renders the dialog. SaveAsync checks the name and specialty, normalizes the phone,
 * dial code and times into an UpsertServiceProviderRequest, and sends it to AppointmentService as
 * an update or a create. A non-null result closes the dialog with Ok(true); otherwise an error
 * alert is shown, and Cancel closes the dialog without a result.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using MudBlazor;
using SendMessageManagerFrontend.DTOs;
using SendMessageManagerFrontend.Resources;
using SendMessageManagerFrontend.Services;

namespace SendMessageManagerFrontend.Dialogs;

public class ServiceProviderDialog : ComponentBase
{
    /// <summary>
    /// Supplied by the enclosing MudBlazor dialog host; SaveAsync and Cancel close the dialog
    /// through it.
    /// </summary>
    [CascadingParameter] private IMudDialogInstance MudDialog { get; set; } = null!;
    [Inject] private IStringLocalizer<Strings> L { get; set; } = null!;
    [Inject] private ISnackbar Snackbar { get; set; } = null!;
    [Inject] private AppointmentService AppointmentService { get; set; } = null!;

    /// <summary>
    /// The parameters are read once in OnInitialized and copied into the private fields below, so
    /// changes the opener makes to them afterwards do not reach the form.
    /// </summary>
    [Parameter] public bool IsEditing { get; set; }
    [Parameter] public Guid? ProviderId { get; set; }
    [Parameter] public string ProviderName { get; set; } = "";
    [Parameter] public string ProviderSpecialty { get; set; } = "";
    [Parameter] public string ProviderCountryIsoCode { get; set; } = "BR";
    [Parameter] public string? ProviderPhone { get; set; }
    /// <summary>
    /// Time parameters are text parsed with the invariant culture, such as "08:30"; a null, blank
    /// or unparsable value leaves the field's default in place.
    /// </summary>
    [Parameter] public string? ProviderWorkStartTime { get; set; }
    [Parameter] public string? ProviderWorkEndTime { get; set; }
    /// <summary>
    /// An empty array makes the form start with Monday through Friday selected.
    /// </summary>
    [Parameter] public DayOfWeek[] ProviderWorkDays { get; set; } = Array.Empty<DayOfWeek>();
    [Parameter] public bool ProviderEnableMorningSummary { get; set; }
    [Parameter] public string? ProviderLunchStartTime { get; set; }
    [Parameter] public string? ProviderLunchEndTime { get; set; }

    /// <summary>
    /// Editable copies of the parameters; the inputs bind to these, and SaveAsync builds its
    /// request only from these.
    /// </summary>
    private string _name = "";
    private string _specialty = "";
    private string _countryIsoCode = "BR";
    private string _phoneNumber = "";
    /// <summary>
    /// 08:00 and 18:00 are shown when no usable work time is passed in; the lunch times have no
    /// default and stay null.
    /// </summary>
    private TimeSpan? _workStartTime = new(8, 0, 0);
    private TimeSpan? _workEndTime = new(18, 0, 0);
    /// <summary>
    /// Holds days in the order they were selected rather than in week order, and that order is sent
    /// as-is in the request.
    /// </summary>
    private List<DayOfWeek> _workDays = new();
    private TimeSpan? _lunchStartTime;
    private TimeSpan? _lunchEndTime;
    private bool _enableMorningSummary;
    private bool _isEditing;
    /// <summary>
    /// True while a save is in progress; it disables the Save button and swaps its label.
    /// </summary>
    private bool _saving;
    /// <summary>
    /// When non-empty, an error alert is shown under the form; SaveAsync sets it on validation or
    /// save failures and clears it when a save starts.
    /// </summary>
    private string? _error;

    /// <summary>
    /// Built once when the class is first used, pairing each country with its flag emoji; it feeds
    /// both the country options and the dial code lookup in SaveAsync.
    /// </summary>
    private static readonly (string Code, string Name, string DialCode, string Flag)[] _countries =
        CountryHelper.Countries.Select(c =>
            (c.Code, c.Name, c.DialCode, CountryHelper.CountryFlagEmoji(c.Code))).ToArray();

    /// <summary>
    /// Each sequence number must be a literal tied to its position in this code, the same on every
    /// render and on every pass of the loops below, because Blazor's diffing pairs old and new
    /// frames by these numbers.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudDialog>(0);
        builder.AddAttribute(1, "TitleContent", (RenderFragment)(title =>
        {
            title.OpenComponent<MudText>(2);
            title.AddComponentParameter(3, "Typo", Typo.h6);
            // The title switches between the edit and new labels based on the mode copied at
            // initialization.
            title.AddAttribute(4, "ChildContent", (RenderFragment)(text =>
                text.AddContent(5, (string)(_isEditing ? L["EditServiceProvider"] : L["NewServiceProvider"]))));
            title.CloseComponent();
        }));

        builder.AddAttribute(6, "DialogContent", (RenderFragment)(content =>
        {
            content.OpenComponent<MudStack>(7);
            content.AddComponentParameter(8, "Spacing", 3);
            content.AddAttribute(9, "ChildContent", (RenderFragment)(stack =>
            {
                stack.OpenComponent<MudTextField<string>>(10);
                stack.AddComponentParameter(11, "Label", (string)L["Name"]);
                stack.AddComponentParameter(12, "Required", true);
                stack.AddComponentParameter(13, "Value", _name);
                // Each ValueChanged callback is created with this component as receiver, so Blazor
                // re-renders the dialog after the field is updated; that keeps Value in step with
                // what the user typed.
                stack.AddComponentParameter(14, "ValueChanged",
                    EventCallback.Factory.Create<string>(this, (string value) => _name = value));
                stack.CloseComponent();

                stack.OpenComponent<MudTextField<string>>(16);
                stack.AddComponentParameter(17, "Label", (string)L["Specialty"]);
                stack.AddComponentParameter(18, "Required", true);
                stack.AddComponentParameter(19, "Value", _specialty);
                stack.AddComponentParameter(20, "ValueChanged",
                    EventCallback.Factory.Create<string>(this, (string value) => _specialty = value));
                stack.CloseComponent();

                stack.OpenComponent<MudGrid>(22);
                stack.AddAttribute(23, "ChildContent", (RenderFragment)(grid =>
                {
                    grid.OpenComponent<MudItem>(24);
                    grid.AddComponentParameter(25, "xs", 4);
                    grid.AddAttribute(26, "ChildContent", (RenderFragment)(item =>
                    {
                        item.OpenComponent<MudSelect<string>>(27);
                        item.AddComponentParameter(28, "Label", (string)L["Country"]);
                        item.AddComponentParameter(29, "AnchorOrigin", Origin.BottomCenter);
                        item.AddComponentParameter(30, "Value", _countryIsoCode);
                        item.AddComponentParameter(31, "ValueChanged",
                            EventCallback.Factory.Create<string>(this, (string value) => _countryIsoCode = value));
                        item.AddAttribute(32, "ChildContent", (RenderFragment)(select =>
                        {
                            // One option per country; its value is the ISO code that ends up in
                            // _countryIsoCode.
                            foreach (var country in _countries)
                            {
                                select.OpenComponent<MudSelectItem<string>>(33);
                                select.AddComponentParameter(34, "Value", country.Code);
                                select.AddAttribute(35, "ChildContent", (RenderFragment)(option =>
                                {
                                    // The flag is added as a MarkupString, so it is written as raw
                                    // markup rather than as encoded text.
                                    option.AddContent(36, (MarkupString)country.Flag);
                                    option.AddContent(37, " ");
                                    option.AddContent(38, country.Name);
                                    option.AddContent(39, " (");
                                    option.AddContent(40, country.DialCode);
                                    option.AddContent(41, ")");
                                }));
                                select.CloseComponent();
                            }
                        }));
                        item.CloseComponent();
                    }));
                    grid.CloseComponent();

                    grid.OpenComponent<MudItem>(43);
                    grid.AddComponentParameter(44, "xs", 8);
                    grid.AddAttribute(45, "ChildContent", (RenderFragment)(item =>
                    {
                        item.OpenComponent<MudTextField<string>>(46);
                        item.AddComponentParameter(47, "Label", (string)L["Phone"]);
                        item.AddComponentParameter(48, "Variant", Variant.Outlined);
                        item.AddComponentParameter(49, "Value", _phoneNumber);
                        item.AddComponentParameter(50, "ValueChanged",
                            EventCallback.Factory.Create<string>(this, (string value) => _phoneNumber = value));
                        item.CloseComponent();
                    }));
                    grid.CloseComponent();
                }));
                stack.CloseComponent();

                stack.OpenComponent<MudText>(52);
                stack.AddComponentParameter(53, "Typo", Typo.subtitle2);
                stack.AddComponentParameter(54, "Style", "font-weight:600");
                stack.AddAttribute(55, "ChildContent", (RenderFragment)(text =>
                    text.AddContent(56, (string)L["WorkingHours"])));
                stack.CloseComponent();

                stack.OpenComponent<MudGrid>(58);
                stack.AddAttribute(59, "ChildContent", (RenderFragment)(grid =>
                {
                    grid.OpenComponent<MudItem>(60);
                    grid.AddComponentParameter(61, "xs", 6);
                    grid.AddAttribute(62, "ChildContent", (RenderFragment)(item =>
                    {
                        item.OpenComponent<MudTimePicker>(63);
                        item.AddComponentParameter(64, "Label", (string)L["WorkStartTime"]);
                        item.AddComponentParameter(65, "TimeFormat", "HH:mm");
                        item.AddComponentParameter(66, "Time", _workStartTime);
                        item.AddComponentParameter(67, "TimeChanged",
                            EventCallback.Factory.Create<TimeSpan?>(this, (TimeSpan? value) => _workStartTime = value));
                        item.CloseComponent();
                    }));
                    grid.CloseComponent();

                    grid.OpenComponent<MudItem>(69);
                    grid.AddComponentParameter(70, "xs", 6);
                    grid.AddAttribute(71, "ChildContent", (RenderFragment)(item =>
                    {
                        item.OpenComponent<MudTimePicker>(72);
                        item.AddComponentParameter(73, "Label", (string)L["WorkEndTime"]);
                        item.AddComponentParameter(74, "TimeFormat", "HH:mm");
                        item.AddComponentParameter(75, "Time", _workEndTime);
                        item.AddComponentParameter(76, "TimeChanged",
                            EventCallback.Factory.Create<TimeSpan?>(this, (TimeSpan? value) => _workEndTime = value));
                        item.CloseComponent();
                    }));
                    grid.CloseComponent();
                }));
                stack.CloseComponent();

                stack.OpenComponent<MudText>(78);
                stack.AddComponentParameter(79, "Typo", Typo.subtitle2);
                stack.AddComponentParameter(80, "Style", "font-weight:600");
                stack.AddAttribute(81, "ChildContent", (RenderFragment)(text =>
                    text.AddContent(82, (string)L["WorkDays"])));
                stack.CloseComponent();

                stack.OpenComponent<MudStack>(84);
                stack.AddComponentParameter(85, "Row", true);
                stack.AddComponentParameter(86, "Spacing", 1);
                stack.AddComponentParameter(87, "Wrap", Wrap.Wrap);
                stack.AddAttribute(88, "ChildContent", (RenderFragment)(days =>
                {
                    // Casting 0 to 6 to DayOfWeek puts Sunday first, since Sunday is 0 in the
                    // enum, so the chips run Dom, Seg, and so on up to Sáb.
                    for (int i = 0; i < 7; i++)
                    {
                        // Copied into a loop-local so each chip's click lambda captures its own
                        // day; capturing i would make every chip use the value i holds after the
                        // loop, which is 7.
                        var day = (DayOfWeek)i;
                        // Selection is recomputed on each render from _workDays, so after
                        // ToggleWorkDay the re-render flips the chip between filled primary and
                        // outlined default.
                        bool selected = _workDays.Contains(day);
                        days.OpenComponent<MudChip<string>>(89);
                        days.AddComponentParameter(90, "OnClick",
                            EventCallback.Factory.Create<MouseEventArgs>(this, () => ToggleWorkDay(day)));
                        days.AddComponentParameter(91, "Variant", selected ? Variant.Filled : Variant.Outlined);
                        days.AddComponentParameter(92, "Color", selected ? Color.Primary : Color.Default);
                        days.AddComponentParameter(93, "Size", Size.Small);
                        days.AddAttribute(94, "ChildContent", (RenderFragment)(chip =>
                            chip.AddContent(95, GetDayShortName(day))));
                        days.CloseComponent();
                    }
                }));
                stack.CloseComponent();

                stack.OpenComponent<MudText>(97);
                stack.AddComponentParameter(98, "Typo", Typo.subtitle2);
                stack.AddComponentParameter(99, "Style", "font-weight:600;margin-top:16px;");
                stack.AddAttribute(100, "ChildContent", (RenderFragment)(text =>
                    text.AddContent(101, "Intervalo (opcional)")));
                stack.CloseComponent();

                stack.OpenComponent<MudGrid>(103);
                stack.AddAttribute(104, "ChildContent", (RenderFragment)(grid =>
                {
                    grid.OpenComponent<MudItem>(105);
                    grid.AddComponentParameter(106, "xs", 6);
                    grid.AddAttribute(107, "ChildContent", (RenderFragment)(item =>
                    {
                        item.OpenComponent<MudTimePicker>(108);
                        item.AddComponentParameter(109, "Label", "Início");
                        item.AddComponentParameter(110, "TimeFormat", "HH:mm");
                        item.AddComponentParameter(111, "Time", _lunchStartTime);
                        item.AddComponentParameter(112, "TimeChanged",
                            EventCallback.Factory.Create<TimeSpan?>(this, (TimeSpan? value) => _lunchStartTime = value));
                        item.CloseComponent();
                    }));
                    grid.CloseComponent();

                    grid.OpenComponent<MudItem>(114);
                    grid.AddComponentParameter(115, "xs", 6);
                    grid.AddAttribute(116, "ChildContent", (RenderFragment)(item =>
                    {
                        item.OpenComponent<MudTimePicker>(117);
                        item.AddComponentParameter(118, "Label", "Fim");
                        item.AddComponentParameter(119, "TimeFormat", "HH:mm");
                        item.AddComponentParameter(120, "Time", _lunchEndTime);
                        item.AddComponentParameter(121, "TimeChanged",
                            EventCallback.Factory.Create<TimeSpan?>(this, (TimeSpan? value) => _lunchEndTime = value));
                        item.CloseComponent();
                    }));
                    grid.CloseComponent();
                }));
                stack.CloseComponent();

                stack.OpenComponent<MudSwitch<bool>>(123);
                stack.AddComponentParameter(124, "Label", (string)L["EnableMorningSummary"]);
                stack.AddComponentParameter(125, "Color", Color.Primary);
                stack.AddComponentParameter(126, "Value", _enableMorningSummary);
                stack.AddComponentParameter(127, "ValueChanged",
                    EventCallback.Factory.Create<bool>(this, (bool value) => _enableMorningSummary = value));
                stack.CloseComponent();

                // The alert appears only when _error has text; an empty string hides it just as
                // null does.
                if (!string.IsNullOrEmpty(_error))
                {
                    stack.OpenComponent<MudAlert>(128);
                    stack.AddComponentParameter(129, "Severity", Severity.Error);
                    stack.AddAttribute(130, "ChildContent", (RenderFragment)(alert =>
                        alert.AddContent(131, _error)));
                    stack.CloseComponent();
                }
            }));
            content.CloseComponent();
        }));

        builder.AddAttribute(132, "DialogActions", (RenderFragment)(actions =>
        {
            actions.OpenComponent<MudButton>(133);
            actions.AddComponentParameter(134, "OnClick",
                EventCallback.Factory.Create<MouseEventArgs>(this, Cancel));
            actions.AddAttribute(135, "ChildContent", (RenderFragment)(text =>
                text.AddContent(136, (string)L["Cancel"])));
            actions.CloseComponent();

            actions.OpenComponent<MudButton>(138);
            actions.AddComponentParameter(139, "Variant", Variant.Filled);
            actions.AddComponentParameter(140, "Color", Color.Primary);
            actions.AddComponentParameter(141, "OnClick",
                EventCallback.Factory.Create<MouseEventArgs>(this, SaveAsync));
            // Disabled while saving, so a second click cannot start another request before the
            // first finishes.
            actions.AddComponentParameter(142, "Disabled", _saving);
            actions.AddAttribute(143, "ChildContent", (RenderFragment)(text =>
                text.AddContent(144, (string)(_saving ? L["Saving"] : L["Save"]))));
            actions.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Runs once per component instance, before the first render, so the fields are seeded from the
    /// parameters a single time.
    /// </summary>
    protected override void OnInitialized()
    {
        _isEditing = IsEditing;
        _name = ProviderName;
        _specialty = ProviderSpecialty;
        _countryIsoCode = ProviderCountryIsoCode;
        // A null phone becomes an empty string because SaveAsync filters its characters with
        // Where, which would throw on null.
        _phoneNumber = ProviderPhone ?? "";
        _enableMorningSummary = ProviderEnableMorningSummary;
        // ToList makes a separate list, so toggling days never changes the array the opener passed
        // in.
        _workDays = ProviderWorkDays.Length > 0
            ? ProviderWorkDays.ToList()
            : new List<DayOfWeek> { DayOfWeek.Monday, DayOfWeek.Tuesday, DayOfWeek.Wednesday, DayOfWeek.Thursday, DayOfWeek.Friday };

        // Each time is applied only if present and parseable; for example, "9:15" gives 09:15,
        // while "abc" is ignored and the default or null remains.
        if (!string.IsNullOrWhiteSpace(ProviderWorkStartTime) &&
            TimeSpan.TryParse(ProviderWorkStartTime, System.Globalization.CultureInfo.InvariantCulture, out var ws))
            _workStartTime = ws;
        if (!string.IsNullOrWhiteSpace(ProviderWorkEndTime) &&
            TimeSpan.TryParse(ProviderWorkEndTime, System.Globalization.CultureInfo.InvariantCulture, out var we))
            _workEndTime = we;
        if (!string.IsNullOrWhiteSpace(ProviderLunchStartTime) &&
            TimeSpan.TryParse(ProviderLunchStartTime, System.Globalization.CultureInfo.InvariantCulture, out var ls))
            _lunchStartTime = ls;
        if (!string.IsNullOrWhiteSpace(ProviderLunchEndTime) &&
            TimeSpan.TryParse(ProviderLunchEndTime, System.Globalization.CultureInfo.InvariantCulture, out var le))
            _lunchEndTime = le;
    }

    /// <summary>
    /// Adds the day if it is missing and removes it if present; the chip's callback then re-renders
    /// so the chip style updates.
    /// </summary>
    private void ToggleWorkDay(DayOfWeek day)
    {
        if (_workDays.Contains(day)) _workDays.Remove(day);
        else _workDays.Add(day);
    }

    /// <summary>
    /// Portuguese three-letter labels for the chips; any value outside the seven named days falls
    /// back to its enum name.
    /// </summary>
    private static string GetDayShortName(DayOfWeek day) => day switch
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
    /// Runs from the Save button's callback; a validation failure returns early with _error set,
    /// and the callback's automatic re-render shows the message.
    /// </summary>
    private async Task SaveAsync()
    {
        if (string.IsNullOrWhiteSpace(_name))
        {
            _error = "Informe um nome.";
            return;
        }
        if (string.IsNullOrWhiteSpace(_specialty))
        {
            _error = "Informe a especialidade.";
            return;
        }

        // The explicit StateHasChanged renders the disabled Saving state right away, before the
        // request is awaited.
        _saving = true;
        _error = null;
        StateHasChanged();

        try
        {
            // Keeps only digits, so "(11) 98765-4321" becomes "11987654321"; a phone with no
            // digits is sent as null.
            var phoneDigits = new string(_phoneNumber.Where(char.IsDigit).ToArray());
            // FirstOrDefault on the tuple array yields a default tuple with null fields when no
            // code matches, so the null check falls back to "55"; a match such as "+55" is trimmed
            // to "55".
            var countryEntry = _countries.FirstOrDefault(c => c.Code == _countryIsoCode);
            var dialCode = countryEntry.DialCode?.TrimStart('+') ?? "55";

            // Times are formatted as two-digit hours and minutes, so 8 hours 5 minutes becomes
            // "08:05"; a cleared picker sends null, and IsActive is always true here.
            var request = new UpsertServiceProviderRequest
            {
                Name = _name.Trim(),
                Specialty = _specialty.Trim(),
                PhoneNumber = string.IsNullOrWhiteSpace(phoneDigits) ? null : phoneDigits,
                DialCode = dialCode,
                IsActive = true,
                WorkStartTime = _workStartTime?.ToString(@"hh\:mm"),
                WorkEndTime = _workEndTime?.ToString(@"hh\:mm"),
                EnableMorningSummary = _enableMorningSummary,
                WorkDays = _workDays.ToArray(),
                LunchStartTime = _lunchStartTime?.ToString(@"hh\:mm"),
                LunchEndTime = _lunchEndTime?.ToString(@"hh\:mm")
            };

            // The update path is taken only when the dialog is in edit mode and has an id; every
            // other case sends the request to create.
            if (_isEditing && ProviderId.HasValue)
            {
                var result = await AppointmentService.UpdateServiceProviderAsync(ProviderId.Value, request);
                // A null result counts as failure and leaves the dialog open with an error; a
                // non-null result closes it with Ok(true) for the opener.
                if (result != null)
                {
                    MudDialog.Close(DialogResult.Ok(true));
                }
                else
                {
                    _error = "Erro ao atualizar.";
                }
            }
            else
            {
                var result = await AppointmentService.CreateServiceProviderAsync(request);
                if (result != null)
                {
                    MudDialog.Close(DialogResult.Ok(true));
                }
                else
                {
                    _error = "Erro ao criar.";
                }
            }
        }
        catch (Exception ex)
        {
            // The message of any exception is shown in the alert, and the dialog stays open for
            // another attempt.
            _error = ex.Message;
        }
        finally
        {
            // Runs after success and failure alike, re-enabling Save and rendering the latest
            // _error.
            _saving = false;
            StateHasChanged();
        }
    }

    /// <summary>
    /// Closes the dialog as cancelled without sending anything.
    /// </summary>
    private void Cancel() => MudDialog.Cancel();
}
