/*
 * Renders the authorized /groups page, which lists WhatsApp groups from the group API and lets the
 * user sync, search, select, delete and open a participants dialog. OnInitializedAsync resolves
 * the user's time zone, loads the groups and then reads the WhatsApp status. BuildRenderTree draws
 * a toolbar and then one of three states: a loading bar, an empty-state alert or the group table,
 * chosen from _isLoading and _groups. A successful sync and each delete that finishes without an
 * exception call LoadGroups again, so the table is refreshed from the server rather than edited in
 * place.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Authorization;
using Microsoft.Extensions.Localization;
using MudBlazor;
using SendMessageManagerFrontend.DTOs;
using SendMessageManagerFrontend.Resources;
using SendMessageManagerFrontend.Services;

namespace SendMessageManagerFrontend.Pages;

/// <summary>
/// Access requires an authorized user under the default policy, and the page answers the /groups
/// route.
/// </summary>
[Authorize]
[Route("/groups")]
public class Groups : ComponentBase
{
    [Inject] private IStringLocalizer<Strings> L { get; set; } = null!;
    [Inject] private IDialogService DialogService { get; set; } = null!;
    [Inject] private ISnackbar Snackbar { get; set; } = null!;
    /// <summary>
    /// Used only during initialization, to read the user's configured time zone id.
    /// </summary>
    [Inject] private IAuthService AuthService { get; set; } = null!;
    /// <summary>
    /// Queried once in OnInitializedAsync, so the sync button's enabled state is not refreshed if
    /// the connection changes later.
    /// </summary>
    [Inject] private IWhatsAppService WhatsAppService { get; set; } = null!;
    /// <summary>
    /// Its responses are checked through IsSuccessStatusCode and Content before their data is used.
    /// </summary>
    [Inject] private IGroupApi GroupApi { get; set; } = null!;

    /// <summary>
    /// LoadGroups replaces this whole list. It stays empty until the first load succeeds.
    /// </summary>
    private List<WhatsAppGroupDto> _groups = new();
    /// <summary>
    /// Starts true so the first render shows the progress bar instead of the "no groups" alert
    /// before any data has arrived.
    /// </summary>
    private bool _isLoading = true;
    private string _searchText = "";
    /// <summary>
    /// Bound two-way to the table's selection. Both delete paths replace it with a new empty set,
    /// which clears the selection and resets the count on the bulk delete button.
    /// </summary>
    private HashSet<WhatsAppGroupDto> _selectedGroups = new();
    /// <summary>
    /// Stays false unless the status reports Ready. While false, the sync button is disabled.
    /// </summary>
    private bool _whatsappConnected;
    /// <summary>
    /// Holds the group ids whose picture failed to load, so those rows show the avatar fallback.
    /// LoadGroups clears it after a successful load, so the pictures get another try.
    /// </summary>
    private readonly HashSet<Guid> _failedGroupProfilePictures = new();

    /// <summary>
    /// Case-insensitive substring match on Name. For example, "fam" keeps "Family Chat". An empty
    /// or whitespace-only search shows every group, and the query is re-evaluated each time the
    /// table enumerates it.
    /// </summary>
    private IEnumerable<WhatsAppGroupDto> _filteredGroups =>
        !string.IsNullOrWhiteSpace(_searchText)
            ? _groups.Where(g => g.Name.Contains(_searchText, StringComparison.OrdinalIgnoreCase))
            : _groups;

    /// <summary>
    /// True only while SyncGroups runs. It disables the sync button and swaps its label for a
    /// spinner.
    /// </summary>
    private bool _isSyncing;
    /// <summary>
    /// Null when the user has no time zone or its id can't be resolved. ToLocal then falls back to
    /// the DateTime Kind rules.
    /// </summary>
    private TimeZoneInfo? _userTimeZone;

    /// <summary>
    /// Each Open/Add call carries a constant sequence number that the renderer uses to diff one
    /// render against the next. The numbers must stay fixed for each source position and must not
    /// be computed at run time.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudText>(0);
        builder.AddComponentParameter(1, "Typo", Typo.h3);
        builder.AddComponentParameter(2, "ChildContent", (RenderFragment)(b2 =>
        {
            b2.AddContent(3, L["WhatsAppGroups"]);
        }));
        builder.CloseComponent();

        builder.OpenComponent<MudText>(5);
        builder.AddComponentParameter(6, "Class", "mb-4");
        builder.AddComponentParameter(7, "Color", Color.Secondary);
        builder.AddComponentParameter(8, "ChildContent", (RenderFragment)(b2 =>
        {
            b2.AddContent(9, L["ManageWhatsAppGroups"]);
        }));
        builder.CloseComponent();

        builder.OpenComponent<MudPaper>(11);
        builder.AddComponentParameter(12, "Class", "pa-4 mb-4");
        builder.AddComponentParameter(13, "Elevation", 2);
        builder.AddComponentParameter(14, "ChildContent", (RenderFragment)(b2 =>
        {
            b2.OpenComponent<MudStack>(15);
            b2.AddComponentParameter(16, "Row", true);
            b2.AddComponentParameter(17, "Spacing", 2);
            b2.AddComponentParameter(18, "Wrap", Wrap.Wrap);
            b2.AddComponentParameter(19, "ChildContent", (RenderFragment)(b3 =>
            {
                b3.OpenComponent<MudButton>(20);
                b3.AddComponentParameter(21, "Variant", Variant.Filled);
                b3.AddComponentParameter(22, "Color", Color.Primary);
                b3.AddComponentParameter(23, "StartIcon", Icons.Material.Filled.Sync);
                // Creating the callback with this as receiver makes ComponentBase re-render after
                // the handler. For an async handler it renders at the first await and again on
                // completion, which is how the spinner appears while syncing.
                b3.AddComponentParameter(24, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, SyncGroups));
                // Disabled both during a running sync and when WhatsApp was not reported ready at
                // startup.
                b3.AddComponentParameter(25, "Disabled", _isSyncing || !_whatsappConnected);
                b3.AddComponentParameter(26, "ChildContent", (RenderFragment)(b4 =>
                {
                    // The return keeps the plain label from rendering alongside the spinner.
                    if (_isSyncing)
                    {
                        b4.OpenComponent<MudProgressCircular>(27);
                        b4.AddComponentParameter(28, "Size", Size.Small);
                        b4.AddComponentParameter(29, "Indeterminate", true);
                        b4.AddComponentParameter(30, "Class", "mr-2");
                        b4.CloseComponent();
                        b4.OpenElement(32, "span");
                        b4.AddContent(33, L["Synchronizing"]);
                        b4.CloseElement();
                        return;
                    }
                    b4.OpenElement(34, "span");
                    b4.AddContent(35, L["SyncGroups"]);
                    b4.CloseElement();
                }));
                b3.CloseComponent();

                b3.OpenComponent<MudButton>(37);
                b3.AddComponentParameter(38, "Variant", Variant.Outlined);
                b3.AddComponentParameter(39, "Color", Color.Tertiary);
                b3.AddComponentParameter(40, "StartIcon", Icons.Material.Filled.Delete);
                b3.AddComponentParameter(41, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, DeleteSelectedGroups));
                // With no rows selected, the bulk delete is unavailable, so DeleteSelectedGroups
                // never opens with an empty set from this button.
                b3.AddComponentParameter(42, "Disabled", _selectedGroups.Count == 0);
                b3.AddComponentParameter(43, "ChildContent", (RenderFragment)(b4 =>
                {
                    b4.AddContent(44, L["DeleteSelected"]);
                    b4.AddContent(45, " (");
                    b4.AddContent(46, _selectedGroups.Count);
                    b4.AddContent(47, ")");
                }));
                b3.CloseComponent();

                b3.OpenComponent<MudSpacer>(49);
                b3.CloseComponent();

                b3.OpenComponent<MudTextField<string>>(51);
                // The cast turns the LocalizedString into a string. AddComponentParameter takes
                // object, so without it a LocalizedString would reach a string-typed parameter.
                b3.AddComponentParameter(52, "Label", (string)L["Search"]);
                b3.AddComponentParameter(53, "Adornment", Adornment.Start);
                b3.AddComponentParameter(54, "AdornmentIcon", Icons.Material.Filled.Search);
                // Immediate pushes the value on every keystroke instead of on blur, so the table
                // filters as the user types.
                b3.AddComponentParameter(55, "Immediate", true);
                b3.AddComponentParameter(56, "Value", _searchText);
                // Storing the text is enough for filtering, because _filteredGroups reads
                // _searchText on the next render.
                b3.AddComponentParameter(57, "ValueChanged", EventCallback.Factory.Create<string>(this, value =>
                {
                    _searchText = value;
                    StateHasChanged();
                }));
                b3.CloseComponent();
            }));
            b2.CloseComponent();
        }));
        builder.CloseComponent();

        // Exactly one of the three branches renders: the loading bar while loading, the alert when
        // the loaded list is empty, and otherwise the table.
        if (_isLoading)
        {
            builder.OpenComponent<MudProgressLinear>(58);
            builder.AddComponentParameter(59, "Color", Color.Primary);
            builder.AddComponentParameter(60, "Indeterminate", true);
            builder.CloseComponent();
        }
        else if (_groups.Count == 0)
        {
            builder.OpenComponent<MudAlert>(61);
            builder.AddComponentParameter(62, "Severity", Severity.Info);
            builder.AddComponentParameter(63, "Class", "mt-4");
            builder.AddComponentParameter(64, "ChildContent", (RenderFragment)(b2 =>
            {
                b2.AddContent(65, L["NoGroupsFound"]);
            }));
            builder.CloseComponent();
        }
        else
        {
            builder.OpenComponent<MudTable<WhatsAppGroupDto>>(66);
            // Receives the lazy filtered sequence, so a search that matches nothing shows an empty
            // table rather than the NoGroupsFound alert.
            builder.AddComponentParameter(67, "Items", _filteredGroups);
            builder.AddComponentParameter(68, "Hover", true);
            builder.AddComponentParameter(69, "Striped", true);
            builder.AddComponentParameter(70, "Dense", true);
            builder.AddComponentParameter(71, "MultiSelection", true);
            builder.AddComponentParameter(72, "Elevation", 2);
            builder.AddComponentParameter(73, "SelectedItems", _selectedGroups);
            builder.AddComponentParameter(74, "SelectedItemsChanged", EventCallback.Factory.Create<HashSet<WhatsAppGroupDto>>(this, value =>
            {
                _selectedGroups = value;
            }));
            builder.AddComponentParameter(75, "HeaderContent", (RenderFragment)(b2 =>
            {
                b2.OpenComponent<MudTh>(76);
                b2.AddComponentParameter(77, "ChildContent", (RenderFragment)(b3 =>
                {
                    b3.OpenComponent<MudTableSortLabel<WhatsAppGroupDto>>(78);
                    // Each header's SortBy lambda gives the key the table sorts on when that
                    // header is clicked.
                    b3.AddComponentParameter(79, "SortBy", new Func<WhatsAppGroupDto, object>(x => x.Name));
                    b3.AddComponentParameter(80, "ChildContent", (RenderFragment)(b4 =>
                    {
                        b4.AddContent(81, L["Name"]);
                    }));
                    b3.CloseComponent();
                }));
                b2.CloseComponent();

                b2.OpenComponent<MudTh>(83);
                b2.AddComponentParameter(84, "ChildContent", (RenderFragment)(b3 =>
                {
                    b3.OpenComponent<MudTableSortLabel<WhatsAppGroupDto>>(85);
                    b3.AddComponentParameter(86, "SortBy", new Func<WhatsAppGroupDto, object>(x => x.ParticipantCount));
                    b3.AddComponentParameter(87, "ChildContent", (RenderFragment)(b4 =>
                    {
                        b4.AddContent(88, L["Participants"]);
                    }));
                    b3.CloseComponent();
                }));
                b2.CloseComponent();

                b2.OpenComponent<MudTh>(90);
                b2.AddComponentParameter(91, "ChildContent", (RenderFragment)(b3 =>
                {
                    b3.OpenComponent<MudTableSortLabel<WhatsAppGroupDto>>(92);
                    b3.AddComponentParameter(93, "SortBy", new Func<WhatsAppGroupDto, object>(x => x.GroupJid));
                    b3.AddComponentParameter(94, "ChildContent", (RenderFragment)(b4 =>
                    {
                        b4.AddContent(95, "JID");
                    }));
                    b3.CloseComponent();
                }));
                b2.CloseComponent();

                b2.OpenComponent<MudTh>(97);
                b2.AddComponentParameter(98, "ChildContent", (RenderFragment)(b3 =>
                {
                    b3.OpenComponent<MudTableSortLabel<WhatsAppGroupDto>>(99);
                    // Groups never synced sort as DateTime.MinValue, so they come first in
                    // ascending order instead of making the comparison fail on null.
                    b3.AddComponentParameter(100, "SortBy", new Func<WhatsAppGroupDto, object>(x => x.LastSyncedAt ?? DateTime.MinValue));
                    b3.AddComponentParameter(101, "ChildContent", (RenderFragment)(b4 =>
                    {
                        b4.AddContent(102, L["LastSync"]);
                    }));
                    b3.CloseComponent();
                }));
                b2.CloseComponent();

                b2.OpenComponent<MudTh>(104);
                b2.AddComponentParameter(105, "ChildContent", (RenderFragment)(b3 =>
                {
                    b3.AddContent(106, L["Actions"]);
                }));
                b2.CloseComponent();
            }));
            // Called once per row with that row's group as context. Every closure below captures
            // it for display and for the row's actions.
            builder.AddComponentParameter(107, "RowTemplate", (RenderFragment<WhatsAppGroupDto>)(context => b2 =>
            {
                b2.OpenComponent<MudTd>(108);
                b2.AddComponentParameter(109, "DataLabel", (string)L["Name"]);
                b2.AddComponentParameter(110, "ChildContent", (RenderFragment)(b3 =>
                {
                    b3.OpenComponent<MudStack>(111);
                    b3.AddComponentParameter(112, "Row", true);
                    b3.AddComponentParameter(113, "Spacing", 2);
                    b3.AddComponentParameter(114, "AlignItems", AlignItems.Center);
                    b3.AddComponentParameter(115, "ChildContent", (RenderFragment)(b4 =>
                    {
                        // A picture is drawn only when a URL exists and that group has not already
                        // failed. Otherwise the green group avatar is shown.
                        if (!string.IsNullOrWhiteSpace(context.ProfilePicUrl) && !_failedGroupProfilePictures.Contains(context.Id))
                        {
                            b4.OpenElement(116, "img");
                            b4.AddAttribute(117, "src", context.ProfilePicUrl);
                            b4.AddAttribute(118, "alt", "");
                            b4.AddAttribute(119, "width", "40");
                            b4.AddAttribute(120, "height", "40");
                            b4.AddAttribute(121, "loading", "lazy");
                            b4.AddAttribute(122, "style", "width:40px;height:40px;border-radius:50%;object-fit:cover;");
                            // When the browser reports a load error, the id is recorded and the
                            // row re-renders with the avatar. HashSet.Add returns false for a
                            // repeat, so a second error for the same id triggers no extra render.
                            b4.AddAttribute(123, "onerror", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.ErrorEventArgs>(this, () =>
                            {
                                if (_failedGroupProfilePictures.Add(context.Id))
                                {
                                    StateHasChanged();
                                }
                            }));
                            b4.CloseElement();
                        }
                        else
                        {
                            b4.OpenComponent<MudAvatar>(124);
                            b4.AddComponentParameter(125, "Color", Color.Success);
                            b4.AddComponentParameter(126, "Size", Size.Medium);
                            b4.AddComponentParameter(127, "ChildContent", (RenderFragment)(b5 =>
                            {
                                b5.OpenComponent<MudIcon>(128);
                                b5.AddComponentParameter(129, "Icon", Icons.Material.Filled.Group);
                                b5.AddComponentParameter(130, "Size", Size.Small);
                                b5.CloseComponent();
                            }));
                            b4.CloseComponent();
                        }

                        b4.OpenComponent<MudText>(131);
                        b4.AddComponentParameter(132, "Typo", Typo.body1);
                        b4.AddComponentParameter(133, "ChildContent", (RenderFragment)(b5 =>
                        {
                            b5.AddContent(134, context.Name);
                        }));
                        b4.CloseComponent();
                    }));
                    b3.CloseComponent();
                }));
                b2.CloseComponent();

                b2.OpenComponent<MudTd>(136);
                b2.AddComponentParameter(137, "DataLabel", (string)L["Participants"]);
                b2.AddComponentParameter(138, "ChildContent", (RenderFragment)(b3 =>
                {
                    b3.OpenComponent<MudTooltip>(139);
                    b3.AddComponentParameter(140, "Text", (string)L["ViewParticipants"]);
                    b3.AddComponentParameter(141, "ChildContent", (RenderFragment)(b4 =>
                    {
                        b4.OpenComponent<MudButton>(142);
                        b4.AddComponentParameter(143, "Variant", Variant.Text);
                        b4.AddComponentParameter(144, "Size", Size.Small);
                        b4.AddComponentParameter(145, "Color", Color.Info);
                        // Opens the participants dialog for this row's group.
                        b4.AddComponentParameter(146, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ShowParticipants(context)));
                        b4.AddComponentParameter(147, "ChildContent", (RenderFragment)(b5 =>
                        {
                            b5.AddContent(148, context.ParticipantCount);
                            b5.AddContent(149, " ");
                            b5.AddContent(150, L["Participant"]);
                        }));
                        b4.CloseComponent();
                    }));
                    b3.CloseComponent();
                }));
                b2.CloseComponent();

                b2.OpenComponent<MudTd>(152);
                b2.AddComponentParameter(153, "DataLabel", "JID");
                b2.AddComponentParameter(154, "ChildContent", (RenderFragment)(b3 =>
                {
                    b3.OpenComponent<MudText>(155);
                    b3.AddComponentParameter(156, "Typo", Typo.body2);
                    b3.AddComponentParameter(157, "Style", "font-family: monospace; font-size: 0.8em;");
                    b3.AddComponentParameter(158, "ChildContent", (RenderFragment)(b4 =>
                    {
                        b4.AddContent(159, context.GroupJid);
                    }));
                    b3.CloseComponent();
                }));
                b2.CloseComponent();

                b2.OpenComponent<MudTd>(161);
                b2.AddComponentParameter(162, "DataLabel", (string)L["LastSync"]);
                b2.AddComponentParameter(163, "ChildContent", (RenderFragment)(b3 =>
                {
                    // A present timestamp is converted with ToLocal and shown as day/month/year
                    // with 24-hour time. A missing one shows a muted dash.
                    if (context.LastSyncedAt.HasValue)
                    {
                        b3.OpenComponent<MudText>(164);
                        b3.AddComponentParameter(165, "Typo", Typo.body2);
                        b3.AddComponentParameter(166, "ChildContent", (RenderFragment)(b4 =>
                        {
                            b4.AddContent(167, ToLocal(context.LastSyncedAt.Value).ToString("dd/MM/yyyy HH:mm"));
                        }));
                        b3.CloseComponent();
                        return;
                    }
                    b3.OpenComponent<MudText>(168);
                    b3.AddComponentParameter(169, "Typo", Typo.body2);
                    b3.AddComponentParameter(170, "Color", Color.Secondary);
                    b3.AddComponentParameter(171, "ChildContent", (RenderFragment)(b4 =>
                    {
                        b4.AddContent(172, "-");
                    }));
                    b3.CloseComponent();
                }));
                b2.CloseComponent();

                b2.OpenComponent<MudTd>(174);
                b2.AddComponentParameter(175, "DataLabel", (string)L["Actions"]);
                b2.AddComponentParameter(176, "ChildContent", (RenderFragment)(b3 =>
                {
                    b3.OpenComponent<MudIconButton>(177);
                    b3.AddComponentParameter(178, "Icon", Icons.Material.Filled.Delete);
                    b3.AddComponentParameter(179, "Color", Color.Error);
                    b3.AddComponentParameter(180, "Size", Size.Small);
                    // Deletes only this row's group, after its own confirmation dialog.
                    b3.AddComponentParameter(181, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DeleteGroup(context)));
                    b3.CloseComponent();
                }));
                b2.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<MudText>(182);
            builder.AddComponentParameter(183, "Typo", Typo.body2);
            builder.AddComponentParameter(184, "Color", Color.Secondary);
            builder.AddComponentParameter(185, "Class", "mt-2");
            builder.AddComponentParameter(186, "ChildContent", (RenderFragment)(b2 =>
            {
                b2.AddContent(187, "Total: ");
                // Counts every loaded group, not just those matching the current search.
                b2.AddContent(188, _groups.Count);
                b2.AddContent(189, " ");
                b2.AddContent(190, L["WhatsAppGroups"]);
            }));
            builder.CloseComponent();
        }

        builder.OpenComponent<Components.PageHelpButton>(191);
        builder.AddComponentParameter(192, "PageKey", "Groups");
        builder.CloseComponent();
    }

    /// <summary>
    /// When a user time zone is set, UTC and Unspecified values are both treated as UTC and
    /// converted into it. For example, 15:00 becomes 12:00 for a zone at UTC-3. Without a zone, UTC
    /// values use the runtime's local zone, and all other values are returned unchanged.
    /// </summary>
    private DateTime ToLocal(DateTime dt)
    {
        if (_userTimeZone != null && (dt.Kind == DateTimeKind.Utc || dt.Kind == DateTimeKind.Unspecified))
            return TimeZoneInfo.ConvertTimeFromUtc(DateTime.SpecifyKind(dt, DateTimeKind.Utc), _userTimeZone);
        // Local-kind values, and Unspecified values when no user zone exists, pass through
        // unchanged.
        return dt.Kind == DateTimeKind.Utc ? dt.ToLocalTime() : dt;
    }

    /// <summary>
    /// The time zone is resolved before LoadGroups so that the first table render already formats
    /// dates with it.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        var user = await AuthService.GetCurrentUserAsync();
        if (user != null && !string.IsNullOrEmpty(user.TimeZone))
        {
            // FindSystemTimeZoneById throws for an id the system doesn't know. The catch leaves
            // the zone null, so an unknown id from the profile doesn't stop the page from loading.
            try { _userTimeZone = TimeZoneInfo.FindSystemTimeZoneById(user.TimeZone); }
            catch { _userTimeZone = null; }
        }

        // Awaited before the status call, so the sync button remains disabled until both the list
        // and the status have been fetched.
        await LoadGroups();

        // Verificar estado do WhatsApp para habilitar/desabilitar botões
        var whatsappStatus = await WhatsAppService.GetStatusAsync();
        // A null status or a Ready value that isn't true both count as disconnected.
        _whatsappConnected = whatsappStatus?.Ready == true;
    }

    /// <summary>
    /// Loads the group list with a single request. A failed status, null content or an exception
    /// leaves the previous _groups and picture failures untouched, and _isLoading is reset either
    /// way.
    /// </summary>
    private async Task LoadGroups()
    {
        // During reloads started from handlers, this swaps the table for the progress bar until
        // the request returns.
        _isLoading = true;
        try
        {
            var response = await GroupApi.GetGroupsAsync(1, 1000);

            if (response.IsSuccessStatusCode && response.Content is not null)
            {
                // Replacing the list creates new row objects, and clearing the failures lets
                // pictures that previously failed be tried again.
                _groups = response.Content.Items;
                _failedGroupProfilePictures.Clear();
            }
        }
        catch
        {
        }

        // Reached on success, failure and exception alike, so the page never stays stuck on the
        // progress bar.
        _isLoading = false;
    }

    /// <summary>
    /// Asks the server to sync groups. On success it reports the created, updated and removed
    /// counts and reloads the list. An exception is shown in an error snackbar.
    /// </summary>
    private async Task SyncGroups()
    {
        _isSyncing = true;

        try
        {
            var response = await GroupApi.SyncGroupsAsync();

            if (response.IsSuccessStatusCode && response.Content is not null)
            {
                var result = response.Content;
                // The message is built from the localized labels around the three counts that the
                // sync result returns.
                Snackbar.Add(
                    $"{L["GroupsSynced"]} {result.Created} {L["NewUpdated"]} {result.Updated} {L["Updated"]}, {result.Removed} {L["Removed"]}",
                    Severity.Success
                );

                // Recarregar a lista
                await LoadGroups();
            }
        }
        catch (Exception ex)
        {
            // The localized template's {0} placeholder receives the exception message.
            Snackbar.Add(string.Format(L["ErrorSyncGroups"], ex.Message), Severity.Error);
        }

        // Reset after both the success path and the exception path, which re-enables the button.
        _isSyncing = false;
    }

    /// <summary>
    /// The message box result is a nullable bool. The check below treats both "No" and a dismissed
    /// dialog as a cancel.
    /// </summary>
    private async Task DeleteGroup(WhatsAppGroupDto group)
    {
        var result = await DialogService.ShowMessageBoxAsync(
            L["ConfirmDeletion"],
            string.Format(L["ConfirmRemoveGroup"], group.Name),
            yesText: L["Delete"], noText: L["Cancel"]);

        if (result != true) return;

        try
        {
            await GroupApi.DeleteGroupAsync(group.Id);

            Snackbar.Add(L["GroupRemoved"], Severity.Success);
            // The selection is cleared because the reload replaces every row object the old set
            // referred to.
            _selectedGroups = new HashSet<WhatsAppGroupDto>();
            await LoadGroups();
        }
        catch (Exception ex)
        {
            Snackbar.Add(string.Format(L["ErrorRemoveGroup"], ex.Message), Severity.Error);
        }
    }

    /// <summary>
    /// After one confirmation, deletes every selected group concurrently, reports how many
    /// succeeded and reloads.
    /// </summary>
    public async Task DeleteSelectedGroups()
    {
        var result = await DialogService.ShowMessageBoxAsync(
            L["ConfirmDeletion"],
            $"{L["DeleteGroups"]} {_selectedGroups.Count}?",
            yesText: L["Delete"], cancelText: L["Cancel"]);

        if (result != true) return;

        // The ids are copied up front, so the deletions run from a fixed list even if
        // _selectedGroups is replaced while they are awaited.
        var groupIds = _selectedGroups.Select(g => g.Id).ToList();
        var tasks = groupIds.Select(id => TryDeleteGroupAsync(id));
        // TryDeleteGroupAsync never throws, so WhenAll completes with one bool per id. For
        // example, three selected groups with one failing call yield [true, false, true].
        var results = await Task.WhenAll(tasks);

        // Counts only the calls that completed without an exception. In the example above that is
        // 2.
        var deleted = results.Count(r => r);

        Snackbar.Add($"{deleted} {L["GroupsRemoved"]}", Severity.Success);
        _selectedGroups = new HashSet<WhatsAppGroupDto>();
        await LoadGroups();
    }

    /// <summary>
    /// Opens ParticipantsDialog large and full-width. The GroupId and GroupName keys must match the
    /// dialog's parameter names to be bound.
    /// </summary>
    private async Task ShowParticipants(WhatsAppGroupDto group)
    {
        var parameters = new DialogParameters
        {
            ["GroupId"] = group.Id,
            ["GroupName"] = group.Name
        };

        var options = new DialogOptions { MaxWidth = MaxWidth.Large, FullWidth = true };
        await DialogService.ShowAsync<Dialogs.ParticipantsDialog>(L["Participants"], parameters, options);
    }

    /// <summary>
    /// Turns any exception from the delete call into false, so one failing id doesn't fault the
    /// whole WhenAll in DeleteSelectedGroups.
    /// </summary>
    private async Task<bool> TryDeleteGroupAsync(Guid groupId)
    {
        try
        {
            await GroupApi.DeleteGroupAsync(groupId);
            return true;
        }
        catch { return false; }
    }
}
