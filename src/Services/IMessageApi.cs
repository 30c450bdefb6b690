/*
 * Declares a Refit client for the message endpoints: paged and filtered listing, fetching one
 * message, stats, daily usage, and single, resend and bulk sends. Each call returns an ApiResponse
 * wrapper around the DTO.
 */
using System.Net.Http.Json;
using Refit;
using SendMessageManagerFrontend.DTOs;

namespace SendMessageManagerFrontend.Services
{
    public interface IMessageApi
    {
        /// <summary>
        /// Parameters not in the route become query keys named exactly as written, so the end date
        /// is sent as toDate, not to; null filters are left out of the query.
        /// </summary>
        [Get("/api/v1/messages")]
        Task<ApiResponse<MessageListDto>> GetMessagesAsync(
            int page = 1,
            int pageSize = 20,
            MessageStatus? status = null,
            MessageDirection? direction = null,
            DateTime? from = null,
            DateTime? toDate = null,
            string? cursor = null,
            string? sortBy = null,
            string? sortDirection = null);

        [Get("/api/v1/messages/{id}")]
        Task<ApiResponse<MessageDto>> GetMessageAsync(Guid id);

        [Get("/api/v1/messages/stats")]
        Task<ApiResponse<MessageStats>> GetStatsAsync();

        [Get("/api/v1/messages/daily-usage")]
        Task<ApiResponse<UserDailyUsageDto>> GetDailyUsageAsync();

        [Post("/api/v1/messages/send")]
        Task<ApiResponse<MessageDto>> SendMessageAsync(SendMessageDto dto);

        /// <summary>
        /// Resend sends no body; the message is chosen only by the Guid in the route.
        /// </summary>
        [Post("/api/v1/messages/{id}/resend")]
        Task<ApiResponse<MessageDto>> ResendMessageAsync(Guid id);

        /// <summary>
        /// The single send above also posts its DTO as the body, by Refit's default for a complex
        /// parameter.
        /// </summary>
        [Post("/api/v1/messages/send-bulk")]
        Task<ApiResponse<BulkSendResult>> SendBulkMessageAsync([Body] SendBulkMessageDto dto);
    }
}
