/*
 * Renders a MudBlazor dialog, without Razor markup, for managing the membership of one or more
 * contact groups at once. On initialization it loads each group's member ids, works out which
 * contacts belong to every selected group, and loads the full contact list. The user queues
 * contacts to add by ticking rows in a filtered table, and queues common members for removal with
 * a button on each row; both queues are id sets that each click toggles. SaveAll applies the
 * queues to each group through the group service, then clears them and reloads, but only when
 * every call succeeded. Close hands the caller a result saying whether any save succeeded.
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

/// <summary>
/// A plain component class whose markup comes entirely from BuildRenderTree and its helpers; the
/// fields below are read during rendering and changed by the load, save and click handlers.
/// </summary>
public class AddContactsToGroupDialog : ComponentBase
{
    /// <summary>
    /// Supplied by the enclosing MudBlazor dialog host; it is nullable, so Close does nothing when
    /// no dialog instance has cascaded down.
    /// </summary>
    [CascadingParameter] private IMudDialogInstance? MudDialog { get; set; }
    /// <summary>
    /// Injected by the framework before OnInitializedAsync runs; the null! initializers only
    /// silence nullable warnings.
    /// </summary>
    [Inject] private IStringLocalizer<Strings> L { get; set; } = null!;
    [Inject] private ISnackbar Snackbar { get; set; } = null!;
    [Inject] private IContactService ContactService { get; set; } = null!;
    [Inject] private IContactGroupService ContactGroupService { get; set; } = null!;

    /// <summary>
    /// Ids of the groups to edit. An empty list leaves the member map empty, so no common contacts
    /// are computed and saving touches no group.
    /// </summary>
    [Parameter] public List<Guid> GroupIds { get; set; } = new();
    /// <summary>
    /// Display names keyed by group id, read only to build the summary text.
    /// </summary>
    [Parameter] public Dictionary<Guid, string> GroupNames { get; set; } = new();

    /// <summary>
    /// Working copies assigned from the parameters in OnInitializedAsync. They take the same
    /// references, so a new list passed later is not picked up.
    /// </summary>
    private List<Guid> _groupIds = new();
    private Dictionary<Guid, string> _groupNames = new();

    // Per-group member sets
    private readonly Dictionary<Guid, HashSet<Guid>> _groupMembersMap = new();

    // All contacts
    private List<ContactDto> _allContacts = new();

    // Pending ADD queue: contact ids
    private readonly HashSet<Guid> _pendingContactIds = new();

    // Pending REMOVE queue: contact ids
    private readonly HashSet<Guid> _removeQueue = new();

    // Common contacts (in ALL selected groups)
    private List<ContactDto> _commonContacts = new();

    /// <summary>
    /// Starts true so the first render shows the progress bar rather than empty lists before
    /// LoadData finishes.
    /// </summary>
    private bool _isLoading = true;
    /// <summary>
    /// True while SaveAll runs; it disables the Save button and shows a spinner inside it.
    /// </summary>
    private bool _isSaving;
    /// <summary>
    /// Becomes true after the first fully successful save and then stays true. It turns the left
    /// button's label from Cancel to OK, and Close returns it.
    /// </summary>
    private bool _hasSaved;
    /// <summary>
    /// Bound to the search field; an empty or whitespace value turns the text filter off.
    /// </summary>
    private string _contactFilter = "";

    /// <summary>
    /// With one group, the first name in the dictionary fills the localized single-group format.
    /// Otherwise the group count and all names joined by commas fill the multiple-group format; for
    /// groups A and B the arguments are 2 and "A, B".
    /// </summary>
    private string _groupSummaryText =>
        _groupIds.Count == 1
            ? string.Format(L["GroupSummarySingle"], _groupNames.Values.FirstOrDefault())
            : string.Format(L["GroupSummaryMultiple"], _groupIds.Count, string.Join(", ", _groupNames.Values));

    /// <summary>
    /// Recomputed on every access, and the union of all member sets is rebuilt for each contact
    /// tested. A contact passes if it belongs to none of the loaded groups or is queued for
    /// removal. When a filter is set, its name or phone must also contain the filter, ignoring
    /// case, so "ann" matches both "Anna" and "Joanne". Results are sorted by name and capped at
    /// 100.
    /// </summary>
    private IEnumerable<ContactDto> _filteredAvailableContacts =>
        _allContacts
            .Where(c => !_groupMembersMap.Values.SelectMany(x => x).ToHashSet().Contains(c.Id) || _removeQueue.Contains(c.Id))
            .Where(c => string.IsNullOrWhiteSpace(_contactFilter) ||
                        c.Name.Contains(_contactFilter, StringComparison.OrdinalIgnoreCase) ||
                        c.PhoneNumber.Contains(_contactFilter, StringComparison.OrdinalIgnoreCase))
            .OrderBy(c => c.Name)
            .Take(100);

    /// <summary>
    /// False for an empty list, so the header box never shows ticked when no rows are visible.
    /// Otherwise it is true only when every visible row's id is already pending.
    /// </summary>
    private bool _isAllChecked =>
        _filteredAvailableContacts.Any() &&
        _filteredAvailableContacts.All(c => _pendingContactIds.Contains(c.Id));

    /// <summary>
    /// The root MudDialog receives two render fragments. The constant sequence numbers here and in
    /// the helpers let Blazor match frames between renders, so they must stay fixed literals when
    /// the layout is edited.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudBlazor.MudDialog>(0);
        builder.AddAttribute(1, "DialogContent", (RenderFragment)BuildDialogContent);
        builder.AddAttribute(2, "DialogActions", (RenderFragment)BuildDialogActions);
        builder.CloseComponent();
    }

    private void BuildDialogContent(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudAlert>(0);
        builder.AddComponentParameter(1, "Severity", Severity.Info);
        builder.AddComponentParameter(2, "Class", "mb-3");
        // The summary is added before the loading check, so it stays visible while data loads.
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(b => b.AddContent(0, _groupSummaryText)));
        builder.CloseComponent();

        // While loading, only the summary and an indeterminate progress bar render; the early
        // return skips the lists, the search box and the table.
        if (_isLoading)
        {
            builder.OpenComponent<MudProgressLinear>(4);
            builder.AddComponentParameter(5, "Color", Color.Primary);
            builder.AddComponentParameter(6, "Indeterminate", true);
            builder.AddComponentParameter(7, "Class", "mb-4");
            builder.CloseComponent();
            return;
        }

        builder.OpenComponent<MudText>(8);
        builder.AddComponentParameter(9, "Typo", Typo.h6);
        builder.AddComponentParameter(10, "Class", "mb-2");
        builder.AddAttribute(11, "ChildContent", (RenderFragment)(b =>
            b.AddContent(0, string.Format(L["CommonMembers"], _commonContacts.Count))));
        builder.CloseComponent();

        builder.OpenComponent<MudText>(12);
        builder.AddComponentParameter(13, "Typo", Typo.caption);
        builder.AddComponentParameter(14, "Color", Color.Secondary);
        builder.AddComponentParameter(15, "Class", "mb-2");
        // The wording depends on whether one group or several are selected, matching the
        // intersection computed in LoadData.
        builder.AddAttribute(16, "ChildContent", (RenderFragment)(b =>
            b.AddContent(0, _groupIds.Count > 1 ? L["ContactsInAllGroups"].Value : L["ContactsInThisGroup"].Value)));
        builder.CloseComponent();

        // Common contacts render in a box that scrolls past 200 pixels; an empty intersection
        // shows a warning instead.
        if (_commonContacts.Any())
        {
            builder.OpenElement(17, "div");
            builder.AddAttribute(18, "class", "mb-4");
            builder.AddAttribute(19, "style", "max-height: 200px; overflow-y: auto;");
            foreach (var contact in _commonContacts)
                BuildCommonContact(builder, contact);
            builder.CloseElement();
        }
        else
        {
            builder.OpenComponent<MudAlert>(20);
            builder.AddComponentParameter(21, "Severity", Severity.Warning);
            builder.AddComponentParameter(22, "Class", "mb-4");
            builder.AddAttribute(23, "ChildContent", (RenderFragment)(b =>
                b.AddContent(0, _groupIds.Count > 1 ? L["NoCommonContacts"].Value : L["NoContactsInGroup"].Value)));
            builder.CloseComponent();
        }

        // The count is the number of queued ids, not the number of per-group removal calls.
        if (_removeQueue.Any())
        {
            builder.OpenComponent<MudAlert>(24);
            builder.AddComponentParameter(25, "Severity", Severity.Error);
            builder.AddComponentParameter(26, "Class", "mb-3");
            builder.AddAttribute(27, "ChildContent", (RenderFragment)(b =>
                b.AddContent(0, string.Format(L["WillBeRemoved"], _removeQueue.Count))));
            builder.CloseComponent();
        }

        builder.OpenComponent<MudDivider>(28);
        builder.AddComponentParameter(29, "Class", "my-3");
        builder.CloseComponent();

        builder.OpenComponent<MudText>(30);
        builder.AddComponentParameter(31, "Typo", Typo.h6);
        builder.AddComponentParameter(32, "Class", "mb-2");
        builder.AddAttribute(33, "ChildContent", (RenderFragment)(b => b.AddContent(0, L["AddContactsTitle"].Value)));
        builder.CloseComponent();

        builder.OpenComponent<MudTextField<string>>(34);
        builder.AddComponentParameter(35, "Label", L["SearchContacts"].Value);
        builder.AddComponentParameter(36, "Placeholder", L["FilterByNameOrPhone"].Value);
        builder.AddComponentParameter(37, "Variant", Variant.Outlined);
        builder.AddComponentParameter(38, "Class", "mb-2");
        builder.AddComponentParameter(39, "Adornment", Adornment.Start);
        builder.AddComponentParameter(40, "AdornmentIcon", Icons.Material.Filled.Search);
        builder.AddComponentParameter(41, "Immediate", true);
        builder.AddComponentParameter(42, "Clearable", true);
        builder.AddComponentParameter(43, "Value", _contactFilter);
        // Immediate makes every keystroke update the filter. The handler re-renders, so the table
        // reflects the new text at once.
        builder.AddComponentParameter(44, "ValueChanged", EventCallback.Factory.Create<string>(this, value =>
        {
            _contactFilter = value;
            OnFilterChanged();
        }));
        builder.CloseComponent();

        // Chips for pending additions appear only while something is queued.
        if (_pendingContactIds.Any())
        {
            builder.OpenComponent<MudChipSet<string>>(45);
            builder.AddComponentParameter(46, "AllClosable", true);
            builder.AddComponentParameter(47, "Class", "mb-2");
            builder.AddAttribute(48, "ChildContent", (RenderFragment)BuildPendingChips);
            builder.CloseComponent();
        }

        builder.OpenElement(49, "div");
        builder.AddAttribute(50, "class", "mb-2");
        builder.AddAttribute(51, "style", "max-height: 250px; overflow-y: auto;");
        builder.OpenComponent<MudTable<ContactDto>>(52);
        // Items is the computed property, so the filter and the 100-row cap are evaluated again on
        // each render.
        builder.AddComponentParameter(53, "Items", _filteredAvailableContacts);
        builder.AddComponentParameter(54, "Dense", true);
        builder.AddComponentParameter(55, "Hover", true);
        builder.AddComponentParameter(56, "Elevation", 0);
        builder.AddComponentParameter(57, "HeaderContent", (RenderFragment)BuildTableHeader);
        // Each row is built by BuildTableRow, with that row's contact passed as context.
        builder.AddComponentParameter(58, "RowTemplate", (RenderFragment<ContactDto>)(context => b => BuildTableRow(b, context)));
        builder.AddComponentParameter(59, "NoRecordsContent", (RenderFragment)(b =>
        {
            b.OpenComponent<MudText>(0);
            b.AddComponentParameter(1, "Typo", Typo.body2);
            b.AddComponentParameter(2, "Align", Align.Center);
            b.AddComponentParameter(3, "Class", "pa-4");
            b.AddAttribute(4, "ChildContent", (RenderFragment)(t => t.AddContent(0, L["NoContactsFound"].Value)));
            b.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseElement();
    }

    /// <summary>
    /// Draws one common member as a row with an avatar initial, name, phone and a button. When the
    /// id is in the remove queue, the row turns dark red, translucent and struck through, and the
    /// button switches to Undo. Either way the button calls QueueRemove, which toggles the id in
    /// the queue.
    /// </summary>
    private void BuildCommonContact(RenderTreeBuilder builder, ContactDto contact)
    {
        var queued = _removeQueue.Contains(contact.Id);
        var background = queued ? "#b71c1c" : "var(--mud-palette-background-grey)";
        var fg = queued ? "white" : "var(--mud-palette-text-secondary)";
        var decor = queued ? "line-through" : "none";
        var opacity = queued ? "0.75" : "1";

        builder.OpenComponent<MudPaper>(0);
        builder.AddComponentParameter(1, "Class", "pa-2 mb-1");
        builder.AddComponentParameter(2, "Elevation", 0);
        builder.AddComponentParameter(3, "Style", "background: " + background + "; opacity: " + opacity);
        builder.AddAttribute(4, "ChildContent", (RenderFragment)(paper =>
        {
            paper.OpenComponent<MudStack>(0);
            paper.AddComponentParameter(1, "Row", true);
            paper.AddComponentParameter(2, "Spacing", 2);
            paper.AddComponentParameter(3, "AlignItems", AlignItems.Center);
            paper.AddAttribute(4, "ChildContent", (RenderFragment)(row =>
            {
                row.OpenComponent<MudAvatar>(0);
                row.AddComponentParameter(1, "Color", Color.Default);
                row.AddComponentParameter(2, "Size", Size.Small);
                row.AddAttribute(3, "ChildContent", (RenderFragment)(a => a.AddContent(0, contact.Name.Substring(0, 1))));
                row.CloseComponent();

                row.OpenComponent<MudStack>(4);
                row.AddComponentParameter(5, "Spacing", 0);
                row.AddComponentParameter(6, "Style", "flex: 1;");
                row.AddAttribute(7, "ChildContent", (RenderFragment)(info =>
                {
                    info.OpenComponent<MudText>(0);
                    info.AddComponentParameter(1, "Typo", Typo.body2);
                    info.AddComponentParameter(2, "Style", "text-decoration: " + decor + "; color: white");
                    info.AddAttribute(3, "ChildContent", (RenderFragment)(t =>
                    {
                        t.OpenElement(0, "b");
                        t.AddContent(1, contact.Name);
                        t.CloseElement();
                    }));
                    info.CloseComponent();

                    info.OpenComponent<MudText>(4);
                    info.AddComponentParameter(5, "Typo", Typo.caption);
                    info.AddComponentParameter(6, "Style", "color: " + fg);
                    info.AddAttribute(7, "ChildContent", (RenderFragment)(t => t.AddContent(0, contact.PhoneNumber)));
                    info.CloseComponent();
                }));
                row.CloseComponent();

                row.OpenComponent<MudTooltip>(8);
                row.AddComponentParameter(9, "Text", queued ? L["Undo"].Value : L["Remove"].Value);
                row.AddAttribute(10, "ChildContent", (RenderFragment)(tip =>
                {
                    tip.OpenComponent<MudIconButton>(0);
                    tip.AddComponentParameter(1, "Icon", queued ? Icons.Material.Filled.Undo : Icons.Material.Filled.RemoveCircle);
                    tip.AddComponentParameter(2, "Color", queued ? Color.Warning : Color.Error);
                    tip.AddComponentParameter(3, "Size", Size.Small);
                    // The lambda captures this row's contact, so each button toggles its own id.
                    tip.AddComponentParameter(4, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => QueueRemove(contact)));
                    tip.CloseComponent();
                }));
                row.CloseComponent();
            }));
            paper.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Renders one closable chip per pending id, in set order, and skips ids not found in the
    /// loaded contacts. Closing a chip calls TogglePending, which removes the id because it is
    /// already in the set.
    /// </summary>
    private void BuildPendingChips(RenderTreeBuilder builder)
    {
        foreach (var id in _pendingContactIds)
        {
            var contact = _allContacts.FirstOrDefault(c => c.Id == id);
            if (contact == null) continue;

            builder.OpenComponent<MudChip<string>>(0);
            builder.AddComponentParameter(1, "OnClose", EventCallback.Factory.Create<MudChip<string>>(this, () => TogglePending(id)));
            builder.AddComponentParameter(2, "Color", Color.Info);
            builder.AddComponentParameter(3, "Size", Size.Small);
            builder.AddComponentParameter(4, "Variant", Variant.Outlined);
            builder.AddAttribute(5, "ChildContent", (RenderFragment)(b => b.AddContent(0, contact.Name)));
            builder.CloseComponent();
        }
    }

    /// <summary>
    /// Builds three header cells: a select-all checkbox wired to ToggleAll, then sort labels for
    /// name and phone. The table reorders the rows it was given, which are already filtered and
    /// capped.
    /// </summary>
    private void BuildTableHeader(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudTh>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(b =>
        {
            b.OpenComponent<MudCheckBox<bool>>(0);
            // Reflects _isAllChecked, which considers only the visible, filtered rows.
            b.AddComponentParameter(1, "Value", _isAllChecked);
            b.AddComponentParameter(2, "ValueChanged", EventCallback.Factory.Create<bool>(this, ToggleAll));
            b.AddComponentParameter(3, "Color", Color.Primary);
            b.AddComponentParameter(4, "Size", Size.Small);
            b.CloseComponent();
        }));
        builder.CloseComponent();

        builder.OpenComponent<MudTh>(2);
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(b =>
        {
            b.OpenComponent<MudTableSortLabel<ContactDto>>(0);
            b.AddComponentParameter(1, "SortBy", (Func<ContactDto, object>)(x => x.Name));
            b.AddComponentParameter(2, "ChildContent", (RenderFragment)(t => t.AddContent(0, L["Name"].Value)));
            b.CloseComponent();
        }));
        builder.CloseComponent();

        builder.OpenComponent<MudTh>(4);
        builder.AddAttribute(5, "ChildContent", (RenderFragment)(b =>
        {
            b.OpenComponent<MudTableSortLabel<ContactDto>>(0);
            b.AddComponentParameter(1, "SortBy", (Func<ContactDto, object>)(x => x.PhoneNumber));
            b.AddComponentParameter(2, "ChildContent", (RenderFragment)(t => t.AddContent(0, L["Phone"].Value)));
            b.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// The row checkbox shows whether the id is pending. Any change calls TogglePending and ignores
    /// the new value, relying on the toggle to flip membership.
    /// </summary>
    private void BuildTableRow(RenderTreeBuilder builder, ContactDto context)
    {
        builder.OpenComponent<MudTd>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(b =>
        {
            b.OpenComponent<MudCheckBox<bool>>(0);
            b.AddComponentParameter(1, "Value", _pendingContactIds.Contains(context.Id));
            b.AddComponentParameter(2, "ValueChanged", EventCallback.Factory.Create<bool>(this, () => TogglePending(context.Id)));
            b.AddComponentParameter(3, "Color", Color.Primary);
            b.AddComponentParameter(4, "Size", Size.Small);
            b.CloseComponent();
        }));
        builder.CloseComponent();

        builder.OpenComponent<MudTd>(2);
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(b =>
        {
            b.OpenComponent<MudText>(0);
            b.AddComponentParameter(1, "Typo", Typo.body2);
            b.AddAttribute(2, "ChildContent", (RenderFragment)(t => t.AddContent(0, context.Name)));
            b.CloseComponent();
        }));
        builder.CloseComponent();

        builder.OpenComponent<MudTd>(4);
        builder.AddAttribute(5, "ChildContent", (RenderFragment)(b =>
        {
            b.OpenComponent<MudText>(0);
            b.AddComponentParameter(1, "Typo", Typo.body2);
            b.AddComponentParameter(2, "Color", Color.Secondary);
            b.AddAttribute(3, "ChildContent", (RenderFragment)(t => t.AddContent(0, context.PhoneNumber)));
            b.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// The left button always closes and reads OK once a save has succeeded. Save is disabled while
    /// both queues are empty or a save is running, and GetSaveLabel appends a count, for example
    /// Save (+3 / -1).
    /// </summary>
    private void BuildDialogActions(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudButton>(0);
        builder.AddComponentParameter(1, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Close));
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(b =>
            b.AddContent(0, _hasSaved ? L["OK"].Value : L["Cancel"].Value)));
        builder.CloseComponent();

        builder.OpenComponent<MudButton>(3);
        builder.AddComponentParameter(4, "Variant", Variant.Filled);
        builder.AddComponentParameter(5, "Color", Color.Primary);
        builder.AddComponentParameter(6, "StartIcon", Icons.Material.Filled.Save);
        builder.AddComponentParameter(7, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, SaveAll));
        builder.AddComponentParameter(8, "Disabled", (!_pendingContactIds.Any() && !_removeQueue.Any()) || _isSaving);
        builder.AddAttribute(9, "ChildContent", (RenderFragment)(b =>
        {
            if (_isSaving)
            {
                b.OpenComponent<MudProgressCircular>(0);
                b.AddComponentParameter(1, "Size", Size.Small);
                b.AddComponentParameter(2, "Indeterminate", true);
                b.AddComponentParameter(3, "Class", "mr-2");
                b.CloseComponent();
            }
            b.AddContent(4, L["Save"].Value);
            b.AddContent(5, " ");
            b.AddContent(6, GetSaveLabel());
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Copies the parameters into the working fields before loading, so LoadData sees the selected
    /// groups.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        _groupIds = GroupIds;
        _groupNames = GroupNames;
        await LoadData();
    }

    /// <summary>
    /// Fetches each group's members in turn, keeps one id set per group and collects contact
    /// objects in contactMap; TryAdd keeps the first object seen for each id. The intersection of
    /// all sets becomes _commonContacts, sorted by name, and then the full contact list is fetched.
    /// Any exception clears everything loaded so far and shows the message in a snackbar.
    /// </summary>
    private async Task LoadData()
    {
        _isLoading = true;
        try
        {
            // Load members for each selected group
            _groupMembersMap.Clear();
            // Holds contact objects from the group results, so common members can be shown without
            // a lookup in the full list.
            var contactMap = new Dictionary<Guid, ContactDto>();

            foreach (var gid in _groupIds)
            {
                var members = await ContactGroupService.GetGroupContactsAsync(gid);
                // A null result is treated as an empty group, which gives that group an empty id
                // set.
                var memberIds = (members ?? new List<ContactDto>()).Select(c => c.Id).ToHashSet();
                // Assigning by index replaces any set from an earlier load; duplicate ids in
                // _groupIds share a single entry.
                _groupMembersMap[gid] = memberIds;
                foreach (var c in members ?? new List<ContactDto>())
                    contactMap.TryAdd(c.Id, c);
            }

            // Compute intersection of all selected groups' members
            if (_groupMembersMap.Any())
            {
                // Aggregate folds the sets pairwise: {1,2,3}, {2,3,4} and {3,4} give {2,3}, then
                // {3}. A single group yields its own set unchanged. With no groups the block is
                // skipped and _commonContacts keeps its previous value.
                var commonIds = _groupMembersMap.Values
                    .Aggregate((a, b) => a.Intersect(b).ToHashSet());
                _commonContacts = contactMap
                    .Where(kvp => commonIds.Contains(kvp.Key))
                    .Select(kvp => kvp.Value)
                    .OrderBy(c => c.Name)
                    .ToList();
            }

            // Load all contacts
            var all = await ContactService.GetContactsAsync(null, null, 1, 5000);
            // Only the first element of the returned tuple is used, as the list of all contacts.
            _allContacts = all.Item1;
        }
        catch (Exception ex)
        {
            // Drop partial data so nothing can be queued or saved against it.
            _groupMembersMap.Clear();
            _commonContacts = new();
            _allContacts = new();
            Snackbar.Add(ex.Message, Severity.Error);
        }
        // Runs after the catch as well, so a failed load still hides the progress bar and shows
        // the empty state.
        _isLoading = false;
    }

    /// <summary>
    /// Only forces a re-render; the filtered list is a computed property and needs no other update.
    /// </summary>
    private void OnFilterChanged() => StateHasChanged();

    /// <summary>
    /// HashSet.Add returns false when the id is already present, so a second call removes it and
    /// the id flips in or out of the add queue.
    /// </summary>
    private void TogglePending(Guid contactId)
    {
        if (!_pendingContactIds.Add(contactId))
            _pendingContactIds.Remove(contactId);
    }

    /// <summary>
    /// Acts only on the ids visible after filtering and the 100-row cap; pending ids outside that
    /// set are left alone. Ticking adds all visible ids, and unticking removes them.
    /// </summary>
    private void ToggleAll(bool checked_)
    {
        var filteredIds = _filteredAvailableContacts.Select(c => c.Id).ToList();
        if (checked_)
            foreach (var id in filteredIds) _pendingContactIds.Add(id);
        else
            foreach (var id in filteredIds) _pendingContactIds.Remove(id);
    }

    /// <summary>
    /// Builds the suffix shown after Save. Three pending and one removal give "(+3 / -1)",
    /// additions alone give "(+3)", and empty queues give an empty string.
    /// </summary>
    private string GetSaveLabel()
    {
        var parts = new List<string>();
        if (_pendingContactIds.Any())
            parts.Add($"+{_pendingContactIds.Count}");
        if (_removeQueue.Any())
            parts.Add($"-{_removeQueue.Count}");
        return parts.Any() ? $"({string.Join(" / ", parts)})" : "";
    }

    /// <summary>
    /// Toggles the contact's id in the remove queue, the same way TogglePending toggles the add
    /// queue.
    /// </summary>
    private void QueueRemove(ContactDto contact)
    {
        if (!_removeQueue.Add(contact.Id))
            _removeQueue.Remove(contact.Id);
    }

    /// <summary>
    /// Applies both queues to each selected group in turn. Only when no call failed does it report
    /// success, clear the queues, mark the dialog as saved and reload membership. On any error, the
    /// queues and the member map stay as they were and only an error count is shown.
    /// </summary>
    private async Task SaveAll()
    {
        // Returns early when there is nothing to save, matching the button's disabled state.
        if (!_pendingContactIds.Any() && !_removeQueue.Any()) return;
        _isSaving = true;

        int addedCount = 0, errors = 0;

        foreach (var gid in _groupIds)
        {
            var (addedInGroup, errorsInGroup) = await SaveGroupChangesAsync(gid);
            // Taking the maximum means adding three contacts to two groups reports 3, not 6. A
            // group that already had one of them adds 2, which does not lower the reported total.
            addedCount = Math.Max(addedCount, addedInGroup);
            errors += errorsInGroup;
        }

        // Counts queued ids, so one contact removed from two groups counts once.
        var removedCount = _removeQueue.Count;

        if (errors == 0)
        {
            var parts = new List<string>();
            // The message lists only the non-zero counts, each followed by its localized label and
            // joined by a comma.
            if (addedCount > 0) parts.Add($"{addedCount} {L["Added"]}");
            if (removedCount > 0) parts.Add($"{removedCount} {L["Removed"]}");
            Snackbar.Add(string.Join(", ", parts), Severity.Success);
            _hasSaved = true;

            // Clear queues and reload so UI reflects fresh member state
            _pendingContactIds.Clear();
            _removeQueue.Clear();
            // The reload recomputes the member map, the common contacts and the available list, so
            // added contacts leave the table and removed ones leave the common list.
            await LoadData();
        }
        else
        {
            Snackbar.Add(string.Format(L["OperationsWithErrors"], errors), Severity.Error);
        }

        // Reset after either outcome, so the Save button becomes enabled again.
        _isSaving = false;
    }

    /// <summary>
    /// Closes with an Ok result carrying _hasSaved, so the caller learns whether at least one save
    /// succeeded during this dialog's life.
    /// </summary>
    private void Close() => MudDialog?.Close(DialogResult.Ok(_hasSaved));

    /// <summary>
    /// Compares the queues with this group's member set as last loaded. Pending ids already in the
    /// group are skipped, and removals are sent only for ids that are members. Additions go in one
    /// batched call that counts as one error if it throws; removals use one call per contact, and
    /// each failure counts separately. A group not found in the map is treated as empty, so every
    /// pending id is added and no removal is sent.
    /// </summary>
    private async Task<(int added, int errors)> SaveGroupChangesAsync(Guid groupId)
    {
        int addedCount = 0, errors = 0;
        var currentMembers = _groupMembersMap.GetValueOrDefault(groupId) ?? new HashSet<Guid>();

        // Additions: pending contacts not yet in this group
        var toAdd = _pendingContactIds.Where(id => !currentMembers.Contains(id)).ToList();
        if (toAdd.Any())
        {
            try
            {
                await ContactGroupService.AddContactsToGroupAsync(groupId, toAdd);
                // addedCount is still 0 here, so this records the batch size, and only when the
                // call returned without throwing.
                addedCount = Math.Max(addedCount, toAdd.Count);
            }
            catch { errors++; }
        }

        // Removals: queued contacts currently in this group
        var toRemove = _removeQueue.Where(id => currentMembers.Contains(id)).ToList();
        // Removals run one after another; a failure on one contact does not stop the rest.
        foreach (var contactId in toRemove)
        {
            try { await ContactGroupService.RemoveContactFromGroupAsync(groupId, contactId); }
            catch { errors++; }
        }

        return (addedCount, errors);
    }
}
