/*
 * Shows a group's current contacts and lets the user add other contacts to it or remove members.
 * On init it loads the group's members and the full contact list, builds a set of member IDs, and
 * offers only non-members as candidates. Checked candidates collect in a pending set. Saving sends
 * them in one batch, clears the set and reloads. Removing a member also reloads. Filters are
 * computed properties, so they are re-evaluated on each render.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using MudBlazor;
using SendMessageManagerFrontend.DTOs;
using SendMessageManagerFrontend.Resources;
using SendMessageManagerFrontend.Services;

namespace SendMessageManagerFrontend.Dialogs;

public partial class ContactGroupMembersDialog
{
    [CascadingParameter] IMudDialogInstance MudDialog { get; set; } = default!;
    [Parameter] public Guid GroupId { get; set; }
    [Parameter] public string GroupName { get; set; } = "";

    [Inject] private IStringLocalizer<Strings> L { get; set; } = default!;
    [Inject] private ISnackbar Snackbar { get; set; } = default!;
    [Inject] private IContactService ContactService { get; set; } = default!;
    [Inject] private IContactGroupService ContactGroupService { get; set; } = default!;

    private List<ContactDto> _groupContacts = new();
    private List<ContactDto> _allContacts = new();
    private HashSet<Guid> _groupContactIds = new();
    private readonly HashSet<Guid> _pendingContactIds = new();
    private bool _isLoading = true;
    private bool _isSaving = false;
    private bool _hasSaved = false;
    private string _contactFilter = "";
    private string _groupFilter = "";

    /// <summary>
    /// Matches name or phone number, ignoring case; a blank or whitespace filter shows every
    /// member.
    /// </summary>
    private IEnumerable<ContactDto> _filteredGroupContacts =>
        string.IsNullOrWhiteSpace(_groupFilter) ? _groupContacts
        : _groupContacts.Where(c => c.Name.Contains(_groupFilter, StringComparison.OrdinalIgnoreCase) ||
                                   c.PhoneNumber.Contains(_groupFilter, StringComparison.OrdinalIgnoreCase));

    private IEnumerable<ContactDto> _filteredAvailableContacts
    {
        get
        {
            // Uses the member ID set to exclude current members, so that set must be rebuilt
            // whenever the members are reloaded.
            var query = _allContacts.Where(c => !_groupContactIds.Contains(c.Id));
            if (!string.IsNullOrWhiteSpace(_contactFilter))
                query = query.Where(c =>
                    c.Name.Contains(_contactFilter, StringComparison.OrdinalIgnoreCase) ||
                    c.PhoneNumber.Contains(_contactFilter, StringComparison.OrdinalIgnoreCase));
            // Sorted by name and capped at 100 rows, so select-all and the all-checked state cover
            // only these visible rows.
            return query.OrderBy(c => c.Name).Take(100);
        }
    }

    /// <summary>
    /// Returns false for an empty list, so the header checkbox is not shown as checked when there
    /// is nothing to select.
    /// </summary>
    private bool _isAllChecked =>
        _filteredAvailableContacts.Any() && _filteredAvailableContacts.All(c => _pendingContactIds.Contains(c.Id));

    protected override async Task OnInitializedAsync()
    {
        await LoadData();
    }

    private void OnFilterChanged()
    {
        // The filters are computed properties, so a re-render is enough to apply a new filter
        // text.
        StateHasChanged();
    }

    private async Task LoadData()
    {
        _isLoading = true;
        try
        {
            var groupContacts = await ContactGroupService.GetGroupContactsAsync(GroupId);
            // A null result is treated as an empty group.
            _groupContacts = groupContacts ?? new List<ContactDto>();
            _groupContactIds = _groupContacts.Select(c => c.Id).ToHashSet();

            var allResult = await ContactService.GetContactsAsync(null, null, 1, 5000);
            _allContacts = allResult.Item1;
        }
        catch (Exception ex)
        {
            Snackbar.Add($"{L["ErrorWithDetailPrefix"]}: {ex.Message}", Severity.Error);
        }
        // Also reached after an error, because the catch does not rethrow, so the loading state
        // still clears.
        _isLoading = false;
    }

    private void TogglePending(Guid contactId)
    {
        // Add returns false when the ID is already pending, so a second click unchecks the
        // contact.
        if (!_pendingContactIds.Add(contactId))
            _pendingContactIds.Remove(contactId);
    }

    private void ToggleAll(bool checked_)
    {
        var ids = _filteredAvailableContacts.Select(c => c.Id).ToList();
        if (checked_)
            foreach (var id in ids) _pendingContactIds.Add(id);
        else
            foreach (var id in ids) _pendingContactIds.Remove(id);
    }

    private async Task SavePending()
    {
        // With nothing selected, no service call is made.
        if (!_pendingContactIds.Any()) return;

        _isSaving = true;
        try
        {
            await ContactGroupService.AddContactsToGroupAsync(GroupId, _pendingContactIds.ToList());
            // The count is read before Clear, so selecting three contacts reports 3.
            Snackbar.Add(string.Format(L["ContactsAddedToGroup"], _pendingContactIds.Count), Severity.Success);
            _hasSaved = true;
            _pendingContactIds.Clear();
            await LoadData();
        }
        catch (Exception ex)
        {
            Snackbar.Add($"{L["ErrorWithDetailPrefix"]}: {ex.Message}", Severity.Error);
        }
        _isSaving = false;
    }

    private async Task RemoveContact(Guid contactId)
    {
        try
        {
            await ContactGroupService.RemoveContactFromGroupAsync(GroupId, contactId);
            Snackbar.Add(L["ContactRemovedFromGroup"], Severity.Success);
            _hasSaved = true;
            // Drops the contact from the pending set so that a later save does not add it straight
            // back.
            _pendingContactIds.Remove(contactId);
            await LoadData();
        }
        catch (Exception ex)
        {
            Snackbar.Add($"{L["ErrorWithDetailPrefix"]}: {ex.Message}", Severity.Error);
        }
    }

    /// <summary>
    /// Always reports Ok(true), whether or not anything changed.
    /// </summary>
    private void Close() => MudDialog.Close(DialogResult.Ok(true));
}
