/*
 * Turns each IDashboardApi response into a plain result for callers, so no status code or error
 * body reaches them. Each method passes its arguments to the matching API call and checks only
 * IsSuccessStatusCode. A failure becomes null for single dashboards or widgets, false for deletes,
 * and an empty list for collections. The only state is the injected client reference.
 */
using SendMessageManagerFrontend.DTOs;

namespace SendMessageManagerFrontend.Services;

public class DashboardService : IDashboardService
{
    private readonly IDashboardApi _api;

    public DashboardService(IDashboardApi api)
    {
        _api = api;
    }

    public async Task<List<DashboardSummaryDto>> GetDashboardsAsync()
    {
        var resp = await _api.GetDashboardsAsync();
        // A success with a null body also gives an empty list, so callers can loop without a null
        // check.
        return resp.IsSuccessStatusCode ? resp.Content ?? new() : new();
    }

    public async Task<DashboardDto?> GetDashboardAsync(Guid id)
    {
        var resp = await _api.GetDashboardAsync(id);
        // A failed call, such as 404 for an unknown id, returns null, and so does a success with
        // no body.
        return resp.IsSuccessStatusCode ? resp.Content : null;
    }

    public async Task<DashboardDto?> CreateDashboardAsync(CreateDashboardRequest request)
    {
        var resp = await _api.CreateDashboardAsync(request);
        return resp.IsSuccessStatusCode ? resp.Content : null;
    }

    public async Task<DashboardDto?> UpdateDashboardAsync(Guid id, CreateDashboardRequest request)
    {
        var resp = await _api.UpdateDashboardAsync(id, request);
        return resp.IsSuccessStatusCode ? resp.Content : null;
    }

    public async Task<bool> DeleteDashboardAsync(Guid id)
    {
        var resp = await _api.DeleteDashboardAsync(id);
        // Only the status matters here, and any response body is ignored.
        return resp.IsSuccessStatusCode;
    }

    public async Task<WidgetDto?> CreateWidgetAsync(Guid dashboardId, CreateWidgetRequest request)
    {
        var resp = await _api.CreateWidgetAsync(dashboardId, request);
        return resp.IsSuccessStatusCode ? resp.Content : null;
    }

    public async Task<WidgetDto?> UpdateWidgetAsync(Guid dashboardId, Guid widgetId, CreateWidgetRequest request)
    {
        var resp = await _api.UpdateWidgetAsync(dashboardId, widgetId, request);
        return resp.IsSuccessStatusCode ? resp.Content : null;
    }

    public async Task<bool> DeleteWidgetAsync(Guid dashboardId, Guid widgetId)
    {
        var resp = await _api.DeleteWidgetAsync(dashboardId, widgetId);
        return resp.IsSuccessStatusCode;
    }

    public async Task<WidgetDataResult?> GetWidgetDataAsync(Guid dashboardId, Guid widgetId)
    {
        var resp = await _api.GetWidgetDataAsync(dashboardId, widgetId);
        return resp.IsSuccessStatusCode ? resp.Content : null;
    }

    public async Task<List<DashboardPresetDto>> GetPresetsAsync()
    {
        var resp = await _api.GetPresetsAsync();
        return resp.IsSuccessStatusCode ? resp.Content ?? new() : new();
    }
}
