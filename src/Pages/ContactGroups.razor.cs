/*
 * Renders the contact groups page entirely in C# through BuildRenderTree, with no Razor markup.
 * Groups are loaded from IContactGroupService on initialization and again after every change that
 * succeeds. The page shows a toolbar, then a progress bar, an empty-state alert, or a selectable,
 * sortable table filtered by the search text. Each row's buttons open MudBlazor dialogs; the
 * handlers read the dialog result, call the service, report the outcome in a snackbar and reload
 * the list. The set of selected groups is shared by the table, the toolbar's add-contacts button
 * and the dialog that button opens.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using MudBlazor;
using SendMessageManagerFrontend.DTOs;
using SendMessageManagerFrontend.Resources;
using SendMessageManagerFrontend.Services;

namespace SendMessageManagerFrontend.Pages;

/// <summary>
/// Because the page is a plain class, the Route attribute is what maps it to /contact-groups, and
/// Authorize marks it as needing an authorized user.
/// </summary>
[Authorize]
[Route("/contact-groups")]
public class ContactGroups : ComponentBase
{
    /// <summary>
    /// SVG path markup passed as the Icon parameter of the avatar in each row's name cell.
    /// </summary>
    private const string GroupIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M12 2C6.48 2 2 6.48 2 12s4.48 10 10 10 10-4.48 10-10S17.52 2 12 2zM8 17.5c-1.38 0-2.5-1.12-2.5-2.5s1.12-2.5 2.5-2.5 2.5 1.12 2.5 2.5-1.12 2.5-2.5 2.5zM9.5 8c0-1.38 1.12-2.5 2.5-2.5s2.5 1.12 2.5 2.5-1.12 2.5-2.5 2.5S9.5 9.38 9.5 8zm6.5 9.5c-1.38 0-2.5-1.12-2.5-2.5s1.12-2.5 2.5-2.5 2.5 1.12 2.5 2.5-1.12 2.5-2.5 2.5z\"/>";

    /// <summary>
    /// SVG path markup used as the icon of the per-row convert button.
    /// </summary>
    private const string WhatsAppIcon = "<path d=\"M16.75 13.96c.25.13.41.2.46.3.06.11.04.61-.21 1.18-.2.56-1.24 1.1-1.7 1.12-.46.02-.47.36-2.96-.73-2.49-1.09-3.99-3.75-4.11-3.92-.12-.17-.96-1.38-.92-2.61.05-1.22.69-1.8.95-2.04.24-.26.51-.29.68-.26h.47c.15 0 .36-.06.55.45l.69 1.87c.06.13.1.28.01.44l-.27.41-.39.42c-.12.12-.26.25-.12.5.12.26.62 1.09 1.32 1.78.91.88 1.71 1.17 1.95 1.3.24.14.39.12.54-.04l.81-.94c.19-.25.35-.19.58-.11l1.67.88M12 2a10 10 0 0 1 10 10 10 10 0 0 1-10 10c-1.97 0-3.8-.57-5.35-1.55L2 22l1.55-4.65A9.969 9.969 0 0 1 2 12 10 10 0 0 1 12 2m0 2a8 8 0 0 0-8 8c0 1.72.54 3.31 1.46 4.61L4.5 19.5l2.89-.96A7.95 7.95 0 0 0 12 20a8 8 0 0 0 8-8 8 8 0 0 0-8-8z\"/>";

    /// <summary>
    /// The injected services are assigned by the framework before OnInitializedAsync runs, so
    /// default! only covers the time between construction and injection.
    /// </summary>
    [Inject] private IStringLocalizer<Strings> L { get; set; } = default!;
    [Inject] private IDialogService DialogService { get; set; } = default!;
    [Inject] private ISnackbar Snackbar { get; set; } = default!;
    [Inject] private IContactService ContactService { get; set; } = default!;
    [Inject] private IContactGroupService ContactGroupService { get; set; } = default!;

    /// <summary>
    /// Replaced as a whole by each successful LoadGroups call and never edited in place, so a
    /// render always sees one complete list.
    /// </summary>
    private List<ContactGroupDto> _groups = new();
    /// <summary>
    /// Starts true so the first render, which happens while OnInitializedAsync is still awaiting
    /// the service, shows the progress bar instead of the empty-state alert.
    /// </summary>
    private bool _isLoading = true;
    private string _searchText = "";
    /// <summary>
    /// Bound to the table's SelectedItems. Only DeleteGroup resets it; other reloads leave it as it
    /// is.
    /// </summary>
    private HashSet<ContactGroupDto> _selectedGroups = new();

    /// <summary>
    /// Re-evaluated on every render as a case-insensitive substring match on Name. For example,
    /// "al" matches "Sales" and "ALPHA". An empty or whitespace-only search returns the whole list.
    /// </summary>
    private IEnumerable<ContactGroupDto> _filteredGroups =>
        string.IsNullOrWhiteSpace(_searchText)
            ? _groups
            : _groups.Where(g => g.Name.Contains(_searchText, StringComparison.OrdinalIgnoreCase));

    /// <summary>
    /// Sequence numbers are fixed per source position so Blazor can diff renders. Each nested
    /// RenderFragment has its own numbering, which is why numbering restarts at 0 inside lambdas.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudText>(0);
        builder.AddComponentParameter(1, "Typo", Typo.h3);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(title => title.AddContent(0, L["ContactGroupsTitle"].Value)));
        builder.CloseComponent();

        builder.OpenComponent<MudText>(3);
        builder.AddComponentParameter(4, "Class", "mb-4");
        builder.AddComponentParameter(5, "Color", Color.Secondary);
        builder.AddAttribute(6, "ChildContent", (RenderFragment)(text => text.AddContent(0, L["ManageContactGroupsDesc"].Value)));
        builder.CloseComponent();

        builder.OpenComponent<MudPaper>(7);
        builder.AddComponentParameter(8, "Class", "pa-4 mb-4");
        builder.AddComponentParameter(9, "Elevation", 2);
        builder.AddAttribute(10, "ChildContent", (RenderFragment)BuildToolbar);
        builder.CloseComponent();

        // The branches are checked in order, so the empty-state alert appears only after loading
        // finishes with zero groups. A search that matches nothing still renders the table, with
        // no rows.
        if (_isLoading)
        {
            builder.OpenComponent<MudProgressLinear>(11);
            builder.AddComponentParameter(12, "Color", Color.Primary);
            builder.AddComponentParameter(13, "Indeterminate", true);
            builder.CloseComponent();
        }
        else if (_groups.Count == 0)
        {
            builder.OpenComponent<MudAlert>(14);
            builder.AddComponentParameter(15, "Severity", Severity.Info);
            builder.AddComponentParameter(16, "Class", "mt-4");
            builder.AddAttribute(17, "ChildContent", (RenderFragment)(alert => alert.AddContent(0, L["NoContactGroupsFound"].Value)));
            builder.CloseComponent();
        }
        else
        {
            builder.OpenComponent<MudTable<ContactGroupDto>>(18);
            builder.AddComponentParameter(19, "Items", _filteredGroups);
            builder.AddComponentParameter(20, "Hover", true);
            builder.AddComponentParameter(21, "Striped", true);
            builder.AddComponentParameter(22, "Dense", true);
            builder.AddComponentParameter(23, "Elevation", 2);
            builder.AddComponentParameter(24, "MultiSelection", true);
            // SelectedItemsChanged replaces the set with the one the table supplies. The toolbar
            // reads its count on the next render to enable the button and show the badge.
            builder.AddComponentParameter(25, "SelectedItems", _selectedGroups);
            builder.AddComponentParameter(26, "SelectedItemsChanged",
                EventCallback.Factory.Create<HashSet<ContactGroupDto>>(this, selected => _selectedGroups = selected));
            builder.AddAttribute(27, "HeaderContent", (RenderFragment)BuildTableHeader);
            builder.AddAttribute(28, "RowTemplate", (RenderFragment<ContactGroupDto>)BuildTableRow);
            builder.CloseComponent();

            builder.OpenComponent<MudText>(29);
            builder.AddComponentParameter(30, "Typo", Typo.body2);
            builder.AddComponentParameter(31, "Color", Color.Secondary);
            builder.AddComponentParameter(32, "Class", "mt-2");
            // The total is the count of all loaded groups, not of the filtered rows.
            // L["TotalGroups"] is used as a format string with the count filling its {0}
            // placeholder.
            builder.AddAttribute(33, "ChildContent", (RenderFragment)(total => total.AddContent(0, string.Format(L["TotalGroups"], _groups.Count))));
            builder.CloseComponent();
        }

        // Rendered after the main content in every state: loading, empty or table.
        builder.OpenComponent<SendMessageManagerFrontend.Components.PageHelpButton>(34);
        builder.AddComponentParameter(35, "PageKey", "ContactGroups");
        builder.CloseComponent();
    }

    /// <summary>
    /// Builds the fragment placed inside the MudPaper: the create button, the add-contacts button,
    /// a spacer that pushes the search field to the far end, and the search field.
    /// </summary>
    private void BuildToolbar(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudStack>(0);
        builder.AddComponentParameter(1, "Row", true);
        builder.AddComponentParameter(2, "Spacing", 2);
        builder.AddComponentParameter(3, "Wrap", Wrap.Wrap);
        builder.AddComponentParameter(4, "AlignItems", AlignItems.Center);
        builder.AddAttribute(5, "ChildContent", (RenderFragment)(stack =>
        {
            stack.OpenComponent<MudButton>(0);
            stack.AddComponentParameter(1, "Variant", Variant.Filled);
            stack.AddComponentParameter(2, "Color", Color.Primary);
            stack.AddComponentParameter(3, "StartIcon", Icons.Material.Filled.Add);
            stack.AddComponentParameter(4, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OpenCreateDialog));
            stack.AddAttribute(5, "ChildContent", (RenderFragment)(text => text.AddContent(0, L["NewContactGroup"].Value)));
            stack.CloseComponent();

            stack.OpenComponent<MudButton>(6);
            stack.AddComponentParameter(7, "Variant", Variant.Outlined);
            stack.AddComponentParameter(8, "Color", Color.Info);
            stack.AddComponentParameter(9, "StartIcon", Icons.Material.Filled.PersonAdd);
            stack.AddComponentParameter(10, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OpenAddContactsDialog));
            // Disabled while nothing is selected. OpenAddContactsDialog checks the same condition
            // again before opening its dialog.
            stack.AddComponentParameter(11, "Disabled", _selectedGroups.Count == 0);
            stack.AddAttribute(12, "ChildContent", (RenderFragment)(content =>
            {
                content.AddContent(0, L["AddContacts"].Value);
                // The badge shows how many groups are selected, for example 3 after ticking three
                // rows. It is left out entirely at zero.
                if (_selectedGroups.Count > 0)
                {
                    content.OpenComponent<MudBadge>(1);
                    content.AddComponentParameter(2, "Color", Color.Info);
                    content.AddComponentParameter(3, "Class", "ml-1");
                    content.AddAttribute(4, "ChildContent", (RenderFragment)(badge => badge.AddContent(0, _selectedGroups.Count)));
                    content.CloseComponent();
                }
            }));
            stack.CloseComponent();

            stack.OpenComponent<MudSpacer>(13);
            stack.CloseComponent();

            stack.OpenComponent<MudTextField<string>>(14);
            stack.AddComponentParameter(15, "Placeholder", L["Search"].Value);
            stack.AddComponentParameter(16, "Adornment", Adornment.Start);
            stack.AddComponentParameter(17, "AdornmentIcon", Icons.Material.Filled.Search);
            // Immediate makes ValueChanged fire on each keystroke rather than on blur, so the
            // table narrows as the user types.
            stack.AddComponentParameter(18, "Immediate", true);
            stack.AddComponentParameter(19, "Value", _searchText);
            stack.AddComponentParameter(20, "ValueChanged", EventCallback.Factory.Create<string>(this, value =>
            {
                // The text must be stored before the re-render is requested, because
                // _filteredGroups reads _searchText during that render.
                _searchText = value;
                OnSearchChanged();
            }));
            stack.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Three columns are sortable through SortableHeader. The actions column has a plain header.
    /// </summary>
    private void BuildTableHeader(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudTh>(0);
        builder.AddAttribute(1, "ChildContent", SortableHeader(g => g.Name, L["Name"].Value));
        builder.CloseComponent();

        builder.OpenComponent<MudTh>(2);
        // A null Description is mapped to an empty string so the sort key is never null.
        builder.AddAttribute(3, "ChildContent", SortableHeader(g => g.Description ?? string.Empty, L["Description"].Value));
        builder.CloseComponent();

        builder.OpenComponent<MudTh>(4);
        builder.AddAttribute(5, "ChildContent", SortableHeader(g => g.ContactCount, L["Contacts"].Value));
        builder.CloseComponent();

        builder.OpenComponent<MudTh>(6);
        builder.AddAttribute(7, "ChildContent", (RenderFragment)(header => header.AddContent(0, L["Actions"].Value)));
        builder.CloseComponent();
    }

    /// <summary>
    /// Wraps the column title in a MudTableSortLabel whose SortBy selector returns object, so the
    /// int ContactCount is boxed and compared by the table alongside the string keys.
    /// </summary>
    private RenderFragment SortableHeader(Func<ContactGroupDto, object> sortBy, string title) => header =>
    {
        header.OpenComponent<MudTableSortLabel<ContactGroupDto>>(0);
        header.AddComponentParameter(1, "SortBy", sortBy);
        header.AddAttribute(2, "ChildContent", (RenderFragment)(label => label.AddContent(0, title)));
        header.CloseComponent();
    };

    /// <summary>
    /// Called by MudTable once per item. Each lambda captures that row's group, so the buttons in a
    /// row act on their own group.
    /// </summary>
    private RenderFragment BuildTableRow(ContactGroupDto group) => row =>
    {
        row.OpenComponent<MudTd>(0);
        // DataLabel is the column caption MudTable shows next to the cell when it stacks rows on
        // narrow screens.
        row.AddComponentParameter(1, "DataLabel", L["Name"].Value);
        row.AddAttribute(2, "ChildContent", (RenderFragment)(cell =>
        {
            cell.OpenComponent<MudStack>(0);
            cell.AddComponentParameter(1, "Row", true);
            cell.AddComponentParameter(2, "Spacing", 2);
            cell.AddComponentParameter(3, "AlignItems", AlignItems.Center);
            cell.AddAttribute(4, "ChildContent", (RenderFragment)(stack =>
            {
                stack.OpenComponent<MudAvatar>(0);
                stack.AddComponentParameter(1, "Color", Color.Info);
                stack.AddComponentParameter(2, "Size", Size.Small);
                stack.AddAttribute(3, "ChildContent", (RenderFragment)(avatar =>
                {
                    avatar.OpenComponent<MudIcon>(0);
                    avatar.AddComponentParameter(1, "Icon", GroupIcon);
                    avatar.AddComponentParameter(2, "Size", Size.Small);
                    avatar.CloseComponent();
                }));
                stack.CloseComponent();

                stack.OpenComponent<MudText>(4);
                stack.AddComponentParameter(5, "Typo", Typo.body2);
                stack.AddAttribute(6, "ChildContent", (RenderFragment)(text =>
                {
                    text.OpenElement(0, "b");
                    text.AddContent(1, group.Name);
                    text.CloseElement();
                }));
                stack.CloseComponent();
            }));
            cell.CloseComponent();
        }));
        row.CloseComponent();

        row.OpenComponent<MudTd>(3);
        row.AddComponentParameter(4, "DataLabel", L["Description"].Value);
        row.AddAttribute(5, "ChildContent", (RenderFragment)(cell =>
        {
            cell.OpenComponent<MudText>(0);
            cell.AddComponentParameter(1, "Typo", Typo.body2);
            cell.AddComponentParameter(2, "Color", Color.Secondary);
            // A null description is shown as "-" so the cell never renders empty.
            cell.AddAttribute(3, "ChildContent", (RenderFragment)(text => text.AddContent(0, group.Description ?? "-")));
            cell.CloseComponent();
        }));
        row.CloseComponent();

        row.OpenComponent<MudTd>(6);
        row.AddComponentParameter(7, "DataLabel", L["Contacts"].Value);
        row.AddAttribute(8, "ChildContent", (RenderFragment)(cell =>
        {
            cell.OpenComponent<MudButton>(0);
            cell.AddComponentParameter(1, "Variant", Variant.Text);
            cell.AddComponentParameter(2, "Size", Size.Small);
            cell.AddComponentParameter(3, "Color", Color.Info);
            // The contact count is a button that opens the members dialog for this group. The list
            // reloads only if that dialog closes without being canceled.
            cell.AddComponentParameter(4, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ManageContacts(group)));
            cell.AddAttribute(5, "ChildContent", (RenderFragment)(text =>
            {
                text.AddContent(0, group.ContactCount);
                text.AddContent(1, " ");
                // The count is followed by the localized "Contacts" word in lower case, so 5
                // renders as "5 contacts" when that is the resource text.
                text.AddContent(2, L["Contacts"].Value.ToLowerInvariant());
            }));
            cell.CloseComponent();
        }));
        row.CloseComponent();

        row.OpenComponent<MudTd>(9);
        row.AddComponentParameter(10, "DataLabel", L["Actions"].Value);
        // nowrap keeps the three icon buttons on one line.
        row.AddComponentParameter(11, "Style", "white-space: nowrap;");
        row.AddAttribute(12, "ChildContent", (RenderFragment)(cell =>
        {
            cell.AddContent(0, ActionButton(L["Edit"].Value, Icons.Material.Filled.Edit, Color.Primary, () => OpenEditDialog(group)));
            cell.AddContent(1, ActionButton(L["Delete"].Value, Icons.Material.Filled.Delete, Color.Error, () => DeleteGroup(group)));
            cell.AddContent(2, ActionButton(L["ConvertToWhatsAppGroup"].Value, WhatsAppIcon, Color.Success, () => OpenConvertDialog(group)));
        }));
        row.CloseComponent();
    };

    /// <summary>
    /// Wraps an icon button in a tooltip. onClick is turned into an EventCallback bound to this
    /// component, so the page re-renders after the handler's task finishes.
    /// </summary>
    private RenderFragment ActionButton(string tooltip, string icon, Color color, Func<Task> onClick) => builder =>
    {
        builder.OpenComponent<MudTooltip>(0);
        builder.AddComponentParameter(1, "Text", tooltip);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenComponent<MudIconButton>(0);
            content.AddComponentParameter(1, "Icon", icon);
            content.AddComponentParameter(2, "Color", color);
            content.AddComponentParameter(3, "Size", Size.Small);
            content.AddComponentParameter(4, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
            content.CloseComponent();
        }));
        builder.CloseComponent();
    };

    protected override async Task OnInitializedAsync()
    {
        await LoadGroups();
    }

    private async Task LoadGroups()
    {
        // Set at the start so a reload started from a handler can show the progress bar at the
        // handler's first await.
        _isLoading = true;
        // Any failure while loading is reported in a snackbar and the previous list is kept, so a
        // failed refresh leaves the earlier rows on screen; on first load the list stays empty
        // and the empty-state alert shows.
        try { _groups = await ContactGroupService.GetGroupsAsync(); }
        catch (Exception ex) { Snackbar.Add(ex.Message, Severity.Error); }
        _isLoading = false;
    }

    /// <summary>
    /// Requests a re-render so _filteredGroups is evaluated with the new search text.
    /// </summary>
    private void OnSearchChanged() => StateHasChanged();

    private async Task OpenCreateDialog()
    {
        // A new group opens the shared group dialog with empty fields and a default hex colour.
        // IsEditing is left out here and set only by OpenEditDialog.
        var parameters = new DialogParameters
        {
            ["GroupName"] = "",
            ["GroupDescription"] = "",
            ["GroupColor"] = "#1976D2"
        };

       // The outer await opens the dialog and returns its reference. The inner await waits for the
       // dialog to close and yields the DialogResult.
       var result = await (await DialogService.ShowAsync<Dialogs.ContactGroupDialog>(
            L["NewContactGroup"], parameters,
            new DialogOptions { MaxWidth = MaxWidth.Small, FullWidth = true })).Result;

        if (result is not null && !result.Canceled)
        {
            // Data is cast with as, so a result carrying any other type gives null and nothing is
            // created or reported.
            var data = result.Data as CreateContactGroupDto;
            if (data != null)
            {
                var created = await ContactGroupService.CreateGroupAsync(data.Name, data.Description, data.Color);
                // CreateGroupAsync signals failure by returning null, which is shown as an error
                // snackbar without a reload.
                if (created is not null)
                {
                    Snackbar.Add(L["ContactGroupCreated"], Severity.Success);
                    await LoadGroups();
                }
                else
                {
                    Snackbar.Add(L["CreateContactGroupError"], Severity.Error);
                }
            }
        }
    }

    private async Task OpenEditDialog(ContactGroupDto group)
    {
        // Fills the dialog with the group's current values, passing an empty string for a null
        // description, and sets IsEditing.
        var parameters = new DialogParameters
        {
            ["GroupName"] = group.Name,
            ["GroupDescription"] = group.Description ?? "",
            ["GroupColor"] = group.Color,
            ["IsEditing"] = true
        };

        var result = await (await DialogService.ShowAsync<Dialogs.ContactGroupDialog>(
            L["EditContactGroup"], parameters,
            new DialogOptions { MaxWidth = MaxWidth.Small, FullWidth = true })).Result;

        if (result is not null && !result.Canceled)
        {
            var data = result.Data as CreateContactGroupDto;
            if (data is not null)
            {
                // The update targets group.Id from the clicked row. Only the name, description and
                // colour come from the dialog.
                var success = await ContactGroupService.UpdateGroupAsync(group.Id, data.Name, data.Description, data.Color);
                if (success)
                {
                    Snackbar.Add(L["ContactGroupUpdated"], Severity.Success);
                    await LoadGroups();
                }
                else
                {
                    Snackbar.Add(L["UpdateContactGroupError"], Severity.Error);
                }
            }
        }
    }

    private async Task DeleteGroup(ContactGroupDto group)
    {
        // ShowMessageBoxAsync returns a nullable bool: true for the yes button, false for cancel,
        // and null when the box is dismissed another way.
        var confirm = await DialogService.ShowMessageBoxAsync(
            L["ConfirmDeletion"],
            string.Format(L["ConfirmRemoveContactGroup"], group.Name),
            yesText: L["Delete"], cancelText: L["Cancel"]);

        // The check against true treats both false and null as a refusal.
        if (confirm != true) return;

        var success = await ContactGroupService.DeleteGroupAsync(group.Id);
        if (success)
        {
            Snackbar.Add(L["ContactGroupRemoved"], Severity.Success);
            // The selection is cleared before reloading so the deleted group no longer counts
            // toward the add-contacts badge.
            _selectedGroups = new();
            await LoadGroups();
        }
        else
        {
            Snackbar.Add(L["RemoveContactGroupError"], Severity.Error);
        }
    }

    private async Task ManageContacts(ContactGroupDto group)
    {
        var parameters = new DialogParameters
        {
            ["GroupId"] = group.Id,
            ["GroupName"] = group.Name
        };

        // The title is formatted with the group's name, and GroupId tells the members dialog which
        // group to load.
        var dialog = await DialogService.ShowAsync<Dialogs.ContactGroupMembersDialog>(
            string.Format(L["ManageGroupContactsTitle"], group.Name),
            parameters, new DialogOptions { MaxWidth = MaxWidth.Medium, FullWidth = true });

        var result = await dialog.Result;
        if (result is not null && !result.Canceled)
        {
            await LoadGroups();
        }
    }

    private async Task OpenAddContactsDialog()
    {
        // The set can be empty if this method is reached without going through the disabled
        // button.
        if (_selectedGroups.Count == 0) return;

        // Both parameters are built from the same selection. ToDictionary throws ArgumentException
        // if two selected groups share an Id.
        var parameters = new DialogParameters
        {
            ["GroupIds"] = _selectedGroups.Select(g => g.Id).ToList(),
            ["GroupNames"] = _selectedGroups.ToDictionary(g => g.Id, g => g.Name)
        };

        var result = await (await DialogService.ShowAsync<Dialogs.AddContactsToGroupDialog>(
            L["ManageGroupContactsDialogTitle"], parameters,
            new DialogOptions { MaxWidth = MaxWidth.Medium, FullWidth = true })).Result;

        // The list is reloaded only when the dialog returns the bool true; any other Data, or a
        // cancel, leaves the list as it is.
        if (result is not null && !result.Canceled && result.Data is bool added && added)
        {
            await LoadGroups();
        }
    }

    private async Task OpenConvertDialog(ContactGroupDto group)
    {
        // The typed DialogParameters uses property selectors, so the parameter names are checked
        // against ConvertToWhatsAppGroupDialog when the code compiles. Description is passed even
        // when null.
        var parameters = new DialogParameters<Dialogs.ConvertToWhatsAppGroupDialog>
        {
            { d => d.GroupId,          group.Id },
            { d => d.GroupName,        group.Name },
            { d => d.GroupDescription, group.Description },
            { d => d.ContactCount,     group.ContactCount }
        };

        var result = await (await DialogService.ShowAsync<Dialogs.ConvertToWhatsAppGroupDialog>(
            "Transformar em Grupo no WhatsApp",
            parameters,
            new DialogOptions { MaxWidth = MaxWidth.Small, FullWidth = true })).Result;

        // Any result that is not a cancel triggers a reload, whatever Data it carries.
        if (result is not null && !result.Canceled)
        {
            await LoadGroups();
        }
    }
}
