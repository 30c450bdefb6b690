/*
 * Loads an admin view of instance observability, access metrics, database health, database scale
 * and one page of operational logs into fields. LoadAsync runs on initialisation, awaits the four
 * summary calls one after another, stores their contents and then loads the log page held in
 * _logPage. _failed becomes true when any call returns an error status or throws, and _loading is
 * true only while this work runs. Static helpers format counts, milliseconds and times in the
 * current culture.
 */
using System.Globalization;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using SendMessageManagerFrontend.DTOs;
using SendMessageManagerFrontend.Resources;
using SendMessageManagerFrontend.Services;

namespace SendMessageManagerFrontend.Components.Admin;

public partial class AdminObservabilityPanel
{
    /// <summary>
    /// Used both as the page size sent to the server and in HasNextLogPage, so the two always
    /// agree.
    /// </summary>
    private const int LogPageSize = 25;

    [Inject] private IAdminApi AdminApi { get; set; } = null!;
    [Inject] private IStringLocalizer<Strings> L { get; set; } = null!;

    private InstanceObservabilityDto? _instance;
    private OperationalLogDashboardDto? _logs;
    private AccessMetricsDashboardDto? _access;
    private DatabaseHealthDto? _database;
    private DatabaseScaleDashboardDto? _scale;
    private int _logPage = 1;
    private bool _loading;
    private bool _failed;

    protected override Task OnInitializedAsync() => LoadAsync();

    private async Task LoadAsync()
    {
        _loading = true;
        _failed = false;
        try
        {
            var instance = await AdminApi.GetObservabilityAsync();
            var access = await AdminApi.GetAccessMetricsAsync();
            var database = await AdminApi.GetDatabaseHealthAsync();
            var scale = await AdminApi.GetDatabaseScaleAsync();
            // Contents are stored before the status check, so a failed call can still leave the
            // content it returned while _failed marks the error.
            _instance = instance.Content;
            _access = access.Content;
            _database = database.Content;
            _scale = scale.Content;
            _failed = !instance.IsSuccessStatusCode || !access.IsSuccessStatusCode || !database.IsSuccessStatusCode || !scale.IsSuccessStatusCode;
            // The page number from the previous load is reused, so reloading keeps the user on the
            // same log page.
            await LoadLogsAsync(_logPage);
        }
        catch (Exception)
        {
            // An exception at any step, including the log load, flags the whole panel; fields
            // already assigned keep their new values.
            _failed = true;
        }
        finally
        {
            _loading = false;
        }
    }

    private async Task LoadLogsAsync(int page)
    {
        var logs = await AdminApi.GetOperationalLogsAsync(LogPageSize, page);
        // Uses |= so a successful log call never clears a failure found by the earlier calls.
        _failed |= !logs.IsSuccessStatusCode;
        // Without content, the previous page and _logPage are both kept, so the page number never
        // points at rows that did not load.
        if (logs.Content is null) return;
        _logs = logs.Content;
        _logPage = page;
    }

    /// <summary>
    /// For example, on page 2 with Total 60, 2 × 25 = 50 &lt; 60, so a page 3 exists; with Total 50
    /// it does not.
    /// </summary>
    private bool HasNextLogPage => _logs is not null && _logPage * LogPageSize < _logs.Total;

    private static string Count(long value) => value.ToString("N0", CultureInfo.CurrentCulture);

    private static string Ms(double value) => value.ToString("N1", CultureInfo.CurrentCulture) + " ms";

    /// <summary>
    /// Converted to the browser's local zone, always with day before month whatever the culture.
    /// </summary>
    private static string Time(DateTimeOffset value) => value.ToLocalTime().ToString("dd/MM HH:mm:ss", CultureInfo.CurrentCulture);
}
