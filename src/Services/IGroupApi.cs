using Refit;
using SendMessageManagerFrontend.DTOs;

namespace SendMessageManagerFrontend.Services;

/// <summary>
/// Refit contract for the WhatsApp groups of the user's session.
/// </summary>
public interface IGroupApi
{
    [Get("/api/v1/groups")]
    Task<ApiResponse<PagedResultDto<WhatsAppGroupDto>>> GetGroupsAsync(int page, int pageSize);

    [Post("/api/v1/groups/sync")]
    Task<ApiResponse<SyncGroupsResult>> SyncGroupsAsync();

    [Delete("/api/v1/groups/{id}")]
    Task<ApiResponse<object>> DeleteGroupAsync(Guid id);

    [Get("/api/v1/groups/{id}/participants")]
    Task<ApiResponse<List<GroupParticipantDto>>> GetParticipantsAsync(Guid id);
}
