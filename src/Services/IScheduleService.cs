/*
 * Declares schedule operations with plain results: a nullable page, nullable schedules from create
 * and duplicate, a list of active push broadcasts, and booleans elsewhere.
 */
using SendMessageManagerFrontend.DTOs;

namespace SendMessageManagerFrontend.Services;

public interface IScheduleService
{
    /// <summary>
    /// isActive and search default to null, and paging to page 1 of 20.
    /// </summary>
    Task<PagedResultDto<ScheduleDto>?> GetSchedulesAsync(bool? isActive = null, string? search = null, int page = 1, int pageSize = 20);
    Task<ScheduleDto?> CreateScheduleAsync(CreateScheduleDto dto);
    Task<bool> UpdateScheduleAsync(Guid id, UpdateScheduleDto dto);
    Task<bool> DeleteScheduleAsync(Guid id);
    Task<bool> ToggleScheduleAsync(Guid id);
    Task<ScheduleDto?> DuplicateScheduleAsync(Guid id);
    Task<List<PushBroadcastDto>> GetActivePushBroadcastsAsync();
    Task<bool> CancelPushBroadcastAsync(Guid broadcastId);
}
