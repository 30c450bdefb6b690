/*
 * Renders a statistics panel as a hand-built render tree: first a summary card with four aggregate
 * figures computed from Stats, then a grid of three chart cards for bandwidth, requests and
 * errors. The parent supplies the series, labels and chart options already prepared. This
 * component only lays them out, adds titles and computes the summary numbers. A zoom request, from
 * a chart's icon button or a double-click on the chart, goes back to the parent through
 * OnOpenChartZoom with that chart's type, series, options and the shared labels. Summary figures
 * show a dash when Stats is null or empty.
 */
using MudBlazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using SendMessageManagerFrontend.Services;

namespace SendMessageManagerFrontend.Components.ProxyAdmin;

public class StatsChartsPanel : ComponentBase
{
    /// <summary>
    /// SVG path markup passed as the zoom button's Icon parameter; MudBlazor icon parameters take
    /// raw SVG content like this.
    /// </summary>
    private const string ZoomIcon = "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M15.5 14h-.79l-.28-.27C15.41 12.59 16 11.11 16 9.5 16 5.91 13.09 3 9.5 3S3 5.91 3 9.5 5.91 16 9.5 16c1.61 0 3.09-.59 4.23-1.57l.27.28v.79l5 4.99L20.49 19l-4.99-5zm-6 0C7.01 14 5 11.99 5 9.5S7.01 5 9.5 5 14 7.01 14 9.5 11.99 14 9.5 14z\"/><path d=\"M12 10h-2v2H9v-2H7V9h2V7h1v2h2v1z\"/>";

    [Parameter, EditorRequired]
    public IReadOnlyList<WebshareStatsDto> Stats { get; set; } = default!;

    [Parameter, EditorRequired]
    public string BandwidthUnit { get; set; } = "KB";

    [Parameter, EditorRequired]
    public double MaxBandwidthValue { get; set; }

    [Parameter, EditorRequired]
    public List<ChartSeries<double>> BandwidthSeries { get; set; } = new();

    [Parameter, EditorRequired]
    public List<ChartSeries<double>> RequestSeries { get; set; } = new();

    [Parameter, EditorRequired]
    public List<ChartSeries<double>> ErrorSeries { get; set; } = new();

    [Parameter, EditorRequired]
    public string[] ChartLabels { get; set; } = Array.Empty<string>();

    [Parameter, EditorRequired]
    public ChartOptions LineChartOptions { get; set; } = new();

    [Parameter, EditorRequired]
    public ChartOptions RequestChartOptions { get; set; } = new();

    [Parameter, EditorRequired]
    public ChartOptions ErrorChartOptions { get; set; } = new();

    [Parameter, EditorRequired]
    public Microsoft.Extensions.Localization.IStringLocalizer<Resources.Strings> L { get; set; } = default!;

    /// <summary>
    /// The tuple holds everything the parent needs to redraw one chart at a larger size. The labels
    /// are always the shared ChartLabels array, because all three charts use the same labels.
    /// </summary>
    [Parameter, EditorRequired]
    public EventCallback<(ChartType chartType, List<ChartSeries<double>> series, string[] labels, ChartOptions options)> OnOpenChartZoom { get; set; }

    /// <summary>
    /// This value only changes the request chart's title, through GetRequestScaleSuffix. The series
    /// data is not scaled here.
    /// </summary>
    [Parameter]
    public double RequestVisualScaleFactor { get; set; } = 1;

    /// <summary>
    /// Each RenderFragment lambda has its own sequence space starting at 0, so nested builders can
    /// reuse small numbers. The outer builder uses 0–3 for the summary paper and 4–6 for the chart
    /// grid. These numbers must stay constant per source position, or render diffing will rebuild
    /// the subtree.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudPaper>(0);
        builder.AddComponentParameter(1, "Class", "pa-4 mb-4 mt-4");
        builder.AddComponentParameter(2, "Elevation", 1);
        builder.AddComponentParameter(3, "ChildContent", (RenderFragment)(summary =>
        {
            summary.OpenComponent<MudText>(0);
            summary.AddComponentParameter(1, "Typo", Typo.h6);
            summary.AddComponentParameter(2, "Class", "mb-4");
            summary.AddComponentParameter(3, "Style", "font-weight: 600;");
            summary.AddComponentParameter(4, "ChildContent", (RenderFragment)(title => title.AddContent(0, "Estatísticas Agregadas (Resumo)")));
            summary.CloseComponent();

            summary.OpenComponent<MudGrid>(5);
            summary.AddComponentParameter(6, "ChildContent", (RenderFragment)(grid =>
            {
                // The region indices 0–3 give each summary item its own sequence scope, so
                // BuildSummaryItem can reuse sequence numbers 0–7 on every call. Concurrency is
                // shown with no decimals and requests per second with one decimal.
                BuildSummaryItem(grid, 0, L["AvgConcurrency"], FormatAverage(s => s.AverageConcurrency, 0));
                BuildSummaryItem(grid, 1, L["RequestsPerSecond"], FormatAverage(s => s.AverageRps, 1));
                BuildSummaryItem(grid, 2, L["BandwidthPerRequest"], GetBandwidthPerRequest());
                // The proxies figure is the largest NumberOfProxiesUsed of any single entry, not a
                // sum or an average.
                BuildSummaryItem(grid, 3, L["ProxiesUsed"],
                    Stats != null && Stats.Any() ? Stats.Max(s => s.NumberOfProxiesUsed).ToString() : "—");
            }));
            summary.CloseComponent();
        }));
        builder.CloseComponent();

        builder.OpenComponent<MudGrid>(4);
        builder.AddComponentParameter(5, "Class", "mb-4");
        builder.AddComponentParameter(6, "ChildContent", (RenderFragment)(grid =>
        {
            // MaxBandwidthValue uses F0 with the current culture. For example, the unit "KB" and a
            // value of 1024.4 give "Tráfego (KB) - Máx: 1024".
            BuildChartCard(grid, 0,
                $"Tráfego ({BandwidthUnit}) - Máx: {MaxBandwidthValue.ToString("F0")}",
                ChartType.Line, BandwidthSeries, LineChartOptions,
                "Sem dados para o gráfico de banda.");
            BuildChartCard(grid, 1,
                "Requisições (Sucesso vs Erro)" + GetRequestScaleSuffix(),
                ChartType.StackedBar, RequestSeries, RequestChartOptions,
                "Sem dados para o gráfico de requisições.");
            BuildChartCard(grid, 2,
                "Erros por Hora",
                ChartType.Line, ErrorSeries, ErrorChartOptions,
                "Sem dados para o gráfico de erros.");
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// MudBlazor's grid has 12 columns. With xs 6 and sm 3, there are two items per row on
    /// extra-small screens and four per row from small screens up. The caption is drawn above the
    /// large value.
    /// </summary>
    private static void BuildSummaryItem(RenderTreeBuilder builder, int region, string label, string value)
    {
        builder.OpenRegion(region);
        builder.OpenComponent<MudItem>(0);
        builder.AddComponentParameter(1, "xs", 6);
        builder.AddComponentParameter(2, "sm", 3);
        builder.AddComponentParameter(3, "ChildContent", (RenderFragment)(item =>
        {
            item.OpenComponent<MudText>(0);
            item.AddComponentParameter(1, "Typo", Typo.caption);
            item.AddComponentParameter(2, "Color", Color.Secondary);
            item.AddComponentParameter(3, "ChildContent", (RenderFragment)(text => text.AddContent(0, label)));
            item.CloseComponent();

            item.OpenComponent<MudText>(4);
            item.AddComponentParameter(5, "Typo", Typo.h5);
            item.AddComponentParameter(6, "Style", "font-weight: 700;");
            item.AddComponentParameter(7, "ChildContent", (RenderFragment)(text => text.AddContent(0, value)));
            item.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// With xs 12 and md 4, each card takes the full width below the medium breakpoint and the
    /// three cards sit side by side from medium up.
    /// </summary>
    private void BuildChartCard(RenderTreeBuilder builder, int region, string title, ChartType chartType,
        List<ChartSeries<double>> series, ChartOptions options, string emptyMessage)
    {
        builder.OpenRegion(region);
        builder.OpenComponent<MudItem>(0);
        builder.AddComponentParameter(1, "xs", 12);
        builder.AddComponentParameter(2, "md", 4);
        builder.AddComponentParameter(3, "ChildContent", (RenderFragment)(item =>
        {
            item.OpenComponent<MudPaper>(0);
            item.AddComponentParameter(1, "Class", "pa-4");
            item.AddComponentParameter(2, "Elevation", 1);
            item.AddComponentParameter(3, "ChildContent", (RenderFragment)(paper =>
            {
                paper.OpenElement(0, "div");
                paper.AddAttribute(1, "style", "display: flex; justify-content: space-between; align-items: center; margin-bottom: 8px;");

                paper.OpenComponent<MudText>(2);
                paper.AddComponentParameter(3, "Typo", Typo.h6);
                paper.AddComponentParameter(4, "ChildContent", (RenderFragment)(text => text.AddContent(0, title)));
                paper.CloseComponent();

                paper.OpenComponent<MudIconButton>(5);
                paper.AddComponentParameter(6, "Icon", ZoomIcon);
                paper.AddComponentParameter(7, "Size", Size.Small);
                // The zoom button is rendered even when the card shows the empty-data alert, so
                // the parent can receive an empty series.
                paper.AddComponentParameter(8, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this,
                    () => OnOpenChartZoomDialog(chartType, series, ChartLabels, options)));
                paper.CloseComponent();

                paper.CloseElement();

                // A chart is drawn only when the series list has entries and the labels array is
                // not empty; otherwise an info alert shows emptyMessage. The two branches use
                // separate sequence ranges (10–19 and 20–22), so the diff treats them as different
                // content.
                if (series.Any() && ChartLabels.Length != 0)
                {
                    paper.OpenElement(10, "div");
                    // Double-clicking anything inside the chart wrapper starts the same zoom
                    // callback as the icon button.
                    paper.AddAttribute(11, "ondblclick", EventCallback.Factory.Create<MouseEventArgs>(this,
                        () => OnOpenChartZoomDialog(chartType, series, ChartLabels, options)));
                    paper.AddAttribute(12, "style", "cursor: pointer;");

                    paper.OpenComponent<MudChart<double>>(13);
                    paper.AddComponentParameter(14, "ChartType", chartType);
                    paper.AddComponentParameter(15, "ChartSeries", series);
                    paper.AddComponentParameter(16, "ChartLabels", ChartLabels);
                    paper.AddComponentParameter(17, "Width", "100%");
                    paper.AddComponentParameter(18, "Height", "210px");
                    paper.AddComponentParameter(19, "ChartOptions", options);
                    paper.CloseComponent();

                    paper.CloseElement();
                }
                else
                {
                    paper.OpenComponent<MudAlert>(20);
                    paper.AddComponentParameter(21, "Severity", Severity.Info);
                    paper.AddComponentParameter(22, "ChildContent", (RenderFragment)(text => text.AddContent(0, emptyMessage)));
                    paper.CloseComponent();
                }
            }));
            item.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Math.Round uses banker's rounding by default. For example, values 3 and 4 average 3.5, which
    /// rounds to "4" with 0 digits, but an average of 2.5 becomes "2". The "F" format then uses the
    /// current culture's decimal separator.
    /// </summary>
    private string FormatAverage(Func<WebshareStatsDto, double> selector, int digits) =>
        Stats != null && Stats.Any()
            ? Math.Round(Stats.Average(selector), digits).ToString("F" + digits)
            : "—";

    /// <summary>
    /// Bandwidth and requests are totalled across all entries before dividing, so this is a
    /// weighted figure, not an average of per-entry ratios. For example, a bandwidth total of 10000
    /// over 40 requests passes 250 to FormatBandwidth. A total of zero requests returns a dash
    /// instead of dividing.
    /// </summary>
    private string GetBandwidthPerRequest()
    {
        if (Stats == null || !Stats.Any()) return "—";
        var totalReqs = Stats.Sum(s => s.RequestsTotal);
        if (totalReqs == 0) return "—";
        var totalBw = Stats.Sum(s => s.BandwidthTotal);
        return ProxyAdminHelpers.FormatBandwidth(totalBw / totalReqs);
    }

    /// <summary>
    /// EventCallback.InvokeAsync also triggers a re-render of the receiver. If the parent bound no
    /// handler, it returns a completed task and does nothing.
    /// </summary>
    private Task OnOpenChartZoomDialog(ChartType chartType, List<ChartSeries<double>> series, string[] labels, ChartOptions options) =>
        OnOpenChartZoom.InvokeAsync((chartType, series, labels, options));

    /// <summary>
    /// Only factors above 1 add a suffix. A factor of 4 gives " · escala visual x4". Using the
    /// invariant culture keeps the number's format the same in every locale.
    /// </summary>
    private string GetRequestScaleSuffix() =>
        RequestVisualScaleFactor > 1
            ? $" · escala visual x{RequestVisualScaleFactor.ToString("F0", System.Globalization.CultureInfo.InvariantCulture)}"
            : string.Empty;

}
