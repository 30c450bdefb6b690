/*
 * Renders a MudBlazor table of proxy-pool items inside a paper container, built directly with
 * RenderTreeBuilder calls. BuildRenderTree hands MudTable separate delegates for the toolbar,
 * header, rows and pager, and MudTable calls FilterProxies on each item to decide which rows stay
 * visible before it sorts and pages them. The four filter strings are two-way bound parameters:
 * each toolbar input writes the new value into the local property, then raises the matching
 * Changed callback so the parent can keep it. Refreshing is left to the parent through OnRefresh,
 * while Refreshing disables the button and changes its caption.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using MudBlazor;
using SendMessageManagerFrontend.Resources;
using SendMessageManagerFrontend.Services;

namespace SendMessageManagerFrontend.Components.ProxyAdmin;

/// <summary>
/// Таблица прокси из локального пула с фильтрацией, поиском и пагинацией.
/// </summary>
public class ProxyListTable : ComponentBase
{
    /// <summary>
    /// Shown in the toolbar title exactly as the parent supplies it; it is not computed from
    /// Proxies or the filtered rows, so it can differ from the number of rows on screen.
    /// </summary>
    [Parameter][EditorRequired] public int TotalCount { get; set; }
    /// <summary>
    /// Defaults to an empty list so the table has something to bind before the parent sets it; all
    /// filtering, sorting and paging of this list happen client-side inside MudTable.
    /// </summary>
    [Parameter][EditorRequired] public IReadOnlyList<ProxyPoolItemDto> Proxies { get; set; } = new List<ProxyPoolItemDto>();
    /// <summary>
    /// Each code becomes a select item whose value and text are the code itself, and FilterProxies
    /// compares it to CountryCode with exact, case-sensitive equality, so the casing must match the
    /// data.
    /// </summary>
    [Parameter][EditorRequired] public IReadOnlyList<string> AvailableCountryCodes { get; set; } = new List<string>();
    /// <summary>
    /// Every label and caption is looked up through this localizer, so rendering fails if the
    /// parent leaves it unset.
    /// </summary>
    [Parameter][EditorRequired] public IStringLocalizer<Strings> L { get; set; } = null!;
    [Parameter][EditorRequired] public EventCallback OnRefresh { get; set; }
    [Parameter] public bool Refreshing { get; set; }
    /// <summary>
    /// Written locally on input, so FilterProxies sees the new text at once; if the parent later
    /// renders with a different value, the parent's value replaces it.
    /// </summary>
    [Parameter] public string ProxySearch { get; set; } = "";
    [Parameter] public EventCallback<string> ProxySearchChanged { get; set; }
    /// <summary>
    /// An empty or whitespace-only value means no country constraint.
    /// </summary>
    [Parameter] public string CountryFilter { get; set; } = "";
    [Parameter] public EventCallback<string> CountryFilterChanged { get; set; }
    /// <summary>
    /// Only "active" and "inactive" narrow the rows; any other value, including the empty default,
    /// shows all.
    /// </summary>
    [Parameter] public string StatusFilter { get; set; } = "";
    [Parameter] public EventCallback<string> StatusFilterChanged { get; set; }
    /// <summary>
    /// Only "with_failures" and "no_failures" narrow the rows; any other value shows all.
    /// </summary>
    [Parameter] public string FailuresFilter { get; set; } = "";
    [Parameter] public EventCallback<string> FailuresFilterChanged { get; set; }

    /// <summary>
    /// Sequence numbers have to stay the same for each call site across renders so the diff can
    /// match frames. The helpers use separate ranges: toolbar 11–105, header 107–154, rows 156–201
    /// and pager 203–207.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudPaper>(0);
        builder.AddComponentParameter(1, "Class", "pa-2");
        builder.AddComponentParameter(2, "Elevation", 1);
        builder.AddComponentParameter(3, "ChildContent", (RenderFragment)(paper =>
        {
            paper.OpenComponent<MudTable<ProxyPoolItemDto>>(4);
            paper.AddComponentParameter(5, "Items", Proxies);
            paper.AddComponentParameter(6, "Hover", true);
            paper.AddComponentParameter(7, "Elevation", 0);
            paper.AddComponentParameter(8, "Dense", true);
            // The filter reads the component's current properties each time it is called, so after
            // a re-render it uses the latest filter values without being rebuilt.
            paper.AddComponentParameter(9, "Filter", new Func<ProxyPoolItemDto, bool>(FilterProxies));
            paper.AddComponentParameter(10, "ToolBarContent", (RenderFragment)BuildToolBar);
            paper.AddComponentParameter(106, "HeaderContent", (RenderFragment)BuildHeader);
            // The outer lambda receives the row's item and returns a fragment that writes that
            // row's cells, so each row captures its own proxy.
            paper.AddComponentParameter(155, "RowTemplate", (RenderFragment<ProxyPoolItemDto>)(proxy => row => BuildRow(row, proxy)));
            paper.AddComponentParameter(202, "PagerContent", (RenderFragment)BuildPager);
            paper.CloseComponent();
        }));
        builder.CloseComponent();
    }

    private void BuildToolBar(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudText>(11);
        builder.AddComponentParameter(12, "Typo", Typo.h6);
        builder.AddComponentParameter(13, "Style", "font-weight: 600;");
        builder.AddComponentParameter(14, "ChildContent", (RenderFragment)(title =>
        {
            // Produces a title such as "<LocalPool text> · 42" when TotalCount is 42.
            title.AddContent(15, L["LocalPool"].Value);
            title.AddMarkupContent(16, " · ");
            title.AddContent(17, TotalCount);
        }));
        builder.CloseComponent();

        builder.OpenComponent<MudSpacer>(19);
        builder.CloseComponent();

        builder.OpenComponent<MudTextField<string>>(21);
        builder.AddComponentParameter(22, "Placeholder", L["Search"].Value);
        builder.AddComponentParameter(23, "Variant", Variant.Outlined);
        builder.AddComponentParameter(24, "Adornment", Adornment.Start);
        builder.AddComponentParameter(25, "AdornmentIcon", Icons.Material.Filled.Search);
        builder.AddComponentParameter(26, "Clearable", true);
        builder.AddComponentParameter(27, "Margin", Margin.Dense);
        builder.AddComponentParameter(28, "Style", "max-width: 250px;");
        builder.AddComponentParameter(29, "Value", ProxySearch);
        // Creating the callback with this as receiver makes the component re-render after the
        // handler finishes, which reapplies the filter.
        builder.AddComponentParameter(30, "ValueChanged", EventCallback.Factory.Create<string>(this, async value =>
        {
            ProxySearch = value;
            await ProxySearchChanged.InvokeAsync(ProxySearch);
        }));
        builder.CloseComponent();

        builder.OpenComponent<MudSelect<string>>(32);
        builder.AddComponentParameter(33, "Label", L["FilterByCountry"].Value);
        builder.AddComponentParameter(34, "Variant", Variant.Outlined);
        builder.AddComponentParameter(35, "Margin", Margin.Dense);
        builder.AddComponentParameter(36, "Style", "max-width: 200px;");
        builder.AddComponentParameter(37, "Value", CountryFilter);
        builder.AddComponentParameter(38, "ValueChanged", EventCallback.Factory.Create<string>(this, async value =>
        {
            CountryFilter = value;
            await CountryFilterChanged.InvokeAsync(CountryFilter);
        }));
        builder.AddComponentParameter(39, "ChildContent", (RenderFragment)(items =>
        {
            // The empty-string value stands for "All", which FilterProxies reads as no country
            // constraint.
            AddSelectItem(items, 40, string.Empty, L["All"].Value);
            foreach (var countryCode in AvailableCountryCodes)
            {
                // Every country item comes from this one call site inside the loop, so all of them
                // reuse sequences 44–47 and are matched by position when the list changes.
                AddSelectItem(items, 44, countryCode, countryCode);
            }
        }));
        builder.CloseComponent();

        builder.OpenComponent<MudSelect<string>>(49);
        builder.AddComponentParameter(50, "Label", L["Status"].Value);
        builder.AddComponentParameter(51, "Variant", Variant.Outlined);
        builder.AddComponentParameter(52, "Margin", Margin.Dense);
        builder.AddComponentParameter(53, "Style", "max-width: 140px;");
        builder.AddComponentParameter(54, "Class", "ml-2");
        builder.AddComponentParameter(55, "Value", StatusFilter);
        builder.AddComponentParameter(56, "ValueChanged", EventCallback.Factory.Create<string>(this, async value =>
        {
            StatusFilter = value;
            await StatusFilterChanged.InvokeAsync(StatusFilter);
        }));
        builder.AddComponentParameter(57, "ChildContent", (RenderFragment)(items =>
        {
            AddSelectItem(items, 58, string.Empty, L["All"].Value);
            // These values must match the literals in the StatusFilter switch of FilterProxies, or
            // choosing them would show every row.
            AddSelectItem(items, 63, "active", L["Active"].Value);
            AddSelectItem(items, 68, "inactive", L["Inactive"].Value);
        }));
        builder.CloseComponent();

        builder.OpenComponent<MudSelect<string>>(73);
        builder.AddComponentParameter(74, "Label", L["Failures"].Value);
        builder.AddComponentParameter(75, "Variant", Variant.Outlined);
        builder.AddComponentParameter(76, "Margin", Margin.Dense);
        builder.AddComponentParameter(77, "Style", "max-width: 140px;");
        builder.AddComponentParameter(78, "Class", "ml-2");
        builder.AddComponentParameter(79, "Value", FailuresFilter);
        builder.AddComponentParameter(80, "ValueChanged", EventCallback.Factory.Create<string>(this, async value =>
        {
            FailuresFilter = value;
            await FailuresFilterChanged.InvokeAsync(FailuresFilter);
        }));
        builder.AddComponentParameter(81, "ChildContent", (RenderFragment)(items =>
        {
            AddSelectItem(items, 82, string.Empty, L["All"].Value);
            // These values must match the literals in the FailuresFilter switch of FilterProxies.
            AddSelectItem(items, 87, "with_failures", L["WithFailures"].Value);
            AddSelectItem(items, 92, "no_failures", L["NoFailures"].Value);
        }));
        builder.CloseComponent();

        builder.OpenComponent<MudButton>(97);
        builder.AddComponentParameter(98, "Variant", Variant.Filled);
        builder.AddComponentParameter(99, "Color", Color.Primary);
        builder.AddComponentParameter(100, "StartIcon", Icons.Material.Filled.Refresh);
        // Wraps the parent's OnRefresh so a click calls it; the mouse event data is not passed on.
        builder.AddComponentParameter(101, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnRefresh));
        builder.AddComponentParameter(102, "Disabled", Refreshing);
        builder.AddComponentParameter(103, "Class", "ml-2");
        builder.AddComponentParameter(104, "ChildContent", (RenderFragment)(caption =>
        {
            caption.AddContent(105, Refreshing ? L["Refreshing"].Value : L["RefreshProxyList"].Value);
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Uses sequence through sequence + 3, so callers space their calls at least four apart (40 and
    /// 44; 58, 63 and 68; 82, 87 and 92).
    /// </summary>
    private static void AddSelectItem(RenderTreeBuilder builder, int sequence, string value, string text)
    {
        builder.OpenComponent<MudSelectItem<string>>(sequence);
        builder.AddComponentParameter(sequence + 1, "Value", value);
        builder.AddComponentParameter(sequence + 2, "ChildContent", (RenderFragment)(content =>
        {
            content.AddContent(sequence + 3, text);
        }));
        builder.CloseComponent();
    }

    private void BuildHeader(RenderTreeBuilder builder)
    {
        // Each header takes six sequence numbers, and the calls are spaced seven apart from 107 to
        // 149. The last one ends at 154, just below RowTemplate's 155.
        AddSortableHeader(builder, 107, x => x.ProxyAddress, L["ProxyAddress"].Value);
        AddSortableHeader(builder, 114, x => x.ProxyPort, L["Port"].Value);
        AddSortableHeader(builder, 121, x => x.CountryCode, L["Country"].Value);
        AddSortableHeader(builder, 128, x => x.CityName, L["City"].Value);
        AddSortableHeader(builder, 135, x => x.IsActive, L["Status"].Value);
        AddSortableHeader(builder, 142, x => x.FailureCount, L["Failures"].Value);
        AddSortableHeader(builder, 149, x => x.InstanceCount, L["ActiveInstances"].Value);
    }

    /// <summary>
    /// The key selector returns object, so value-type keys such as the port or the active flag are
    /// boxed before MudTableSortLabel compares them.
    /// </summary>
    private static void AddSortableHeader(RenderTreeBuilder builder, int sequence, Func<ProxyPoolItemDto, object> sortBy, string title)
    {
        builder.OpenComponent<MudTh>(sequence);
        builder.AddComponentParameter(sequence + 1, "ChildContent", (RenderFragment)(header =>
        {
            header.OpenComponent<MudTableSortLabel<ProxyPoolItemDto>>(sequence + 2);
            header.AddComponentParameter(sequence + 3, "SortBy", sortBy);
            header.AddComponentParameter(sequence + 4, "ChildContent", (RenderFragment)(label =>
            {
                label.AddContent(sequence + 5, title);
            }));
            header.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Each cell sets DataLabel to the same localized text as its column header, so the value stays
    /// labelled when the table shows cells in its stacked small-screen layout.
    /// </summary>
    private void BuildRow(RenderTreeBuilder builder, ProxyPoolItemDto proxy)
    {
        builder.OpenComponent<MudTd>(156);
        builder.AddComponentParameter(157, "DataLabel", L["ProxyAddress"].Value);
        builder.AddComponentParameter(158, "ChildContent", (RenderFragment)(cell =>
        {
            cell.OpenComponent<MudText>(159);
            cell.AddComponentParameter(160, "Typo", Typo.body2);
            cell.AddComponentParameter(161, "Style", "font-family: monospace;");
            cell.AddComponentParameter(162, "ChildContent", (RenderFragment)(text =>
            {
                text.AddContent(163, proxy.ProxyAddress);
            }));
            cell.CloseComponent();
        }));
        builder.CloseComponent();

        builder.OpenComponent<MudTd>(165);
        builder.AddComponentParameter(166, "DataLabel", L["Port"].Value);
        builder.AddComponentParameter(167, "ChildContent", (RenderFragment)(cell =>
        {
            cell.AddContent(168, proxy.ProxyPort);
        }));
        builder.CloseComponent();

        builder.OpenComponent<MudTd>(170);
        builder.AddComponentParameter(171, "DataLabel", L["Country"].Value);
        builder.AddComponentParameter(172, "ChildContent", (RenderFragment)(cell =>
        {
            // A null or empty country code skips the flag and shows a dimmed dash instead.
            if (!string.IsNullOrEmpty(proxy.CountryCode))
            {
                cell.OpenElement(173, "span");
                // Writes the helper's output, a space and then the code itself, all inside one
                // span.
                cell.AddContent(174, ProxyAdminHelpers.GetCountryFlag(proxy.CountryCode));
                cell.AddContent(175, " ");
                cell.AddContent(176, proxy.CountryCode);
                cell.CloseElement();
                return;
            }
            // A fixed literal is the only raw markup in the row, and no proxy data passes through
            // it.
            cell.AddMarkupContent(177, "<span style=\"color: var(--mud-palette-text-secondary);\">—</span>");
        }));
        builder.CloseComponent();

        builder.OpenComponent<MudTd>(179);
        builder.AddComponentParameter(180, "DataLabel", L["City"].Value);
        builder.AddComponentParameter(181, "ChildContent", (RenderFragment)(cell =>
        {
            // A null or empty city shows an em dash in the normal text colour, not dimmed like the
            // country placeholder.
            cell.AddContent(182, string.IsNullOrEmpty(proxy.CityName) ? "—" : proxy.CityName);
        }));
        builder.CloseComponent();

        builder.OpenComponent<MudTd>(184);
        builder.AddComponentParameter(185, "DataLabel", L["Status"].Value);
        builder.AddComponentParameter(186, "ChildContent", (RenderFragment)(cell =>
        {
            cell.OpenComponent<MudChip<string>>(187);
            cell.AddComponentParameter(188, "Size", (Size?)Size.Small);
            // Active proxies get a Success-coloured chip and all others get Error, with the
            // matching localized word inside.
            cell.AddComponentParameter(189, "Color", (Color?)(proxy.IsActive ? Color.Success : Color.Error));
            cell.AddComponentParameter(190, "ChildContent", (RenderFragment)(chip =>
            {
                chip.AddContent(191, proxy.IsActive ? L["Active"].Value : L["Inactive"].Value);
            }));
            cell.CloseComponent();
        }));
        builder.CloseComponent();

        builder.OpenComponent<MudTd>(193);
        builder.AddComponentParameter(194, "DataLabel", L["Failures"].Value);
        builder.AddComponentParameter(195, "ChildContent", (RenderFragment)(cell =>
        {
            cell.AddContent(196, proxy.FailureCount);
        }));
        builder.CloseComponent();

        builder.OpenComponent<MudTd>(198);
        builder.AddComponentParameter(199, "DataLabel", L["ActiveInstances"].Value);
        builder.AddComponentParameter(200, "ChildContent", (RenderFragment)(cell =>
        {
            cell.AddContent(201, proxy.InstanceCount);
        }));
        builder.CloseComponent();
    }

    private void BuildPager(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudTablePager>(203);
        builder.AddComponentParameter(204, "RowsPerPageString", L["RowsPerPage"].Value);
        // MudTablePager fills in the localized format string, so the resource has to keep the
        // placeholders the pager expects.
        builder.AddComponentParameter(205, "InfoFormat", L["PaginationInfoFormat"].Value);
        builder.AddComponentParameter(206, "AllItemsText", L["All"].Value);
        // Page-size choices offered in the pager, with AllItemsText naming the option that shows
        // every row.
        builder.AddComponentParameter(207, "PageSizeOptions", new[] { 10, 25, 50, 100 });
        builder.CloseComponent();
    }

    /// <summary>
    /// A row stays visible only if it passes all four checks. Example: search "ber", country "DE"
    /// and status "active" keep an active DE proxy in Berlin but drop an inactive one or one in FR.
    /// </summary>
    private bool FilterProxies(ProxyPoolItemDto proxy)
    {
        var matchesSearch = true;
        if (!string.IsNullOrWhiteSpace(ProxySearch))
        {
            // Trimming lets "  Ber " match the same rows as "ber"; whitespace-only input skips the
            // search check entirely.
            var query = ProxySearch.Trim().ToLowerInvariant();
            // The address is searched directly, while country and city are null-checked and count
            // as no match when missing. Matching is by substring, so "12" also hits an address
            // containing "112".
            matchesSearch = proxy.ProxyAddress.Contains(query, StringComparison.OrdinalIgnoreCase)
                || (proxy.CountryCode?.Contains(query, StringComparison.OrdinalIgnoreCase) ?? false)
                || (proxy.CityName?.Contains(query, StringComparison.OrdinalIgnoreCase) ?? false);
        }

        // Unlike search, the country filter needs exact equality with the code, not a substring
        // match.
        var matchesCountry = string.IsNullOrWhiteSpace(CountryFilter) || proxy.CountryCode == CountryFilter;
        var matchesStatus = StatusFilter switch
        {
            "active" => proxy.IsActive,
            "inactive" => !proxy.IsActive,
            _ => true
        };
        // The failure count is compared with zero, so a proxy with one failure counts as
        // "with_failures" and one with none as "no_failures".
        var matchesFailures = FailuresFilter switch
        {
            "with_failures" => proxy.FailureCount > 0,
            "no_failures" => proxy.FailureCount == 0,
            _ => true
        };

        // Combined with AND, so every active filter narrows the rows further; with all filters
        // empty, every proxy passes.
        return matchesSearch && matchesCountry && matchesStatus && matchesFailures;
    }
}
