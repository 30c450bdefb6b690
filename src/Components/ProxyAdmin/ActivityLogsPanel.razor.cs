/*
 * Renders a table of individual activity records by building the Blazor render tree by hand
 * instead of using Razor markup. The parent supplies the data, a loading flag, a string localizer
 * and a time-conversion function as parameters. BuildRenderTree wraps everything in a paper
 * surface. BuildPanelContent adds a title, a progress bar while loading, and a table whose header,
 * row, empty-state and pager fragments come from the private builders. AddSortableHeader and
 * AddCell wrap each column in a region, so their fixed inner sequence numbers can repeat from
 * column to column.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using MudBlazor;
using SendMessageManagerFrontend.Resources;
using SendMessageManagerFrontend.Services;

namespace SendMessageManagerFrontend.Components.ProxyAdmin;

/// <summary>
/// Panel component for displaying detailed access logs (individual, not aggregated).
/// Shows each individual connection with hostname, port, bandwidth, duration, and destination IP.
/// </summary>
public class ActivityLogsPanel : ComponentBase
{
    /// <summary>
    /// May be null, or have null Results; the table then receives an empty list and shows the
    /// empty-state content.
    /// </summary>
    [Parameter, EditorRequired]
    public WebshareActivityListDto Activity { get; set; } = null!;

    [Parameter, EditorRequired]
    public bool Loading { get; set; }

    [Parameter, EditorRequired]
    public IStringLocalizer<Strings> L { get; set; } = null!;

    /// <summary>
    /// Applied to every row's Timestamp before it is formatted as day/month/year with seconds.
    /// </summary>
    [Parameter, EditorRequired]
    public Func<DateTime, DateTime> ToUserTime { get; set; } = null!;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudPaper>(0);
        builder.AddComponentParameter(1, "Class", "pa-4 mb-4 mt-4");
        builder.AddComponentParameter(2, "Elevation", 1);
        // The method group is cast to RenderFragment so it is passed as a child-content delegate
        // rather than invoked here.
        builder.AddComponentParameter(3, "ChildContent", (RenderFragment)BuildPanelContent);
        builder.CloseComponent();
    }

    private void BuildPanelContent(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudText>(0);
        builder.AddComponentParameter(1, "Typo", Typo.h6);
        builder.AddComponentParameter(2, "Class", "mb-4");
        builder.AddComponentParameter(3, "Style", "font-weight: 600;");
        builder.AddComponentParameter(4, "ChildContent",
            (RenderFragment)(title => title.AddContent(0, "Logs de Acesso Detalhados (Individuais)")));
        builder.CloseComponent();

        // The table below is rendered whether or not this bar is shown, so any rows in Activity
        // stay visible while loading.
        if (Loading)
        {
            // Sequence numbers 5–8 are reserved for this conditional block and the table starts at
            // 9. This keeps the table's position stable for diffing whether or not the bar is
            // present.
            builder.OpenComponent<MudProgressLinear>(5);
            builder.AddComponentParameter(6, "Color", Color.Info);
            builder.AddComponentParameter(7, "Indeterminate", true);
            builder.AddComponentParameter(8, "Class", "mb-4");
            builder.CloseComponent();
        }

        builder.OpenComponent<MudTable<WebshareActivityDto>>(9);
        // If Activity or its Results is null, an empty list is passed, which makes the table
        // render NoRecordsContent.
        builder.AddComponentParameter(10, "Items", Activity?.Results ?? new List<WebshareActivityDto>());
        builder.AddComponentParameter(11, "Hover", true);
        builder.AddComponentParameter(12, "Elevation", 0);
        builder.AddComponentParameter(13, "Dense", true);
        builder.AddComponentParameter(14, "HeaderContent", (RenderFragment)BuildHeader);
        builder.AddComponentParameter(15, "RowTemplate", (RenderFragment<WebshareActivityDto>)BuildRow);
        builder.AddComponentParameter(16, "NoRecordsContent", (RenderFragment)BuildNoRecords);
        builder.AddComponentParameter(17, "PagerContent", (RenderFragment)BuildPager);
        builder.CloseComponent();
    }

    private void BuildHeader(RenderTreeBuilder builder)
    {
        // The column order here must match the order in BuildRow so that headers line up with
        // cells.
        AddSortableHeader(builder, 0, x => x.Timestamp, "Timestamp");
        AddSortableHeader(builder, 1, x => x.Hostname, "Hostname");
        AddSortableHeader(builder, 2, x => x.Port, "Port");
        AddSortableHeader(builder, 3, x => x.Bytes, "Bandwidth");
        AddSortableHeader(builder, 4, x => x.RequestDuration, "Duration");
        AddSortableHeader(builder, 5, x => x.ProxyAddress, "ProxyAddress");
        AddSortableHeader(builder, 6, x => x.ClientAddress, "DestinationIp");
        AddSortableHeader(builder, 7, x => x.Protocol, "Protocol");
        // A null ErrorReason sorts as an empty string, so rows without an error group together.
        AddSortableHeader(builder, 8, x => x.ErrorReason ?? string.Empty, "ErrorReason");
    }

    private void AddSortableHeader(RenderTreeBuilder builder, int sequence,
        Func<WebshareActivityDto, object> sortBy, string labelKey)
    {
        // Each region restarts sequence numbering, which lets every column reuse inner sequences
        // 0–2 without clashing.
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudTh>(0);
        builder.AddComponentParameter(1, "ChildContent", (RenderFragment)(th =>
        {
            th.OpenComponent<MudTableSortLabel<WebshareActivityDto>>(0);
            th.AddComponentParameter(1, "SortBy", sortBy);
            th.AddComponentParameter(2, "ChildContent",
                (RenderFragment)(label => label.AddContent(0, L[labelKey].Value)));
            th.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Called once per row; the returned fragment captures that row's record.
    /// </summary>
    private RenderFragment BuildRow(WebshareActivityDto context) => builder =>
    {
        AddCell(builder, 0, "Timestamp", ToUserTime(context.Timestamp).ToString("dd/MM/yyyy HH:mm:ss"));
        AddCell(builder, 1, "Hostname", context.Hostname);
        AddCell(builder, 2, "Port", context.Port);
        AddCell(builder, 3, "Bandwidth", ProxyAdminHelpers.FormatBandwidth(context.Bytes));
        // A value such as 1.23456 is shown as "1.235s". Zero or negative durations are shown as
        // "-".
        AddCell(builder, 4, "Duration",
            context.RequestDuration > 0d ? context.RequestDuration.ToString("F3") + "s" : "-");
        // ProxyIp is shown when it is non-empty; otherwise ProxyAddress is shown. The column still
        // sorts by ProxyAddress.
        AddCell(builder, 5, "ProxyAddress",
            string.IsNullOrEmpty(context.ProxyIp) ? context.ProxyAddress : context.ProxyIp);
        AddCell(builder, 6, "DestinationIp", context.ClientAddress);
        AddCell(builder, 7, "Protocol", context.Protocol.ToUpperInvariant());
        AddCell(builder, 8, "ErrorReason", context.ErrorReason ?? "-");
    };

    private void AddCell(RenderTreeBuilder builder, int sequence, string labelKey, object? value)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudTd>(0);
        // The localized label is set as the cell's DataLabel, which MudTable uses to label the
        // value when rows are stacked on narrow screens.
        builder.AddComponentParameter(1, "DataLabel", L[labelKey].Value);
        builder.AddComponentParameter(2, "ChildContent", (RenderFragment)(cell => cell.AddContent(0, value)));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    private void BuildNoRecords(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudText>(0);
        builder.AddComponentParameter(1, "Typo", Typo.body2);
        builder.AddComponentParameter(2, "Class", "pa-4");
        builder.AddComponentParameter(3, "ChildContent",
            (RenderFragment)(text => text.AddContent(0, "Nenhum log de acesso encontrado para o período selecionado.")));
        builder.CloseComponent();
    }

    private void BuildPager(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudTablePager>(0);
        builder.AddComponentParameter(1, "RowsPerPageString", L["RowsPerPage"].Value);
        builder.AddComponentParameter(2, "InfoFormat", L["PaginationInfoFormat"].Value);
        builder.AddComponentParameter(3, "AllItemsText", L["All"].Value);
        // These are the page sizes offered to the user. The pager text comes from the localizer.
        builder.AddComponentParameter(4, "PageSizeOptions", new[] { 10, 25, 50 });
        builder.CloseComponent();
    }
}
