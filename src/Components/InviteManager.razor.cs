/*
 * Renders an admin screen for creating, listing, filtering and deleting invites, with the whole UI
 * built in code through RenderTreeBuilder rather than Razor markup. On startup it loads the
 * current user to prefill the dial code, then fetches the invite list from the admin invites
 * endpoint through the "Authenticated" HttpClient. The create form and the filter controls write
 * straight into private fields through ValueChanged callbacks. The table reads _filteredInvites,
 * which recomputes search and status filtering on every render. Creating or deleting an invite
 * reloads the full list from the server instead of editing _invites locally.
 */
using System.Net.Http.Json;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using MudBlazor;
using SendMessageManagerFrontend.DTOs;
using SendMessageManagerFrontend.Resources;
using SendMessageManagerFrontend.Services;

namespace SendMessageManagerFrontend.Components;

public class InviteManager : ComponentBase
{
    private string? _email;
    private string? _phone;
    /// <summary>
    /// True while a create request is in flight. It disables the Create button so one invite cannot
    /// be submitted twice.
    /// </summary>
    private bool _creating;
    /// <summary>
    /// True while LoadInvitesAsync runs. RenderInviteList then shows a progress bar in place of the
    /// table.
    /// </summary>
    private bool _loading;
    /// <summary>
    /// Prefilled from the current user in OnInitializedAsync and refilled after each successful
    /// create. A blank value is sent to the server as null.
    /// </summary>
    private string _dialCode = string.Empty;
    private string _plan = "Basic";
    /// <summary>
    /// Kept between 1 and 365 by the numeric field's Min and Max. Unlike the other form fields, it
    /// is not reset after a create.
    /// </summary>
    private int _validDays = 30;
    private string _searchTerm = string.Empty;
    private string _statusFilter = "all";
    private List<InviteDto> _invites = [];

    [Inject] private ISnackbar Snackbar { get; set; } = null!;
    [Inject] private IAuthService AuthService { get; set; } = null!;
    [Inject] private IHttpClientFactory HttpClientFactory { get; set; } = null!;
    [Inject] private IStringLocalizer<SendMessageManagerFrontend.Resources.Strings> L { get; set; } = null!;

    /// <summary>
    /// Shape of one invite as returned by the list endpoint. GetFromJsonAsync uses web serializer
    /// defaults, so the JSON property names are matched to these parameters without regard to case.
    /// </summary>
    private sealed record InviteDto(Guid Id, string Code, string? Email, string? Phone,
        string Plan, DateTime CreatedAt, DateTime ExpiresAt, int ValidDays, bool IsUsed);
    private UserDto? _currentUser;

    /// <summary>
    /// Lazy query over _invites that is re-evaluated each time it is enumerated. The count text and
    /// the table therefore each run it, and each run reads DateTime.UtcNow again.
    /// </summary>
    private IEnumerable<InviteDto> _filteredInvites => _invites
        .Where(i =>
        {
            // An empty or whitespace-only search term matches every invite.
            if (string.IsNullOrWhiteSpace(_searchTerm)) return true;
            var term = _searchTerm.Trim().ToUpperInvariant();
            // Matching is an ordinal case-insensitive substring test on code, email or phone. Null
            // fields never match. For example, a term of " ab " is trimmed to "AB" and matches a
            // code "xAb1".
            return i.Code?.Contains(term, StringComparison.OrdinalIgnoreCase) == true
                || i.Email?.Contains(term, StringComparison.OrdinalIgnoreCase) == true
                || i.Phone?.Contains(term, StringComparison.OrdinalIgnoreCase) == true;
        })
        .Where(i =>
        {
            // A used invite counts only as "used", whatever its expiry. An unused invite whose
            // ExpiresAt is earlier than the current UTC time is "expired", and otherwise it is
            // "pending". This is the same order the status chip in RenderTableRow follows.
            return _statusFilter switch
            {
                "used" => i.IsUsed,
                "expired" => !i.IsUsed && i.ExpiresAt < DateTime.UtcNow,
                "pending" => !i.IsUsed && i.ExpiresAt >= DateTime.UtcNow,
                _ => true
            };
        });

    /// <summary>
    /// Top-level layout: a title, a subtitle, then two MudPaper panels holding the create form and
    /// the invite list. Child content is passed as the "ChildContent" RenderFragment attribute.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudText>(0);
        builder.AddComponentParameter(1, "Typo", Typo.h5);
        builder.AddComponentParameter(2, "Class", "mb-4");
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(b => b.AddContent(4, (string)L["Invites"])));
        builder.CloseComponent();

        builder.OpenComponent<MudText>(5);
        builder.AddComponentParameter(6, "Class", "mb-4");
        builder.AddComponentParameter(7, "Color", Color.Secondary);
        builder.AddAttribute(8, "ChildContent", (RenderFragment)(b => b.AddContent(9, "Crie convites para novos usuarios. O convite expira em 24 horas.")));
        builder.CloseComponent();

        builder.OpenComponent<MudPaper>(10);
        builder.AddComponentParameter(11, "Class", "pa-4 mb-6");
        builder.AddComponentParameter(12, "Elevation", 2);
        builder.AddAttribute(13, "ChildContent", (RenderFragment)RenderCreateForm);
        builder.CloseComponent();

        builder.OpenComponent<MudPaper>(14);
        builder.AddComponentParameter(15, "Class", "pa-4");
        builder.AddComponentParameter(16, "Elevation", 2);
        builder.AddAttribute(17, "ChildContent", (RenderFragment)RenderInviteList);
        builder.CloseComponent();
    }

    /// <summary>
    /// Wraps content in a MudItem that spans the full width (12) on extra-small screens and sm
    /// columns from the sm breakpoint up. The Class parameter is added only when a CSS class is
    /// given.
    /// </summary>
    private static void RenderGridItem(RenderTreeBuilder builder, int sm, RenderFragment content, string? cssClass = null)
    {
        builder.OpenComponent<MudItem>(0);
        builder.AddComponentParameter(1, "xs", 12);
        builder.AddComponentParameter(2, "sm", sm);
        if (cssClass != null)
            builder.AddComponentParameter(3, "Class", cssClass);
        builder.AddAttribute(4, "ChildContent", content);
        builder.CloseComponent();
    }

    /// <summary>
    /// Outlined text field bound one way to value. Each edit calls setValue through an
    /// EventCallback tied to this component, which also triggers a re-render.
    /// </summary>
    private void RenderTextField(RenderTreeBuilder builder, string label, string? value, Action<string> setValue)
    {
        builder.OpenComponent<MudTextField<string>>(0);
        builder.AddComponentParameter(1, "Label", label);
        builder.AddComponentParameter(2, "Variant", Variant.Outlined);
        builder.AddComponentParameter(3, "Value", value);
        builder.AddComponentParameter(4, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
        builder.CloseComponent();
    }

    private static void RenderSelectItem(RenderTreeBuilder builder, string value, string text)
    {
        builder.OpenComponent<MudSelectItem<string>>(0);
        builder.AddComponentParameter(1, "Value", value);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(b => b.AddContent(3, text)));
        builder.CloseComponent();
    }

    /// <summary>
    /// Create form laid out on one grid row. The sm widths 4+2+3+3+2+2 add up to 16, so on sm and
    /// wider screens the last items wrap onto a second row of the 12-column grid.
    /// </summary>
    private void RenderCreateForm(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudText>(0);
        builder.AddComponentParameter(1, "Typo", Typo.h6);
        builder.AddComponentParameter(2, "Class", "mb-3");
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(b => b.AddContent(4, "Criar Convite")));
        builder.CloseComponent();

        builder.OpenComponent<MudGrid>(5);
        builder.AddAttribute(6, "ChildContent", (RenderFragment)(grid =>
        {
            RenderGridItem(grid, 4, b => RenderTextField(b, "Email", _email, v => _email = v));
            RenderGridItem(grid, 2, b => RenderTextField(b, "DDI", _dialCode, v => _dialCode = v));
            RenderGridItem(grid, 3, b => RenderTextField(b, "Telefone", _phone, v => _phone = v));
            RenderGridItem(grid, 3, b =>
            {
                b.OpenComponent<MudSelect<string>>(0);
                b.AddComponentParameter(1, "Label", "Plano");
                b.AddComponentParameter(2, "Variant", Variant.Outlined);
                b.AddComponentParameter(3, "Value", _plan);
                b.AddComponentParameter(4, "ValueChanged", EventCallback.Factory.Create<string>(this, v => _plan = v));
                b.AddAttribute(5, "ChildContent", (RenderFragment)(items =>
                {
                    RenderSelectItem(items, "Basic", "Basic (100 MB)");
                    RenderSelectItem(items, "Pro", "Pro (500 MB)");
                    RenderSelectItem(items, "Business", "Business (2 GB)");
                    RenderSelectItem(items, "Enterprise", "Enterprise");
                }));
                b.CloseComponent();
            });
            RenderGridItem(grid, 2, b =>
            {
                b.OpenComponent<MudNumericField<int>>(0);
                b.AddComponentParameter(1, "Label", "Dias validos");
                b.AddComponentParameter(2, "Variant", Variant.Outlined);
                b.AddComponentParameter(3, "Min", 1);
                b.AddComponentParameter(4, "Max", 365);
                b.AddComponentParameter(5, "Value", _validDays);
                b.AddComponentParameter(6, "ValueChanged", EventCallback.Factory.Create<int>(this, v => _validDays = v));
                b.CloseComponent();
            });
            RenderGridItem(grid, 2, b =>
            {
                b.OpenComponent<MudButton>(0);
                b.AddComponentParameter(1, "Variant", Variant.Filled);
                b.AddComponentParameter(2, "Color", Color.Primary);
                // Clicking runs CreateInviteAsync, which validates the input, posts the invite and
                // then refreshes the list.
                b.AddComponentParameter(3, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, CreateInviteAsync));
                b.AddComponentParameter(4, "Disabled", _creating);
                b.AddAttribute(5, "ChildContent", (RenderFragment)(c => c.AddContent(6, "Criar")));
                b.CloseComponent();
            }, "d-flex align-end");
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Filter bar (search, status and count) followed by the table. When _loading is true, only the
    /// progress bar is drawn after the filter bar.
    /// </summary>
    private void RenderInviteList(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudGrid>(0);
        builder.AddComponentParameter(1, "Class", "mb-3");
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(grid =>
        {
            RenderGridItem(grid, 4, b =>
            {
                b.OpenComponent<MudTextField<string>>(0);
                b.AddComponentParameter(1, "Label", "Pesquisar");
                b.AddComponentParameter(2, "Variant", Variant.Outlined);
                b.AddComponentParameter(3, "Immediate", true);
                // With Immediate on, the search updates while the user types. The 200 ms debounce
                // limits how often _searchTerm changes, and each change re-runs the filter.
                b.AddComponentParameter(4, "DebounceInterval", 200d);
                b.AddComponentParameter(5, "Placeholder", "Codigo, email, telefone...");
                b.AddComponentParameter(6, "Adornment", Adornment.Start);
                b.AddComponentParameter(7, "AdornmentIcon", Icons.Material.Filled.Search);
                b.AddComponentParameter(8, "Value", _searchTerm);
                b.AddComponentParameter(9, "ValueChanged", EventCallback.Factory.Create<string>(this, v => _searchTerm = v));
                b.CloseComponent();
            });
            RenderGridItem(grid, 3, b =>
            {
                b.OpenComponent<MudSelect<string>>(0);
                b.AddComponentParameter(1, "Label", "Status");
                b.AddComponentParameter(2, "Variant", Variant.Outlined);
                b.AddComponentParameter(3, "Value", _statusFilter);
                b.AddComponentParameter(4, "ValueChanged", EventCallback.Factory.Create<string>(this, v => _statusFilter = v));
                b.AddAttribute(5, "ChildContent", (RenderFragment)(items =>
                {
                    RenderSelectItem(items, "all", "Todos");
                    RenderSelectItem(items, "pending", "Pendente");
                    RenderSelectItem(items, "expired", "Expirado");
                    RenderSelectItem(items, "used", "Usado");
                }));
                b.CloseComponent();
            });
            RenderGridItem(grid, 3, b =>
            {
                b.OpenComponent<MudText>(0);
                b.AddAttribute(1, "ChildContent", (RenderFragment)(t =>
                {
                    // Counts the filtered invites, not all loaded invites, so the number follows
                    // the current search and status choice.
                    t.AddContent(2, _filteredInvites.Count());
                    t.AddContent(3, " convites");
                }));
                b.CloseComponent();
            }, "d-flex align-end");
        }));
        builder.CloseComponent();

        if (_loading)
        {
            builder.OpenComponent<MudProgressLinear>(3);
            builder.AddComponentParameter(4, "Indeterminate", true);
            builder.CloseComponent();
            // Returning early leaves the table out entirely while data loads.
            return;
        }

        builder.OpenComponent<MudTable<InviteDto>>(5);
        builder.AddComponentParameter(6, "Items", _filteredInvites);
        builder.AddComponentParameter(7, "Hover", true);
        builder.AddComponentParameter(8, "Dense", true);
        builder.AddComponentParameter(9, "HeaderContent", (RenderFragment)RenderTableHeader);
        // RowTemplate is called once per filtered invite. It hands that invite to RenderTableRow
        // as context.
        builder.AddComponentParameter(10, "RowTemplate", (RenderFragment<InviteDto>)(context => b => RenderTableRow(b, context)));
        builder.CloseComponent();
    }

    /// <summary>
    /// Sortable header cell. MudTableSortLabel sorts the table's items by the key that sortBy
    /// returns, boxed to object.
    /// </summary>
    private static void RenderSortHeader(RenderTreeBuilder builder, Func<InviteDto, object> sortBy, string title)
    {
        builder.OpenComponent<MudTh>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(b =>
        {
            b.OpenComponent<MudTableSortLabel<InviteDto>>(2);
            b.AddComponentParameter(3, "SortBy", sortBy);
            b.AddAttribute(4, "ChildContent", (RenderFragment)(c => c.AddContent(5, title)));
            b.CloseComponent();
        }));
        builder.CloseComponent();
    }

    private void RenderTableHeader(RenderTreeBuilder builder)
    {
        RenderSortHeader(builder, x => x.Code, "Codigo");
        // Null email and phone map to an empty string, so the sort key is never null.
        RenderSortHeader(builder, x => x.Email ?? string.Empty, "Email");
        RenderSortHeader(builder, x => x.Phone ?? string.Empty, "Telefone");
        RenderSortHeader(builder, x => x.Plan, "Plano");
        RenderSortHeader(builder, x => x.CreatedAt, "Criado em");
        RenderSortHeader(builder, x => x.ExpiresAt, "Expira em");
        RenderSortHeader(builder, x => x.ValidDays, "Dias");
        RenderSortHeader(builder, x => x.IsUsed, "Status");
        // Empty header cell for the delete-button column. It keeps the header at nine cells,
        // matching the nine cells each row renders.
        builder.OpenComponent<MudTh>(0);
        builder.CloseComponent();
    }

    private static void RenderCell(RenderTreeBuilder builder, RenderFragment content)
    {
        builder.OpenComponent<MudTd>(0);
        builder.AddAttribute(1, "ChildContent", content);
        builder.CloseComponent();
    }

    /// <summary>
    /// Renders nine cells in the same order as RenderTableHeader. Adding or removing a cell here
    /// needs the matching change there.
    /// </summary>
    private void RenderTableRow(RenderTreeBuilder builder, InviteDto context)
    {
        RenderCell(builder, b =>
        {
            b.OpenComponent<MudText>(0);
            b.AddComponentParameter(1, "Style", "font-family:monospace;font-weight:700");
            b.AddAttribute(2, "ChildContent", (RenderFragment)(t => t.AddContent(3, context.Code)));
            b.CloseComponent();
        });
        RenderCell(builder, b => b.AddContent(0, context.Email ?? "-"));
        RenderCell(builder, b => b.AddContent(0, context.Phone ?? "-"));
        RenderCell(builder, b =>
        {
            b.OpenElement(0, "span");
            b.AddAttribute(1, "class", "mud-chip mud-chip-primary mud-chip-size-small mud-chip-variant-filled");
            b.AddContent(2, context.Plan);
            b.CloseElement();
        });
        // Shows the timestamp as received, with no time-zone conversion and no year.
        RenderCell(builder, b => b.AddContent(0, context.CreatedAt.ToString("dd/MM HH:mm")));
        RenderCell(builder, b => b.AddContent(0, context.ExpiresAt.ToString("dd/MM HH:mm")));
        RenderCell(builder, b => b.AddContent(0, context.ValidDays));
        RenderCell(builder, b =>
        {
            // The status chip follows the same precedence as the "used", "expired" and "pending"
            // filter: used first, then expired, then pending.
            if (context.IsUsed)
                b.AddMarkupContent(0, "<span class=\"mud-chip mud-chip-success mud-chip-size-small\">Usado</span>");
            else if (context.ExpiresAt < DateTime.UtcNow)
                b.AddMarkupContent(1, "<span class=\"mud-chip mud-chip-error mud-chip-size-small\">Expirado</span>");
            else
                b.AddMarkupContent(2, "<span class=\"mud-chip mud-chip-warning mud-chip-size-small\">Pendente</span>");
        });
        RenderCell(builder, b =>
        {
            // The delete button is offered only for unused invites. For used ones the cell stays
            // empty.
            if (!context.IsUsed)
            {
                b.OpenComponent<MudIconButton>(0);
                b.AddComponentParameter(1, "Icon", Icons.Material.Filled.Delete);
                b.AddComponentParameter(2, "Size", Size.Small);
                b.AddComponentParameter(3, "Color", Color.Error);
                // The lambda captures this row's context, so each button deletes its own invite by
                // Id.
                b.AddComponentParameter(4, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DeleteInviteAsync(context.Id)));
                b.CloseComponent();
            }
        });
    }

    /// <summary>
    /// Loads the user first so that _dialCode is set before the list request. The form then shows
    /// the prefilled dial code once loading ends.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        _currentUser = await AuthService.GetCurrentUserAsync();
        // Uses the user's DialCode when present and falls back to CountryCode. CountryHelper turns
        // the chosen value into dial-code digits.
        _dialCode = CountryHelper.NormalizeToDialDigits(_currentUser?.DialCode ?? _currentUser?.CountryCode);
        await LoadInvitesAsync();
    }

    /// <summary>
    /// Shared refresh used at startup, after a create and after a delete. On failure, _invites
    /// keeps its previous contents and a snackbar error is shown.
    /// </summary>
    private async Task LoadInvitesAsync()
    {
        _loading = true;
        // Forces a render before the await, so the progress bar appears while the request is
        // pending.
        StateHasChanged();
        try
        {
            var http = HttpClientFactory.CreateClient("Authenticated");
            var result = await http.GetFromJsonAsync<List<InviteDto>>("/api/v1/admin/invites");
            // A null JSON body gives an empty list, so the filters always have a non-null source.
            _invites = result ?? [];
        }
        catch { Snackbar.Add("Erro ao carregar convites.", Severity.Error); }
        finally { _loading = false; StateHasChanged(); }
    }

    private async Task CreateInviteAsync()
    {
        // At least one contact is required. Email and phone are otherwise sent as typed, including
        // null.
        if (string.IsNullOrWhiteSpace(_email) && string.IsNullOrWhiteSpace(_phone))
        {
            Snackbar.Add("Informe email ou telefone.", Severity.Warning);
            return;
        }

        _creating = true;
        StateHasChanged();
        try
        {
            var http = HttpClientFactory.CreateClient("Authenticated");
            // Anonymous object serialized as the request body, using camelCase property names that
            // are written out explicitly.
            var response = await http.PostAsJsonAsync("/api/v1/admin/invites", new
            {
                email = _email,
                phone = _phone,
                dialCode = string.IsNullOrWhiteSpace(_dialCode) ? null : _dialCode,
                plan = _plan,
                validDays = _validDays
            });

            // On success the form is cleared and the list reloaded. On any other status only an
            // error snackbar is shown, and the form keeps its values so the user can retry.
            if (response.IsSuccessStatusCode)
            {
                _email = null;
                _phone = null;
                // Restores the dial code the same way as OnInitializedAsync, so the next invite
                // starts with the user's own dial code.
                _dialCode = CountryHelper.NormalizeToDialDigits(_currentUser?.DialCode ?? _currentUser?.CountryCode);
                _plan = "Basic";
                Snackbar.Add("Convite criado!", Severity.Success);
                await LoadInvitesAsync();
            }
            else
            {
                Snackbar.Add("Erro ao criar convite.", Severity.Error);
            }
        }
        catch { Snackbar.Add("Erro ao criar convite.", Severity.Error); }
        finally { _creating = false; StateHasChanged(); }
    }

    /// <summary>
    /// Reached only from the delete button of unused invites. The list is reloaded only when the
    /// server reports success.
    /// </summary>
    private async Task DeleteInviteAsync(Guid id)
    {
        try
        {
            var http = HttpClientFactory.CreateClient("Authenticated");
            var response = await http.DeleteAsync($"/api/v1/admin/invites/{id}");
            if (response.IsSuccessStatusCode)
            {
                Snackbar.Add("Convite removido.", Severity.Success);
                await LoadInvitesAsync();
            }
        }
        catch { }
    }
}
