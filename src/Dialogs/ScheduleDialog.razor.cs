/*
 * Builds and runs a MudBlazor dialog that creates, edits or reactivates a message schedule,
 * rendering its whole form in code through BuildRenderTree and small fragment helpers instead of
 * markup. OnInitializedAsync resolves the user's time zone and loads the WhatsApp groups and
 * contact groups for the pickers. InitializeForm then copies the Initial* parameters into private
 * fields, which the render methods read and the event callbacks write. Emoji insertion,
 * drag-and-drop and caret placement go through JavaScript interop keyed by textarea ids, so the
 * ids used in EmojiTextArea must match those used by the emoji methods. Save validates the form,
 * converts the chosen dates from the user's zone to UTC, uploads a newly picked attachment and
 * closes the dialog with a ScheduleDialogResult holding a freshly built CreateScheduleDto. If
 * anything throws after that upload, Save tries to delete the uploaded file.
 */
using System.Linq;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Refit;
using SendMessageManagerFrontend.Components;
using SendMessageManagerFrontend.Resources;
using SendMessageManagerFrontend.DTOs;
using SendMessageManagerFrontend.Services;
using SendMessageManagerFrontend.Utils;
using System.Text;
using BatchBehaviorType = SendMessageManagerFrontend.DTOs.BatchBehaviorType;

namespace SendMessageManagerFrontend.Dialogs;

public class ScheduleDialog : ComponentBase
{
    /// <summary>
    /// Supplies the user's time zone once, during initialization. That zone decides what "today" is
    /// and how picked dates are turned into UTC in Save.
    /// </summary>
    [Inject] private SendMessageManagerFrontend.Services.TimeZoneService TimeZoneService { get; set; } = null!;
    
    // DateTime? para os campos de data — null quando vazio, resolvido em Save()
    private DateTime? _startDate;
    private DateTime? _endDate;
    /// <summary>
    /// Component references captured during rendering. The pickers get a Date but no DateChanged
    /// callback, so Save reads the user's choice back through these references and uses the fields
    /// only as a fallback.
    /// </summary>
    private MudDatePicker? _startDatePicker;
    private MudDatePicker? _endDatePicker;

    /// <summary>
    /// Working copy of the schedule. It holds the name, message content, message type and schedule
    /// type that the form edits. InitializeForm replaces it with InitialSchedule when one is given,
    /// and the type-change handlers swap it for modified copies.
    /// </summary>
    private CreateScheduleDto _editSchedule = new(
        string.Empty, string.Empty, MessageType.Text, ScheduleType.Daily, TimeSpan.FromHours(9));

    /// <summary>
    /// _sendTime holds the starting value. _sendTimeNullable is bound to the time picker and can
    /// become null if the picker is cleared, in which case Save falls back to _sendTime.
    /// </summary>
    private TimeSpan _sendTime = TimeSpan.FromHours(9);
    private TimeSpan? _sendTimeNullable = TimeSpan.FromHours(9);
    /// <summary>
    /// _uploadedAttachment is an attachment already known to the server, either passed in or
    /// returned by an upload. _attachmentFile is a browser file picked in this dialog that has not
    /// been uploaded yet; Save uploads it only while _uploadedAttachment is null.
    /// </summary>
    private UploadAttachmentResponse? _uploadedAttachment = null;
    private IBrowserFile? _attachmentFile = null;
    private MudFileUpload<IBrowserFile>? _fileUpload;

    /// <summary>
    /// A set, so a weekday can never be stored twice. BuildScheduleRequest sends null instead of an
    /// empty array.
    /// </summary>
    private HashSet<DayOfWeek> _selectedDays = new();
    private int? _dayOfMonth = 1;
    /// <summary>
    /// Recipient selections are replaced as a whole by each picker dialog rather than edited in
    /// place. The available lists are loaded once in OnInitializedAsync and stay empty if that load
    /// fails.
    /// </summary>
    private IReadOnlyCollection<Guid> _selectedContactIds = new List<Guid>();
    private List<WhatsAppGroupDto> _availableGroups = new();
    private List<ContactGroupDto> _availableContactGroups = new();
    private IReadOnlyCollection<Guid> _selectedGroupIds = new List<Guid>();
    private IReadOnlyCollection<Guid> _selectedContactGroupIds = new List<Guid>();

    /// <summary>
    /// Send-option defaults. InitializeForm overwrites all of them from parameters or localized
    /// defaults before the first render.
    /// </summary>
    private bool _allowOptOut = true;
    private string _optOutMessage = "";
    private bool _allowSubscription = false;
    private string _subscriptionKeyword = "";
    private string _welcomeMessage = "";
    private bool _includeFooter = true;
    private string? _linkCaption;
    private string? _triggerKeyword;
    /// <summary>
    /// Earliest date the start picker allows. It is today in the user's zone, or an earlier
    /// existing start date when editing.
    /// </summary>
    private DateTime _minDate;
    /// <summary>
    /// True only while UploadPendingAttachmentAsync runs. It disables both action buttons and swaps
    /// the Save label for a spinner.
    /// </summary>
    private bool _isUploading;
    private int? _customInterval;
    private CustomPeriodicity _customPeriodicity = CustomPeriodicity.Days;
    private BatchBehaviorType _batchBehaviorType = BatchBehaviorType.HumanizedNormal;
    /// <summary>
    /// Null until OnInitializedAsync finishes. The date helpers fall back to TimeZoneInfo.Local
    /// while it is null.
    /// </summary>
    private TimeZoneInfo? _userTimeZone;

    /// <summary>
    /// Cascaded by the MudBlazor dialog host; Cancel and Save close the dialog through it.
    /// </summary>
    [CascadingParameter] private IMudDialogInstance MudDialog { get; set; } = null!;

    /// <summary>
    /// Routes an emoji from the picker to whichever textarea has focus, using the element id
    /// returned by JavaScript. Each case pairs an id with a getter and a setter for the field bound
    /// to that textarea.
    /// </summary>
    private async Task InsertEmojiToFocused(string emoji)
    {
        var focused = await Js.InvokeAsync<string>("getFocusedFieldId");
        // With nothing focused, the message body is the target, so a click on the picker always
        // inserts somewhere.
        if (string.IsNullOrEmpty(focused)) focused = "msg-content-field";

        switch (focused)
        {
            case "trigger-keyword-field":
                await InsertEmojiAt(emoji, focused,
                    () => _triggerKeyword ?? "",
                    v => _triggerKeyword = v);
                break;
            case "link-caption-field":
                await InsertEmojiAt(emoji, focused,
                    () => _linkCaption ?? "",
                    v => _linkCaption = v);
                break;
            case "optout-field":
                await InsertEmojiAt(emoji, focused,
                    () => _optOutMessage ?? "",
                    v => _optOutMessage = v);
                break;
            case "welcome-field":
                await InsertEmojiAt(emoji, focused,
                    () => _welcomeMessage ?? "",
                    v => _welcomeMessage = v);
                break;
            // Covers "msg-content-field" and any id not listed above, sending the emoji to the
            // message content.
            default:
                await InsertEmoji(emoji);
                break;
        }
    }

    /// <summary>
    /// Inserts into the message body, which is shared by the Text message textarea and the File
    /// caption textarea because both use the id "msg-content-field".
    /// </summary>
    private async Task InsertEmoji(string emoji)
    {
        await InsertEmojiAt(emoji, "msg-content-field",
            () => _editSchedule.MessageContent ?? "",
            v => _editSchedule.MessageContent = v);
    }

    /// <summary>
    /// Splices the emoji into the text at the caret position JavaScript reports for elementId,
    /// writes the result through setText, then asks JavaScript to put the caret just after the
    /// emoji. Null fields are read as empty strings through the getter lambdas.
    /// </summary>
    private async Task InsertEmojiAt(string emoji, string elementId, Func<string> getText, Action<string> setText)
    {
        await Js.InvokeVoidAsync("ensureEmojiCursorInit", elementId);
        var pos = await Js.InvokeAsync<int>("getEmojiCursor", elementId);
        var current = getText();
        // The position is clamped to the text length, so a caret reported past the end appends.
        // For example, text "abc" with pos 1 and a one-character emoji "X" becomes "aXbc", and the
        // caret is then set to 2.
        setText(current[..Math.Min(pos, current.Length)] + emoji + current[Math.Min(pos, current.Length)..]);
        // Pauses 50 ms between writing the new text and moving the caret. The caret offset adds
        // emoji.Length in UTF-16 units, so an emoji made of a surrogate pair advances it by 2.
        await Task.Delay(50);
        await Js.InvokeVoidAsync("setEmojiCursor", elementId, pos + emoji.Length);
    }

    /// <summary>
    /// Drop handler for the message body textarea. It reads the dragged emoji from JavaScript and
    /// ignores drops where no emoji text comes back.
    /// </summary>
    private async Task OnEmojiDrop()
    {
        var emoji = await Js.InvokeAsync<string>("getDragEmoji");
        if (!string.IsNullOrEmpty(emoji))
            await InsertEmoji(emoji);
    }

    /// <summary>
    /// The four Drop* handlers bind each extra textarea id to its own field. They are passed as the
    /// ondrop callbacks in EmojiTextArea.
    /// </summary>
    private async Task DropTriggerKeyword()
    {
        await InsertEmojiDrop("trigger-keyword-field", () => _triggerKeyword ?? "", v => _triggerKeyword = v);
    }

    private async Task DropLinkCaption()
    {
        await InsertEmojiDrop("link-caption-field", () => _linkCaption ?? "", v => _linkCaption = v);
    }

    private async Task DropOptOut()
    {
        await InsertEmojiDrop("optout-field", () => _optOutMessage ?? "", v => _optOutMessage = v);
    }

    private async Task DropWelcome()
    {
        await InsertEmojiDrop("welcome-field", () => _welcomeMessage ?? "", v => _welcomeMessage = v);
    }

    /// <summary>
    /// Shared drop logic: inserts only when JavaScript returns a non-empty emoji, at the caret of
    /// the given element.
    /// </summary>
    private async Task InsertEmojiDrop(string elementId, Func<string> getText, Action<string> setText)
    {
        var emoji = await Js.InvokeAsync<string>("getDragEmoji");
        if (!string.IsNullOrEmpty(emoji))
            await InsertEmojiAt(emoji, elementId, getText, setText);
    }

    /// <summary>
    /// Dialog inputs set by the caller. IsEditing and ScheduleId are echoed back unchanged in the
    /// ScheduleDialogResult so the caller can tell a create from an update.
    /// </summary>
    [Parameter] public bool IsEditing { get; set; }
    /// <summary>
    /// When true, InitializeForm drops InitialAttachment and ValidateMessageInput requires a fresh
    /// file for File messages.
    /// </summary>
    [Parameter] public bool IsReactivating { get; set; }
    [Parameter] public Guid? ScheduleId { get; set; }
    [Parameter] public CreateScheduleDto? InitialSchedule { get; set; }
    [Parameter] public TimeSpan? InitialSendTime { get; set; }
    [Parameter] public DateTime? InitialStartDate { get; set; }
    [Parameter] public DateTime? InitialEndDate { get; set; }
    [Parameter] public List<DayOfWeek>? InitialSelectedDays { get; set; }
    [Parameter] public int? InitialDayOfMonth { get; set; }
    [Parameter] public List<Guid>? InitialContactIds { get; set; }
    [Parameter] public List<Guid>? InitialWhatsAppGroupIds { get; set; }
    [Parameter] public List<Guid>? InitialContactGroupIds { get; set; }
    [Parameter] public UploadAttachmentResponse? InitialAttachment { get; set; }
    [Parameter] public bool InitialAllowOptOut { get; set; } = true;
    [Parameter] public string InitialOptOutMessage { get; set; } = "";
    [Parameter] public bool InitialAllowSubscription { get; set; } = false;
    [Parameter] public string InitialSubscriptionKeyword { get; set; } = "";
    [Parameter] public string InitialWelcomeMessage { get; set; } = "";
    [Parameter] public bool InitialIncludeFooter { get; set; } = true;
    [Parameter] public string? InitialTriggerKeyword { get; set; }

    /// <summary>
    /// Resource lookup used for every label. Localized below unwraps the LocalizedString to plain
    /// text.
    /// </summary>
    [Inject] private IStringLocalizer<Resources.Strings> L { get; set; } = null!;
    [Inject] private IJSRuntime Js { get; set; } = null!;
    [Inject] private IContactGroupService ContactGroupService { get; set; } = null!;
    [Inject] private IDialogService DialogService { get; set; } = null!;
    [Inject] private ISnackbar Snackbar { get; set; } = null!;
    [Inject] private IAttachmentService AttachmentService { get; set; } = null!;
    [Inject] private IContactService ContactService { get; set; } = null!;
    [Inject] private IGroupApi GroupApi { get; set; } = null!;

    /// <summary>
    /// Fetches up to 10000 contacts on every open, shows them in ContactPickerDialog, and replaces
    /// the selection only on a confirmed result.
    /// </summary>
    private async Task OpenContactPicker()
    {
        var result = await ContactService.GetContactsAsync(null, null, 1, 10000);
        // Sorts by name, or by phone number when the name is null. The display text falls back the
        // same way and ends at "" when both are null.
        var items = result.Item1
            .OrderBy(c => c.Name ?? c.PhoneNumber)
            .Select(c => new ContactPickerDialog.PickerItem(c.Id, c.Name ?? c.PhoneNumber ?? "", c.PhoneNumber ?? ""))
            .ToList();

        // StartWithSelected is true whenever something is already chosen, so a reopened picker
        // starts from the current selection.
        var parameters = new DialogParameters<ContactPickerDialog>
        {
            { x => x.Items, items },
            { x => x.InitialSelected, _selectedContactIds.ToList() },
            { x => x.StartWithSelected, _selectedContactIds.Count > 0 },
            { x => x.Title, L["Contacts"].Value }
        };
        var options = new DialogOptions { MaxWidth = MaxWidth.Medium, FullWidth = true };
        var dlg = await DialogService.ShowAsync<ContactPickerDialog>(L["Contacts"], parameters, options);
        var dialogResult = await dlg.Result;
        // Cancelling, closing without data, or returning anything other than List<Guid> leaves the
        // previous selection untouched.
        if (dialogResult is not null && !dialogResult.Canceled && dialogResult.Data is List<Guid> chosen)
        {
            _selectedContactIds = chosen;
        }
    }

    /// <summary>
    /// Same picker flow as for contacts, but it uses the WhatsApp groups cached at initialization
    /// and shows each group's participant count as the second line.
    /// </summary>
    private async Task OpenGroupPicker()
    {
        var items = _availableGroups
            .OrderBy(g => g.Name)
            .Select(g => new ContactPickerDialog.PickerItem(g.Id, g.Name, $"{g.ParticipantCount} {L["Participant"]}"))
            .ToList();

        var parameters = new DialogParameters<ContactPickerDialog>
        {
            { x => x.Items, items },
            { x => x.InitialSelected, _selectedGroupIds.ToList() },
            { x => x.StartWithSelected, _selectedGroupIds.Count > 0 },
            { x => x.Title, L["NavGroups"].Value }
        };
        var options = new DialogOptions { MaxWidth = MaxWidth.Medium, FullWidth = true };
        var dlg = await DialogService.ShowAsync<ContactPickerDialog>(L["NavGroups"], parameters, options);
        var dialogResult = await dlg.Result;
        if (dialogResult is not null && !dialogResult.Canceled && dialogResult.Data is List<Guid> chosen)
        {
            _selectedGroupIds = chosen;
        }
    }

    /// <summary>
    /// Picker for contact groups, showing each group's contact count. The chosen ids also drive
    /// TotalRecipientCount.
    /// </summary>
    private async Task OpenContactGroupPicker()
    {
        var items = _availableContactGroups
            .OrderBy(g => g.Name)
            .Select(g => new ContactPickerDialog.PickerItem(g.Id, g.Name, $"{g.ContactCount} {L["ContactsLabel"]}"))
            .ToList();

        var parameters = new DialogParameters<ContactPickerDialog>
        {
            { x => x.Items, items },
            { x => x.InitialSelected, _selectedContactGroupIds.ToList() },
            { x => x.StartWithSelected, _selectedContactGroupIds.Count > 0 },
            { x => x.Title, L["ScheduleDialogContactGroupsTitle"].Value }
        };
        var options = new DialogOptions { MaxWidth = MaxWidth.Medium, FullWidth = true };
        var dlg = await DialogService.ShowAsync<ContactPickerDialog>(L["ScheduleDialogContactGroupsTitle"], parameters, options);
        var dialogResult = await dlg.Result;
        if (dialogResult is not null && !dialogResult.Canceled && dialogResult.Data is List<Guid> chosen)
        {
            _selectedContactGroupIds = chosen;
        }
    }

    /// <summary>
    /// Per-recipient size estimate: the UTF-8 byte count of the message text plus the attachment
    /// size. For example, a 100-byte caption with a 2,000,000-byte file gives 2,000,100.
    /// </summary>
    private long EstimatedMessageSizeBytes
    {
        get
        {
            var textBytes = Encoding.UTF8.GetByteCount(_editSchedule.MessageContent ?? string.Empty);
            // An uploaded attachment's recorded size wins over a picked file's browser-reported
            // size; with neither, only the text counts.
            var attachmentBytes = _uploadedAttachment?.FileSize ?? _attachmentFile?.Size ?? 0;
            return textBytes + attachmentBytes;
        }
    }

    /// <summary>
    /// Rough recipient total for the size summary. Each direct contact and each WhatsApp group
    /// counts as one, and each selected contact group adds its ContactCount.
    /// </summary>
    private int TotalRecipientCount
    {
        get
        {
            var directContacts = _selectedContactIds?.Count ?? 0;
            var directGroups = _selectedGroupIds?.Count ?? 0;
            var contactGroupMembers = 0;
            if (_selectedContactGroupIds is not null && _availableContactGroups is not null)
            {
                // Only selected groups found in _availableContactGroups contribute. For example, 2
                // contacts, 1 WhatsApp group and contact groups of 10 and 5 members give 2 + 1 +
                // 15 = 18.
                contactGroupMembers = _availableContactGroups
                    .Where(g => _selectedContactGroupIds.Contains(g.Id))
                    .Sum(g => g.ContactCount);
            }
            return directContacts + directGroups + contactGroupMembers;
        }
    }

    /// <summary>
    /// Formats a byte count as KB below one mebibyte and as MB otherwise, both with two decimals in
    /// the current culture.
    /// </summary>
    private static string FormatMb(long bytes)
    {
        var mb = bytes / (1024.0 * 1024.0);
        // For example, 512000 bytes is about 0.49 MB, so it shows as "500.00 KB"; 3145728 bytes
        // shows as "3.00 MB".
        return mb < 1.0 ? $"{bytes / 1024.0:N2} KB" : $"{mb:N2} MB";
    }

    /// <summary>
    /// Loads everything the form needs before the first full render, then fills the fields.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        // The time zone must come first, because today, and with it the default start date and
        // _minDate, depends on it.
        _userTimeZone = await TimeZoneService.GetUserTimeZoneAsync();
        var today = GetTodayInUserTimeZone();
        await ContactService.GetContactsAsync(null, null, 1, 10000);
        try
        {
            // Each group load is wrapped separately, so a failure leaves only that list empty and
            // the dialog still opens with no error shown.
            var groupResponse = await GroupApi.GetGroupsAsync(page: 1, pageSize: 1000);
            if (groupResponse.IsSuccessStatusCode && groupResponse.Content is not null)
                _availableGroups = groupResponse.Content.Items;
        }
        catch { }
        try
        {
            _availableContactGroups = await ContactGroupService.GetGroupsAsync();
        }
        catch { }
        // Runs last so the form fields are set only after the lookups have finished.
        InitializeForm(today);
    }

    /// <summary>
    /// Returns the current calendar date in the user's zone. For example, at 01:00 UTC a zone three
    /// hours behind UTC is still on the previous day, so that earlier date is returned.
    /// </summary>
    private DateTime GetTodayInUserTimeZone()
    {
        var timeZone = _userTimeZone ?? TimeZoneInfo.Local;
        return TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, timeZone).Date;
    }

    /// <summary>
    /// Closes the dialog as cancelled; the caller receives no schedule.
    /// </summary>
    private void Cancel() => MudDialog.Cancel();

    /// <summary>
    /// Opens the browser file dialog through the captured upload component. It does nothing before
    /// that component has rendered.
    /// </summary>
    private async Task OpenFilePicker()
    {
        if (_fileUpload is not null)
            await _fileUpload.OpenFilePickerAsync();
    }

    /// <summary>
    /// The two help dialogs are shown without awaiting their results, since they return nothing the
    /// form uses.
    /// </summary>
    private async Task ShowFormatHelp()
    {
        await DialogService.ShowAsync<WhatsAppFormatHelpDialog>(L["WhatsAppTextStyles"], new DialogOptions
        {
            MaxWidth = MaxWidth.Small,
            FullWidth = true
        });
    }

    private async Task ShowVariablesHelp()
    {
        await DialogService.ShowAsync<VariablesHelpDialog>(L["AvailableVariables"], new DialogOptions
        {
            MaxWidth = MaxWidth.Small,
            FullWidth = true
        });
    }

    /// <summary>
    /// Called by the weekday multi-select. A null collection resets the selection to empty instead
    /// of failing.
    /// </summary>
    private void UpdateSelectedDays(IEnumerable<DayOfWeek> days)
    {
        _selectedDays = days?.ToHashSet() ?? new HashSet<DayOfWeek>();
    }

    /// <summary>
    /// Replaces _editSchedule with a copy carrying the new type. One-off and Push schedules switch
    /// off opt-out, subscription and footer, whose switches are also disabled for those types.
    /// </summary>
    private void OnScheduleTypeChanged(ScheduleType type)
    {
        _editSchedule = _editSchedule with { Type = type };
        if (type == ScheduleType.Once || type == ScheduleType.Push)
        {
            _allowOptOut = false;
            _allowSubscription = false;
            _includeFooter = false;
        }
        else
        {
            // Other types switch opt-out and footer back on but leave subscription as it was.
            _allowOptOut = true;
            _includeFooter = true;
        }
    }

    /// <summary>
    /// Leaving File discards both the uploaded and the picked attachment, so switching back to File
    /// requires choosing a file again.
    /// </summary>
    private void OnMessageTypeChanged(MessageType type)
    {
        _editSchedule = _editSchedule with { MessageType = type };
        if (type != MessageType.File)
        {
            _uploadedAttachment = null;
            _attachmentFile = null;
        }
    }

    /// <summary>
    /// Runs the checks in order and stops at the first failure with a snackbar. The upload comes
    /// after every check, so a rejected form never sends a file to the server.
    /// </summary>
    private async Task Save()
    {
        try
        {
            if (!ValidateMessageInput())
                return;

            // A cleared time picker falls back to the initial send time instead of sending no
            // time.
            var sendTime = _sendTimeNullable ?? _sendTime;
            var startDate = _startDatePicker?.Date ?? _startDate;
            // One-off schedules never carry an end date, whatever either picker holds.
            var endDate = _editSchedule.Type != ScheduleType.Once ? _endDatePicker?.Date ?? _endDate : null;
            startDate = ConvertSelectedDateToUtc(startDate);
            endDate = ConvertSelectedDateToUtc(endDate);

            // At least one contact, WhatsApp group or contact group is required.
            if (!_selectedContactIds.Any() && !_selectedGroupIds.Any() && !_selectedContactGroupIds.Any())
            {
                Snackbar.Add(L["ValidateRecipient"], Severity.Error);
                return;
            }

            // Opt-out and footer are forced off again for Once and Push, independent of the switch
            // fields.
            var allowOptOut = _editSchedule.Type != ScheduleType.Once && _editSchedule.Type != ScheduleType.Push && _allowOptOut;
            var includeFooter = _editSchedule.Type != ScheduleType.Once && _editSchedule.Type != ScheduleType.Push && _includeFooter;

            // Custom schedules need a positive interval; null, 0 or a negative value is rejected.
            if (_editSchedule.Type == ScheduleType.Custom && (!_customInterval.HasValue || _customInterval.Value <= 0))
            {
                Snackbar.Add(L["ValidateCustomInterval"], Severity.Error);
                return;
            }

            // On a failed upload the method has already reported the error, so Save just stops and
            // the dialog stays open.
            if (!await UploadPendingAttachmentAsync())
                return;

            var attachmentId = _uploadedAttachment?.Id;
            var dto = BuildScheduleRequest(sendTime, startDate, endDate, attachmentId, allowOptOut, includeFooter);

            // The caller receives the editing flag, the schedule id and the new DTO; this dialog
            // sends nothing to the schedule API itself.
            MudDialog.Close(DialogResult.Ok(new ScheduleDialogResult(IsEditing, ScheduleId, dto)));
        }
        catch (Exception ex)
        {
            // Any exception in the steps above lands here. A file uploaded in this dialog is
            // deleted before the error is shown.
            await RemoveFailedUploadAsync();
            Snackbar.Add(string.Format(L["ErrorWithDetail"], $"Save: {ex.Message}"), Severity.Error);
        }
    }

    /// <summary>
    /// A newly picked file clears any previous upload, so Save uploads the new file and the button
    /// shows its name.
    /// </summary>
    private void OnAttachmentFilesChanged(InputFileChangeEventArgs e)
    {
        _attachmentFile = e.File;
        _uploadedAttachment = null;
        Snackbar.Add(L["FileSelected"], Severity.Info);
        StateHasChanged();
    }

    /// <summary>
    /// Copies the caller's values into the form. Explicit Initial* parameters take precedence over
    /// fields of InitialSchedule, which take precedence over built-in defaults.
    /// </summary>
    private void InitializeForm(DateTime today)
    {
        if (InitialSchedule is not null)
            _editSchedule = InitialSchedule;

        // For example, with InitialSendTime null and an InitialSchedule at 14:00, the picker
        // starts at 14:00; with neither, it starts at 09:00.
        _sendTime = InitialSendTime ?? InitialSchedule?.SendTime ?? TimeSpan.FromHours(9);
        _sendTimeNullable = _sendTime;
        _startDate = InitialStartDate ?? InitialSchedule?.StartDate ?? today;
        _endDate = InitialEndDate ?? InitialSchedule?.EndDate;
        _selectedDays = InitialSelectedDays is not null ? new HashSet<DayOfWeek>(InitialSelectedDays) : new HashSet<DayOfWeek>();
        _dayOfMonth = InitialDayOfMonth ?? 1;
        _selectedContactIds = InitialContactIds?.AsReadOnly() ?? new List<Guid>().AsReadOnly();
        _selectedGroupIds = InitialWhatsAppGroupIds?.AsReadOnly() ?? new List<Guid>().AsReadOnly();
        _selectedContactGroupIds = InitialContactGroupIds?.AsReadOnly() ?? new List<Guid>().AsReadOnly();
        // A reactivated schedule starts without its old attachment, which together with
        // ValidateMessageInput forces a new file for File messages.
        _uploadedAttachment = IsReactivating ? null : InitialAttachment;
        _allowOptOut = InitialAllowOptOut;
        // Empty texts are replaced with localized defaults, so turning on opt-out or subscription
        // shows a ready message.
        _optOutMessage = !string.IsNullOrEmpty(InitialOptOutMessage) ? InitialOptOutMessage : L["DefaultOptOutMessage"];
        _allowSubscription = InitialAllowSubscription;
        _subscriptionKeyword = !string.IsNullOrEmpty(InitialSubscriptionKeyword) ? InitialSubscriptionKeyword : L["DefaultSubscriptionKeyword"];
        _welcomeMessage = !string.IsNullOrEmpty(InitialWelcomeMessage) ? InitialWelcomeMessage : L["DefaultWelcomeMessage"];
        _includeFooter = InitialIncludeFooter;
        _linkCaption = InitialSchedule?.LinkCaption;
        _triggerKeyword = InitialTriggerKeyword ?? InitialSchedule?.TriggerKeyword;
        _customInterval = InitialSchedule?.CustomInterval;
        _customPeriodicity = InitialSchedule?.CustomPeriodicity ?? CustomPeriodicity.Days;
        _batchBehaviorType = InitialSchedule?.BatchBehaviorType ?? BatchBehaviorType.HumanizedNormal;

        // Mirrors OnScheduleTypeChanged, so a loaded Once or Push schedule opens with these
        // options off even if the parameters say otherwise.
        if (_editSchedule.Type == ScheduleType.Once || _editSchedule.Type == ScheduleType.Push)
        {
            _allowOptOut = false;
            _allowSubscription = false;
            _includeFooter = false;
        }

        // When editing, a start date already in the past stays selectable. For example, a schedule
        // that started before today allows dates back to that start; a new schedule allows only
        // today onward.
        if (IsEditing)
        {
            var scheduleStart = InitialStartDate ?? InitialSchedule?.StartDate ?? today;
            _minDate = scheduleStart < today ? scheduleStart : today;
        }
        else
        {
            _minDate = today;
        }
    }

    /// <summary>
    /// Form checks that need no server call. Each failure shows one snackbar and returns false.
    /// </summary>
    private bool ValidateMessageInput()
    {
        if (string.IsNullOrWhiteSpace(_editSchedule.Name))
        {
            Snackbar.Add(L["ValidateScheduleName"], Severity.Error);
            return false;
        }

        // Push schedules need only a name and a trigger keyword; message content and file checks
        // are skipped.
        if (_editSchedule.Type == ScheduleType.Push)
        {
            return ValidateTriggerKeyword();
        }

        if (_editSchedule.MessageType != MessageType.File && string.IsNullOrWhiteSpace(_editSchedule.MessageContent))
        {
            Snackbar.Add(L["ValidateMessage"], Severity.Error);
            return false;
        }

        // A new File schedule needs an uploaded or a picked file; when editing, this check is
        // skipped.
        if (_editSchedule.MessageType == MessageType.File && _uploadedAttachment is null && _attachmentFile is null && !IsEditing)
        {
            Snackbar.Add(L["ValidateFile"], Severity.Error);
            return false;
        }

        // Reactivation always needs a file, because InitializeForm cleared the previous
        // attachment.
        if (IsReactivating && _editSchedule.MessageType == MessageType.File && _uploadedAttachment is null && _attachmentFile is null)
        {
            Snackbar.Add(L["ValidateFileReactivate"], Severity.Error);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Uploads the picked file when one is pending. It returns false only when the upload throws,
    /// and returns true when nothing needs uploading.
    /// </summary>
    private async Task<bool> UploadPendingAttachmentAsync()
    {
        // Push schedules, non-File messages, no picked file, or a file already uploaded all skip
        // the upload. A second Save after a successful upload therefore does not upload again.
        if (_editSchedule.Type != ScheduleType.Push && _editSchedule.MessageType == MessageType.File && _attachmentFile is not null && _uploadedAttachment is null)
        {
            _isUploading = true;
            StateHasChanged();
            try
            {
                // 10 × 1024 × 1024 bytes. OpenReadStream throws for larger files, and the catch
                // below reports that as an upload error.
                const long maxFileSize = 10_485_760;
                using var stream = _attachmentFile.OpenReadStream(maxFileSize);
                _uploadedAttachment = await AttachmentService.UploadAsync(
                    stream,
                    _attachmentFile.Name,
                    _attachmentFile.ContentType);
            }
            catch (Exception ex)
            {
                // The flag is reset on both paths so the buttons are enabled again.
                _isUploading = false;
                Snackbar.Add(string.Format(L["ErrorWithDetail"], $"Upload: {ex.Message}"), Severity.Error);
                return false;
            }
            _isUploading = false;
        }

        return true;
    }

    /// <summary>
    /// Assembles the DTO sent back to the caller from the working copy, the form fields and the
    /// values Save already resolved.
    /// </summary>
    private CreateScheduleDto BuildScheduleRequest(
        TimeSpan sendTime,
        DateTime? startDate,
        DateTime? endDate,
        Guid? attachmentId,
        bool allowOptOut,
        bool includeFooter)
    {
        // Empty weekday, WhatsApp group and contact group selections become null, while contact
        // ids are always a list, possibly empty. Texts are sent only when their option is on,
        // custom interval and periodicity only for Custom schedules, and a missing start date
        // falls back to today in the user's zone. The eleventh argument is always null.
        return new CreateScheduleDto(
            _editSchedule.Name,
            _editSchedule.MessageContent,
            _editSchedule.MessageType,
            _editSchedule.Type,
            sendTime,
            _selectedDays.Any() ? _selectedDays.ToArray() : null,
            _dayOfMonth,
            startDate ?? GetTodayInUserTimeZone(),
            endDate,
            _selectedContactIds.ToList(),
            null,
            _selectedGroupIds.Any() ? _selectedGroupIds.ToList() : null,
            _selectedContactGroupIds.Any() ? _selectedContactGroupIds.ToList() : null,
            attachmentId,
            allowOptOut,
            allowOptOut ? _optOutMessage : null,
            _allowSubscription,
            _allowSubscription ? _subscriptionKeyword : null,
            _allowSubscription ? _welcomeMessage : null,
            includeFooter,
            _linkCaption,
            _triggerKeyword,
            _editSchedule.Type == ScheduleType.Custom ? _customInterval : null,
            _editSchedule.Type == ScheduleType.Custom ? _customPeriodicity : null,
            _batchBehaviorType
        );
    }

    /// <summary>
    /// Push schedules fire on a keyword, so an empty or whitespace keyword is rejected.
    /// </summary>
    private bool ValidateTriggerKeyword()
    {
        if (string.IsNullOrWhiteSpace(_triggerKeyword))
        {
            Snackbar.Add(L["TriggerKeywordRequired"], Severity.Error);
            return false;
        }
        return true;
    }

    /// <summary>
    /// The picker date is treated as a wall-clock date in _userTimeZone, or in the runtime's local
    /// zone when that is unknown. Only the date part is kept
    /// first, so midnight of the chosen day is what gets converted.
    /// </summary>
    private DateTime? ConvertSelectedDateToUtc(DateTime? date)
    {
        // An empty picker stays null, so optional end dates pass through unchanged.
        if (!date.HasValue)
        {
            return null;
        }
        // The kind is set to Unspecified so ConvertTimeToUtc treats the value as wall-clock time
        // in the given zone. For example, midnight of the chosen day in a zone three hours behind
        // UTC becomes 03:00 UTC of that same day.
        var localMidnight = DateTime.SpecifyKind(date.Value.Date, DateTimeKind.Unspecified);
        return TimeZoneInfo.ConvertTimeToUtc(localMidnight, _userTimeZone ?? TimeZoneInfo.Local);
    }

    /// <summary>
    /// Deletes the attachment only when it came from a file picked in this dialog; an attachment
    /// passed in by the caller has no _attachmentFile and is left alone. Errors from the delete are
    /// ignored.
    /// </summary>
    private async Task RemoveFailedUploadAsync()
    {
        if (_uploadedAttachment is not null && _attachmentFile is not null)
        {
            try { await AttachmentService.DeleteAsync(_uploadedAttachment.Id); } catch { /* best effort cleanup */ }
        }
    }

    /// <summary>
    /// Inline CSS shared by the rows and textareas. The textarea styles use MudBlazor palette
    /// variables so they follow the active theme.
    /// </summary>
    private const string RowStyle = "display: flex; align-items: flex-start; gap: 8px;";
    private const string IndentedRowStyle = "display: flex; align-items: flex-start; gap: 8px; margin-left: 32px;";
    private const string OptionStyle = "display: flex; flex-direction: column; gap: 2px;";
    private const string TextAreaStyle = "flex: 1; padding: 12px; border: 1px solid var(--mud-palette-lines-inputs); border-radius: 4px; font-family: inherit; font-size: 0.875rem; background-color: var(--mud-palette-surface); color: var(--mud-palette-text-primary);";
    private const string MessageTextAreaStyle = "flex: 1; padding: 12px; border: 1px solid var(--mud-palette-lines-inputs); border-radius: 4px; font-family: inherit; font-size: 0.875rem; resize: vertical; background-color: var(--mud-palette-surface); color: var(--mud-palette-text-primary);";
    /// <summary>
    /// Accept filter for the file input, matching the file types listed in the message type
    /// description.
    /// </summary>
    private const string AttachmentAccept = ".pdf,.doc,.docx,.xls,.xlsx,.jpg,.jpeg,.png,.mp4,.mp3";

    /// <summary>
    /// SVG markup passed as StartIcon to the buttons.
    /// </summary>
    private const string AttachIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M16.5 6v11.5c0 2.21-1.79 4-4 4s-4-1.79-4-4V5c0-1.38 1.12-2.5 2.5-2.5s2.5 1.12 2.5 2.5v10.5c0 .55-.45 1-1 1s-1-.45-1-1V6H10v9.5c0 1.38 1.12 2.5 2.5 2.5s2.5-1.12 2.5-2.5V5c0-2.21-1.79-4-4-4S7 2.79 7 5v12.5c0 3.04 2.46 5.5 5.5 5.5s5.5-2.46 5.5-5.5V6h-1.5z\"/>";
    private const string VariablesIcon = "<g><rect fill=\"none\" height=\"24\" width=\"24\"/></g><g><g><path d=\"M4,7v2c0,0.55-0.45,1-1,1H2v4h1c0.55,0,1,0.45,1,1v2c0,1.65,1.35,3,3,3h3v-2H7c-0.55,0-1-0.45-1-1v-2 c0-1.3-0.84-2.42-2-2.83v-0.34C5.16,11.42,6,10.3,6,9V7c0-0.55,0.45-1,1-1h3V4H7C5.35,4,4,5.35,4,7z\"/><path d=\"M21,10c-0.55,0-1-0.45-1-1V7c0-1.65-1.35-3-3-3h-3v2h3c0.55,0,1,0.45,1,1v2c0,1.3,0.84,2.42,2,2.83v0.34 c-1.16,0.41-2,1.52-2,2.83v2c0,0.55-0.45,1-1,1h-3v2h3c1.65,0,3-1.35,3-3v-2c0-0.55,0.45-1,1-1h1v-4H21z\"/></g></g>";
    private const string TextStylesIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M5 17v2h14v-2H5zm4.5-4.2h5l.9 2.2h2.1L12.75 4h-1.5L6.5 15h2.1l.9-2.2zM12 5.98L13.87 11h-3.74L12 5.98z\"/>";
    private const string ContactsIcon = "<path d=\"M0 0h24v24H0zm0 0h24v24H0zm0 0h24v24H0z\" fill=\"none\"/><path d=\"M20 0H4v2h16V0zM4 24h16v-2H4v2zM20 4H4c-1.1 0-2 .9-2 2v12c0 1.1.9 2 2 2h16c1.1 0 2-.9 2-2V6c0-1.1-.9-2-2-2zm-8 2.75c1.24 0 2.25 1.01 2.25 2.25s-1.01 2.25-2.25 2.25S9.75 10.24 9.75 9 10.76 6.75 12 6.75zM17 17H7v-1.5c0-1.67 3.33-2.5 5-2.5s5 .83 5 2.5V17z\"/>";
    private const string GroupsIcon = "<rect fill=\"none\" height=\"24\" width=\"24\"/><g><path d=\"M12,12.75c1.63,0,3.07,0.39,4.24,0.9c1.08,0.48,1.76,1.56,1.76,2.73L18,18H6l0-1.61c0-1.18,0.68-2.26,1.76-2.73 C8.93,13.14,10.37,12.75,12,12.75z M4,13c1.1,0,2-0.9,2-2c0-1.1-0.9-2-2-2s-2,0.9-2,2C2,12.1,2.9,13,4,13z M5.13,14.1 C4.76,14.04,4.39,14,4,14c-0.99,0-1.93,0.21-2.78,0.58C0.48,14.9,0,15.62,0,16.43V18l4.5,0v-1.61C4.5,15.56,4.73,14.78,5.13,14.1z M20,13c1.1,0,2-0.9,2-2c0-1.1-0.9-2-2-2s-2,0.9-2,2C18,12.1,18.9,13,20,13z M24,16.43c0-0.81-0.48-1.53-1.22-1.85 C21.93,14.21,20.99,14,20,14c-0.39,0-0.76,0.04-1.13,0.1c0.4,0.68,0.63,1.46,0.63,2.29V18l4.5,0V16.43z M12,6c1.66,0,3,1.34,3,3 c0,1.66-1.34,3-3,3s-3-1.34-3-3C9,7.34,10.34,6,12,6z\"/></g>";
    private const string FolderIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M10 4H4c-1.1 0-1.99.9-1.99 2L2 18c0 1.1.9 2 2 2h16c1.1 0 2-.9 2-2V8c0-1.1-.9-2-2-2h-8l-2-2z\"/>";

    /// <summary>
    /// Monday-first order for the weekday list. The enum names double as resource keys for the
    /// labels.
    /// </summary>
    private static readonly DayOfWeek[] WeekDays =
    {
        DayOfWeek.Monday, DayOfWeek.Tuesday, DayOfWeek.Wednesday, DayOfWeek.Thursday,
        DayOfWeek.Friday, DayOfWeek.Saturday, DayOfWeek.Sunday
    };

    /// <summary>
    /// Returns the localized text. When a key is missing, IStringLocalizer returns the key itself.
    /// </summary>
    private string Localized(string key) => L[key].Value;

    /// <summary>
    /// The root is a MudDialog whose content and action areas are the two builder methods below.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudDialog>(0);
        builder.AddComponentParameter(1, "DialogContent", (RenderFragment)BuildDialogContent);
        builder.AddComponentParameter(2, "DialogActions", (RenderFragment)BuildDialogActions);
        builder.CloseComponent();
    }

    /// <summary>
    /// Lays out the form top to bottom, showing or hiding sections by schedule type and message
    /// type. Each top-level block has its own fixed sequence number so the renderer can match
    /// blocks between renders when sections appear or disappear.
    /// </summary>
    private void BuildDialogContent(RenderTreeBuilder builder)
    {
        AddRow(builder, 0, RowStyle + " margin-bottom: 16px;", null, BuildNameField, Localized("HelpScheduleName"));

        // Schedule type and send time or trigger keyword share one row on medium and larger
        // screens.
        AddGrid(builder, 1, null, grid =>
        {
            AddItem(grid, 0, 6, item => AddRow(item, 0, RowStyle, null, BuildScheduleTypeSelect, Localized("HelpRepeatType")));
            AddItem(grid, 1, 6, BuildSendTimeOrTriggerKeyword);
        });

        // Only the section matching the current schedule type is shown: weekdays for Weekly, day
        // of month for Monthly, interval and periodicity for Custom.
        if (_editSchedule.Type == ScheduleType.Weekly)
            AddRow(builder, 2, RowStyle, null, BuildDaysOfWeekSelect, Localized("HelpDaysOfWeek"));

        if (_editSchedule.Type == ScheduleType.Monthly)
            AddRow(builder, 3, RowStyle, null, BuildDayOfMonthField, Localized("HelpDayOfMonth"));

        if (_editSchedule.Type == ScheduleType.Custom)
        {
            AddGrid(builder, 4, "mb-3", grid =>
            {
                AddItem(grid, 0, 6, item => AddRow(item, 0, RowStyle, null, BuildCustomIntervalField, Localized("HelpCustomInterval")));
                AddItem(grid, 1, 6, item => AddRow(item, 0, RowStyle, null, BuildCustomPeriodicitySelect, Localized("HelpCustomPeriodicity")));
            });
        }

        // Push schedules have no dates, since they are sent on a keyword instead of at a time.
        if (_editSchedule.Type != ScheduleType.Push)
        {
            AddGrid(builder, 5, null, grid =>
            {
                // A one-off schedule has no end date, so its start date takes the full width.
                AddItem(grid, 0, _editSchedule.Type == ScheduleType.Once ? 12 : 6,
                    item => AddRow(item, 0, RowStyle, null, BuildStartDatePicker, Localized("HelpStartDate")));
                if (_editSchedule.Type != ScheduleType.Once)
                    AddItem(grid, 1, 6, item => AddRow(item, 0, RowStyle, null, BuildEndDatePicker, Localized("HelpEndDate")));
            });
        }

        AddDivider(builder, 6);

        // Push schedules skip the message section and show an info alert instead.
        if (_editSchedule.Type != ScheduleType.Push)
        {
            AddRow(builder, 7, RowStyle, null, BuildMessageTypeSelect, Localized("HelpMessageType"));

            if (_editSchedule.MessageType == MessageType.Link)
            {
                AddRow(builder, 8, RowStyle, null, BuildLinkUrlField, Localized("HelpLinkUrl"));
                AddRow(builder, 9, RowStyle, null,
                    EmojiTextArea("link-caption-field", DropLinkCaption, Localized("CaptionPlaceholder"), "2", TextAreaStyle, _linkCaption, v => _linkCaption = v),
                    Localized("HelpCaption"));
            }
            else if (_editSchedule.MessageType == MessageType.File)
            {
                // The region gives BuildFileUpload its own sequence-number range, so its internal
                // numbers cannot clash with this method's.
                builder.OpenRegion(10);
                BuildFileUpload(builder);
                builder.CloseRegion();
                AddRow(builder, 11, RowStyle, null,
                    EmojiTextArea("msg-content-field", OnEmojiDrop, Localized("CaptionOptional"), "2", TextAreaStyle, _editSchedule.MessageContent, v => _editSchedule.MessageContent = v),
                    Localized("HelpCaption"));
            }
            else
            {
                AddRow(builder, 12, RowStyle, null,
                    EmojiTextArea("msg-content-field", OnEmojiDrop, Localized("MessageRequired"), "5", MessageTextAreaStyle, _editSchedule.MessageContent, v => _editSchedule.MessageContent = v),
                    Localized("HelpMessageContent"));
            }

            builder.OpenRegion(13);
            BuildMessageTools(builder);
            builder.CloseRegion();
        }
        else
        {
            builder.OpenComponent<MudAlert>(14);
            builder.AddComponentParameter(15, "Severity", Severity.Info);
            builder.AddComponentParameter(16, "Class", "mb-3");
            builder.AddComponentParameter(17, "ChildContent", TextContent(Localized("PushInfoAlert")));
            builder.CloseComponent();
        }

        AddDivider(builder, 18);
        AddSectionTitle(builder, 19, Localized("SendOptions"));

        // Send options are rendered inside a MudStack by BuildSendOptions.
        builder.OpenComponent<MudStack>(20);
        builder.AddComponentParameter(21, "Spacing", 2);
        builder.AddComponentParameter(22, "Class", "mb-3");
        builder.AddComponentParameter(23, "ChildContent", (RenderFragment)BuildSendOptions);
        builder.CloseComponent();

        AddDivider(builder, 24);
        AddSectionTitle(builder, 25, Localized("RecipientsSection"));

        // Each recipient button shows its current selection count and opens its picker.
        AddRow(builder, 26, RowStyle, null,
            RecipientButton(ContactsIcon, OpenContactPicker, Localized("Contacts"), _selectedContactIds.Count),
            Localized("HelpContacts"));
        AddRow(builder, 27, RowStyle, "mt-4",
            RecipientButton(GroupsIcon, OpenGroupPicker, Localized("NavGroups"), _selectedGroupIds.Count),
            Localized("HelpWhatsAppGroups"));
        AddRow(builder, 28, RowStyle, null,
            RecipientButton(FolderIcon, OpenContactGroupPicker, Localized("ScheduleDialogContactGroupsTitle"), _selectedContactGroupIds.Count),
            Localized("HelpContactGroups"));

        // The size summary appears only when at least one recipient is counted, since otherwise
        // the total would be zero.
        if (TotalRecipientCount > 0)
        {
            AddDivider(builder, 29);
            builder.OpenRegion(30);
            BuildSizeSummary(builder);
            builder.CloseRegion();
        }
    }

    /// <summary>
    /// The record's Name is set directly on each keystroke because Immediate is on.
    /// </summary>
    private void BuildNameField(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudTextField<string>>(0);
        builder.AddComponentParameter(1, "Label", Localized("ScheduleNameRequired"));
        builder.AddComponentParameter(2, "Required", true);
        builder.AddComponentParameter(3, "Immediate", true);
        builder.AddComponentParameter(4, "Style", "flex: 1");
        builder.AddComponentParameter(5, "Value", _editSchedule.Name);
        builder.AddComponentParameter(6, "ValueChanged", EventCallback.Factory.Create<string>(this, v => _editSchedule.Name = v));
        builder.CloseComponent();
    }

    /// <summary>
    /// Each option shows a title and a description line. Some descriptions are fixed strings, while
    /// others come from resources.
    /// </summary>
    private void BuildScheduleTypeSelect(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudSelect<ScheduleType>>(0);
        builder.AddComponentParameter(1, "Value", _editSchedule.Type);
        builder.AddComponentParameter(2, "ValueChanged", EventCallback.Factory.Create<ScheduleType>(this, OnScheduleTypeChanged));
        builder.AddComponentParameter(3, "Label", Localized("RepeatType"));
        builder.AddComponentParameter(4, "Style", "flex: 1");
        builder.AddComponentParameter(5, "ChildContent", (RenderFragment)(items => AddOptions(items,
            (ScheduleType.Once, Localized("Once"), "Envia apenas uma vez na data e hora especificadas"),
            (ScheduleType.Daily, Localized("Daily"), "Envia todos os dias no mesmo horário"),
            (ScheduleType.Weekly, Localized("Weekly"), "Envia em dias específicos da semana"),
            (ScheduleType.Monthly, Localized("Monthly"), "Envia em um dia específico do mês"),
            (ScheduleType.Push, Localized("Push"), "Envia quando você envia mensagem com palavra-chave"),
            (ScheduleType.Biweekly, Localized("Biweekly"), Localized("BiweeklyDesc")),
            (ScheduleType.Custom, Localized("Custom"), Localized("CustomDesc")),
            (ScheduleType.Weekdays, Localized("Weekdays"), Localized("WeekdaysDesc")),
            (ScheduleType.WeekdaysAndSaturday, Localized("WeekdaysAndSaturday"), Localized("WeekdaysAndSaturdayDesc")),
            (ScheduleType.WeekendsOnly, Localized("WeekendsOnly"), Localized("WeekendsOnlyDesc")))));
        builder.CloseComponent();
    }

    /// <summary>
    /// Non-Push schedules get a time picker writing _sendTimeNullable; Push schedules get the
    /// trigger keyword textarea instead.
    /// </summary>
    private void BuildSendTimeOrTriggerKeyword(RenderTreeBuilder builder)
    {
        if (_editSchedule.Type != ScheduleType.Push)
        {
            AddRow(builder, 0, RowStyle, null, row =>
            {
                row.OpenComponent<MudTimePicker>(0);
                row.AddComponentParameter(1, "Label", Localized("SendTime"));
                row.AddComponentParameter(2, "Style", "flex: 1");
                row.AddComponentParameter(3, "Time", _sendTimeNullable);
                row.AddComponentParameter(4, "TimeChanged", EventCallback.Factory.Create<TimeSpan?>(this, v => _sendTimeNullable = v));
                row.CloseComponent();
            }, Localized("HelpSendTime"));
            return;
        }

        AddRow(builder, 1, RowStyle, null,
            EmojiTextArea("trigger-keyword-field", DropTriggerKeyword, Localized("TriggerKeywordPlaceholder"), "1", TextAreaStyle, _triggerKeyword, v => _triggerKeyword = v),
            Localized("HelpTriggerKeyword"));
    }

    /// <summary>
    /// Multi-select bound to _selectedDays. The labels come from resource keys named after the day.
    /// </summary>
    private void BuildDaysOfWeekSelect(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudSelect<DayOfWeek>>(0);
        builder.AddComponentParameter(1, "MultiSelection", true);
        builder.AddComponentParameter(2, "SelectedValues", _selectedDays);
        builder.AddComponentParameter(3, "SelectedValuesChanged", EventCallback.Factory.Create<IReadOnlyCollection<DayOfWeek>>(this, UpdateSelectedDays));
        builder.AddComponentParameter(4, "Label", Localized("DaysOfWeek"));
        builder.AddComponentParameter(5, "Style", "flex: 1");
        builder.AddComponentParameter(6, "Class", "mb-3");
        builder.AddComponentParameter(7, "Dense", true);
        builder.AddComponentParameter(8, "ChildContent", (RenderFragment)(items =>
        {
            foreach (var day in WeekDays)
                AddSelectItem(items, day, TextContent(Localized(day.ToString())));
        }));
        // Formats the selected chips in the input the same way as the list items.
        builder.AddComponentParameter(9, "ToStringFunc", (Func<DayOfWeek, string?>)(day => Localized(day.ToString())));
        builder.CloseComponent();
    }

    /// <summary>
    /// Min and Max restrict input to 1–31. The value is sent for every schedule type, not just
    /// Monthly.
    /// </summary>
    private void BuildDayOfMonthField(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudNumericField<int?>>(0);
        builder.AddComponentParameter(1, "Label", Localized("DayOfMonth"));
        builder.AddComponentParameter(2, "Min", 1);
        builder.AddComponentParameter(3, "Max", 31);
        builder.AddComponentParameter(4, "Style", "flex: 1");
        builder.AddComponentParameter(5, "Class", "mb-3");
        builder.AddComponentParameter(6, "Value", _dayOfMonth);
        builder.AddComponentParameter(7, "ValueChanged", EventCallback.Factory.Create<int?>(this, v => _dayOfMonth = v));
        builder.CloseComponent();
    }

    /// <summary>
    /// Min 1 guides the input; Save rejects empty or non-positive values for Custom schedules
    /// anyway.
    /// </summary>
    private void BuildCustomIntervalField(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudNumericField<int?>>(0);
        builder.AddComponentParameter(1, "Label", Localized("Interval"));
        builder.AddComponentParameter(2, "Min", 1);
        builder.AddComponentParameter(3, "Style", "flex: 1");
        builder.AddComponentParameter(4, "Value", _customInterval);
        builder.AddComponentParameter(5, "ValueChanged", EventCallback.Factory.Create<int?>(this, v => _customInterval = v));
        builder.CloseComponent();
    }

    /// <summary>
    /// Periodicity is sent only when the schedule type is Custom.
    /// </summary>
    private void BuildCustomPeriodicitySelect(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudSelect<CustomPeriodicity>>(0);
        builder.AddComponentParameter(1, "Label", Localized("Periodicity"));
        builder.AddComponentParameter(2, "Style", "flex: 1");
        builder.AddComponentParameter(3, "Value", _customPeriodicity);
        builder.AddComponentParameter(4, "ValueChanged", EventCallback.Factory.Create<CustomPeriodicity>(this, v => _customPeriodicity = v));
        builder.AddComponentParameter(5, "ChildContent", (RenderFragment)(items => AddOptions(items,
            (CustomPeriodicity.Minutes, Localized("Minutes"), "Envios muito frequentes"),
            (CustomPeriodicity.Hours, Localized("Hours"), "Envios ao longo do dia"),
            (CustomPeriodicity.Days, Localized("Days"), "Envios diários ou semanais"),
            (CustomPeriodicity.Weeks, Localized("Weeks"), "Envios menos frequentes"),
            (CustomPeriodicity.Months, Localized("Months"), "Envios mensais"))));
        builder.CloseComponent();
    }

    /// <summary>
    /// _startDate is passed only as the initial date, and _minDate blocks earlier dates.
    /// </summary>
    private void BuildStartDatePicker(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudDatePicker>(0);
        builder.AddComponentParameter(1, "Date", _startDate);
        builder.AddComponentParameter(2, "Label", Localized("StartDate"));
        builder.AddComponentParameter(3, "Style", "flex: 1");
        builder.AddComponentParameter(4, "Class", "mb-3");
        builder.AddComponentParameter(5, "MinDate", _minDate);
        // The reference capture is how Save learns which date the user picked.
        builder.AddComponentReferenceCapture(6, picker => _startDatePicker = (MudDatePicker)picker);
        builder.CloseComponent();
    }

    private void BuildEndDatePicker(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudDatePicker>(0);
        builder.AddComponentParameter(1, "Date", _endDate);
        builder.AddComponentParameter(2, "Label", Localized("EndDate"));
        builder.AddComponentParameter(3, "Style", "flex: 1");
        builder.AddComponentParameter(4, "Class", "mb-3");
        builder.AddComponentParameter(5, "Clearable", true);
        // The end picker's lower bound is the initial start date, or _minDate when there is none,
        // not the start date picked in this session.
        builder.AddComponentParameter(6, "MinDate", _startDate ?? _minDate);
        builder.AddComponentReferenceCapture(7, picker => _endDatePicker = (MudDatePicker)picker);
        builder.CloseComponent();
    }

    /// <summary>
    /// Changing the type goes through OnMessageTypeChanged, which also clears attachments when
    /// leaving File.
    /// </summary>
    private void BuildMessageTypeSelect(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudSelect<MessageType>>(0);
        builder.AddComponentParameter(1, "Value", _editSchedule.MessageType);
        builder.AddComponentParameter(2, "ValueChanged", EventCallback.Factory.Create<MessageType>(this, OnMessageTypeChanged));
        builder.AddComponentParameter(3, "Label", Localized("MessageType"));
        builder.AddComponentParameter(4, "Style", "flex: 1");
        builder.AddComponentParameter(5, "Class", "mb-3");
        builder.AddComponentParameter(6, "ChildContent", (RenderFragment)(items => AddOptions(items,
            (MessageType.Text, Localized("Text"), "Apenas texto simples"),
            (MessageType.Link, Localized("Link"), "URL com visualização"),
            (MessageType.File, Localized("FileAttached"), "PDF, DOC, XLS, JPG, PNG, MP4, MP3"))));
        builder.CloseComponent();
    }

    /// <summary>
    /// For Link messages the URL is stored in MessageContent, the same field the Text message body
    /// uses.
    /// </summary>
    private void BuildLinkUrlField(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudTextField<string>>(0);
        builder.AddComponentParameter(1, "Label", Localized("LinkUrl"));
        builder.AddComponentParameter(2, "Placeholder", Localized("LinkUrlPlaceholder"));
        builder.AddComponentParameter(3, "Style", "flex: 1");
        builder.AddComponentParameter(4, "Class", "mb-3");
        builder.AddComponentParameter(5, "Required", true);
        builder.AddComponentParameter(6, "Immediate", true);
        builder.AddComponentParameter(7, "Value", _editSchedule.MessageContent);
        builder.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create<string>(this, v => _editSchedule.MessageContent = v));
        builder.AddAttribute(9, "id", "schedule-link-url");
        builder.CloseComponent();
    }

    /// <summary>
    /// The upload component is rendered without its default UI; the custom button opens the picker
    /// through the captured reference.
    /// </summary>
    private void BuildFileUpload(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudFileUpload<IBrowserFile>>(0);
        builder.AddComponentParameter(1, "Accept", AttachmentAccept);
        builder.AddComponentParameter(2, "OnFilesChanged", EventCallback.Factory.Create<InputFileChangeEventArgs>(this, OnAttachmentFilesChanged));
        builder.AddComponentParameter(3, "Class", "mb-3");
        builder.AddComponentParameter(4, "CustomContent", (RenderFragment<MudFileUpload<IBrowserFile>>)(_ => BuildAttachmentButton));
        builder.AddComponentReferenceCapture(5, upload => _fileUpload = (MudFileUpload<IBrowserFile>)upload);
        builder.CloseComponent();
    }

    /// <summary>
    /// Button label priority: uploaded file name, then picked file name, then a "select file"
    /// prompt.
    /// </summary>
    private void BuildAttachmentButton(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudButton>(0);
        builder.AddComponentParameter(1, "Variant", Variant.Outlined);
        builder.AddComponentParameter(2, "Color", Color.Secondary);
        builder.AddComponentParameter(3, "StartIcon", AttachIcon);
        builder.AddComponentParameter(4, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OpenFilePicker));
        builder.AddComponentParameter(5, "ChildContent", (RenderFragment)(content =>
        {
            if (_uploadedAttachment is not null)
                content.AddContent(0, _uploadedAttachment.OriginalFileName);
            else if (_attachmentFile is not null)
                content.AddContent(1, _attachmentFile.Name);
            else
                content.AddContent(2, Localized("SelectFile"));
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Row of message helpers: variables help, text style help and the emoji picker, which inserts
    /// into the focused field.
    /// </summary>
    private void BuildMessageTools(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudStack>(0);
        builder.AddComponentParameter(1, "Row", true);
        builder.AddComponentParameter(2, "Spacing", 2);
        builder.AddComponentParameter(3, "Style", "justify-content: space-between;");
        builder.AddComponentParameter(4, "Class", "mt-3 mb-3");
        builder.AddComponentParameter(5, "ChildContent", (RenderFragment)(outer =>
        {
            outer.OpenComponent<MudStack>(0);
            outer.AddComponentParameter(1, "Row", true);
            outer.AddComponentParameter(2, "Spacing", 2);
            outer.AddComponentParameter(3, "ChildContent", (RenderFragment)(tools =>
            {
                tools.AddContent(0, ToolButton(VariablesIcon, ShowVariablesHelp, Localized("Variables")));
                tools.AddContent(1, ToolButton(TextStylesIcon, ShowFormatHelp, Localized("TextStyles")));
                tools.OpenComponent<EmojiPicker>(2);
                tools.AddComponentParameter(3, "OnEmojiSelected", EventCallback.Factory.Create<string>(this, InsertEmojiToFocused));
                tools.CloseComponent();
            }));
            outer.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Switches and their dependent fields. The opt-out message, subscription keyword and welcome
    /// message appear indented only while their switch is on.
    /// </summary>
    private void BuildSendOptions(RenderTreeBuilder builder)
    {
        AddRow(builder, 0, RowStyle, null,
            OptionSwitch(Localized("IncludeFooter"), Color.Info, _includeFooter, v => _includeFooter = v),
            Localized("HelpIncludeFooter"));

        AddRow(builder, 1, RowStyle, null,
            OptionSwitch(Localized("AllowOptOut"), Color.Warning, _allowOptOut, v => _allowOptOut = v),
            Localized("HelpAllowOptOut"));

        if (_allowOptOut)
        {
            AddRow(builder, 2, IndentedRowStyle, null,
                EmojiTextArea("optout-field", DropOptOut, Localized("OptOutPlaceholder"), "1", TextAreaStyle, _optOutMessage, v => _optOutMessage = v),
                Localized("OptOutHelper"));
        }

        AddRow(builder, 3, RowStyle, null,
            OptionSwitch(Localized("AllowSubscription"), Color.Success, _allowSubscription, v => _allowSubscription = v),
            Localized("HelpAllowSubscription"));

        if (_allowSubscription)
        {
            AddRow(builder, 4, IndentedRowStyle, null, row =>
            {
                row.OpenComponent<MudTextField<string>>(0);
                row.AddComponentParameter(1, "Label", Localized("SubscriptionKeyword"));
                row.AddComponentParameter(2, "Placeholder", Localized("SubscriptionKeywordPlaceholder"));
                row.AddComponentParameter(3, "Style", "flex: 1");
                row.AddComponentParameter(4, "Class", "mb-2");
                row.AddComponentParameter(5, "Value", _subscriptionKeyword);
                row.AddComponentParameter(6, "ValueChanged", EventCallback.Factory.Create<string>(this, v => _subscriptionKeyword = v));
                row.AddAttribute(7, "id", "subscription-keyword");
                row.CloseComponent();
            }, Localized("HelpSubscriptionKeyword"));

            AddRow(builder, 5, IndentedRowStyle, null,
                EmojiTextArea("welcome-field", DropWelcome, Localized("WelcomePlaceholder"), "2", TextAreaStyle, _welcomeMessage, v => _welcomeMessage = v),
                Localized("HelpWelcomeMessage"));
        }

        // The batch behaviour choice is sent for every schedule type.
        AddRow(builder, 6, RowStyle, null, row =>
        {
            row.OpenComponent<MudSelect<BatchBehaviorType>>(0);
            row.AddComponentParameter(1, "Label", Localized("BatchBehaviorType"));
            row.AddComponentParameter(2, "Style", "flex: 1");
            row.AddComponentParameter(3, "Value", _batchBehaviorType);
            row.AddComponentParameter(4, "ValueChanged", EventCallback.Factory.Create<BatchBehaviorType>(this, v => _batchBehaviorType = v));
            row.AddComponentParameter(5, "ChildContent", (RenderFragment)(items => AddOptions(items,
                (BatchBehaviorType.Instant, Localized("BatchBehaviorInstant"), "Envio imediato sem delays"),
                (BatchBehaviorType.HumanizedNormal, Localized("BatchBehaviorHumanizedNormal"), "40-100 msgs, delays 25-90s"),
                (BatchBehaviorType.HumanizedSlow, Localized("BatchBehaviorHumanizedSlow"), "20-50 msgs, delays 45-120s"),
                (BatchBehaviorType.Conservative, Localized("BatchBehaviorConservative"), "20-40 msgs, delays maiores"))));
            row.CloseComponent();
        }, Localized("HelpBatchBehaviorType"));
    }

    /// <summary>
    /// Shows the per-recipient size and the total, which is that size multiplied by
    /// TotalRecipientCount. For example, 200 KB for 10 recipients shows "2000.00 KB" as the total.
    /// </summary>
    private void BuildSizeSummary(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudStack>(0);
        builder.AddComponentParameter(1, "Row", true);
        builder.AddComponentParameter(2, "Spacing", 4);
        builder.AddComponentParameter(3, "Justify", Justify.Center);
        builder.AddComponentParameter(4, "Class", "pa-2");
        builder.AddComponentParameter(5, "ChildContent", (RenderFragment)(summary =>
        {
            summary.OpenComponent<MudText>(0);
            summary.AddComponentParameter(1, "Typo", Typo.body2);
            summary.AddComponentParameter(2, "ChildContent", (RenderFragment)(text =>
            {
                text.OpenElement(0, "b");
                text.AddContent(1, Localized("Size"));
                text.CloseElement();
                text.AddContent(2, " ");
                text.AddContent(3, FormatMb(EstimatedMessageSizeBytes));
            }));
            summary.CloseComponent();

            summary.OpenComponent<MudText>(3);
            summary.AddComponentParameter(4, "Typo", Typo.body2);
            summary.AddComponentParameter(5, "ChildContent", TextContent("|"));
            summary.CloseComponent();

            summary.OpenComponent<MudText>(6);
            summary.AddComponentParameter(7, "Typo", Typo.body2);
            summary.AddComponentParameter(8, "ChildContent", (RenderFragment)(text =>
            {
                text.OpenElement(0, "b");
                text.AddContent(1, Localized("TotalSize"));
                text.CloseElement();
                text.AddContent(2, " ");
                text.AddContent(3, FormatMb(EstimatedMessageSizeBytes * TotalRecipientCount));
                text.AddContent(4, " (");
                text.AddContent(5, TotalRecipientCount);
                text.AddContent(6, " ");
                text.AddContent(7, Localized("RecipientsLabel"));
                text.AddContent(8, ")");
            }));
            summary.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Cancel and Save, both disabled while an upload is running so the dialog cannot close
    /// mid-upload.
    /// </summary>
    private void BuildDialogActions(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudButton>(0);
        builder.AddComponentParameter(1, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Cancel));
        builder.AddComponentParameter(2, "Disabled", _isUploading);
        builder.AddComponentParameter(3, "ChildContent", TextContent(Localized("Cancel")));
        builder.CloseComponent();

        builder.OpenComponent<MudButton>(4);
        builder.AddComponentParameter(5, "Variant", Variant.Filled);
        builder.AddComponentParameter(6, "Color", Color.Primary);
        builder.AddComponentParameter(7, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Save));
        builder.AddComponentParameter(8, "Disabled", _isUploading);
        builder.AddComponentParameter(9, "ChildContent", (RenderFragment)(content =>
        {
            // During an upload the Save button shows a small spinner and an "uploading" label
            // instead of its text.
            if (_isUploading)
            {
                content.OpenComponent<MudProgressCircular>(0);
                content.AddComponentParameter(1, "Class", "ms-n1");
                content.AddComponentParameter(2, "Size", Size.Small);
                content.AddComponentParameter(3, "Indeterminate", true);
                content.CloseComponent();
                content.OpenComponent<MudText>(4);
                content.AddComponentParameter(5, "Class", "ms-2");
                content.AddComponentParameter(6, "ChildContent", TextContent(Localized("Uploading")));
                content.CloseComponent();
                return;
            }
            content.AddContent(7, Localized("Save"));
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Raw textarea with a fixed id so the emoji JavaScript functions can locate it and read or set
    /// its caret.
    /// </summary>
    private RenderFragment EmojiTextArea(string id, Func<Task> onDrop, string placeholder, string rows, string style, string? value, Action<string> setValue) => builder =>
    {
        builder.OpenElement(0, "textarea");
        builder.AddAttribute(1, "id", id);
        // ondrop runs the given handler, and preventDefault stops the browser from inserting the
        // dragged data on its own.
        builder.AddAttribute(2, "ondrop", EventCallback.Factory.Create<DragEventArgs>(this, onDrop));
        builder.AddEventPreventDefaultAttribute(3, "ondrop", true);
        // Cancelling dragover is what lets the browser accept a drop on the textarea at all.
        builder.AddEventPreventDefaultAttribute(4, "ondragover", true);
        builder.AddAttribute(5, "placeholder", placeholder);
        builder.AddAttribute(6, "rows", rows);
        builder.AddAttribute(7, "style", style);
        // oninput writes each keystroke back through setValue. SetUpdatesAttributeName tells the
        // renderer that the browser changes "value" itself, so later renders stay in step with
        // typed text.
        builder.AddAttribute(8, "value", BindConverter.FormatValue(value));
        builder.AddAttribute(9, "oninput", EventCallback.Factory.CreateBinder(this, setValue, value));
        builder.SetUpdatesAttributeName("value");
        builder.CloseElement();
    };

    /// <summary>
    /// Switch fragment for send options. It is disabled for Once and Push schedules, matching the
    /// forced values in Save.
    /// </summary>
    private RenderFragment OptionSwitch(string label, Color color, bool value, Action<bool> setValue) => builder =>
    {
        builder.OpenComponent<MudSwitch<bool>>(0);
        builder.AddComponentParameter(1, "Label", label);
        builder.AddComponentParameter(2, "Color", color);
        builder.AddComponentParameter(3, "Disabled", _editSchedule.Type == ScheduleType.Once || _editSchedule.Type == ScheduleType.Push);
        builder.AddComponentParameter(4, "Style", "flex: 1");
        builder.AddComponentParameter(5, "Value", value);
        builder.AddComponentParameter(6, "ValueChanged", EventCallback.Factory.Create<bool>(this, setValue));
        builder.CloseComponent();
    };

    /// <summary>
    /// Outlined button showing a title and a count, for example "Contacts (3)".
    /// </summary>
    private RenderFragment RecipientButton(string icon, Func<Task> onClick, string title, int count) => builder =>
    {
        builder.OpenComponent<MudButton>(0);
        builder.AddComponentParameter(1, "Variant", Variant.Outlined);
        builder.AddComponentParameter(2, "Color", Color.Primary);
        builder.AddComponentParameter(3, "StartIcon", icon);
        builder.AddComponentParameter(4, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
        builder.AddComponentParameter(5, "Class", "mb-3");
        builder.AddComponentParameter(6, "ChildContent", (RenderFragment)(content =>
        {
            content.AddContent(0, title);
            content.AddContent(1, " (");
            content.AddContent(2, count);
            content.AddContent(3, ")");
        }));
        builder.CloseComponent();
    };

    /// <summary>
    /// Small outlined button used for the help dialogs in the message tools row.
    /// </summary>
    private RenderFragment ToolButton(string icon, Func<Task> onClick, string title) => builder =>
    {
        builder.OpenComponent<MudButton>(0);
        builder.AddComponentParameter(1, "Variant", Variant.Outlined);
        builder.AddComponentParameter(2, "Size", Size.Small);
        builder.AddComponentParameter(3, "Color", Color.Info);
        builder.AddComponentParameter(4, "StartIcon", icon);
        builder.AddComponentParameter(5, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
        builder.AddComponentParameter(6, "ChildContent", TextContent(title));
        builder.CloseComponent();
    };

    /// <summary>
    /// Wraps plain text as a RenderFragment for ChildContent parameters.
    /// </summary>
    private static RenderFragment TextContent(string text) => builder => builder.AddContent(0, text);

    /// <summary>
    /// Two-line option body: a bold title above a secondary caption.
    /// </summary>
    private static RenderFragment OptionContent(string title, string description) => builder =>
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "style", OptionStyle);
        builder.OpenComponent<MudText>(2);
        builder.AddComponentParameter(3, "Typo", Typo.body1);
        builder.AddComponentParameter(4, "Style", "font-weight: 600;");
        builder.AddComponentParameter(5, "ChildContent", TextContent(title));
        builder.CloseComponent();
        builder.OpenComponent<MudText>(6);
        builder.AddComponentParameter(7, "Typo", Typo.caption);
        builder.AddComponentParameter(8, "Color", Color.Secondary);
        builder.AddComponentParameter(9, "ChildContent", TextContent(description));
        builder.CloseComponent();
        builder.CloseElement();
    };

    /// <summary>
    /// Adds one select item per tuple, in the order given.
    /// </summary>
    private static void AddOptions<T>(RenderTreeBuilder builder, params (T Value, string Title, string Description)[] options)
    {
        foreach (var (value, title, description) in options)
            AddSelectItem(builder, value, OptionContent(title, description));
    }

    /// <summary>
    /// Generic MudSelectItem builder, used both for described options and for plain weekday labels.
    /// </summary>
    private static void AddSelectItem<T>(RenderTreeBuilder builder, T value, RenderFragment content)
    {
        builder.OpenComponent<MudSelectItem<T>>(0);
        builder.AddComponentParameter(1, "Value", value);
        builder.AddComponentParameter(2, "ChildContent", content);
        builder.CloseComponent();
    }

    /// <summary>
    /// Wraps content and a help icon in a flex row. The region keeps the helper's internal sequence
    /// numbers separate from the caller's.
    /// </summary>
    private static void AddRow(RenderTreeBuilder builder, int sequence, string style, string? cssClass, RenderFragment content, string helpText)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "style", style);
        // A null class is omitted from the rendered element by Blazor.
        builder.AddAttribute(2, "class", cssClass);
        builder.AddContent(3, content);
        builder.OpenComponent<HelpIcon>(4);
        builder.AddComponentParameter(5, "ToolTipText", helpText);
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseRegion();
    }

    /// <summary>
    /// Grid container; Class is set only when a value is given.
    /// </summary>
    private static void AddGrid(RenderTreeBuilder builder, int sequence, string? cssClass, RenderFragment content)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudGrid>(0);
        if (cssClass is not null)
            builder.AddComponentParameter(1, "Class", cssClass);
        builder.AddComponentParameter(2, "ChildContent", content);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Grid cell that is always full width on extra-small screens and md columns out of 12 from
    /// medium up, so two items with 6 sit side by side.
    /// </summary>
    private static void AddItem(RenderTreeBuilder builder, int sequence, int md, RenderFragment content)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudItem>(0);
        builder.AddComponentParameter(1, "xs", 12);
        builder.AddComponentParameter(2, "md", md);
        builder.AddComponentParameter(3, "ChildContent", content);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Divider with vertical spacing between form sections.
    /// </summary>
    private static void AddDivider(RenderTreeBuilder builder, int sequence)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudDivider>(0);
        builder.AddComponentParameter(1, "Class", "my-3");
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Section heading rendered as h6 text.
    /// </summary>
    private static void AddSectionTitle(RenderTreeBuilder builder, int sequence, string title)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudText>(0);
        builder.AddComponentParameter(1, "Typo", Typo.h6);
        builder.AddComponentParameter(2, "ChildContent", TextContent(title));
        builder.CloseComponent();
        builder.CloseRegion();
    }
}
