/*
 * Renders a status panel for a Redis proxy pool entirely in C# through a RenderTreeBuilder, with
 * no Razor markup. With no status it shows either a progress bar or, when Redis is reported
 * unhealthy, a warning with a retry button. With a status it shows three summary cards, then an
 * allocated-proxy table and a failed-proxy table, each only when its list is non-empty. Each table
 * sits in a titled section with a text filter: typing stores the filter locally, notifies the
 * parent, and the filtered, sorted enumerables are rebuilt on the next render. Small helpers wrap
 * each MudBlazor component in its own region, so each helper numbers its frames from zero.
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
/// Overrides BuildRenderTree directly, so every frame's sequence number is written by hand and must
/// stay constant per call site for Blazor's diffing to match frames between renders.
/// </summary>
public class RedisPoolStatusPanel : ComponentBase
{
    /// <summary>
    /// SVG path markup passed unchanged as the AdornmentIcon of both filter text fields.
    /// </summary>
    private const string FilterIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M10 18h4v-2h-4v2zM3 6v2h18V6H3zm3 7h12v-2H6v2z\"/>";
    /// <summary>
    /// CheckedIcon and UncheckedIcon are the two states of the three-slot health-check indicator
    /// drawn in each failed-proxy row.
    /// </summary>
    private const string CheckedIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M12 2C6.48 2 2 6.48 2 12s4.48 10 10 10 10-4.48 10-10S17.52 2 12 2zm-2 15-5-5 1.41-1.41L10 14.17l7.59-7.59L19 8l-9 9z\"/>";
    private const string UncheckedIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M12 2C6.48 2 2 6.48 2 12s4.48 10 10 10 10-4.48 10-10S17.52 2 12 2zm0 18c-4.42 0-8-3.58-8-8s3.58-8 8-8 8 3.58 8 8-3.58 8-8 8z\"/>";
    /// <summary>
    /// The options offered by both table pagers.
    /// </summary>
    private static readonly int[] PageSizeOptions = { 10, 25, 50, 100 };

    /// <summary>
    /// A null status means nothing has loaded yet; together with RedisHealthy it decides between
    /// the loading bar and the unavailable alert.
    /// </summary>
    [Parameter, EditorRequired]
    public RedisProxyPoolStatusDto? RedisPoolStatus { get; set; }

    [Parameter, EditorRequired]
    public bool RedisHealthy { get; set; }

    /// <summary>
    /// Declared non-null with null!, and read during every render with no null check, so the parent
    /// must supply it.
    /// </summary>
    [Parameter, EditorRequired]
    public IStringLocalizer<Strings> L { get; set; } = null!;

    /// <summary>
    /// Adapted to a MouseEventArgs callback and bound to the retry button in the unavailable alert.
    /// </summary>
    [Parameter, EditorRequired]
    public EventCallback OnRefreshRedisPool { get; set; }

    /// <summary>
    /// Invoked fire-and-forget after the local filter is set, so filtering works even when the
    /// parent never subscribes.
    /// </summary>
    [Parameter]
    public EventCallback<string> RedisProxyFilterChanged { get; set; }

    [Parameter]
    public EventCallback<string> FailedProxyFilterChanged { get; set; }

    /// <summary>
    /// Assigned locally when the user types; a later parent render that passes a different value
    /// overwrites the local one.
    /// </summary>
    [Parameter]
    public string RedisProxyFilter { get; set; } = string.Empty;

    [Parameter]
    public string FailedProxyFilter { get; set; } = string.Empty;

    /// <summary>
    /// Boxes the nullable dates so these method groups fit the Func&lt;T, object?&gt; that
    /// RenderSortHeader expects.
    /// </summary>
    private static object? GetFailedAtSortKey(FailedProxyInfoDto proxy) => proxy.FailedAt;
    private static object? GetNextRetryAtSortKey(FailedProxyInfoDto proxy) => proxy.NextRetryAt;

    /// <summary>
    /// With a blank or whitespace-only filter, yields every proxy. Otherwise it keeps proxies whose
    /// ProxyId, Host, Protocol or any instance name contains the filter, ignoring case, so "HTTP"
    /// matches protocol "http". A null status or null list yields nothing. The result is lazy and
    /// is rebuilt on each access.
    /// </summary>
    private IEnumerable<RedisProxyInfoDto> FilteredRedisProxies
    {
        get
        {
            var query = string.IsNullOrWhiteSpace(RedisProxyFilter)
                ? RedisPoolStatus?.Proxies ?? Enumerable.Empty<RedisProxyInfoDto>()
                : RedisPoolStatus?.Proxies?.Where(p =>
                    p.ProxyId.Contains(RedisProxyFilter, StringComparison.OrdinalIgnoreCase) ||
                    p.Host.Contains(RedisProxyFilter, StringComparison.OrdinalIgnoreCase) ||
                    p.Protocol.Contains(RedisProxyFilter, StringComparison.OrdinalIgnoreCase) ||
                    p.Instances.Any(i => i.Contains(RedisProxyFilter, StringComparison.OrdinalIgnoreCase)));

            // In the filtering branch, query is null when the status or its Proxies list is null,
            // hence the fallback. The descending ConnectionCount order matches the Status column's
            // initial sort.
            return (query ?? Enumerable.Empty<RedisProxyInfoDto>())
                .OrderByDescending(p => p.ConnectionCount);
        }
    }

    /// <summary>
    /// Same pattern for failed proxies, matching ProxyId, Host or LastError. LastError is
    /// null-checked before Contains because it is nullable.
    /// </summary>
    private IEnumerable<FailedProxyInfoDto> FilteredFailedProxies
    {
        get
        {
            var query = string.IsNullOrWhiteSpace(FailedProxyFilter)
                ? RedisPoolStatus?.FailedProxies ?? Enumerable.Empty<FailedProxyInfoDto>()
                : RedisPoolStatus?.FailedProxies?.Where(p =>
                    p.ProxyId.Contains(FailedProxyFilter, StringComparison.OrdinalIgnoreCase) ||
                    p.Host.Contains(FailedProxyFilter, StringComparison.OrdinalIgnoreCase) ||
                    (p.LastError != null && p.LastError.Contains(FailedProxyFilter, StringComparison.OrdinalIgnoreCase)));

            // Most recent failures come first, in line with the "Falhou em" column's initial
            // descending sort.
            return (query ?? Enumerable.Empty<FailedProxyInfoDto>())
                .OrderByDescending(p => p.FailedAt);
        }
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Copies the parameter once, so the null check and every later use read the same
        // reference.
        var status = RedisPoolStatus;
        if (status == null)
        {
            // A missing status with healthy Redis means data is still loading, so an indeterminate
            // bar is shown instead of an error.
            if (RedisHealthy)
            {
                builder.OpenComponent<MudProgressLinear>(0);
                builder.AddComponentParameter(1, "Color", Color.Primary);
                builder.AddComponentParameter(2, "Indeterminate", true);
                builder.AddComponentParameter(3, "Class", "my-4");
                builder.CloseComponent();
            }
            else
            {
                // Sequence 4 differs from the progress bar's 0 to 3, so switching between the two
                // branches replaces frames rather than patching one into the other.
                RenderUnavailableAlert(builder, 4);
            }
            return;
        }

        // The summary always appears once a status exists, even when both lists are empty.
        RenderSummary(builder, 5, status);

        if (status.Proxies.Any())
            RenderRedisProxies(builder, 6, status);

        if (status.FailedProxies.Any())
            RenderFailedProxies(builder, 7);

        // Only when both lists are empty does the info alert replace the two sections. Its text is
        // a literal rather than a value from L.
        if (!status.Proxies.Any() && !status.FailedProxies.Any())
        {
            builder.OpenComponent<MudAlert>(8);
            builder.AddComponentParameter(9, "Severity", Severity.Info);
            builder.AddComponentParameter(10, "Class", "mt-4");
            builder.AddComponentParameter(11, "ChildContent", (RenderFragment)(alert => alert.AddContent(12, "Nenhum proxy no pool Redis.")));
            builder.CloseComponent();
        }
    }

    /// <summary>
    /// Opens a region at the caller's sequence, so the inner numbering can restart at 0 without
    /// clashing with BuildRenderTree's own numbers.
    /// </summary>
    private void RenderUnavailableAlert(RenderTreeBuilder builder, int sequence)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudAlert>(0);
        builder.AddComponentParameter(1, "Severity", Severity.Warning);
        builder.AddComponentParameter(2, "Class", "mt-4");
        builder.AddComponentParameter(3, "ChildContent", (RenderFragment)(alert =>
        {
            RenderText(alert, 4, Typo.body2, "⚠\uFE0F " + L["RedisUnavailable"].Value, style: "font-weight: 600;");
            RenderText(alert, 5, Typo.body2, L["RedisPoolLoadFailed"].Value);
            alert.OpenComponent<MudButton>(6);
            alert.AddComponentParameter(7, "Variant", Variant.Outlined);
            alert.AddComponentParameter(8, "Size", Size.Small);
            // Adapts the parent's parameterless callback to the EventCallback<MouseEventArgs> type
            // that MudButton's OnClick takes.
            alert.AddComponentParameter(9, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnRefreshRedisPool));
            alert.AddComponentParameter(10, "Class", "mt-2");
            alert.AddComponentParameter(11, "ChildContent", (RenderFragment)(button => button.AddContent(12, L["TryAgain"].Value)));
            alert.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// The failover count comes from FailedProxies.Count, while the other two cards use totals the
    /// status reports directly.
    /// </summary>
    private static void RenderSummary(RenderTreeBuilder builder, int sequence, RedisProxyPoolStatusDto status)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudGrid>(0);
        builder.AddComponentParameter(1, "Class", "mt-4");
        builder.AddComponentParameter(2, "ChildContent", (RenderFragment)(grid =>
        {
            RenderSummaryCard(grid, 3, "Proxies Ativos", status.TotalActiveProxies, "success");
            RenderSummaryCard(grid, 4, "Total Conexões", status.TotalConnections, "info");
            RenderSummaryCard(grid, 5, "Em Failover", status.FailedProxies.Count, "warning");
        }));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// With xs 12 and sm 4, a card takes a full row on extra-small screens and a third of a row
    /// from small screens up, so the three cards share one 12-column row. The palette name becomes
    /// a CSS variable, for example "success" gives "border-left: 6px solid
    /// var(--mud-palette-success);". The value is typed object so integers pass straight to
    /// MudText.
    /// </summary>
    private static void RenderSummaryCard(RenderTreeBuilder builder, int sequence, string title, object? value, string paletteColor)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudItem>(0);
        builder.AddComponentParameter(1, "xs", 12);
        builder.AddComponentParameter(2, "sm", 4);
        builder.AddComponentParameter(3, "ChildContent", (RenderFragment)(item =>
        {
            item.OpenComponent<MudPaper>(4);
            item.AddComponentParameter(5, "Class", "pa-4");
            item.AddComponentParameter(6, "Elevation", 2);
            item.AddComponentParameter(7, "Style", $"border-left: 6px solid var(--mud-palette-{paletteColor});");
            item.AddComponentParameter(8, "ChildContent", (RenderFragment)(paper =>
            {
                RenderText(paper, 9, Typo.overline, title);
                RenderText(paper, 10, Typo.h4, value, style: "font-weight: 700;");
            }));
            item.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    private void RenderRedisProxies(RenderTreeBuilder builder, int sequence, RedisProxyPoolStatusDto status)
    {
        // No paper style is passed, so this section has no coloured border; only the title gets
        // bold weight.
        RenderSection(builder, sequence, "Proxies Alocados", null, "font-weight: 600;", section =>
        {
            RenderFilterField(section, 0, L["RedisProxyFilter"], RedisProxyFilter, value =>
            {
                RedisProxyFilter = value;
                // The local assignment comes first. The EventCallback built in RenderFilterField
                // has this component as its receiver, so this component re-renders after the
                // handler and the filter applies at once. The parent callback's task is discarded,
                // so its exceptions are not observed here.
                _ = RedisProxyFilterChanged.InvokeAsync(value);
            });
            // The pager text is built from the status's own Page, TotalPages and TotalCount at
            // render time, not from the table's local paging. For example Page 1, TotalPages 3 and
            // TotalCount 120 give " 1 de 3 (120 proxies)".
            RenderTable(section, 1, FilteredRedisProxies, RenderRedisProxyHeaders, RenderRedisProxyRow,
                $" {status.Page} de {status.TotalPages} ({status.TotalCount} proxies)");
        });
    }

    /// <summary>
    /// The Status column sorts by ConnectionCount rather than IsHealthy, and starts descending. The
    /// Instâncias column sorts by the number of instances.
    /// </summary>
    private static void RenderRedisProxyHeaders(RenderTreeBuilder header)
    {
        RenderSortHeader<RedisProxyInfoDto>(header, 0, "Status", x => x.ConnectionCount, SortDirection.Descending);
        RenderSortHeader<RedisProxyInfoDto>(header, 1, "Ativo", x => x.IsActive);
        RenderSortHeader<RedisProxyInfoDto>(header, 2, "Proxy ID", x => x.ProxyId);
        RenderSortHeader<RedisProxyInfoDto>(header, 3, "Host:Port", x => x.Host);
        RenderSortHeader<RedisProxyInfoDto>(header, 4, "Protocol", x => x.Protocol);
        RenderSortHeader<RedisProxyInfoDto>(header, 5, "Conexões", x => x.ConnectionCount);
        RenderSortHeader<RedisProxyInfoDto>(header, 6, "Score", x => x.Score);
        RenderSortHeader<RedisProxyInfoDto>(header, 7, "Instâncias", x => x.Instances.Count);
    }

    /// <summary>
    /// Returns a RenderFragment&lt;T&gt; shape, so MudTable can call it once per item. Each cell's
    /// content numbers its own frames from 0 inside RenderCell's region.
    /// </summary>
    private static RenderFragment RenderRedisProxyRow(RedisProxyInfoDto proxy) => row =>
    {
        RenderCell(row, 0, "Status", cell =>
            RenderChip(cell, 0, proxy.IsHealthy ? "OK" : "FAIL", proxy.IsHealthy ? Color.Success : Color.Error));
        RenderCell(row, 1, "Ativo", cell =>
            RenderChip(cell, 0, proxy.IsActive ? "SIM" : "NÃO", proxy.IsActive ? Color.Success : Color.Warning));
        RenderCell(row, 2, "Proxy ID", cell =>
            RenderText(cell, 0, Typo.body2, proxy.ProxyId, style: "font-family: monospace; font-size: 0.85rem;"));
        RenderCell(row, 3, "Host:Port", cell =>
            RenderText(cell, 0, Typo.body2, $"{proxy.Host}:{proxy.Port}", style: "font-family: monospace;"));
        // The protocol is shown upper-cased, while filtering compares the raw value ignoring case.
        RenderCell(row, 4, "Protocol", cell => cell.AddContent(0, proxy.Protocol.ToUpperInvariant()));
        RenderCell(row, 5, "Conexões", cell =>
            RenderChip(cell, 0, proxy.ConnectionCount, proxy.ConnectionCount > 0 ? Color.Success : Color.Default));
        RenderCell(row, 6, "Score", cell => cell.AddContent(0, proxy.Score));
        RenderCell(row, 7, "Instâncias", cell =>
        {
            // With no instances the cell shows a greyed dash; otherwise it shows one outlined chip
            // per instance name in a row.
            if (proxy.Instances.Any())
            {
                cell.OpenComponent<MudStack>(0);
                cell.AddComponentParameter(1, "Row", true);
                cell.AddComponentParameter(2, "Spacing", 1);
                cell.AddComponentParameter(3, "ChildContent", (RenderFragment)(stack =>
                {
                    foreach (var instance in proxy.Instances)
                        RenderChip(stack, 4, instance, variant: Variant.Outlined);
                }));
                cell.CloseComponent();
            }
            else
            {
                cell.AddMarkupContent(5, "<span style=\"color: var(--mud-palette-text-disabled);\">—</span>");
            }
        });
    };

    /// <summary>
    /// Marks the failover section with an error-coloured left border and title, unlike the
    /// allocated-proxy section.
    /// </summary>
    private void RenderFailedProxies(RenderTreeBuilder builder, int sequence)
    {
        RenderSection(builder, sequence, "Proxies em Failover", "border-left: 4px solid var(--mud-palette-error);",
            "font-weight: 600; color: var(--mud-palette-error);", section =>
        {
            RenderFilterField(section, 0, L["FailedProxyFilter"], FailedProxyFilter, value =>
            {
                FailedProxyFilter = value;
                _ = FailedProxyFilterChanged.InvokeAsync(value);
            });
            // Unlike the allocated table, the pager text uses MudTablePager placeholders, so it
            // reflects the table's local paging of the filtered list.
            RenderTable(section, 1, FilteredFailedProxies, RenderFailedProxyHeaders, RenderFailedProxyRow,
                " {first_item}-{last_item} de {all_items} proxies");
        });
    }

    private static void RenderFailedProxyHeaders(RenderTreeBuilder header)
    {
        RenderSortHeader<FailedProxyInfoDto>(header, 0, "Proxy ID", x => x.ProxyId);
        RenderSortHeader<FailedProxyInfoDto>(header, 1, "Host:Port", x => x.Host);
        RenderSortHeader<FailedProxyInfoDto>(header, 2, "Falhas", x => x.FailureCount);
        // A null LastError sorts as an empty string, so every row has a non-null key.
        RenderSortHeader<FailedProxyInfoDto>(header, 3, "Último Erro", x => x.LastError ?? string.Empty);
        RenderSortHeader<FailedProxyInfoDto>(header, 4, "Falhou em", GetFailedAtSortKey, SortDirection.Descending);
        RenderSortHeader<FailedProxyInfoDto>(header, 5, "Próximo Retry", GetNextRetryAtSortKey);
        RenderSortHeader<FailedProxyInfoDto>(header, 6, "Checks Pendentes", x => x.PendingHealthChecks);
    }

    private static RenderFragment RenderFailedProxyRow(FailedProxyInfoDto proxy) => row =>
    {
        RenderCell(row, 0, "Proxy ID", cell =>
            RenderText(cell, 0, Typo.body2, proxy.ProxyId, style: "font-family: monospace; font-size: 0.85rem;"));
        // An empty host shows a dash instead of a bare ":port".
        RenderCell(row, 1, "Host:Port", cell =>
            RenderText(cell, 0, Typo.body2, string.IsNullOrEmpty(proxy.Host) ? "—" : $"{proxy.Host}:{proxy.Port}", style: "font-family: monospace;"));
        RenderCell(row, 2, "Falhas", cell => RenderChip(cell, 0, proxy.FailureCount, Color.Error));
        RenderCell(row, 3, "Último Erro", cell =>
            RenderText(cell, 0, Typo.caption, string.IsNullOrEmpty(proxy.LastError) ? "—" : proxy.LastError,
                style: "max-width: 200px; overflow: hidden; text-overflow: ellipsis; display: block;"));
        // A null date leaves the cell empty. In .NET custom formats, "/" and ":" are the current
        // culture's date and time separators, and the year is not shown.
        RenderCell(row, 4, "Falhou em", cell => cell.AddContent(0, proxy.FailedAt?.ToString("dd/MM HH:mm")));
        RenderCell(row, 5, "Próximo Retry", cell => cell.AddContent(0, proxy.NextRetryAt?.ToString("dd/MM HH:mm")));
        RenderCell(row, 6, "Checks Pendentes", cell =>
        {
            cell.OpenComponent<MudStack>(0);
            cell.AddComponentParameter(1, "Row", true);
            cell.AddComponentParameter(2, "Spacing", 1);
            cell.AddComponentParameter(3, "AlignItems", AlignItems.Center);
            cell.AddComponentParameter(4, "ChildContent", (RenderFragment)(stack =>
            {
                // Completed checks are derived as 3 minus pending. For example, pending 1 gives
                // completed 2: slots 0 and 1 use CheckedIcon in Success colour, slot 2 uses
                // UncheckedIcon, and the caption reads "1/3". Pending above 3 makes completed
                // negative, so every slot is unchecked; the loop always draws exactly three icons.
                var completed = 3 - proxy.PendingHealthChecks;
                for (var i = 0; i < 3; i++)
                {
                    var done = i < completed;
                    stack.OpenComponent<MudIcon>(5);
                    stack.AddComponentParameter(6, "Icon", done ? CheckedIcon : UncheckedIcon);
                    stack.AddComponentParameter(7, "Size", Size.Small);
                    stack.AddComponentParameter(8, "Color", done ? Color.Success : Color.Default);
                    stack.CloseComponent();
                }
                // The caption shows the pending count over 3, not the completed count.
                RenderText(stack, 9, Typo.caption, $"{proxy.PendingHealthChecks}/3", cssClass: "ml-1");
            }));
            cell.CloseComponent();
        });
    };

    /// <summary>
    /// Wraps a body fragment in a MudPaper under an h6 title; callers pass paperStyle as null to
    /// omit the Style parameter.
    /// </summary>
    private static void RenderSection(RenderTreeBuilder builder, int sequence, string title, string? paperStyle, string titleStyle, RenderFragment body)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudPaper>(0);
        builder.AddComponentParameter(1, "Class", "mt-4 pa-2");
        builder.AddComponentParameter(2, "Elevation", 1);
        // Skipping sequence 3 when no style is given is valid, because sequence numbers only need
        // to increase within the region.
        if (paperStyle != null)
            builder.AddComponentParameter(3, "Style", paperStyle);
        builder.AddComponentParameter(4, "ChildContent", (RenderFragment)(paper =>
        {
            RenderText(paper, 5, Typo.h6, title, style: titleStyle, cssClass: "mb-2");
            paper.AddContent(6, body);
        }));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Not static, because EventCallback.Factory.Create needs this component as its receiver. The
    /// field is controlled: it shows the passed value and routes each change through onChanged.
    /// </summary>
    private void RenderFilterField(RenderTreeBuilder builder, int sequence, string placeholder, string value, Action<string> onChanged)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudStack>(0);
        builder.AddComponentParameter(1, "Row", true);
        builder.AddComponentParameter(2, "Class", "mb-2");
        builder.AddComponentParameter(3, "AlignItems", AlignItems.Center);
        builder.AddComponentParameter(4, "ChildContent", (RenderFragment)(stack =>
        {
            stack.OpenComponent<MudTextField<string>>(5);
            stack.AddComponentParameter(6, "Placeholder", placeholder);
            stack.AddComponentParameter(7, "Variant", Variant.Outlined);
            stack.AddComponentParameter(8, "Margin", Margin.Dense);
            stack.AddComponentParameter(9, "Style", "max-width: 300px;");
            stack.AddComponentParameter(10, "Adornment", Adornment.Start);
            stack.AddComponentParameter(11, "AdornmentIcon", FilterIcon);
            stack.AddComponentParameter(12, "Value", value);
            stack.AddComponentParameter(13, "ValueChanged", EventCallback.Factory.Create(this, onChanged));
            stack.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Hands the lazy enumerable to MudTable, which does the column sorting and paging itself. Both
    /// tables share the static PageSizeOptions array and the same rows-per-page label.
    /// </summary>
    private static void RenderTable<T>(RenderTreeBuilder builder, int sequence, IEnumerable<T> items, RenderFragment header, RenderFragment<T> row, string pagerInfo)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudTable<T>>(0);
        builder.AddComponentParameter(1, "Items", items);
        builder.AddComponentParameter(2, "Hover", true);
        builder.AddComponentParameter(3, "Dense", true);
        builder.AddComponentParameter(4, "HeaderContent", header);
        builder.AddComponentParameter(5, "RowTemplate", row);
        builder.AddComponentParameter(6, "PagerContent", (RenderFragment)(pager =>
        {
            pager.OpenComponent<MudTablePager>(7);
            pager.AddComponentParameter(8, "RowsPerPageString", "Linhas por página");
            pager.AddComponentParameter(9, "InfoFormat", pagerInfo);
            pager.AddComponentParameter(10, "PageSizeOptions", PageSizeOptions);
            pager.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// InitialDirection is added only when given, so just one column per table starts sorted.
    /// Value-type keys are boxed by the Func&lt;T, object?&gt; signature.
    /// </summary>
    private static void RenderSortHeader<T>(RenderTreeBuilder builder, int sequence, string title, Func<T, object?> sortBy, SortDirection? initialDirection = null)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudTh>(0);
        builder.AddComponentParameter(1, "ChildContent", (RenderFragment)(th =>
        {
            th.OpenComponent<MudTableSortLabel<T>>(2);
            if (initialDirection.HasValue)
                th.AddComponentParameter(3, "InitialDirection", initialDirection.Value);
            th.AddComponentParameter(4, "SortBy", sortBy);
            th.AddComponentParameter(5, "ChildContent", (RenderFragment)(label => label.AddContent(6, title)));
            th.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// DataLabel is the label MudTable shows beside a cell in its narrow-screen stacked layout, so
    /// it repeats the column title.
    /// </summary>
    private static void RenderCell(RenderTreeBuilder builder, int sequence, string dataLabel, RenderFragment content)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudTd>(0);
        builder.AddComponentParameter(1, "DataLabel", dataLabel);
        builder.AddComponentParameter(2, "ChildContent", content);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Color and Variant are set only when given, so MudChip's defaults apply otherwise. The
    /// content is object so numbers such as ConnectionCount can be passed directly.
    /// </summary>
    private static void RenderChip(RenderTreeBuilder builder, int sequence, object? content, Color? color = null, Variant? variant = null)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudChip<string>>(0);
        builder.AddComponentParameter(1, "Size", Size.Small);
        if (color.HasValue)
            builder.AddComponentParameter(2, "Color", color.Value);
        if (variant.HasValue)
            builder.AddComponentParameter(3, "Variant", variant.Value);
        builder.AddComponentParameter(4, "ChildContent", (RenderFragment)(chip => chip.AddContent(5, content)));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Class and Style are added only when non-null. The content is object, so the integer summary
    /// values and the strings are written through the same AddContent call.
    /// </summary>
    private static void RenderText(RenderTreeBuilder builder, int sequence, Typo typo, object? content, string? style = null, string? cssClass = null)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudText>(0);
        builder.AddComponentParameter(1, "Typo", typo);
        if (cssClass != null)
            builder.AddComponentParameter(2, "Class", cssClass);
        if (style != null)
            builder.AddComponentParameter(3, "Style", style);
        builder.AddComponentParameter(4, "ChildContent", (RenderFragment)(text => text.AddContent(5, content)));
        builder.CloseComponent();
        builder.CloseRegion();
    }
}
