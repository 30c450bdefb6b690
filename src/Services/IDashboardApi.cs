/*
 * Maps dashboard, widget and preset operations to HTTP verbs and paths. Widget routes nest under
 * their dashboard, so both Guids fill placeholders. Results come in Refit's ApiResponse, which
 * reports a failed status instead of throwing.
 */
using Refit;
using SendMessageManagerFrontend.DTOs;

namespace SendMessageManagerFrontend.Services;

/// <summary>
/// Refit contract for the user's dashboards and their widgets.
/// </summary>
public interface IDashboardApi
{
    [Get("/api/v1/dashboards")]
    Task<ApiResponse<List<DashboardSummaryDto>>> GetDashboardsAsync();

    [Get("/api/v1/dashboards/{id}")]
    Task<ApiResponse<DashboardDto>> GetDashboardAsync(Guid id);

    [Post("/api/v1/dashboards")]
    Task<ApiResponse<DashboardDto>> CreateDashboardAsync([Body] CreateDashboardRequest request);

    /// <summary>
    /// The update sends the same CreateDashboardRequest body as creation, just as UpdateWidgetAsync
    /// reuses CreateWidgetRequest.
    /// </summary>
    [Put("/api/v1/dashboards/{id}")]
    Task<ApiResponse<DashboardDto>> UpdateDashboardAsync(Guid id, [Body] CreateDashboardRequest request);

    [Delete("/api/v1/dashboards/{id}")]
    Task<ApiResponse<object>> DeleteDashboardAsync(Guid id);

    [Post("/api/v1/dashboards/{dashboardId}/widgets")]
    Task<ApiResponse<WidgetDto>> CreateWidgetAsync(Guid dashboardId, [Body] CreateWidgetRequest request);

    [Put("/api/v1/dashboards/{dashboardId}/widgets/{widgetId}")]
    Task<ApiResponse<WidgetDto>> UpdateWidgetAsync(Guid dashboardId, Guid widgetId, [Body] CreateWidgetRequest request);

    [Delete("/api/v1/dashboards/{dashboardId}/widgets/{widgetId}")]
    Task<ApiResponse<object>> DeleteWidgetAsync(Guid dashboardId, Guid widgetId);

    /// <summary>
    /// Reads a widget's data with a POST that sends no body, only the two ids in the path.
    /// </summary>
    [Post("/api/v1/dashboards/{dashboardId}/widgets/{widgetId}/data")]
    Task<ApiResponse<WidgetDataResult>> GetWidgetDataAsync(Guid dashboardId, Guid widgetId);

    [Get("/api/v1/dashboards/presets")]
    Task<ApiResponse<List<DashboardPresetDto>>> GetPresetsAsync();
}
