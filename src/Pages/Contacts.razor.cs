/*
 * Renders a contacts management page straight into a render tree. The page has a toolbar with
 * create, import, bulk delete, search and tag filter, then a progress bar, an empty-state alert or
 * a server-paged MudTable. On start it loads a first page and the tag list, then subscribes to a
 * contacts-changed event on the SignalR service, which triggers a throttled reload. The table
 * fetches its pages through LoadContactsServerData, which sends cursors kept in _pageCursors for
 * unsorted views and plain page numbers for sorted ones. Create, edit, delete, reactivate and
 * import each run a dialog or confirmation, call IContactService, show a snackbar and reload the
 * table.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using MudBlazor;
using SendMessageManagerFrontend.DTOs;
using SendMessageManagerFrontend.Dialogs;
using SendMessageManagerFrontend.Components;
using SendMessageManagerFrontend.Services;
using SendMessageManagerFrontend.Resources;
using Blazored.LocalStorage;

namespace SendMessageManagerFrontend.Pages;

/// <summary>
/// Only authorized users can reach this route.
/// </summary>
[Authorize]
[Route("/contacts")]
public class Contacts : ComponentBase, IAsyncDisposable
{
    /// <summary>
    /// The framework sets these injected services before any lifecycle method runs, so the null!
    /// initializers are never observed.
    /// </summary>
    [Inject] private SendMessageManagerFrontend.Services.BroadcastSignalRService SignalRService { get; set; } = null!;
    [Inject] private IStringLocalizer<Strings> L { get; set; } = null!;
    [Inject] private ILocalStorageService LocalStorage { get; set; } = null!;
    [Inject] private IDialogService DialogService { get; set; } = null!;
    [Inject] private ISnackbar Snackbar { get; set; } = null!;
    [Inject] private IContactService ContactService { get; set; } = null!;

    /// <summary>
    /// Holds the most recent non-empty page of contacts. Its count decides whether the table is
    /// rendered at all, so the first LoadContacts must return rows before the table can appear.
    /// </summary>
    private List<ContactDto> _contacts = [];
    /// <summary>
    /// Rows checked in the table. The table replaces this set through SelectedItemsChanged, and
    /// successful deletes reset it to a new empty set so deleted rows are not still counted.
    /// </summary>
    private HashSet<ContactDto> _selectedContacts = [];
    /// <summary>
    /// Time of the last accepted change notification. It starts at MinValue so the first
    /// notification is never throttled.
    /// </summary>
    private DateTime _lastContactsReload = DateTime.MinValue;
    private List<string> _tags = [];
    private string _searchText = "";
    private string? _selectedTag;
    /// <summary>
    /// Starts true so the first render, which can happen before OnInitializedAsync finishes, shows
    /// the progress bar instead of the empty-state alert.
    /// </summary>
    private bool _isLoading = true;
    /// <summary>
    /// Id of the contact being edited. It is captured before the edit dialog opens and read after
    /// the dialog closes, because the dialog returns a DTO without an id.
    /// </summary>
    private Guid? _editContactId;
    /// <summary>
    /// Kept as long from the service and narrowed to int only when handed to the table.
    /// </summary>
    private long _totalCount;
    /// <summary>
    /// Set by the component reference capture in RenderTable and null until the table has been
    /// rendered. ReloadTable and OnSearchChanged check it before asking the table to refetch.
    /// </summary>
    private MudTable<ContactDto>? _table;
    /// <summary>
    /// Contacts whose picture failed to load in the browser; they fall back to an initial avatar.
    /// It is cleared after every fetch, so newly loaded rows get another try.
    /// </summary>
    private readonly HashSet<Guid> _failedProfilePictures = [];
    /// <summary>
    /// Read once from local storage on init. It only changes the colour of tag chips.
    /// </summary>
    private bool _isDarkMode;
    /// <summary>
    /// Maps a zero-based table page index to the cursor the server returned with the page before
    /// it. Index 0 always maps to null, the start of the list; ResetCursorCache restores that entry
    /// after clearing.
    /// </summary>
    private readonly Dictionary<int, string?> _pageCursors = new()
    {
        [0] = null
    };
    /// <summary>
    /// Page size and sort of the last server request. A change in any of them invalidates the
    /// stored cursors, because cursors are only meaningful for the same size and order.
    /// </summary>
    private int _lastPageSize = 0;
    private string? _lastSortBy;
    private string? _lastSortDirection;

    /// <summary>
    /// Sequence numbers are fixed literals for each source position, which Blazor's diff uses to
    /// match frames between renders. They restart at 0 inside each nested fragment builder.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudText>(0);
        builder.AddComponentParameter(1, "Typo", Typo.h3);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(title => title.AddContent(3, L["ContactsTitle"].Value)));
        builder.CloseComponent();

        builder.OpenComponent<MudText>(4);
        builder.AddComponentParameter(5, "Class", "mb-4");
        builder.AddComponentParameter(6, "Color", Color.Secondary);
        builder.AddAttribute(7, "ChildContent", (RenderFragment)(subtitle => subtitle.AddContent(8, L["ManageYourContacts"].Value)));
        builder.CloseComponent();

        builder.OpenComponent<MudPaper>(9);
        builder.AddComponentParameter(10, "Class", "pa-4 mb-4");
        builder.AddComponentParameter(11, "Elevation", 2);
        builder.AddAttribute(12, "ChildContent", (RenderFragment)RenderToolbar);
        builder.CloseComponent();

        // Three states: still loading, no contacts at all, or the table. The table handles empty
        // pages itself through RenderNoRecords.
        if (_isLoading)
        {
            builder.OpenComponent<MudProgressLinear>(13);
            builder.AddComponentParameter(14, "Color", Color.Primary);
            builder.AddComponentParameter(15, "Indeterminate", true);
            builder.CloseComponent();
        }
        else if (_contacts.Count == 0)
        {
            builder.OpenComponent<MudAlert>(16);
            builder.AddComponentParameter(17, "Severity", Severity.Info);
            builder.AddComponentParameter(18, "Class", "mt-4");
            builder.AddAttribute(19, "ChildContent", (RenderFragment)(alert => alert.AddContent(20, L["NoContactsFound"].Value)));
            builder.CloseComponent();
        }
        else
        {
            // The table only enters the tree once the initial LoadContacts has returned rows. From
            // then on it fetches its own pages through ServerData.
            RenderTable(builder);

            builder.OpenComponent<MudText>(21);
            builder.AddComponentParameter(22, "Class", "mt-2");
            builder.AddComponentParameter(23, "Color", Color.Secondary);
            builder.AddAttribute(24, "ChildContent", (RenderFragment)(total =>
                total.AddContent(25, $"{L["Total"]}: {_totalCount} {L["ContactsLabel"]}")));
            builder.CloseComponent();
        }

        builder.OpenComponent<PageHelpButton>(26);
        builder.AddComponentParameter(27, "PageKey", "Contacts");
        builder.CloseComponent();
    }

    /// <summary>
    /// Builds the action row. The bulk-delete label and its disabled state read _selectedContacts
    /// at render time, so they follow the selection on each re-render.
    /// </summary>
    private void RenderToolbar(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudStack>(0);
        builder.AddComponentParameter(1, "Row", true);
        builder.AddComponentParameter(2, "Spacing", 2);
        builder.AddComponentParameter(3, "Wrap", Wrap.Wrap);
        builder.AddAttribute(4, "ChildContent", (RenderFragment)(stack =>
        {
            stack.OpenComponent<MudButton>(5);
            stack.AddComponentParameter(6, "Variant", Variant.Filled);
            stack.AddComponentParameter(7, "Color", Color.Primary);
            stack.AddComponentParameter(8, "StartIcon", Icons.Material.Filled.Add);
            stack.AddComponentParameter(9, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OpenCreateDialog));
            stack.AddAttribute(10, "ChildContent", (RenderFragment)(text => text.AddContent(11, L["NewContact"].Value)));
            stack.CloseComponent();

            stack.OpenComponent<MudButton>(12);
            stack.AddComponentParameter(13, "Variant", Variant.Outlined);
            stack.AddComponentParameter(14, "Color", Color.Secondary);
            stack.AddComponentParameter(15, "StartIcon", Icons.Material.Filled.MenuBook);
            stack.AddComponentParameter(16, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OpenImportDialog));
            stack.AddAttribute(17, "ChildContent", (RenderFragment)(text => text.AddContent(18, L["Import"].Value)));
            stack.CloseComponent();

            stack.OpenComponent<MudButton>(19);
            stack.AddComponentParameter(20, "Variant", Variant.Outlined);
            stack.AddComponentParameter(21, "Color", Color.Tertiary);
            stack.AddComponentParameter(22, "StartIcon", Icons.Material.Filled.Delete);
            stack.AddComponentParameter(23, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, DeleteSelected));
            stack.AddComponentParameter(24, "Disabled", _selectedContacts.Count == 0);
            stack.AddAttribute(25, "ChildContent", (RenderFragment)(text =>
                text.AddContent(26, $"{L["DeleteSelected"].Value} ({_selectedContacts.Count})")));
            stack.CloseComponent();

            stack.OpenComponent<MudSpacer>(27);
            stack.CloseComponent();

            stack.OpenComponent<MudTextField<string>>(28);
            stack.AddComponentParameter(29, "Label", L["Search"].Value);
            stack.AddComponentParameter(30, "Adornment", Adornment.Start);
            stack.AddComponentParameter(31, "AdornmentIcon", Icons.Material.Filled.Search);
            stack.AddComponentParameter(32, "Clearable", true);
            stack.AddComponentParameter(33, "Class", "mr-2");
            stack.AddComponentParameter(34, "Value", _searchText);
            // The new value is stored before OnSearchChanged runs, because the server request made
            // by the reload reads _searchText.
            stack.AddComponentParameter(35, "ValueChanged", EventCallback.Factory.Create<string>(this, async (string value) =>
            {
                _searchText = value;
                await OnSearchChanged();
            }));
            stack.CloseComponent();

            stack.OpenComponent<MudSelect<string>>(36);
            stack.AddComponentParameter(37, "Label", L["FilterByTag"].Value);
            stack.AddComponentParameter(38, "Clearable", true);
            stack.AddComponentParameter(39, "Class", "mr-2");
            stack.AddComponentParameter(40, "Value", _selectedTag);
            // Clearing the select passes null, which removes the tag filter from the next request.
            stack.AddComponentParameter(41, "ValueChanged", EventCallback.Factory.Create<string>(this, async (string value) =>
            {
                _selectedTag = value;
                await OnTagChanged();
            }));
            stack.AddAttribute(42, "ChildContent", (RenderFragment)(items =>
            {
                // Options come from _tags, which LoadTags refreshes after every table reload.
                foreach (var tag in _tags)
                {
                    items.OpenComponent<MudSelectItem<string>>(43);
                    items.AddComponentParameter(44, "Value", tag);
                    items.AddAttribute(45, "ChildContent", (RenderFragment)(text => text.AddContent(46, tag)));
                    items.CloseComponent();
                }
            }));
            stack.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Configures a multi-select table whose rows come from the server page by page rather than
    /// from a local list.
    /// </summary>
    private void RenderTable(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudTable<ContactDto>>(0);
        builder.AddComponentParameter(1, "Hover", true);
        builder.AddComponentParameter(2, "Striped", true);
        builder.AddComponentParameter(3, "Dense", true);
        builder.AddComponentParameter(4, "MultiSelection", true);
        builder.AddComponentParameter(5, "Elevation", 2);
        builder.AddComponentParameter(6, "SortLabel", L["SortBy"].Value);
        // MudTable calls this whenever it needs a page, for example on first render, paging,
        // sorting or ReloadServerData. The cancellation token is not passed on to the service.
        builder.AddComponentParameter(7, "ServerData",
            new Func<TableState, CancellationToken, Task<TableData<ContactDto>>>(async (state, ct) => await LoadContactsServerData(state)));
        builder.AddComponentParameter(8, "SelectedItems", _selectedContacts);
        // Two-way selection binding: the table hands back a new set, which replaces the field and
        // re-renders the toolbar count.
        builder.AddComponentParameter(9, "SelectedItemsChanged", EventCallback.Factory.Create<HashSet<ContactDto>>(this, (HashSet<ContactDto> items) =>
        {
            _selectedContacts = items;
        }));
        builder.AddAttribute(10, "HeaderContent", (RenderFragment)RenderHeader);
        builder.AddAttribute(11, "RowTemplate", (RenderFragment<ContactDto>)(contact => row => RenderRow(row, contact)));
        builder.AddAttribute(12, "PagerContent", (RenderFragment)(pager =>
        {
            pager.OpenComponent<MudTablePager>(13);
            // Choosing another size here reaches LoadContactsServerData as a new PageSize, which
            // clears the cursor cache.
            pager.AddComponentParameter(14, "PageSizeOptions", new[] { 25, 50, 100 });
            pager.CloseComponent();
        }));
        builder.AddAttribute(15, "NoRecordsContent", (RenderFragment)RenderNoRecords);
        // Keeps a reference so filter changes and notifications can ask this table to refetch.
        builder.AddComponentReferenceCapture(16, table => _table = (MudTable<ContactDto>)table);
        builder.CloseComponent();
    }

    /// <summary>
    /// The first header cell is an empty 48px column above the picture column of RenderRow, and the
    /// last one titles the actions column, so the order must match RenderRow.
    /// </summary>
    private void RenderHeader(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudTh>(0);
        builder.AddComponentParameter(1, "Style", "width: 48px;");
        builder.CloseComponent();

        // Each label string is what the table reports back as TableState.SortLabel, and it becomes
        // the sortBy value sent to the server. The lambdas give each row's key for that column.
        builder.AddContent(2, SortHeader("Name", c => c.Name, "Name"));
        builder.AddContent(3, SortHeader("PhoneNumber", c => c.PhoneNumber, "PhoneNumber"));
        builder.AddContent(4, SortHeader("DialCode", c => c.DialCode, "DialCode"));
        builder.AddContent(5, SortHeader("Email", c => c.Email ?? string.Empty, "Email"));
        builder.AddContent(6, SortHeader("Company", c => c.Company ?? string.Empty, "Company"));
        builder.AddContent(7, SortHeader("SexualOrientation", c => c.SexualOrientationName ?? string.Empty, "SexualOrientation"));
        builder.AddContent(8, SortHeader("Tags", FormatTagsForSort, "Tags"));
        builder.AddContent(9, SortHeader("Status", c => c.IsActive, "Status"));

        builder.OpenComponent<MudTh>(10);
        builder.AddAttribute(11, "ChildContent", (RenderFragment)(text => text.AddContent(12, L["Actions"].Value)));
        builder.CloseComponent();
    }

    /// <summary>
    /// Builds one sortable header cell. sortLabel is the server-facing sort key and textKey the
    /// localization key for the visible caption; every call site passes the same string for both.
    /// </summary>
    private RenderFragment SortHeader(string sortLabel, Func<ContactDto, object> sortBy, string textKey) => builder =>
    {
        builder.OpenComponent<MudTh>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(th =>
        {
            th.OpenComponent<MudTableSortLabel<ContactDto>>(2);
            th.AddComponentParameter(3, "SortLabel", sortLabel);
            th.AddComponentParameter(4, "SortBy", sortBy);
            th.AddAttribute(5, "ChildContent", (RenderFragment)(text => text.AddContent(6, L[textKey].Value)));
            th.CloseComponent();
        }));
        builder.CloseComponent();
    };

    /// <summary>
    /// Wraps one row cell in a MudTd whose DataLabel is the localized column caption. MudTable
    /// shows that caption next to the value when it stacks cells on narrow screens.
    /// </summary>
    private RenderFragment Cell(string dataLabelKey, RenderFragment content) => builder =>
    {
        builder.OpenComponent<MudTd>(0);
        builder.AddComponentParameter(1, "DataLabel", L[dataLabelKey].Value);
        builder.AddAttribute(2, "ChildContent", content);
        builder.CloseComponent();
    };

    /// <summary>
    /// Cells are emitted in the same order as RenderHeader: picture, name, phone, dial code, email,
    /// company, orientation, tags, status and actions.
    /// </summary>
    private void RenderRow(RenderTreeBuilder builder, ContactDto contact)
    {
        builder.OpenComponent<MudTd>(0);
        builder.AddComponentParameter(1, "Style", "padding: 4px; width: 48px;");
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(picture =>
        {
            // A real image is shown only when a URL exists and that contact's image has not failed
            // before; otherwise an avatar with the first letter of the name is shown.
            if (ShouldShowProfilePicture(contact))
            {
                picture.OpenElement(3, "img");
                picture.AddAttribute(4, "src", contact.ProfilePictureUrl);
                picture.AddAttribute(5, "alt", "");
                picture.AddAttribute(6, "width", "36");
                picture.AddAttribute(7, "height", "36");
                picture.AddAttribute(8, "loading", "lazy");
                picture.AddAttribute(9, "style", "width: 36px; height: 36px; border-radius: 50%; object-fit: cover;");
                // On a browser load error the contact id is recorded, and the re-render takes the
                // avatar branch for that row.
                picture.AddAttribute(10, "onerror", EventCallback.Factory.Create(this, () => HandleProfilePictureError(contact.Id)));
                picture.CloseElement();
                return;
            }
            picture.OpenComponent<MudAvatar>(11);
            picture.AddComponentParameter(12, "Size", Size.Small);
            picture.AddComponentParameter(13, "Color", Color.Primary);
            picture.AddAttribute(14, "ChildContent", (RenderFragment)(initial =>
                initial.AddContent(15, contact.Name is null ? '?' : contact.Name.FirstOrDefault())));
            picture.CloseComponent();
        }));
        builder.CloseComponent();

        builder.AddContent(16, Cell("Name", text => text.AddContent(0, contact.Name)));

        builder.AddContent(17, Cell("PhoneNumber", phone =>
        {
            // A blank phone number shows a label instead of an empty cell.
            if (string.IsNullOrWhiteSpace(contact.PhoneNumber))
            {
                phone.OpenComponent<MudText>(0);
                phone.AddComponentParameter(1, "Color", Color.Info);
                phone.AddAttribute(2, "ChildContent", (RenderFragment)(text => text.AddContent(3, L["WhatsAppIdentityOnly"].Value)));
                phone.CloseComponent();
                return;
            }
            phone.OpenComponent<MudText>(4);
            phone.AddComponentParameter(5, "Style", "font-family: monospace;");
            // Shown through FormatPhone, which only reshapes 10- or 11-digit numbers.
            phone.AddAttribute(6, "ChildContent", (RenderFragment)(text => text.AddContent(7, FormatPhone(contact.PhoneNumber))));
            phone.CloseComponent();
        }));

        builder.AddContent(18, Cell("DialCode", dial =>
        {
            dial.OpenComponent<MudText>(0);
            dial.AddComponentParameter(1, "Style", "font-family: monospace;");
            dial.AddAttribute(2, "ChildContent", (RenderFragment)(text => text.AddContent(3, ResolveDialCode(contact))));
            dial.CloseComponent();
        }));

        builder.AddContent(19, Cell("Email", text => text.AddContent(0, contact.Email)));
        builder.AddContent(20, Cell("Company", text => text.AddContent(0, contact.Company)));
        builder.AddContent(21, Cell("SexualOrientation", text => text.AddContent(0, contact.SexualOrientationName)));

        builder.AddContent(22, Cell("Tags", tags =>
        {
            // The != true test covers both a null tag list and an empty one, leaving the cell
            // empty.
            if (contact.Tags?.Any() != true)
                return;
            tags.OpenComponent<MudChipSet<string>>(0);
            tags.AddComponentParameter(1, "Size", Size.Small);
            tags.AddAttribute(2, "ChildContent", (RenderFragment)(chips =>
            {
                // At most three tag chips are shown, followed by an overflow chip. With five tags,
                // three chips appear plus one reading "+2".
                foreach (var tag in contact.Tags.Take(3))
                {
                    chips.OpenComponent<MudChip<string>>(3);
                    chips.AddComponentParameter(4, "Size", Size.Small);
                    // Surface colour in dark mode, Primary otherwise; the value comes from local
                    // storage at init.
                    chips.AddComponentParameter(5, "Color", _isDarkMode ? Color.Surface : Color.Primary);
                    chips.AddComponentParameter(6, "Variant", Variant.Outlined);
                    chips.AddAttribute(7, "ChildContent", (RenderFragment)(text => text.AddContent(8, tag)));
                    chips.CloseComponent();
                }
                if (contact.Tags.Count > 3)
                {
                    chips.OpenComponent<MudChip<string>>(9);
                    chips.AddComponentParameter(10, "Size", Size.Small);
                    chips.AddComponentParameter(11, "Color", _isDarkMode ? Color.Surface : Color.Primary);
                    chips.AddAttribute(12, "ChildContent", (RenderFragment)(text => text.AddContent(13, $"+{contact.Tags.Count - 3}")));
                    chips.CloseComponent();
                }
            }));
            tags.CloseComponent();
        }));

        builder.AddContent(23, Cell("Status", status =>
        {
            status.OpenComponent<MudStack>(0);
            status.AddComponentParameter(1, "Row", true);
            status.AddComponentParameter(2, "Spacing", 1);
            status.AddAttribute(3, "ChildContent", (RenderFragment)(chips =>
            {
                chips.OpenComponent<MudChip<string>>(4);
                chips.AddComponentParameter(5, "Size", Size.Small);
                chips.AddComponentParameter(6, "Color", contact.IsActive ? Color.Success : Color.Default);
                chips.AddAttribute(7, "ChildContent", (RenderFragment)(text =>
                    text.AddContent(8, contact.IsActive ? L["Active"].Value : L["Inactive"].Value)));
                chips.CloseComponent();
                // The opt-out chip is added next to the active or inactive chip; it does not
                // replace it.
                if (contact.OptOut)
                {
                    chips.OpenComponent<MudChip<string>>(9);
                    chips.AddComponentParameter(10, "Size", Size.Small);
                    chips.AddComponentParameter(11, "Color", Color.Error);
                    chips.AddComponentParameter(12, "Icon", Icons.Material.Filled.Block);
                    chips.AddAttribute(13, "ChildContent", (RenderFragment)(text => text.AddContent(14, L["OptOut"].Value)));
                    chips.CloseComponent();
                }
            }));
            status.CloseComponent();
        }));

        builder.AddContent(24, Cell("Actions", actions =>
        {
            // The reactivate button appears only for opted-out contacts. Edit, delete and view are
            // always shown.
            if (contact.OptOut)
            {
                actions.OpenComponent<MudTooltip>(0);
                actions.AddComponentParameter(1, "Text", L["ReactivateContact"].Value);
                actions.AddAttribute(2, "ChildContent", (RenderFragment)(tooltip =>
                {
                    tooltip.OpenComponent<MudIconButton>(3);
                    tooltip.AddComponentParameter(4, "Icon", Icons.Material.Filled.CheckCircle);
                    tooltip.AddComponentParameter(5, "Size", Size.Small);
                    tooltip.AddComponentParameter(6, "Color", Color.Success);
                    tooltip.AddComponentParameter(7, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ReactivateContact(contact.Id)));
                    tooltip.CloseComponent();
                }));
                actions.CloseComponent();
            }

            actions.OpenComponent<MudIconButton>(8);
            actions.AddComponentParameter(9, "Icon", Icons.Material.Filled.Edit);
            actions.AddComponentParameter(10, "Size", Size.Small);
            actions.AddComponentParameter(11, "Color", Color.Primary);
            actions.AddComponentParameter(12, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OpenEditDialog(contact)));
            actions.CloseComponent();

            actions.OpenComponent<MudIconButton>(13);
            actions.AddComponentParameter(14, "Icon", Icons.Material.Filled.Delete);
            actions.AddComponentParameter(15, "Size", Size.Small);
            actions.AddComponentParameter(16, "Color", Color.Error);
            actions.AddComponentParameter(17, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DeleteContact(contact.Id)));
            actions.CloseComponent();

            actions.OpenComponent<MudIconButton>(18);
            actions.AddComponentParameter(19, "Icon", Icons.Material.Filled.Visibility);
            actions.AddComponentParameter(20, "Size", Size.Small);
            actions.AddComponentParameter(21, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OpenDetailDialog(contact)));
            actions.CloseComponent();
        }));
    }

    /// <summary>
    /// Shown by the table when the fetched page has no items, for example when a search matches
    /// nothing. It offers the create dialog directly.
    /// </summary>
    private void RenderNoRecords(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "d-flex flex-column align-center justify-center py-12");

        builder.OpenComponent<MudIcon>(2);
        builder.AddComponentParameter(3, "Icon", Icons.Material.Filled.PersonSearch);
        builder.AddComponentParameter(4, "Size", Size.Large);
        builder.AddComponentParameter(5, "Color", Color.Default);
        builder.AddComponentParameter(6, "Class", "mb-2");
        builder.AddComponentParameter(7, "Style", "font-size: 4rem;");
        builder.CloseComponent();

        builder.OpenComponent<MudText>(8);
        builder.AddComponentParameter(9, "Typo", Typo.h6);
        builder.AddComponentParameter(10, "Color", Color.Secondary);
        builder.AddAttribute(11, "ChildContent", (RenderFragment)(text => text.AddContent(12, L["NoContactsFound"].Value)));
        builder.CloseComponent();

        builder.OpenComponent<MudButton>(13);
        builder.AddComponentParameter(14, "Variant", Variant.Text);
        builder.AddComponentParameter(15, "Color", Color.Primary);
        builder.AddComponentParameter(16, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OpenCreateDialog));
        builder.AddComponentParameter(17, "Class", "mt-4");
        builder.AddComponentParameter(18, "StartIcon", Icons.Material.Filled.Add);
        builder.AddAttribute(19, "ChildContent", (RenderFragment)(text => text.AddContent(20, L["AddFirstContact"].Value)));
        builder.CloseComponent();

        builder.CloseElement();
    }

    /// <summary>
    /// Keeps only digits and groups them by count. "12345678901" (11 digits) gives "(12)
    /// 3-4567-8901", and "1234567890" (10 digits) gives "(12) 3456-7890".
    /// </summary>
    private static string FormatPhone(string phone)
    {
        var digits = new string(phone.Where(char.IsDigit).ToArray());
        if (digits.Length == 11)
            return $"({digits[..2]}) {digits[2]}-{digits[3..7]}-{digits[7..]}";
        if (digits.Length == 10)
            return $"({digits[..2]}) {digits[2..6]}-{digits[6..]}";
        // Any other digit count returns the input unchanged, including its original punctuation.
        return phone;
    }

    /// <summary>
    /// Returns the stored dial code as is. It feeds both the dial code column and the edit dialog's
    /// prefill, so a change here affects both.
    /// </summary>
    private static string ResolveDialCode(ContactDto contact)
    {
        return contact.DialCode;
    }

    /// <summary>
    /// Joins tags with ", " into one string so the tag column has a single sortable key.
    /// </summary>
    private static string FormatTagsForSort(ContactDto contact)
    {
        return string.Join(", ", contact.Tags);
    }

    /// <summary>
    /// Reads the theme flag, loads the first page and tags, then attaches the change handler before
    /// starting the SignalR connection.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        // A missing key yields null, which defaults to light mode.
        _isDarkMode = await LocalStorage.GetItemAsync<bool?>("darkMode") ?? false;
        await LoadContacts();
        await LoadTags();
        SignalRService.OnContactsChanged += HandleContactsChanged;
        await SignalRService.StartAsync();
    }

    /// <summary>
    /// Handles contact change notifications. It is async void because it is an event handler; the
    /// work is marshalled through InvokeAsync.
    /// </summary>
    private async void HandleContactsChanged()
    {
        // Drops notifications within one second of the last accepted one. For events at 0.0s, 0.4s
        // and 1.2s, only the first and third reload. The timestamp is set before the reload
        // starts.
        if (DateTime.UtcNow - _lastContactsReload < TimeSpan.FromSeconds(1)) return;
        _lastContactsReload = DateTime.UtcNow;
        // InvokeAsync runs the reload and re-render on the component's dispatcher, whatever thread
        // raised the event.
        await InvokeAsync(async () =>
        {
            await ReloadTable();
            StateHasChanged();
        });
    }

    /// <summary>
    /// Detaching the handler means the service no longer calls into this page once it is disposed.
    /// The connection itself is not stopped here.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        SignalRService.OnContactsChanged -= HandleContactsChanged;
    }

    /// <summary>
    /// Refetches through the table when it exists. Otherwise it repeats the initial load, which may
    /// bring the table into view. Tags are refreshed in both cases, since an edit can add or remove
    /// them.
    /// </summary>
    private async Task ReloadTable()
    {
        if (_table is not null)
            await _table.ReloadServerData();
        else
            await LoadContacts();
        await LoadTags();
    }

    /// <summary>
    /// Loads a fixed first page of 50 with the current search and tag. The cursor cache is reset
    /// because this restarts paging from the top.
    /// </summary>
    private async Task LoadContacts()
    {
        _isLoading = true;
        ResetCursorCache();
        var (contacts, totalCount) = await ContactService.GetContactsAsync(_searchText, _selectedTag, 1, 50);
        _contacts = contacts;
        _totalCount = totalCount;
        _failedProfilePictures.Clear();
        _isLoading = false;
    }

    /// <summary>
    /// Turns MudTable's page request into a service call and records the cursor for the following
    /// page.
    /// </summary>
    private async Task<TableData<ContactDto>> LoadContactsServerData(TableState state)
    {
        // An empty sort label means unsorted. The direction maps to "asc", "desc" or null when no
        // direction is set.
        var normalizedSortBy = string.IsNullOrWhiteSpace(state.SortLabel) ? null : state.SortLabel;
        string? normalizedSortDir = state.SortDirection == SortDirection.Ascending ? "asc"
            : state.SortDirection == SortDirection.Descending ? "desc"
            : null;
        // Cursors from one ordering cannot be reused for another, so any change in sort column or
        // direction clears them before this request.
        if (!string.Equals(_lastSortBy, normalizedSortBy, StringComparison.Ordinal) ||
            !string.Equals(_lastSortDirection, normalizedSortDir, StringComparison.Ordinal))
        {
            ResetCursorCache();
            _lastSortBy = normalizedSortBy;
            _lastSortDirection = normalizedSortDir;
        }
        // Must run before the cursor lookup so a page-size change never sends a cursor meant for
        // the old size.
        ResetCursorCacheIfNeeded(state.PageSize);
        // Cursors are used only for unsorted views. Sorted requests rely on the page number alone.
        // After page 0 returns next cursor "c1", a request for page 1 sends "c1"; jumping to page
        // 4 with no stored entry sends null.
        var currentCursor = normalizedSortBy is null
            ? ResolveCursor(state.Page)
            : null;
        // TableState.Page is zero-based, so the service receives one-based numbers: table page 0
        // becomes 1.
        var pageResult = await ContactService.GetContactsPageAsync(
            _searchText, _selectedTag,
            state.Page + 1,
            state.PageSize,
            currentCursor,
            normalizedSortBy,
            normalizedSortDir);
        // A null result is treated as an empty page with a total of zero.
        var contacts = pageResult?.Contacts ?? [];
        var totalCount = pageResult?.TotalCount ?? 0;
        // Stored even for sorted requests. It is only read while the sort stays unchanged, because
        // a sort change clears the cache.
        StoreNextCursor(state.Page, pageResult?.NextCursor);
        // An empty page keeps the table in place so its no-records content is shown.
        if (contacts.Count > 0)
            _contacts = contacts;
        // The total is updated even for an empty page, so the count below the table stays in line
        // with the pager.
        _totalCount = totalCount;
        _failedProfilePictures.Clear();
        // The long total is narrowed to int because TableData.TotalItems is an int.
        return new TableData<ContactDto> { Items = contacts, TotalItems = (int)totalCount };
    }

    /// <summary>
    /// Both a non-blank URL and the absence of an earlier load failure are required.
    /// </summary>
    private bool ShouldShowProfilePicture(ContactDto contact)
    {
        return !string.IsNullOrWhiteSpace(contact.ProfilePictureUrl) && !_failedProfilePictures.Contains(contact.Id);
    }

    private void HandleProfilePictureError(Guid contactId)
    {
        // HashSet.Add returns false for an id already recorded, so repeated errors for the same
        // picture do not cause extra re-renders.
        if (_failedProfilePictures.Add(contactId))
            StateHasChanged();
    }

    /// <summary>
    /// Replaces the tag filter options with the service's current list.
    /// </summary>
    private async Task LoadTags()
    {
        _tags = await ContactService.GetTagsAsync();
    }

    /// <summary>
    /// Clears the cursors, because those from the previous filter do not apply to new results, then
    /// asks a rendered table to refetch from its current page state.
    /// </summary>
    private async Task OnSearchChanged()
    {
        ResetCursorCache();
        if (_table is not null)
            await _table.ReloadServerData();
    }

    /// <summary>
    /// A tag change follows the same path as a search change, since both values travel together in
    /// every request.
    /// </summary>
    private Task OnTagChanged()
    {
        return OnSearchChanged();
    }

    /// <summary>
    /// Returns null for any page index without a stored cursor, such as a page reached by jumping
    /// past unseen pages.
    /// </summary>
    private string? ResolveCursor(int pageIndex)
    {
        return _pageCursors.TryGetValue(pageIndex, out var cursor) ? cursor : null;
    }

    /// <summary>
    /// A blank next cursor removes the entry for the following page, so an old cursor from an
    /// earlier fetch is not reused.
    /// </summary>
    private void StoreNextCursor(int currentPageIndex, string? nextCursor)
    {
        if (string.IsNullOrWhiteSpace(nextCursor))
        {
            _pageCursors.Remove(currentPageIndex + 1);
            return;
        }
        _pageCursors[currentPageIndex + 1] = nextCursor;
    }

    /// <summary>
    /// _lastPageSize starts at 0, so the first request always resets, which is harmless because the
    /// cache then holds only page 0.
    /// </summary>
    private void ResetCursorCacheIfNeeded(int pageSize)
    {
        if (_lastPageSize == pageSize)
            return;
        _lastPageSize = pageSize;
        ResetCursorCache();
    }

    /// <summary>
    /// Clearing alone would lose the page 0 entry, so the null start cursor is put back straight
    /// away.
    /// </summary>
    private void ResetCursorCache()
    {
        _pageCursors.Clear();
        _pageCursors[0] = null;
    }

    /// <summary>
    /// Opens the contact dialog with an empty CreateContactDto. Only a confirmed dialog that
    /// returns a CreateContactDto reaches the service, and a null result from the service is shown
    /// as an error.
    /// </summary>
    private async Task OpenCreateDialog()
    {
        var parameters = new DialogParameters<ContactDialog>
        {
            { d => d.Contact, new CreateContactDto(
                "", "", null, null, false, null, null, null, null, null) },
            { d => d.TagsInput, "" },
            { d => d.IsEditing, false }
        };
        var dialogRef = await DialogService.ShowAsync<ContactDialog>(
            L["NewContact"], parameters, new DialogOptions { MaxWidth = MaxWidth.Small, FullWidth = true });
        var result = await dialogRef.Result;
        if (result is not null && !result.Canceled && result.Data is CreateContactDto contact)
        {
            var created = await ContactService.CreateContactAsync(contact);
            if (created is not null)
            {
                Snackbar.Add(L["ContactCreated"], Severity.Success);
                await ReloadTable();
            }
            else
            {
                Snackbar.Add(L["ContactCreateError"], Severity.Error);
            }
        }
    }

    /// <summary>
    /// Prefills the shared contact dialog with the row's values in edit mode. The id is kept in
    /// _editContactId because the dialog works on a CreateContactDto without one.
    /// </summary>
    private async Task OpenEditDialog(ContactDto contact)
    {
        _editContactId = contact.Id;
        var dialCode = ResolveDialCode(contact);
        var createDto = new CreateContactDto(
            contact.PhoneNumber, contact.Name, contact.Email, contact.Company, contact.IsMyContact,
            contact.Tags, contact.Notes, dialCode, contact.Birthday, contact.SexualOrientationId);
        var parameters = new DialogParameters<ContactDialog>
        {
            { d => d.Contact, createDto },
            { d => d.TagsInput, string.Join(", ", contact.Tags ?? []) },
            { d => d.IsEditing, true }
        };
        var dialogRef = await DialogService.ShowAsync<ContactDialog>(
            L["EditContact"], parameters, new DialogOptions { MaxWidth = MaxWidth.Small, FullWidth = true });
        var result = await dialogRef.Result;
        if (result is not null && !result.Canceled && result.Data is CreateContactDto updated)
        {
            // Name comes before PhoneNumber here, the reverse of CreateContactDto's constructor,
            // and the fifth argument is passed as null.
            var updateDto = new UpdateContactDto(
                updated.Name, updated.PhoneNumber, updated.Email, updated.Company, null, updated.Tags, updated.Notes, updated.DialCode, updated.Birthday, updated.SexualOrientationId);
            var savedContact = await ContactService.UpdateContactAsync(_editContactId!.Value, updateDto);
            if (savedContact is not null)
            {
                Snackbar.Add(L["ContactUpdated"], Severity.Success);
                await ReloadTable();
            }
            else
            {
                Snackbar.Add(L["ContactUpdateError"], Severity.Error);
            }
        }
    }

    /// <summary>
    /// Shows the contact read-only. The dialog result is not awaited, so nothing reloads
    /// afterwards.
    /// </summary>
    private Task OpenDetailDialog(ContactDto contact) =>
        DialogService.ShowAsync<ContactDetailDialog>(contact.Name,
            new DialogParameters<ContactDetailDialog> { { d => d.Contact, contact } },
            new DialogOptions { MaxWidth = MaxWidth.Small, FullWidth = true });

    /// <summary>
    /// Deletes one contact after confirmation. Only the Delete button yields true; Cancel or
    /// closing the box yields a non-true value and skips the call.
    /// </summary>
    private async Task DeleteContact(Guid id)
    {
        var confirm = await DialogService.ShowMessageBoxAsync(L["DeleteContact"], L["ConfirmDeleteContact"],
            L["Delete"], null, L["Cancel"]);
        if (confirm == true)
        {
            var success = await ContactService.DeleteContactAsync(id);
            if (success)
            {
                // The selection is cleared because it may hold the deleted row, which would
                // otherwise still count toward bulk delete.
                _selectedContacts = [];
                Snackbar.Add(L["ContactDeleted"], Severity.Success);
                await ReloadTable();
            }
            else
            {
                Snackbar.Add(L["Error"], Severity.Error);
            }
        }
    }

    /// <summary>
    /// Same confirm, call, snackbar and reload flow as DeleteContact. The button only appears for
    /// opted-out contacts.
    /// </summary>
    private async Task ReactivateContact(Guid id)
    {
        var confirm = await DialogService.ShowMessageBoxAsync(L["ReactivateContactTitle"], L["ReactivateContactConfirm"],
            L["Reactivate"], null, L["Cancel"]);
        if (confirm == true)
        {
            var success = await ContactService.ReactivateContactAsync(id);
            if (success)
            {
                Snackbar.Add(L["ContactReactivated"], Severity.Success);
                await ReloadTable();
            }
            else
            {
                Snackbar.Add(L["Error"], Severity.Error);
            }
        }
    }

    /// <summary>
    /// Bulk delete of the checked rows. The confirmation text includes how many are selected.
    /// </summary>
    private async Task DeleteSelected()
    {
        var confirm = await DialogService.ShowMessageBoxAsync(L["DeleteContacts"],
            $"{L["DeleteContacts"]} {_selectedContacts.Count}?",
            L["Delete"], null, L["Cancel"]);
        if (confirm == true)
        {
            // The ids are copied into a list before the service call, and the snackbar uses that
            // count.
            var ids = _selectedContacts.Select(c => c.Id).ToList();
            var success = await ContactService.DeleteContactsBulkAsync(ids);
            if (success)
            {
                Snackbar.Add($"{ids.Count} {L["ContactsDeleted"]}", Severity.Success);
                _selectedContacts = [];
                await ReloadTable();
            }
            else
            {
                Snackbar.Add(L["Error"], Severity.Error);
            }
        }
    }

    /// <summary>
    /// Any non-canceled close of the import dialog reloads the table and tags; the dialog's data is
    /// not inspected.
    /// </summary>
    private async Task OpenImportDialog()
    {
        var dialogRef = await DialogService.ShowAsync<ImportDialog>(
            L["ImportContacts"], new DialogParameters<ImportDialog>(), new DialogOptions { MaxWidth = MaxWidth.Medium });
        var result = await dialogRef.Result;
        if (result is not null && !result.Canceled)
            await ReloadTable();
    }
}
