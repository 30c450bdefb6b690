/*
 * Declares message listing with paging, filters and sorting, a stats read and a bulk send, all
 * with nullable or boolean results.
 */
using SendMessageManagerFrontend.DTOs;

namespace SendMessageManagerFrontend.Services;

public interface IMessageService
{
    /// <summary>
    /// Every filter defaults to null and the list to page 1 of 20.
    /// </summary>
    Task<MessageListDto?> GetMessagesAsync(
        int page = 1,
        int pageSize = 20,
        MessageStatus? status = null,
        MessageDirection? direction = null,
        DateTime? from = null,
        DateTime? toDate = null,
        string? cursor = null,
        string? sortBy = null,
        string? sortDirection = null);
    Task<MessageStats?> GetStatsAsync();
    /// <summary>
    /// Sends one text to a list of contact strings; messageType defaults to Text, and the
    /// attachment and clientRequestId are optional.
    /// </summary>
    Task<bool> SendBulkMessageAsync(
        List<string> contacts,
        string message,
        MessageType messageType = MessageType.Text,
        Guid? attachmentId = null,
        string? clientRequestId = null);
}
