/*
 * Shows one user's message statistics for a selected day, plus daily charts covering up to 31 days
 * that end on that day. OnInitializedAsync runs LoadDataAsync, which fetches the day's traffic and
 * the user's per-day message rows through AdminApi and stores them in fields. BuildCharts then
 * turns the daily rows into chart series and labels. BuildRenderTree draws a MudDialog whose
 * content comes from RenderContent: a progress bar while loading, otherwise a summary panel, then
 * either three chart cards or a no-data alert. Each helper that is called more than once wraps its
 * output in a region keyed by the caller, so its inner sequence numbers can restart at zero.
 */
using System.Globalization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using Microsoft.Extensions.Localization;
using SendMessageManagerFrontend.Components.ProxyAdmin;
using SendMessageManagerFrontend.Resources;
using SendMessageManagerFrontend.Services;

namespace SendMessageManagerFrontend.Dialogs;

public class UserStatsDialog : ComponentBase
{
    [CascadingParameter]
    private IMudDialogInstance MudDialog { get; set; } = null!;

    [Parameter]
    public Guid UserId { get; set; }

    [Parameter]
    public string? UserName { get; set; }

    [Parameter]
    public IAdminApi AdminApi { get; set; } = null!;

    [Parameter]
    public TimeZoneInfo UserTimeZone { get; set; } = null!;

    [Parameter]
    public DateTime? SelectedDate { get; set; }

    [Inject]
    private ISnackbar Snackbar { get; set; } = null!;

    [Inject]
    private IStringLocalizer<Strings> L { get; set; } = null!;

    /// <summary>
    /// True only while LoadDataAsync is awaiting the API; RenderContent shows just the progress bar
    /// while it is set.
    /// </summary>
    private bool _loading;
    /// <summary>
    /// This user's row from the date's traffic list, or null when the list has no row for UserId.
    /// </summary>
    private UserTrafficDto? _traffic;
    /// <summary>
    /// Sum of DeliveredCount over every filtered daily row, not only the selected date; it stays 0
    /// when no daily rows are loaded.
    /// </summary>
    private int _delivered;
    private List<UserMessagesByDayDto>? _userMessages;
    
    /// <summary>
    /// These four stay null until BuildCharts runs. RenderContent reads them only when
    /// _userMessages is non-empty, and BuildCharts fills them in exactly that case.
    /// </summary>
    private List<ChartSeries<double>> _bandwidthSeries = null!;
    private List<ChartSeries<double>> _requestSeries = null!;
    private List<ChartSeries<double>> _deliveredSeries = null!;
    private string[] _chartLabels = null!;
    
    private readonly LineChartOptions _lineChartOptions = new();

    private readonly StackedBarChartOptions _requestChartOptions = new();

    /// <summary>
    /// Only the delivered chart sets YAxisTicks; the other two charts keep the library defaults.
    /// </summary>
    private readonly LineChartOptions _deliveredChartOptions = new()
    {
        YAxisTicks = 1
    };

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudDialog>(0);
        builder.AddAttribute(1, "DialogContent", (RenderFragment)RenderContent);
        builder.AddAttribute(2, "DialogActions", (RenderFragment)(actions =>
        {
            actions.OpenComponent<MudButton>(0);
            // The button's callback is bound to this component, so clicking it runs Close, which
            // cancels the dialog.
            actions.AddComponentParameter(1, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Close));
            actions.AddAttribute(2, "ChildContent", (RenderFragment)(text => text.AddContent(0, L["Close"].Value)));
            actions.CloseComponent();
        }));
        builder.CloseComponent();
    }

    private void RenderContent(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudStack>(0);
        builder.AddComponentParameter(1, "Spacing", 3);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(stack =>
        {
            // The return skips the summary and charts, so nothing else shows until loading
            // finishes.
            if (_loading)
            {
                stack.OpenComponent<MudProgressLinear>(0);
                stack.AddComponentParameter(1, "Color", Color.Primary);
                stack.AddComponentParameter(2, "Indeterminate", true);
                stack.CloseComponent();
                return;
            }

            stack.OpenComponent<MudPaper>(3);
            stack.AddComponentParameter(4, "Class", "pa-4");
            stack.AddComponentParameter(5, "Elevation", 1);
            stack.AddAttribute(6, "ChildContent", (RenderFragment)RenderSummary);
            stack.CloseComponent();

            // Charts appear whenever filtered daily rows exist. If there are no rows but traffic
            // reports messages sent, only the summary is shown, without the alert.
            if (_userMessages != null && _userMessages.Count > 0)
            {
                stack.OpenComponent<MudGrid>(7);
                stack.AddAttribute(8, "ChildContent", (RenderFragment)(grid =>
                {
                    RenderChartCard(grid, 0, L["Bandwidth"], ChartType.Line, _bandwidthSeries, _lineChartOptions, true);
                    RenderChartCard(grid, 1, $"{L["Sent"]} vs {L["Failed"]}", ChartType.StackedBar, _requestSeries, _requestChartOptions, false);
                    RenderChartCard(grid, 2, L["Delivered"], ChartType.Line, _deliveredSeries, _deliveredChartOptions, true);
                }));
                stack.CloseComponent();
            }
            else if (_traffic == null || _traffic.MessagesSent == 0)
            {
                RenderNoData(stack, 9);
            }
        }));
        builder.CloseComponent();
    }

    private void RenderSummary(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudText>(0);
        builder.AddComponentParameter(1, "Typo", Typo.h6);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(title =>
        {
            title.AddContent(0, UserName);
            title.AddContent(1, " - ");
            // When SelectedDate is null the text is null, so only the name and the dash are shown.
            title.AddContent(2, SelectedDate?.ToString("dd/MM/yyyy"));
        }));
        builder.CloseComponent();

        builder.OpenComponent<MudDivider>(3);
        builder.AddComponentParameter(4, "Class", "my-2");
        builder.CloseComponent();

        builder.OpenComponent<MudGrid>(5);
        builder.AddAttribute(6, "ChildContent", (RenderFragment)(grid =>
        {
            // When _traffic is null the message count falls back to "0" and the bandwidth to the
            // formatted value of 0 bytes.
            RenderStat(grid, 0, L["MessagesLabel"], _traffic?.MessagesSent.ToString("N0") ?? "0");
            RenderStat(grid, 1, L["Bandwidth"], ProxyAdminHelpers.FormatBandwidth(_traffic?.BytesSent ?? 0L));
            RenderStat(grid, 2, L["Delivered"], _delivered.ToString("N0"));
        }));
        builder.CloseComponent();
    }

    private static void RenderStat(RenderTreeBuilder builder, int key, string label, string value)
    {
        // Opening a region keyed by the caller lets all three stat items reuse sequence numbers 0
        // to 7 without clashing.
        builder.OpenRegion(key);
        builder.OpenComponent<MudItem>(0);
        builder.AddComponentParameter(1, "xs", 4);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(item =>
        {
            item.OpenComponent<MudText>(0);
            item.AddComponentParameter(1, "Typo", Typo.caption);
            item.AddComponentParameter(2, "Color", Color.Secondary);
            item.AddAttribute(3, "ChildContent", (RenderFragment)(text => text.AddContent(0, label)));
            item.CloseComponent();

            item.OpenComponent<MudText>(4);
            item.AddComponentParameter(5, "Typo", Typo.h5);
            item.AddComponentParameter(6, "Style", "font-weight: 700;");
            item.AddAttribute(7, "ChildContent", (RenderFragment)(text => text.AddContent(0, value)));
            item.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    private void RenderChartCard(RenderTreeBuilder builder, int key, string title, ChartType chartType,
        List<ChartSeries<double>> series, MudBlazor.Charts.IChartOptions options, bool matchBoundsToSize)
    {
        builder.OpenRegion(key);
        builder.OpenComponent<MudItem>(0);
        // Each card takes the full width on extra-small screens and a third of the row from md up,
        // so the three cards fit in one row.
        builder.AddComponentParameter(1, "xs", 12);
        builder.AddComponentParameter(2, "md", 4);
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(item =>
        {
            item.OpenComponent<MudPaper>(0);
            item.AddComponentParameter(1, "Class", "pa-4");
            item.AddComponentParameter(2, "Elevation", 1);
            item.AddAttribute(3, "ChildContent", (RenderFragment)(paper =>
            {
                paper.OpenComponent<MudText>(0);
                paper.AddComponentParameter(1, "Typo", Typo.h6);
                paper.AddAttribute(2, "ChildContent", (RenderFragment)(text => text.AddContent(0, title)));
                paper.CloseComponent();

                // A chart needs both series data and labels. Without either, the card shows the
                // no-data alert instead; it uses key 10, which is kept apart from the chart's
                // sequence numbers.
                if (series.Any() && _chartLabels.Length != 0)
                {
                    paper.OpenComponent<MudChart<double>>(3);
                    paper.AddComponentParameter(4, "ChartType", chartType);
                    paper.AddComponentParameter(5, "ChartSeries", series);
                    paper.AddComponentParameter(6, "ChartLabels", _chartLabels);
                    paper.AddComponentParameter(7, "Width", "100%");
                    paper.AddComponentParameter(8, "Height", "220px");
                    paper.AddComponentParameter(9, "ChartOptions", options);
                    paper.AddComponentParameter(11, "MatchBoundsToSize", matchBoundsToSize);
                    paper.CloseComponent();
                    return;
                }

                RenderNoData(paper, 10);
            }));
            item.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    private void RenderNoData(RenderTreeBuilder builder, int key)
    {
        builder.OpenRegion(key);
        builder.OpenComponent<MudAlert>(0);
        builder.AddComponentParameter(1, "Severity", Severity.Info);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(text => text.AddContent(0, L["NoDataAvailable"].Value)));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    protected override async Task OnInitializedAsync()
    {
        await LoadDataAsync();
    }

    private async Task LoadDataAsync()
    {
        // If any input is missing, the load is skipped and every field keeps its default. The
        // dialog then shows zeros in the summary and the no-data alert.
        if (AdminApi == null || UserId == Guid.Empty || !SelectedDate.HasValue)
        {
            _loading = false;
            return;
        }

        _loading = true;
        try
        {
            int? offsetMinutes = null;
            if (UserTimeZone != null)
            {
                // Offset in whole minutes for the current instant; for example, a zone at UTC-3
                // gives -180. When no time zone is given, null is passed to the API.
                offsetMinutes = (int)UserTimeZone.GetUtcOffset(DateTime.UtcNow).TotalMinutes;
            }

            // Load traffic for the selected date and daily messages for the chart
            var date = SelectedDate.Value.Date;
            // Date drops the time part, so the string always ends in T00:00:00. The invariant
            // culture keeps the digits and separators fixed whatever the UI culture is.
            var dateStr = date.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);
            // The two calls run one after the other. An exception from either one skips the rest
            // of the try block and goes to the snackbar handler.
            var trafficResponse = await AdminApi.GetTrafficByDateAsync(dateStr, offsetMinutes);
            var userMsgResponse = await AdminApi.GetUserMessagesByDayAsync(
                UserId, 
                days: 60, 
                offsetMinutes);

            if (trafficResponse.Content != null)
            {
                // The traffic response lists many users for the date; only the entry whose UserId
                // matches is kept.
                _traffic = trafficResponse.Content.FirstOrDefault(t => t.UserId == UserId);
            }

            var allMessages = userMsgResponse.Content ?? [];
            // Example: if 60 days are fetched and 45 rows fall on or before the selected date, the
            // 31 most recent of those 45 are kept. If every row lies after the date, the list is
            // empty and BuildCharts returns without building series.
            if (allMessages.Count > 0)
            {
                // Filter to days up to the selected date and take the last 31
                _userMessages = allMessages
                    .Where(m => m.Date.Date <= date.Date)
                    .OrderBy(m => m.Date)
                    .TakeLast(31)
                    .ToList();

                // This total covers the same window as the charts, which is why the summary's
                // Delivered value can exceed a single day's count.
                _delivered = _userMessages.Sum(m => m.DeliveredCount);
                BuildCharts();
            }
        }
        catch (Exception ex)
        {
            // The error text is shown as it is, together with the exception message, and _traffic
            // and _userMessages keep whatever was assigned before the failure.
            Snackbar.Add($"Erro ao carregar estatísticas: {ex.Message}", Severity.Error);
        }
        finally
        {
            // The finally block clears the flag on success, on error and after the guard alike, so
            // the progress bar never stays up after initialization.
            _loading = false;
        }
    }

    private void BuildCharts()
    {
        if (_userMessages == null || _userMessages.Count == 0)
            return;

        // Labels and every series are built from this one ordered list, so index i refers to the
        // same day across all three charts.
        var sorted = _userMessages.OrderBy(x => x.Date).ToList();

        var dates = sorted.Select(x => x.Date).ToArray();
        _chartLabels = ProxyAdminHelpers.BuildSparseDateLabels(dates, CultureInfo.CurrentCulture, 6);

        // Bandwidth chart
        var bytes = sorted.Select(x => (double)x.TotalBytes).ToArray();
        var maxBytes = bytes.Any() ? bytes.Max() : 0;
        string unit;
        double divisor;
        // The unit is chosen from the largest day in the window: 1 GiB or more gives GB, 10 MiB or
        // more gives MB, and anything smaller gives KB. For example, a maximum of 5 MiB stays in
        // KB, so that day plots as 5120.
        if (maxBytes >= 1024 * 1024 * 1024)
        {
            divisor = 1024.0 * 1024.0 * 1024.0;
            unit = "GB";
        }
        else if (maxBytes >= 10 * 1024 * 1024)
        {
            divisor = 1024.0 * 1024.0;
            unit = "MB";
        }
        else
        {
            divisor = 1024.0;
            unit = "KB";
        }

        // Values are rounded to two decimals; for example, 1,572,864 bytes with the MB divisor
        // plots as 1.5.
        var bytesInUnit = bytes.Select(b => Math.Round(b / divisor, 2)).ToList();
        _bandwidthSeries = new List<ChartSeries<double>>
        {
            new()
            {
                Name = $"{L["Bandwidth"]} ({unit})",
                Data = bytesInUnit
            }
        };

        // Requests/E-mails chart
        var sentCount = sorted.Select(x => (double)x.SentCount).ToList();
        // Sent and Failed are drawn in a stacked bar chart, so each bar's height is the day's sent
        // plus failed count.
        var failedCount = sorted.Select(x => (double)x.FailedCount).ToList();
        _requestSeries = new List<ChartSeries<double>>
        {
            new()
            {
                Name = L["Sent"],
                Data = sentCount
            },
            new()
            {
                Name = L["Failed"],
                Data = failedCount
            }
        };

        // Emails Delivered chart
        var deliveredCount = sorted.Select(x => (double)x.DeliveredCount).ToList();
        _deliveredSeries = new List<ChartSeries<double>>
        {
            new()
            {
                Name = L["Delivered"],
                Data = deliveredCount
            }
        };
    }

    /// <summary>
    /// Cancel closes the dialog with a canceled result and returns no data to the caller.
    /// </summary>
    private void Close() => MudDialog.Cancel();
}
