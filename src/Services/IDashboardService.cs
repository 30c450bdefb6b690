/*
 * Declares the dashboard operations of IDashboardApi with plain results instead of Refit
 * responses: lists, nullable dashboards, widgets and widget data, and booleans from the two
 * deletes.
 */
using SendMessageManagerFrontend.DTOs;

namespace SendMessageManagerFrontend.Services;

public interface IDashboardService
{
    Task<List<DashboardSummaryDto>> GetDashboardsAsync();
    Task<DashboardDto?> GetDashboardAsync(Guid id);
    Task<DashboardDto?> CreateDashboardAsync(CreateDashboardRequest request);
    Task<DashboardDto?> UpdateDashboardAsync(Guid id, CreateDashboardRequest request);
    Task<bool> DeleteDashboardAsync(Guid id);
    Task<WidgetDto?> CreateWidgetAsync(Guid dashboardId, CreateWidgetRequest request);
    Task<WidgetDto?> UpdateWidgetAsync(Guid dashboardId, Guid widgetId, CreateWidgetRequest request);
    Task<bool> DeleteWidgetAsync(Guid dashboardId, Guid widgetId);
    /// <summary>
    /// Takes both ids, matching the API's nested widget path.
    /// </summary>
    Task<WidgetDataResult?> GetWidgetDataAsync(Guid dashboardId, Guid widgetId);
    Task<List<DashboardPresetDto>> GetPresetsAsync();
}
