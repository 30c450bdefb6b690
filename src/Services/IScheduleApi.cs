/*
 * Maps schedule operations to routes under /api/v1/schedules, with the push-broadcast calls under
 * its fixed push segment. Each result is wrapped in Refit's ApiResponse, so a failed status is
 * returned rather than thrown.
 */
using Refit;
using SendMessageManagerFrontend.DTOs;

namespace SendMessageManagerFrontend.Services;

/// <summary>
/// Refit contract for schedules and their push broadcasts.
/// </summary>
public interface IScheduleApi
{
    /// <summary>
    /// Refit sends the parameters with no route placeholder as query-string entries and leaves out
    /// the null ones, so an unset isActive or search filter is not sent.
    /// </summary>
    [Get("/api/v1/schedules")]
    Task<ApiResponse<PagedResultDto<ScheduleDto>>> GetSchedulesAsync(bool? isActive, string? search, int page, int pageSize);

    [Get("/api/v1/schedules/{id}")]
    Task<ApiResponse<ScheduleDto>> GetScheduleAsync(Guid id);

    [Post("/api/v1/schedules")]
    Task<ApiResponse<ScheduleDto>> CreateScheduleAsync([Body] CreateScheduleDto dto);

    [Put("/api/v1/schedules/{id}")]
    Task<ApiResponse<ScheduleDto>> UpdateScheduleAsync(Guid id, [Body] UpdateScheduleDto dto);

    [Delete("/api/v1/schedules/{id}")]
    Task<ApiResponse<object>> DeleteScheduleAsync(Guid id);

    [Post("/api/v1/schedules/{id}/toggle")]
    Task<ApiResponse<ToggleResult>> ToggleScheduleAsync(Guid id);

    [Post("/api/v1/schedules/{id}/duplicate")]
    Task<ApiResponse<ScheduleDto>> DuplicateScheduleAsync(Guid id);

    /// <summary>
    /// The body is a bare JSON array of contact ids, not a wrapping object.
    /// </summary>
    [Post("/api/v1/schedules/{id}/contacts")]
    Task<ApiResponse<AddContactsResult>> AddContactsToScheduleAsync(Guid id, [Body] List<Guid> contactIds);

    [Delete("/api/v1/schedules/{id}/contacts/{contactId}")]
    Task<ApiResponse<object?>> RemoveContactFromScheduleAsync(Guid id, Guid contactId);

    [Get("/api/v1/schedules/push/active")]
    Task<ApiResponse<List<PushBroadcastDto>>> GetActivePushBroadcastsAsync();

    /// <summary>
    /// Cancels by broadcast id, not by schedule id, with a POST that sends no body.
    /// </summary>
    [Post("/api/v1/schedules/push/cancel/{broadcastId}")]
    Task<ApiResponse<object?>> CancelPushBroadcastAsync(Guid broadcastId);
}
