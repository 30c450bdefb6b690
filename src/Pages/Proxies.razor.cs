/*
 * Holds the proxy administration data and actions: status, pool, sync status, country limits,
 * instance assignments, proxies, Webshare stats and activity, Redis pool and per-user traffic.
 * OnInitializedAsync first resolves the user's time zone, because the traffic date and chart
 * labels depend on it, then loads everything, then subscribes to proxy sync and failure events;
 * Dispose removes those handlers. Refresh, allocate and remove reload all data afterwards, while a
 * country save reloads only when it succeeds. Failures surface as snackbars rather than
 * exceptions.
 */
using System.Globalization;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using MudBlazor;
using SendMessageManagerFrontend.Components.ProxyAdmin;
using SendMessageManagerFrontend.Dialogs;
using SendMessageManagerFrontend.Resources;
using SendMessageManagerFrontend.Services;

namespace SendMessageManagerFrontend.Pages;

/// <summary>
/// Proxy administration: hosts the ProxyAdmin panels and reloads them when a proxy sync completes.
/// </summary>
public partial class Proxies : ComponentBase, IDisposable
{
    [Inject] private IAdminApi AdminApi { get; set; } = default!;
    [Inject] private IAuthService AuthService { get; set; } = default!;
    [Inject] private BroadcastSignalRService SignalRService { get; set; } = default!;
    [Inject] private IDialogService DialogService { get; set; } = default!;
    [Inject] private ISnackbar Snackbar { get; set; } = default!;
    [Inject] private IStringLocalizer<Strings> L { get; set; } = default!;

    private ProxyAdminStatusDto? _status;
    private ProxyPoolDto? _pool;
    private ProxySyncStatusDto? _syncStatus;
    private RedisProxyPoolStatusDto? _redisPool;
    /// <summary>
    /// Starts true until LoadRedisPoolAsync runs, which sets it false on an error status or on any
    /// status other than "Healthy".
    /// </summary>
    private bool _redisHealthy = true;
    private List<ProxyCountryConfigDto> _countryConfigs = [];
    private List<InstanceProxyAssignmentDto> _assignments = [];
    private List<ProxyDto> _proxies = [];
    private List<WebshareStatsDto> _stats = [];
    private WebshareActivityListDto? _activity;
    private List<UserTrafficDto> _userTraffic = [];
    /// <summary>
    /// A calendar date in the user's zone, not in UTC; while it is null, no traffic is loaded.
    /// </summary>
    private DateTime? _selectedDate;
    /// <summary>
    /// Stays the browser's zone when the user has no zone set or the stored id is unknown.
    /// </summary>
    private TimeZoneInfo _userTimeZone = TimeZoneInfo.Local;
    private bool _loading;
    private bool _refreshing;

    private string _newCountryCode = "";
    /// <summary>
    /// Kept as text for the input and parsed only in AddCountryAsync.
    /// </summary>
    private string _newCountryMaxStr = "10";
    private string _proxySearch = "";
    private string _countryFilter = "";
    private string _statusFilter = "";
    private string _failuresFilter = "";
    private string _redisProxyFilter = "";
    private string _failedProxyFilter = "";
    private string _instanceSearch = "";

    private List<ChartSeries<double>> _bandwidthSeries = [];
    private List<ChartSeries<double>> _requestSeries = [];
    private List<ChartSeries<double>> _errorSeries = [];
    private string[] _chartLabels = [];
    private string _bandwidthUnit = "KB";
    private double _maxBandwidth;
    /// <summary>
    /// The factor used for the request chart only; the error chart plots raw counts.
    /// </summary>
    private double _requestScale = 1;
    private readonly ChartOptions _chartOptions = new();

    protected override async Task OnInitializedAsync()
    {
        var user = await AuthService.GetCurrentUserAsync();
        if (!string.IsNullOrEmpty(user?.TimeZone))
        {
            // An unknown zone id keeps the fallback zone instead of failing page initialisation.
            try { _userTimeZone = TimeZoneInfo.FindSystemTimeZoneById(user.TimeZone); }
            catch (TimeZoneNotFoundException) { }
        }
        // Today as seen in the user's zone; for example, 23:30 UTC with a UTC+2 zone already gives
        // the next day.
        _selectedDate = ToUserTime(DateTime.UtcNow).Date;

        await LoadAsync();
        // These handlers must be removed in Dispose, because the scoped service outlives this page
        // and would otherwise keep calling it.
        SignalRService.OnProxySyncCompleted += HandleProxySyncCompleted;
        SignalRService.OnProxyFailureAlert += HandleProxyFailureAlert;
        await SignalRService.JoinAdminDashboardAsync();
    }

    private DateTime ToUserTime(DateTime utc) =>
        TimeZoneInfo.ConvertTimeFromUtc(DateTime.SpecifyKind(utc, DateTimeKind.Utc), _userTimeZone);

    private async Task LoadAsync()
    {
        // The calls run one after another. An exception stops the sequence, leaves later fields
        // with their previous values and shows a single error.
        _loading = true;
        try
        {
            _status = (await AdminApi.GetProxyStatusAsync()).Content;
            _pool = (await AdminApi.GetProxyPoolAsync()).Content;
            _syncStatus = (await AdminApi.GetProxySyncStatusAsync()).Content;
            _countryConfigs = (await AdminApi.GetProxyCountryConfigsAsync()).Content ?? [];
            _assignments = (await AdminApi.GetInstanceProxyAssignmentsAsync()).Content ?? [];
            _proxies = (await AdminApi.GetProxiesAsync()).Content ?? [];
            _stats = (await AdminApi.GetWebshareStatsAsync()).Content ?? [];
            _activity = (await AdminApi.GetWebshareActivityAsync()).Content;
            // Must run after _stats is assigned, because the charts are built from it.
            BuildCharts();
            await LoadRedisPoolAsync();
            await LoadUserTrafficAsync();
        }
        catch (Exception)
        {
            Snackbar.Add(L["OperationFailed"], Severity.Error);
        }
        finally
        {
            _loading = false;
        }
    }

    private async Task LoadRedisPoolAsync()
    {
        var health = await AdminApi.GetRedisHealthAsync();
        _redisHealthy = health.IsSuccessStatusCode && health.Content?.Status == "Healthy";
        // The pool is read only when health reports Healthy; otherwise it is cleared to null.
        _redisPool = _redisHealthy ? (await AdminApi.GetRedisProxyPoolStatusAsync()).Content : null;
    }

    private async Task LoadUserTrafficAsync()
    {
        if (_selectedDate is not { } date) return;
        // This is the zone's offset at the current moment, in minutes; for example, UTC+2 gives
        // 120.
        var offset = (int)_userTimeZone.GetUtcOffset(DateTime.UtcNow).TotalMinutes;
        // The date is midnight of the chosen day, written in the invariant culture and without an
        // offset, so the browser's culture never changes the text.
        var response = await AdminApi.GetTrafficByDateAsync(date.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture), offset);
        _userTraffic = response.Content ?? [];
    }

    private void BuildCharts()
    {
        // Sorted by time so that labels and every series line up point by point.
        var stats = _stats.OrderBy(s => s.Timestamp).ToList();
        _chartLabels = stats.Select(s => ToUserTime(s.Timestamp).ToString("dd/MM HH:mm", CultureInfo.CurrentCulture)).ToArray();

        // The unit comes from the largest sample. For example, 5,000,000 bytes is at least
        // 1,048,576, so the unit is MB and that sample plots as 5,000,000 / 1,048,576 ≈ 4.77.
        // Anything below 1 MiB, including no stats at all, uses KB.
        var maxBytes = stats.Count > 0 ? stats.Max(s => s.Bandwidth) : 0;
        (_bandwidthUnit, var divisor) = maxBytes >= 1024L * 1024 * 1024 ? ("GB", 1024.0 * 1024 * 1024)
            : maxBytes >= 1024 * 1024 ? ("MB", 1024.0 * 1024)
            : ("KB", 1024.0);
        var bandwidth = stats.Select(s => Math.Round(s.Bandwidth / divisor, 2)).ToArray();
        _maxBandwidth = bandwidth.Length > 0 ? bandwidth.Max() : 0;
        _bandwidthSeries = [new() { Name = $"{L["Bandwidth"]} ({_bandwidthUnit})", Data = bandwidth }];

        // Both request series are multiplied by the same factor, taken from the largest
        // RequestsTotal, so their ratio is kept.
        _requestScale = ProxyAdminHelpers.CalculateRequestVisualScaleFactor(stats.Count > 0 ? stats.Max(s => s.RequestsTotal) : 0);
        _requestSeries =
        [
            new() { Name = L["Successful"], Data = stats.Select(s => s.RequestsSuccessful * _requestScale).ToArray() },
            new() { Name = L["Failed"], Data = stats.Select(s => s.RequestsFailed * _requestScale).ToArray() }
        ];
        _errorSeries = [new() { Name = L["Failed"], Data = stats.Select(s => (double)s.RequestsFailed).ToArray() }];
    }

    private async Task OpenChartZoomAsync((ChartType chartType, List<ChartSeries<double>> series, string[] labels, ChartOptions options) chart)
    {
        var parameters = new DialogParameters<ChartZoomDialog>
        {
            { x => x.ChartType, chart.chartType },
            { x => x.ChartSeries, chart.series },
            { x => x.ChartLabels, chart.labels },
            { x => x.ChartOptions, chart.options }
        };
        // The chart opens at extra-large, full width, with the series and options passed as they
        // are.
        await DialogService.ShowAsync<ChartZoomDialog>(L["NavProxies"], parameters, new DialogOptions { MaxWidth = MaxWidth.ExtraLarge, FullWidth = true });
    }

    private async Task RefreshPoolAsync()
    {
        _refreshing = true;
        var response = await AdminApi.RefreshWebshareProxyListAsync();
        // Cleared before the reload, so the refresh state ends while LoadAsync is still running.
        _refreshing = false;
        if (!response.IsSuccessStatusCode) Snackbar.Add(L["OperationFailed"], Severity.Error);
        await LoadAsync();
    }

    private async Task AllocateAsync()
    {
        if (!await ConfirmAsync(L["ConfirmAllocateProxies"])) return;
        var response = await AdminApi.AllocateCountriesAsync();
        // Shows the server's message when there is one, else a generic error. The severity follows
        // Success alone, so a message with Success false appears as an error.
        Snackbar.Add(response.Content?.Message ?? L["OperationFailed"], response.Content?.Success == true ? Severity.Success : Severity.Error);
        await LoadAsync();
    }

    private async Task AddCountryAsync()
    {
        // An empty code or a maximum that is not an integer, such as "ten", is rejected before any
        // call is made.
        if (string.IsNullOrWhiteSpace(_newCountryCode) || !int.TryParse(_newCountryMaxStr, out var max))
        {
            Snackbar.Add(L["OperationFailed"], Severity.Warning);
            return;
        }
        // Adding uses the same update call as editing, keyed by a fresh id; for example, " de "
        // becomes "DE". The input is cleared only on success, so the user can retry.
        if (await SaveCountryAsync(Guid.NewGuid(), _newCountryCode.Trim().ToUpperInvariant(), max))
            _newCountryCode = "";
    }

    private async Task EditCountryAsync(ProxyCountryConfigDto config)
    {
        var parameters = new DialogParameters<EditCountryDialog>
        {
            { x => x.CountryCode, config.CountryCode },
            { x => x.MaxProxies, config.MaxProxies }
        };
        var dialog = await DialogService.ShowAsync<EditCountryDialog>(L["MaxProxies"], parameters);
        var result = await dialog.Result;
        // Only a confirmed result carrying an int is saved, and the country code itself never
        // changes.
        if (result is { Canceled: false, Data: int max })
            await SaveCountryAsync(config.Id, config.CountryCode, max);
    }

    private async Task<bool> SaveCountryAsync(Guid id, string countryCode, int maxProxies)
    {
        var response = await AdminApi.UpdateProxyCountryConfigAsync(id, new ProxyCountryConfigRequestDto(countryCode, maxProxies));
        if (!response.IsSuccessStatusCode)
        {
            Snackbar.Add(L["OperationFailed"], Severity.Error);
            return false;
        }
        // Reached only on success, so a failed save leaves the displayed data as it was.
        await LoadAsync();
        return true;
    }

    private async Task RemoveCountryAsync(ProxyCountryConfigDto config)
    {
        if (!await ConfirmAsync(string.Format(L["ConfirmRemoveCountry"], config.CountryCode))) return;
        var response = await AdminApi.DeleteProxyCountryConfigAsync(config.Id);
        if (!response.IsSuccessStatusCode) Snackbar.Add(L["OperationFailed"], Severity.Error);
        await LoadAsync();
    }

    private async Task<bool> ConfirmAsync(string text)
    {
        var parameters = new DialogParameters<ConfirmationDialog>
        {
            { x => x.ContentText, text },
            { x => x.ButtonText, L["Confirm"] },
            { x => x.CancelText, L["Cancel"] }
        };
        var dialog = await DialogService.ShowAsync<ConfirmationDialog>(L["Confirm"], parameters);
        var result = await dialog.Result;
        // Any way of closing other than confirming counts as a refusal.
        return result is { Canceled: false };
    }

    private async Task ChangeDateAsync(DateTime? date)
    {
        // A null date is accepted; the traffic load then returns early and the previous list
        // stays.
        _selectedDate = date;
        await LoadUserTrafficAsync();
    }

    private async Task OpenUserStatsAsync(Guid userId)
    {
        var parameters = new DialogParameters<UserStatsDialog>
        {
            { x => x.UserId, userId },
            { x => x.UserName, _userTraffic.FirstOrDefault(t => t.UserId == userId)?.UserName },
            { x => x.AdminApi, AdminApi },
            { x => x.UserTimeZone, _userTimeZone },
            { x => x.SelectedDate, _selectedDate }
        };
        var options = new DialogOptions { MaxWidth = MaxWidth.Large, FullWidth = true, CloseButton = true };
        await DialogService.ShowAsync<UserStatsDialog>(L["UserTraffic"], parameters, options);
    }

    /// <summary>
    /// Events arrive outside the renderer's context. InvokeAsync moves the work onto it, and
    /// StateHasChanged is needed because no UI event triggers a render.
    /// </summary>
    private void HandleProxySyncCompleted() => _ = InvokeAsync(async () =>
    {
        await LoadAsync();
        StateHasChanged();
    });

    private void HandleProxyFailureAlert(ProxyFailureAlertDto alert) => _ = InvokeAsync(() =>
        Snackbar.Add(string.Format(L["ProxyFailureAlertMessage"], alert.FailedMessagesLastMinute, alert.ProxiesWithFailures), Severity.Warning));

    public void Dispose()
    {
        SignalRService.OnProxySyncCompleted -= HandleProxySyncCompleted;
        SignalRService.OnProxyFailureAlert -= HandleProxyFailureAlert;
    }
}
