/*
 * Renders an hourly proxy-usage table with MudBlazor, built by hand on a RenderTreeBuilder instead
 * of markup. BuildRenderTree wraps the table in a paper panel. Private methods, passed as
 * RenderFragment delegates, fill the table's toolbar, header, row, empty-state and pager slots.
 * The parent supplies the rows, a localizer for column and pager labels, and a function that
 * converts timestamps to the user's time. Header sort selectors and row cells follow the same
 * column order, so adding a column means editing both RenderHeader and RenderRow.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using MudBlazor;
using SendMessageManagerFrontend.Resources;
using SendMessageManagerFrontend.Services;

namespace SendMessageManagerFrontend.Components.ProxyAdmin;

public class UsageTablePanel : ComponentBase
{
    [Parameter, EditorRequired]
    public IStringLocalizer<Strings> L { get; set; } = null!;

    [Parameter, EditorRequired]
    public Func<DateTime, DateTime> ToUserTime { get; set; } = null!;

    [Parameter, EditorRequired]
    public IReadOnlyList<WebshareStatsDto> Stats { get; set; } = new List<WebshareStatsDto>();

    /// <summary>
    /// Sequence numbers restart at 0 in each method because each fragment runs with its own
    /// sequence scope. They must stay fixed per call site so Blazor's diff can match frames between
    /// renders.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudPaper>(0);
        builder.AddComponentParameter(1, "Class", "pa-2 mb-4");
        builder.AddComponentParameter(2, "Elevation", 1);
        builder.AddComponentParameter(3, "ChildContent", (RenderFragment)RenderTable);
        builder.CloseComponent();
    }

    private void RenderTable(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudTable<WebshareStatsDto>>(0);
        builder.AddComponentParameter(1, "Items", Stats);
        builder.AddComponentParameter(2, "Hover", true);
        builder.AddComponentParameter(3, "Elevation", 0);
        builder.AddComponentParameter(4, "Dense", true);
        builder.AddComponentParameter(5, "ToolBarContent", (RenderFragment)RenderToolBar);
        builder.AddComponentParameter(6, "HeaderContent", (RenderFragment)RenderHeader);
        // RowTemplate maps a row item to a fragment. The lambda captures that item so RenderRow
        // can draw its cells.
        builder.AddComponentParameter(7, "RowTemplate", (RenderFragment<WebshareStatsDto>)(stat => row => RenderRow(row, stat)));
        builder.AddComponentParameter(8, "NoRecordsContent", (RenderFragment)RenderNoRecords);
        builder.AddComponentParameter(9, "PagerContent", (RenderFragment)RenderPager);
        builder.CloseComponent();
    }

    private static void RenderToolBar(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudText>(0);
        builder.AddComponentParameter(1, "Typo", Typo.h6);
        builder.AddComponentParameter(2, "Style", "font-weight: 600;");
        builder.AddComponentParameter(3, "ChildContent", (RenderFragment)(text => text.AddContent(0, "Resumo de Uso por Hora")));
        builder.CloseComponent();
    }

    private void RenderHeader(RenderTreeBuilder builder)
    {
        // The order here must match the cell order in RenderRow, or labels and sorting land on the
        // wrong columns.
        RenderSortableHeader(builder, x => x.Timestamp, "Timestamp");
        RenderSortableHeader(builder, x => x.BandwidthTotal, "Bandwidth");
        RenderSortableHeader(builder, x => x.RequestsTotal, "Requests");
        RenderSortableHeader(builder, x => x.RequestsSuccessful, "Successful");
        RenderSortableHeader(builder, x => x.RequestsFailed, "Failed");
        RenderSortableHeader(builder, x => x.NumberOfProxiesUsed, "ProxiesUsed");
        RenderSortableHeader(builder, x => x.AverageRps, "AvgRps");
        // Countries sort by entry count, with null counted as 0, while the cell shows the joined
        // names. Sorting therefore follows count, not alphabetical text.
        RenderSortableHeader(builder, x => x.CountriesUsed?.Count ?? 0, "Countries");
    }

    private void RenderSortableHeader(RenderTreeBuilder builder, Func<WebshareStatsDto, object> sortBy, string labelKey)
    {
        builder.OpenComponent<MudTh>(0);
        builder.AddComponentParameter(1, "ChildContent", (RenderFragment)(header =>
        {
            header.OpenComponent<MudTableSortLabel<WebshareStatsDto>>(0);
            header.AddComponentParameter(1, "SortBy", sortBy);
            header.AddComponentParameter(2, "ChildContent", (RenderFragment)(label => label.AddContent(0, L[labelKey].Value)));
            header.CloseComponent();
        }));
        builder.CloseComponent();
    }

    private void RenderRow(RenderTreeBuilder builder, WebshareStatsDto stat)
    {
        builder.OpenComponent<MudTd>(0);
        builder.AddComponentParameter(1, "DataLabel", L["Timestamp"].Value);
        builder.AddComponentParameter(2, "ChildContent", (RenderFragment)(cell =>
        {
            // The format gives day, month, year and 24-hour time without seconds. In a .NET custom
            // format, each "/" becomes the current culture's date separator.
            cell.AddContent(0, ToUserTime(stat.Timestamp).ToString("dd/MM/yyyy HH:mm"));
            // Projected rows get a small warning-coloured "~" chip after the time.
            if (stat.IsProjected)
            {
                cell.OpenComponent<MudChip<string>>(1);
                cell.AddComponentParameter(2, "Size", (Size?)Size.Small);
                cell.AddComponentParameter(3, "Color", (Color?)Color.Warning);
                cell.AddComponentParameter(4, "Class", "ml-1");
                cell.AddComponentParameter(5, "ChildContent", (RenderFragment)(chip => chip.AddContent(0, "~")));
                cell.CloseComponent();
            }
        }));
        builder.CloseComponent();

        RenderCell(builder, "Bandwidth", ProxyAdminHelpers.FormatBandwidth(stat.BandwidthTotal));
        // "N0" uses the current culture's grouping and drops decimals, so 1234567 shows as
        // "1,234,567" under en-US.
        RenderCell(builder, "Requests", stat.RequestsTotal.ToString("N0"));
        RenderCell(builder, "Successful", stat.RequestsSuccessful.ToString("N0"));
        RenderCell(builder, "Failed", stat.RequestsFailed.ToString("N0"));
        // Passed as a raw number, so unlike the request counts it gets no thousands grouping.
        RenderCell(builder, "ProxiesUsed", stat.NumberOfProxiesUsed);
        // "F2" rounds to two decimals, so 3.456 shows as "3.46".
        RenderCell(builder, "AvgRps", stat.AverageRps.ToString("F2"));
        // Only the dictionary keys are shown, in enumeration order, and the per-country counts are
        // dropped. A null dictionary yields an empty cell.
        RenderCell(builder, "Countries", string.Join(", ", (stat.CountriesUsed ?? new Dictionary<string, int>()).Keys));
    }

    private void RenderCell(RenderTreeBuilder builder, string labelKey, object? content)
    {
        builder.OpenComponent<MudTd>(0);
        // DataLabel is the caption MudTable shows beside a cell when rows stack on narrow screens.
        builder.AddComponentParameter(1, "DataLabel", L[labelKey].Value);
        builder.AddComponentParameter(2, "ChildContent", (RenderFragment)(cell => cell.AddContent(0, content)));
        builder.CloseComponent();
    }

    private static void RenderNoRecords(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudText>(0);
        builder.AddComponentParameter(1, "Typo", Typo.body2);
        builder.AddComponentParameter(2, "Class", "pa-4");
        builder.AddComponentParameter(3, "ChildContent", (RenderFragment)(text => text.AddContent(0, "Nenhuma estatística disponível para o período selecionado.")));
        builder.CloseComponent();
    }

    private void RenderPager(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudTablePager>(0);
        builder.AddComponentParameter(1, "RowsPerPageString", L["RowsPerPage"].Value);
        // The localized string becomes the pager's format template, so the resource text must
        // contain the placeholders MudTablePager fills in.
        builder.AddComponentParameter(2, "InfoFormat", L["PaginationInfoFormat"].Value);
        builder.AddComponentParameter(3, "AllItemsText", L["All"].Value);
        builder.AddComponentParameter(4, "PageSizeOptions", new[] { 10, 25, 50 });
        builder.CloseComponent();
    }
}
