/*
 * A Blazor page, built by hand in BuildRenderTree, where a signed-in user views and edits
 * appointment reminder settings: reminder switches and timing, the reminder message template, the
 * confirm and cancel keyword lists, the self-booking timeout, and the cancellation display and
 * notification flags. OnInitializedAsync copies the stored config from AppointmentService into
 * private fields. Each input writes back to its field through a ValueChanged callback, while the
 * keyword lists change through the add and remove methods. SaveAsync sends every field in one
 * UpdateAppointmentReminderConfigRequest. The rendering helpers wrap their output in regions so
 * their own sequence numbers can restart at zero.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using MudBlazor;
using SendMessageManagerFrontend.Components;
using SendMessageManagerFrontend.DTOs;
using SendMessageManagerFrontend.Resources;
using SendMessageManagerFrontend.Services;

namespace SendMessageManagerFrontend.Pages;

[Authorize]
[Route("/care-config")]
public class CareConfig : ComponentBase
{
    /// <summary>
    /// Lets long words in localized help text break inside the card instead of overflowing it.
    /// </summary>
    private const string WrapStyle = "word-break:break-word;overflow-wrap:anywhere;";
    /// <summary>
    /// Shared by three places that must agree: the template text field's id attribute, the
    /// EmojiPicker's TargetElementId, and the JS cursor calls in InsertEmoji.
    /// </summary>
    private const string ReminderTemplateElementId = "care-reminder-template";

    [Inject] private IStringLocalizer<Strings> L { get; set; } = null!;
    [Inject] private IJSRuntime Js { get; set; } = null!;
    [Inject] private ISnackbar Snackbar { get; set; } = null!;
    [Inject] private AppointmentService AppointmentService { get; set; } = null!;

    /// <summary>
    /// Starts true so the first render, which happens before OnInitializedAsync finishes, shows the
    /// skeleton instead of default values.
    /// </summary>
    private bool _loading = true;
    private bool _saving;
    /// <summary>
    /// Set only by a failed load and never reset, so Save stays disabled for the life of the page
    /// and the defaults below are never sent over the stored config.
    /// </summary>
    private bool _loadFailed;

    /// <summary>
    /// These defaults stay in place if the service returns null, and a save then sends them as the
    /// config.
    /// </summary>
    private bool _reminder24hEnabled = true;
    private bool _reminderDayOfEnabled = true;
    private int _minMinutesBefore = 30;
    private string _reminderDayOfTime = "09:00";
    private string _reminderTemplate = "Olá {nome}! Lembrete de atendimento com {prestador} ({especialidade}): {data} às {hora}. Duração: {duracao}. Responda OK para confirmar.";
    private string[] _confirmKeywords = [];
    private string[] _cancelKeywords = [];
    private bool _enableClientSelfBooking;
    private bool _showManualCancellations = true;
    private bool _showWhatsAppCancellations = true;
    private bool _notifyCancellationViaWhatsApp;
    private int _pendingTimeoutMinutes = 5;
    /// <summary>
    /// No input on this page edits this value. It is loaded and sent back unchanged so that saving
    /// keeps whatever the server holds.
    /// </summary>
    private string _bookingCreatedTemplate = "";
    /// <summary>
    /// Text buffers for the two "new keyword" fields, cleared after every add attempt whether or
    /// not a keyword was added.
    /// </summary>
    private string _newConfirmKeyword = "";
    private string _newCancelKeyword = "";

    /// <summary>
    /// Each top-level block gets a fixed sequence number from 0 to 20. The conditional self-booking
    /// card therefore keeps number 9 whether it is present or not, which lets the diff add or
    /// remove it cleanly.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        AddText(builder, 0, L["NavCareConfig"], typo: Typo.h3, style: "font-weight: 800;");
        AddText(builder, 1, L["CareConfigSubtitle"], cssClass: "mt-2 mb-6", color: Color.Secondary, style: WrapStyle);

        AddCard(builder, 2, null, BuildRemindersContent);

        // The current array and buffer are read on each render. Because the add and remove methods
        // replace the array instead of changing it, the chips always show the latest list.
        AddCard(builder, 3, "mt-4", content => AddKeywordSection(content, "ConfirmationKeywords", "ConfirmationKeywordsHelp",
            _confirmKeywords, Color.Success, RemoveConfirmKeyword,
            _newConfirmKeyword, value => _newConfirmKeyword = value, AddConfirmKeyword));

        AddCard(builder, 4, "mt-4", content => AddKeywordSection(content, "CancellationKeywords", "CancellationKeywordsHelp",
            _cancelKeywords, Color.Error, RemoveCancelKeyword,
            _newCancelKeyword, value => _newCancelKeyword = value, AddCancelKeyword));

        builder.OpenElement(5, "div");
        builder.AddAttribute(6, "class", "mt-4");
        // Turning this switch off only hides the self-booking card below; _pendingTimeoutMinutes
        // keeps its value and is still saved.
        AddSwitch(builder, 7, L["EnableClientSelfBooking"], _enableClientSelfBooking, value => _enableClientSelfBooking = value);
        AddText(builder, 8, L["EnableClientSelfBookingHelp"], typo: Typo.caption, color: Color.Secondary, style: WrapStyle);
        builder.CloseElement();

        if (_enableClientSelfBooking)
        {
            AddCard(builder, 9, "mt-4", BuildSelfBookingContent);
        }

        AddCard(builder, 10, "mt-4", BuildCancelDisplayContent);

        builder.OpenElement(11, "div");
        builder.AddAttribute(12, "class", "mt-4");
        builder.OpenComponent<MudButton>(13);
        builder.AddComponentParameter(14, "Variant", Variant.Filled);
        builder.AddComponentParameter(15, "Color", Color.Primary);
        builder.AddComponentParameter(16, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, SaveAsync));
        // Blocks a second click while a save is running, and stays blocked after a failed load.
        builder.AddComponentParameter(17, "Disabled", _saving || _loadFailed);
        builder.AddComponentParameter(18, "ChildContent", TextFragment(_saving ? L["Saving"] : L["Save"]));
        builder.CloseComponent();
        builder.CloseElement();

        builder.OpenComponent<PageHelpButton>(19);
        builder.AddComponentParameter(20, "PageKey", "CareConfig");
        builder.CloseComponent();
    }

    /// <summary>
    /// While loading, only the title and a skeleton are emitted and the method returns early. Every
    /// later element keeps its fixed sequence number, so the full form diffs in cleanly once
    /// loading ends.
    /// </summary>
    private void BuildRemindersContent(RenderTreeBuilder builder)
    {
        AddText(builder, 0, L["AppointmentReminders"], typo: Typo.h6, cssClass: "mb-4");

        if (_loading)
        {
            builder.OpenComponent<MudSkeleton>(1);
            builder.AddComponentParameter(2, "Height", "200px");
            builder.CloseComponent();
            return;
        }

        AddSwitch(builder, 3, L["Reminder24hLabel"], _reminder24hEnabled, value => _reminder24hEnabled = value);
        AddSwitch(builder, 4, L["ReminderDayOfLabel"], _reminderDayOfEnabled, value => _reminderDayOfEnabled = value);

        // The time and minutes fields show only when the day-of reminder is on, but their values
        // are saved either way.
        if (_reminderDayOfEnabled)
        {
            builder.OpenComponent<MudTextField<string>>(5);
            builder.AddComponentParameter(6, "Label", (string)L["ReminderDayOfTime"]);
            builder.AddComponentParameter(7, "InputType", InputType.Time);
            builder.AddComponentParameter(8, "Variant", Variant.Outlined);
            builder.AddComponentParameter(9, "Style", "max-width:240px;");
            builder.AddComponentParameter(10, "Class", "mt-2");
            builder.AddComponentParameter(11, "Value", _reminderDayOfTime);
            builder.AddComponentParameter(12, "ValueChanged", EventCallback.Factory.Create<string>(this, value => _reminderDayOfTime = value));
            builder.CloseComponent();

            builder.OpenComponent<MudNumericField<int>>(13);
            builder.AddComponentParameter(14, "Label", (string)L["MinMinutesBeforeLabel"]);
            // These bounds (5 to 120, step 5) are passed only to the field; this class does not
            // check _minMinutesBefore itself.
            builder.AddComponentParameter(15, "Min", 5);
            builder.AddComponentParameter(16, "Max", 120);
            builder.AddComponentParameter(17, "Step", 5);
            builder.AddComponentParameter(18, "Variant", Variant.Outlined);
            builder.AddComponentParameter(19, "Style", "max-width:260px;");
            builder.AddComponentParameter(20, "Class", "mt-2");
            builder.AddComponentParameter(21, "HelperText", (string)L["MinMinutesBeforeHelp"]);
            builder.AddComponentParameter(22, "Value", _minMinutesBefore);
            builder.AddComponentParameter(23, "ValueChanged", EventCallback.Factory.Create<int>(this, value => _minMinutesBefore = value));
            builder.CloseComponent();
        }

        builder.OpenElement(24, "div");
        builder.AddAttribute(25, "class", "d-flex flex-column mt-2");
        // Visible overflow lets the emoji picker's popup extend past the field's container.
        builder.AddAttribute(26, "style", "position:relative;overflow:visible;");

        builder.OpenElement(27, "div");
        builder.AddAttribute(28, "style", "position:relative;");

        builder.OpenComponent<MudTextField<string>>(29);
        builder.AddComponentParameter(30, "Label", (string)L["ReminderMessageTemplate"]);
        builder.AddComponentParameter(31, "Lines", 3);
        builder.AddComponentParameter(32, "Variant", Variant.Outlined);
        builder.AddComponentParameter(33, "HelperText", (string)L["ReminderTemplateHelp"]);
        builder.AddAttribute(34, "id", ReminderTemplateElementId);
        builder.AddComponentParameter(35, "Value", _reminderTemplate);
        builder.AddComponentParameter(36, "ValueChanged", EventCallback.Factory.Create<string>(this, value => _reminderTemplate = value));
        builder.AddComponentParameter(37, "Class", "reminder-template");
        builder.CloseComponent();

        builder.OpenElement(38, "div");
        // Places the picker over the lower right corner of the template field, 44px up so it sits
        // above the helper text line.
        builder.AddAttribute(39, "style", "position:absolute;bottom:44px;right:8px;z-index:10;");
        builder.OpenComponent<EmojiPicker>(40);
        builder.AddComponentParameter(41, "OnEmojiSelected", EventCallback.Factory.Create<string>(this, InsertEmoji));
        builder.AddComponentParameter(42, "TargetElementId", ReminderTemplateElementId);
        builder.CloseComponent();
        builder.CloseElement();

        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Builds both keyword cards; the caller supplies the list, colour, localization keys and
    /// callbacks. The newKeyword parameter is a snapshot taken at render time, so typing must go
    /// through setNewKeyword, and addKeyword reads the field rather than this parameter.
    /// </summary>
    private void AddKeywordSection(RenderTreeBuilder builder, string titleKey, string helpKey, string[] keywords, Color color,
        Action<string> removeKeyword, string newKeyword, Action<string> setNewKeyword, Action addKeyword)
    {
        AddText(builder, 0, L[titleKey], typo: Typo.h6, cssClass: "mb-4");
        AddText(builder, 1, L[helpKey], typo: Typo.caption, cssClass: "mb-3", color: Color.Secondary, style: WrapStyle);

        builder.OpenComponent<MudStack>(2);
        builder.AddComponentParameter(3, "Row", true);
        builder.AddComponentParameter(4, "Spacing", 1);
        builder.AddComponentParameter(5, "Wrap", Wrap.Wrap);
        builder.AddComponentParameter(6, "ChildContent", (RenderFragment)(chips =>
        {
            // Each loop pass captures its own kw, so clicking a chip removes that chip's keyword.
            // The chips reuse sequence numbers 0 to 5 and have no key, so the diff matches them by
            // position.
            foreach (var kw in keywords)
            {
                chips.OpenComponent<MudChip<string>>(0);
                chips.AddComponentParameter(1, "Text", kw);
                chips.AddComponentParameter(2, "Color", color);
                chips.AddComponentParameter(3, "Size", Size.Small);
                chips.AddComponentParameter(4, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => removeKeyword(kw)));
                chips.AddComponentParameter(5, "Style", "cursor:pointer");
                chips.CloseComponent();
            }
        }));
        builder.CloseComponent();

        builder.OpenElement(7, "div");
        builder.AddAttribute(8, "class", "d-flex flex-row align-center mt-2");
        builder.AddAttribute(9, "style", "gap:8px;");

        builder.OpenComponent<MudTextField<string>>(10);
        builder.AddComponentParameter(11, "Label", (string)L["NewKeyword"]);
        builder.AddComponentParameter(12, "Variant", Variant.Outlined);
        builder.AddComponentParameter(13, "Style", "max-width:180px;");
        builder.AddComponentParameter(14, "Value", newKeyword);
        builder.AddComponentParameter(15, "ValueChanged", EventCallback.Factory.Create<string>(this, setNewKeyword));
        builder.CloseComponent();

        builder.OpenComponent<MudButton>(16);
        builder.AddComponentParameter(17, "Variant", Variant.Filled);
        builder.AddComponentParameter(18, "Color", color);
        builder.AddComponentParameter(19, "Size", Size.Small);
        builder.AddComponentParameter(20, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, addKeyword));
        builder.AddComponentParameter(21, "ChildContent", TextFragment(L["Add"]));
        builder.CloseComponent();

        builder.CloseElement();
    }

    /// <summary>
    /// The title, label and helper text here are fixed strings, not localized. The timeout field
    /// accepts 1 to 60 minutes in steps of 1.
    /// </summary>
    private void BuildSelfBookingContent(RenderTreeBuilder builder)
    {
        AddText(builder, 0, "Self-Booking", typo: Typo.h6, cssClass: "mb-4");

        builder.OpenComponent<MudNumericField<int>>(1);
        builder.AddComponentParameter(2, "Label", "Timeout para confirmação (minutos)");
        builder.AddComponentParameter(3, "Min", 1);
        builder.AddComponentParameter(4, "Max", 60);
        builder.AddComponentParameter(5, "Step", 1);
        builder.AddComponentParameter(6, "Variant", Variant.Outlined);
        builder.AddComponentParameter(7, "Style", "max-width:300px;");
        builder.AddComponentParameter(8, "HelperText", "Tempo máximo para o cliente confirmar antes de liberar a agenda");
        builder.AddComponentParameter(9, "Value", _pendingTimeoutMinutes);
        builder.AddComponentParameter(10, "ValueChanged", EventCallback.Factory.Create<int>(this, value => _pendingTimeoutMinutes = value));
        builder.CloseComponent();
    }

    /// <summary>
    /// Three independent switches; the caption below applies to the WhatsApp notification switch
    /// just above it.
    /// </summary>
    private void BuildCancelDisplayContent(RenderTreeBuilder builder)
    {
        AddText(builder, 0, L["CancelDisplay"], typo: Typo.h6, cssClass: "mb-4");
        AddSwitch(builder, 1, L["ShowManualCancellations"], _showManualCancellations, value => _showManualCancellations = value);
        AddSwitch(builder, 2, L["ShowWhatsAppCancellations"], _showWhatsAppCancellations, value => _showWhatsAppCancellations = value);
        AddSwitch(builder, 3, L["NotifyCancellationViaWhatsApp"], _notifyCancellationViaWhatsApp, value => _notifyCancellationViaWhatsApp = value);
        AddText(builder, 4, L["NotifyCancellationViaWhatsAppHelp"], typo: Typo.caption, color: Color.Secondary, style: WrapStyle);
    }

    /// <summary>
    /// Wraps a plain string as child content; the closure keeps the string the caller passed.
    /// </summary>
    private static RenderFragment TextFragment(string text) => builder => builder.AddContent(0, text);

    /// <summary>
    /// OpenRegion starts a new sequence scope, so the numbers 0 to 2 inside do not clash with the
    /// caller's numbers. The Class parameter is omitted when cssClass is null, which leaves
    /// MudCard's default.
    /// </summary>
    private static void AddCard(RenderTreeBuilder builder, int sequence, string? cssClass, RenderFragment content)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudCard>(0);
        if (cssClass != null)
            builder.AddComponentParameter(1, "Class", cssClass);
        builder.AddComponentParameter(2, "ChildContent", (RenderFragment)(card =>
        {
            card.OpenComponent<MudCardContent>(0);
            card.AddComponentParameter(1, "ChildContent", content);
            card.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Each optional parameter is emitted only when it is supplied and otherwise keeps MudText's
    /// default. Its sequence number stays fixed either way, so switching an option on or off diffs
    /// correctly.
    /// </summary>
    private static void AddText(RenderTreeBuilder builder, int sequence, string text,
        Typo? typo = null, string? cssClass = null, Color? color = null, string? style = null)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudText>(0);
        if (typo.HasValue)
            builder.AddComponentParameter(1, "Typo", typo.Value);
        if (cssClass != null)
            builder.AddComponentParameter(2, "Class", cssClass);
        if (color.HasValue)
            builder.AddComponentParameter(3, "Color", color.Value);
        if (style != null)
            builder.AddComponentParameter(4, "Style", style);
        builder.AddComponentParameter(5, "ChildContent", TextFragment(text));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Not static because EventCallback.Factory.Create needs this as the receiver, which makes the
    /// page re-render after the switch changes.
    /// </summary>
    private void AddSwitch(RenderTreeBuilder builder, int sequence, string label, bool value, Action<bool> setValue)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudSwitch<bool>>(0);
        builder.AddComponentParameter(1, "Label", label);
        builder.AddComponentParameter(2, "Color", Color.Primary);
        builder.AddComponentParameter(3, "Value", value);
        builder.AddComponentParameter(4, "ValueChanged", EventCallback.Factory.Create<bool>(this, setValue));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// When the config is null the defaults are kept without any error. Any exception marks the
    /// load as failed and shows a snackbar. The finally block always clears _loading and asks for a
    /// render.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        _loading = true;
        try
        {
            var config = await AppointmentService.GetReminderConfigAsync();
            if (config != null)
            {
                _reminder24hEnabled = config.Reminder24hEnabled;
                _reminderDayOfEnabled = config.ReminderDayOfEnabled;
                _minMinutesBefore = config.MinMinutesBeforeAppointment;
                _reminderDayOfTime = config.ReminderDayOfTime;
                _reminderTemplate = config.ReminderMessageTemplate;
                // Null lists from the service become empty arrays so the chip loop and the
                // Contains checks never see null.
                _confirmKeywords = config.ConfirmKeywords ?? [];
                _cancelKeywords = config.CancelKeywords ?? [];
                _enableClientSelfBooking = config.EnableClientSelfBooking;
                _showManualCancellations = config.ShowManualCancellations;
                _showWhatsAppCancellations = config.ShowWhatsAppCancellations;
                _notifyCancellationViaWhatsApp = config.NotifyCancellationViaWhatsApp;
                _pendingTimeoutMinutes = config.PendingTimeoutMinutes;
                _bookingCreatedTemplate = config.BookingCreatedTemplate;
            }
        }
        catch
        {
            _loadFailed = true;
            Snackbar.Add("Erro ao carregar configurações", Severity.Error);
        }
        finally { _loading = false; StateHasChanged(); }
    }

    /// <summary>
    /// Normalizes input before checking for duplicates; for example "  OK " becomes "ok" and is
    /// skipped if "ok" is already in the list. Blank input adds nothing. The spread builds a new
    /// array rather than changing the old one.
    /// </summary>
    private void AddConfirmKeyword()
    {
        var kw = _newConfirmKeyword.Trim().ToLowerInvariant();
        if (!string.IsNullOrWhiteSpace(kw) && !_confirmKeywords.Contains(kw))
            _confirmKeywords = [.._confirmKeywords, kw];
        _newConfirmKeyword = "";
        StateHasChanged();
    }

    /// <summary>
    /// Removes every entry equal to kw by exact, case-sensitive comparison, building a new array.
    /// </summary>
    private void RemoveConfirmKeyword(string kw)
    {
        _confirmKeywords = _confirmKeywords.Where(k => k != kw).ToArray();
        StateHasChanged();
    }

    /// <summary>
    /// Follows the same trim, lowercase, blank and duplicate rules as AddConfirmKeyword, applied to
    /// the cancel list.
    /// </summary>
    private void AddCancelKeyword()
    {
        var kw = _newCancelKeyword.Trim().ToLowerInvariant();
        if (!string.IsNullOrWhiteSpace(kw) && !_cancelKeywords.Contains(kw))
            _cancelKeywords = [.._cancelKeywords, kw];
        _newCancelKeyword = "";
        StateHasChanged();
    }

    private void RemoveCancelKeyword(string kw)
    {
        _cancelKeywords = _cancelKeywords.Where(k => k != kw).ToArray();
        StateHasChanged();
    }

    /// <summary>
    /// _saving is set and rendered before the await, so the button is disabled and shows the saving
    /// label during the request. Any exception becomes an error snackbar and is not rethrown.
    /// </summary>
    private async Task SaveAsync()
    {
        _saving = true;
        StateHasChanged();
        try
        {
            var request = new UpdateAppointmentReminderConfigRequest
            {
                Reminder24hEnabled = _reminder24hEnabled,
                ReminderDayOfEnabled = _reminderDayOfEnabled,
                MinMinutesBeforeAppointment = _minMinutesBefore,
                ReminderDayOfTime = _reminderDayOfTime,
                ReminderMessageTemplate = _reminderTemplate,
                ConfirmKeywords = _confirmKeywords,
                CancelKeywords = _cancelKeywords,
                EnableClientSelfBooking = _enableClientSelfBooking,
                ShowManualCancellations = _showManualCancellations,
                ShowWhatsAppCancellations = _showWhatsAppCancellations,
                NotifyCancellationViaWhatsApp = _notifyCancellationViaWhatsApp,
                PendingTimeoutMinutes = _pendingTimeoutMinutes,
                BookingCreatedTemplate = _bookingCreatedTemplate
            };
            await AppointmentService.UpdateReminderConfigAsync(request);
            Snackbar.Add(L["SettingsSaved"], Severity.Success);
        }
        catch
        {
            Snackbar.Add(L["ErrorSaving"], Severity.Error);
        }
        finally { _saving = false; StateHasChanged(); }
    }

    /// <summary>
    /// Asks JS for the caret position in the template field. If the position lies within the
    /// string, the emoji is inserted there and the caret is moved past it; otherwise the emoji is
    /// appended. For example, with "Olá!" (length 4), caret 3 and a two-unit UTF-16 emoji, the text
    /// becomes "Olá" + emoji + "!" and the caret is set to 5. A caret of -1 appends instead.
    /// </summary>
    private async Task InsertEmoji(string emoji)
    {
        var id = ReminderTemplateElementId;
        // Runs before getEmojiCursor so the JS side is set up for this id before the caret is
        // read.
        await Js.InvokeVoidAsync("ensureEmojiCursorInit", id);
        var cursor = await Js.InvokeAsync<int>("getEmojiCursor", id);
        if (cursor >= 0 && cursor <= _reminderTemplate.Length)
        {
            _reminderTemplate = _reminderTemplate.Insert(cursor, emoji);
            await Js.InvokeVoidAsync("setEmojiCursor", id, cursor + emoji.Length);
        }
        else
        {
            _reminderTemplate += emoji;
        }
        StateHasChanged();
    }
}
