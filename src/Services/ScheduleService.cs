/*
 * Turns IScheduleApi's Refit responses into results that pages can use without handling HTTP
 * status. Methods that return data give the body, or null on a non-success status. Command methods
 * give a bool, and the push broadcast list falls back to an empty list.
 */
using SendMessageManagerFrontend.DTOs;

namespace SendMessageManagerFrontend.Services;

public class ScheduleService : IScheduleService
{
    private readonly IScheduleApi _scheduleApi;

    public ScheduleService(IScheduleApi scheduleApi)
    {
        _scheduleApi = scheduleApi;
    }

    public async Task<PagedResultDto<ScheduleDto>?> GetSchedulesAsync(
        bool? isActive = null, string? search = null, int page = 1, int pageSize = 20)
    {
        // page and pageSize are passed through unchecked; the defaults 1 and 20 apply only when
        // the caller omits them.
        var response = await _scheduleApi.GetSchedulesAsync(isActive, search, page, pageSize);
        return response.IsSuccessStatusCode ? response.Content : null;
    }

    public async Task<ScheduleDto?> CreateScheduleAsync(CreateScheduleDto dto)
    {
        var response = await _scheduleApi.CreateScheduleAsync(dto);
        return response.IsSuccessStatusCode ? response.Content : null;
    }

    public async Task<bool> UpdateScheduleAsync(Guid id, UpdateScheduleDto dto)
    {
        var response = await _scheduleApi.UpdateScheduleAsync(id, dto);
        return response.IsSuccessStatusCode;
    }

    public async Task<bool> DeleteScheduleAsync(Guid id)
    {
        var response = await _scheduleApi.DeleteScheduleAsync(id);
        return response.IsSuccessStatusCode;
    }

    /// <summary>
    /// Only success is reported; the new active state is not read from the response.
    /// </summary>
    public async Task<bool> ToggleScheduleAsync(Guid id)
    {
        var response = await _scheduleApi.ToggleScheduleAsync(id);
        return response.IsSuccessStatusCode;
    }

    public async Task<ScheduleDto?> DuplicateScheduleAsync(Guid id)
    {
        var response = await _scheduleApi.DuplicateScheduleAsync(id);
        return response.IsSuccessStatusCode ? response.Content : null;
    }

    public async Task<List<PushBroadcastDto>> GetActivePushBroadcastsAsync()
    {
        var response = await _scheduleApi.GetActivePushBroadcastsAsync();
        // A failed request and a successful one with no body both yield an empty list, so callers
        // cannot tell a failure from having no active broadcasts.
        return response.IsSuccessStatusCode ? (response.Content ?? new List<PushBroadcastDto>()) : new List<PushBroadcastDto>();
    }

    public async Task<bool> CancelPushBroadcastAsync(Guid broadcastId)
    {
        var response = await _scheduleApi.CancelPushBroadcastAsync(broadcastId);
        return response.IsSuccessStatusCode;
    }
}
