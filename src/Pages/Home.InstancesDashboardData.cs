/*
 * Loads and shapes the data for the Home dashboard page. On initialization it subscribes to
 * license changes, fills the license display state, then runs LoadDataAsync. That method fetches
 * instance counts, renewals and four JSON reports, turns each report into StatusCount lists
 * through OrganizeApiResponse, and stores chart series, labels and totals in fields that the page
 * markup reads. Each report has its own try block, so one failed report leaves the others and the
 * earlier totals in place. The disconnected-warning flag is derived only after loading ends, and
 * the last test-message result is loaded after that.
 */
using System.Net.Http.Json;
using System.Text.Json;
using MudBlazor;
using MudBlazor.Charts;
using SendMessageManagerFrontend.Services;
using SendMessageManagerFrontend.Services.Models;
using SendMessageManagerFrontend.Constants;
using static SendMessageManagerFrontend.Services.LoggedUserService;

namespace SendMessageManagerFrontend.Pages;

public partial class Home : IDisposable
{
    // =============================================
    // STATE
    // =============================================
    private bool _isLoading = true;

    /// <summary>
    /// These counters start at zero and stay at zero when their API call returns null, returns an
    /// empty list or throws.
    /// </summary>
    private int TotalInstances;
    private int ConnectedInstances;
    private int TotalRenewals;
    private int TotalDailyRemaining;
    private int TotalSent;
    private int TotalOthersCount;
    /// <summary>
    /// Replaced only when the owner has at least one renewal; otherwise it stays the empty list.
    /// </summary>
    private List<DailyRenewalModel> DailyRenewals = [];
    private string? CurrentUserEmail;
    /// <summary>
    /// Set true for every provider except Twilio, and used below as the first condition of
    /// _showDisconnectedWarning.
    /// </summary>
    private bool ShowDisconnectedCard;
    private bool _showDisconnectedWarning;
    private bool _isLicenseExpired;
    private bool _isLicenseAboutToExpire;
    private string _licenseDeactivatesDisplay = string.Empty;

    // Sent Report
    private string _sentReportRaw = string.Empty;
    /// <summary>
    /// Filled together with _sentReportLabels from the same list, so index i in both arrays refers
    /// to the same event.
    /// </summary>
    private double[] _sentReportData = new double[0];
    private string[] _sentReportLabels = new string[0];
    private string[] _sentReportColors = { "#FFC107", "#4CAF50", "#3F51B5", "#FF9800", "#9C27B0", "#607D8B", "#795548", "#F44336", "#00BCD4", "#CDDC39" };
    /// <summary>
    /// Starts at -1, meaning no chart item is selected; the other *SelectedIndex fields follow the
    /// same convention.
    /// </summary>
    private int _sentSelectedIndex = -1;
    /// <summary>
    /// The palette repeats _sentReportColors in the same order, so slice colors match the ones
    /// Colors returns for this report.
    /// </summary>
    private ChartOptions _sentChartOptions = new ChartOptions
    {
        LegendPosition = Position.Right,
        LegendTextColor = Color.Info,
        ChartPalette = ["#FFC107", "#4CAF50", "#3F51B5", "#FF9800", "#9C27B0", "#607D8B", "#795548", "#F44336", "#00BCD4", "#CDDC39"]
    };

    // Sent Status Report
    private string _sentStatusRaw = string.Empty;
    /// <summary>
    /// Holds a single series whose three points always follow the order read, received, sent.
    /// </summary>
    private ChartSeries[] _sentStatusSeries = new ChartSeries[0];
    private string[] _sentStatusLabels = new string[0];
    private string[] _sentStatusColors = { "#2196F3", "#FFC107", "#4CAF50" };
    private int _sentStatusSelectedIndex = -1;
    /// <summary>
    /// Three palette entries, one for each of the three fixed sent-status bars.
    /// </summary>
    private ChartOptions _barChartOptions = new ChartOptions
    {
        YAxisLines = true,
        YAxisTicks = 1,
        MaxNumYAxisTicks = 1000,
        Tooltips = true,
        LegendPosition = Position.Right,
        ChartPalette = ["#2196F3", "#FFC107", "#4CAF50"]
    };

    // Instance Status
    private string _instanceStatusRaw = string.Empty;
    private ChartSeries[] _instanceStatusSeries = new ChartSeries[0];
    private string[] _instanceStatusLabels = new string[0];
    private string[] _instanceStatusColors = { "#4CAF50", "#2196F3", "#FFC107", "#9C27B0", "#FF5722" };
    private int _instanceStatusSelectedIndex = -1;

    // Renewal Status
    private string _renewalStatusRaw = string.Empty;
    private ChartSeries[] _renewalStatusSeries = new ChartSeries[0];
    private string[] _renewalStatusLabels = new string[0];
    private string[] _renewalStatusColors = { "#2196F3", "#FFC107", "#4CAF50", "#FF5722", "#03A9F4" };
    private int _renewalStatusSelectedIndex = -1;

    /// <summary>
    /// Five palette entries, one for each of the five renewal statuses that LoadDataAsync always
    /// fills.
    /// </summary>
    private ChartOptions _lineChartOptions = new ChartOptions
    {
        YAxisLines = true,
        YAxisTicks = 1,
        MaxNumYAxisTicks = 1000,
        Tooltips = true,
        LegendPosition = Position.Right,
        ChartPalette = ["#4CAF50", "#2196F3", "#FFC107", "#9C27B0", "#FF5722"]
    };

    // Last Test Message (ChatGPT Response)
    private string? _lastGptText;
    /// <summary>
    /// These fields stay null until LoadLastSendAsync receives a non-null result.
    /// </summary>
    private DateTime? _lastGptTimestamp;
    private string? _lastGptStatus;
    private int? _lastGptMessageId;

    // =============================================
    // LIFECYCLE
    // =============================================
    protected override async Task OnInitializedAsync()
    {
        // Subscribing lets license changes re-render the page; Dispose removes the handler so
        // LicenseState stops calling back into this component once it is disposed.
        LicenseState.OnChange += StateHasChanged;
        await ComputeLicenseState();
        LoadDashboardLicense();

        var authState = await AuthenticationStateProvider.GetAuthenticationStateAsync();
        await LoadDataAsync();

        await Task.Delay(100);

        // _isLoading starts true and is cleared only after every load step has finished or failed.
        _isLoading = false;
        StateHasChanged();
    }

    public void Dispose()
    {
        LicenseState.OnChange -= StateHasChanged;
    }

    // =============================================
    // DATA LOADING
    // =============================================
    private async Task LoadDataAsync()
    {
        // This outer try covers the email, instance and renewal loads; if one of them throws, the
        // four report loads below are skipped, but the warning flag and LoadLastSendAsync still
        // run.
        try
        {
            var email = await UserService.GetMainEmailAsync();
            CurrentUserEmail = await UserService.GetClienteEmailAsync();

            // Load instances — condicionado ao provedor (Z-API exige queryParams)
            var queryParams = "withAnalytics=true&withLicense=true";
            // Z-API status is requested only for providers other than Twilio.
            if (!UserService.IsTwilio)
                queryParams += "&withZApiStatus=true";

            var instList = await InstancesApiService.GetAllInstancesByEmailAsync(email, queryParams);
            if (instList is not null)
            {
                TotalInstances    = instList.Total;
                // TotalInstances comes from the server's Total, while ConnectedInstances counts
                // only the returned instances with Connected set.
                ConnectedInstances = instList.Instances.Count(i => i.Connected);
            }

            // ShowDisconnectedCard so makes sense for Z-API operators — Twilio goes through
            // Meta and is always reachable once a WhatsApp number is provisioned.
            ShowDisconnectedCard = !UserService.IsTwilio;

            // Load renewals (owner only)
            var renewals = await DailyRenewalsApiService.GetDailyRenewalUsersByOwnerEmailAsync(CurrentUserEmail ?? email);
            // With a null or empty result, the earlier values of DailyRenewals and the totals are
            // kept.
            if (renewals is not null && renewals.Count > 0)
            {
                DailyRenewals = renewals;
                TotalRenewals = renewals.Count;
                TotalDailyRemaining = renewals.Sum(r => r.Remained);
            }

            // Load sent report
            try
            {
                _sentReportRaw = await TransmissionsApiService.GetSentReportAsync(email, CurrentUserEmail ?? email);
                var statusCount = OrganizeApiResponse(_sentReportRaw);
                // TotalSent is the count of the first "sent" entry, or 0 when there is none. Each
                // "others" entry becomes one slice. For example, two "others" entries with counts
                // 3 and 5 give data [3, 5], labels ending in "(3)" and "(5)", and TotalOthersCount
                // 8.
                TotalSent = statusCount.FirstOrDefault(s => s.Status == "sent")?.Count ?? 0;
                var others = statusCount.Where(s => s.Status == "others").ToList();
                _sentReportData = others.Select(s => (double)s.Count).ToArray();
                _sentReportLabels = others.Select(s => $"{EventRegistry.Humanize(s.Event)} ({s.Count})").ToArray();
                TotalOthersCount = others.Sum(s => s.Count);
            }
            catch (Exception ex)
            {
                Logger.LogWarning(ex, "Failed to load sent report for Home");
            }

            // Load sent-status report
            try
            {
                _sentStatusRaw = await TransmissionsApiService.GetSentStatusReportAsync(email, CurrentUserEmail ?? email);
                var statusList = OrganizeApiResponse(_sentStatusRaw);
                // Statuses are placed in this fixed order, and a missing status is added with
                // count 0, so the chart always has three bars. For example, a reply holding only
                // sent: 10 gives data [0, 0, 10]. Statuses outside these three are dropped.
                var order = new[] { "read", "received", "sent" };
                var sorted = new List<StatusCount>();
                foreach (var s in order)
                {
                    var found = statusList.FirstOrDefault(st => st.Status == s);
                    if (found is not null) sorted.Add(found);
                    else sorted.Add(new StatusCount { Status = s, Count = 0 });
                }
                // Maps the fixed status codes to the Portuguese labels shown in the chart.
                _sentStatusLabels = sorted.Select(s => s.Status switch
                {
                    "read" => "Lidos",
                    "received" => "Recebidos",
                    "sent" => "Enviados",
                    _ => s.Status
                }).ToArray();
                _sentStatusSeries =
                [
                    new() { Name = "Quantidades", Data = sorted.Select(s => (double)s.Count).ToArray() }
                ];
            }
            catch (Exception ex)
            {
                Logger.LogWarning(ex, "Failed to load sent-status report for Home");
            }

            // Load instance-status report
            try
            {
                // Unlike the other reports, instance statuses keep the server's order and raw
                // status text, and no missing status is filled with zero.
                _instanceStatusRaw = await InstancesApiService.GetInstanceStatusReportAsync(email, CurrentUserEmail ?? email);
                var instStatus = OrganizeApiResponse(_instanceStatusRaw);
                _instanceStatusLabels = instStatus.Select(s => s.Status).ToArray();
                _instanceStatusSeries =
                [
                    new() { Name = "Instâncias", Data = instStatus.Select(s => (double)s.Count).ToArray() }
                ];
            }
            catch (Exception ex)
            {
                Logger.LogWarning(ex, "Failed to load instance-status report for Home");
            }

            // Load renewal-status report
            try
            {
                _renewalStatusRaw = await DailyRenewalsApiService.GetDailyRenewalsStatusReportAsync(email, CurrentUserEmail ?? email);
                var rawRenewal = OrganizeApiResponse(_renewalStatusRaw);
                // Same fill-and-order method as the sent-status report, with five statuses
                // matching the five renewal colors.
                var renewalOrder = new[] { "new_user", "suspended", "renewed", "partial", "edit" };
                var sorted = new List<StatusCount>();
                foreach (var s in renewalOrder)
                {
                    var found = rawRenewal.FirstOrDefault(r => r.Status == s);
                    if (found is not null) sorted.Add(found);
                    else sorted.Add(new StatusCount { Status = s, Count = 0 });
                }
                _renewalStatusLabels = sorted.Select(r => r.Status switch
                {
                    "new_user" => "Novos",
                    "renewed" => "Renovados",
                    "partial" => "Parciais",
                    "edit" => "Atualizados",
                    "suspended" => "Suspensos",
                    _ => r.Status
                }).ToArray();
                _renewalStatusSeries =
                [
                    new() { Name = "Renovações", Data = sorted.Select(r => (double)r.Count).ToArray() }
                ];
            }
            catch (Exception ex)
            {
                Logger.LogWarning(ex, "Failed to load renewal-status report for Home");
            }
        }
        catch (Exception ex)
        {
            Logger.LogWarning(ex, "Failed to load Home dashboard data");
        }

        // Derive dashboard warning flags from already-loaded data (no extra API calls)
        _showDisconnectedWarning = ShowDisconnectedCard
            && TotalInstances > 0
            && ConnectedInstances < TotalInstances;

        // Kept outside the main try so the last-send card can still load when the dashboard data
        // fails.
        try
        {
            await LoadLastSendAsync();
        }
        catch (Exception ex)
        {
            Logger.LogWarning(ex, "Failed to load last send status for Home");
        }
    }

    /// <summary>
    /// Picks the color array for a report; any status without its own arm gets the sent-report
    /// colors.
    /// </summary>
    private string[] Colors(ReportStatus status)
    {
        return status switch
        {
            ReportStatus.SendStatus => _sentStatusColors,
            ReportStatus.InstanceStatus => _instanceStatusColors,
            ReportStatus.DailyRenewalStatus => _renewalStatusColors,
            _ => _sentReportColors
        };
    }

    /// <summary>
    /// Returns an empty list for null, empty or whitespace input. Otherwise the text must be a JSON
    /// array: invalid JSON or a non-array root throws, and the caller's try block logs that.
    /// </summary>
    private static List<StatusCount> OrganizeApiResponse(string data)
    {
        var results = new List<StatusCount>();
        if (string.IsNullOrWhiteSpace(data)) return results;

        var doc = JsonSerializer.Deserialize<JsonElement>(data);
        foreach (var item in doc.EnumerateArray())
        {
            results.Add(new StatusCount
            {
                OfferId = TryReadInt(item, "offer_id"),
                Event = TryReadString(item, "event"),
                Status = TryReadString(item, "status"),
                Count = TryReadInt(item, "count"),
                DataType = TryReadString(item, "data_type"),
            });
        }

        return results;
    }

    /// <summary>
    /// Only logs the selection; it does not change any of the *SelectedIndex fields.
    /// </summary>
    private void HandleChartIndex(int index, int selectedValue)
    {
        Logger.LogInformation($"Chart item {selectedValue}-{index} selected.");
    }

    /// <summary>
    /// Status-coded style for the GPT response text: OK gets blue,
    /// Robot gets a warm red/orange, Operator gets green — all bold.
    /// </summary>
    private string GetGptStatusStyle()
    {
        // A null or unknown status yields an empty style, leaving the text unstyled.
        return _lastGptStatus switch
        {
            "OK" => "color: #1976D2; font-weight: bold;",
            "Robot" => "color: #D84315; font-weight: bold;",
            "Operator" => "color: #2E7D32; font-weight: bold;",
            _ => ""
        };
    }

    /// <summary>
    /// Retrieves the last ChatGPT test message result from the API.
    /// </summary>
    private async Task LoadLastSendAsync()
    {
        var email = await UserService.GetMainEmailAsync();
        // Falls back to the main email when there is no client email, as LoadDataAsync does with
        // CurrentUserEmail ?? email.
        var clientEmail = await UserService.GetClienteEmailAsync() ?? email;
        var apiResult = await TestApiService.GetLastSendAsync(email, clientEmail);

        if (apiResult is not null)
        {
            ApplyLastSendResult(apiResult);
        }
    }

    /// <summary>Renders a successful last-send payload into the Home card state.</summary>
    private void ApplyLastSendResult(MessageResult payload)
    {
        _lastGptText = payload.MessageText;
        _lastGptStatus = payload.Status;
        _lastGptMessageId = payload.MessageId;
        // Timestamp is read as seconds since the Unix epoch and converted to UTC, so 60 becomes
        // one minute after the epoch. When it is missing, the current UTC time is used.
        _lastGptTimestamp = payload.Timestamp.HasValue
            ? DateTimeOffset.FromUnixTimeSeconds(payload.Timestamp.Value).UtcDateTime
            : DateTime.UtcNow;
    }

    /// <summary>
    /// Writes the license display fields of the shared LicenseState, which OnInitializedAsync fills
    /// before LoadDashboardLicense runs.
    /// </summary>
    private async Task ComputeLicenseState()
    {
        try
        {
            var email = await UserService.GetMainEmailAsync();

            // ExpireDate is today plus six days, formatted yyyy-MM-dd, and CreatedDate is then
            // copied from it.
            var threshold = DateTime.Today.AddDays(6);
            LicenseState.ExpireDate = threshold.ToString("yyyy-MM-dd");

            var alreadyExpired = DateTime.Today > threshold;
            LicenseState.ExpireText = alreadyExpired ? "Data já expirada" : "Status em alerta";
            LicenseState.ExpireColor = alreadyExpired ? Color.Primary : Color.Warning;
            LicenseState.CreatedDate = LicenseState.ExpireDate;
        }
        catch
        {
            // When the email lookup throws, every license display field is reset to an empty or
            // default value.
            LicenseState.ExpireDate = null;
            LicenseState.CreatedDate = null;
            LicenseState.ExpireText = string.Empty;
            LicenseState.ExpireColor = Color.Default;
        }
    }
}
