/*
 * Wraps IMessageApi and turns Refit responses into simple results. The query methods return the
 * body, or null when the status is not successful. SendBulkMessageAsync returns only whether the
 * request succeeded, and it fills in request fields the caller does not supply.
 */
using SendMessageManagerFrontend.DTOs;

namespace SendMessageManagerFrontend.Services;

public class MessageService : IMessageService
{
    private readonly IMessageApi _messageApi;

    public MessageService(IMessageApi messageApi)
    {
        _messageApi = messageApi;
    }

    public async Task<MessageListDto?> GetMessagesAsync(
        int page = 1,
        int pageSize = 20,
        MessageStatus? status = null,
        MessageDirection? direction = null,
        DateTime? from = null,
        DateTime? toDate = null,
        string? cursor = null,
        string? sortBy = null,
        string? sortDirection = null)
    {
        var response = await _messageApi.GetMessagesAsync(page, pageSize, status, direction, from, toDate, cursor, sortBy, sortDirection);
        return response.IsSuccessStatusCode ? response.Content : null;
    }

    public async Task<MessageStats?> GetStatsAsync()
    {
        var response = await _messageApi.GetStatsAsync();
        return response.IsSuccessStatusCode ? response.Content : null;
    }

    public async Task<bool> SendBulkMessageAsync(
        List<string> contacts,
        string message,
        MessageType messageType = MessageType.Text,
        Guid? attachmentId = null,
        string? clientRequestId = null)
    {
        // A null or blank clientRequestId is replaced by a fresh GUID in "N" form (32 hex digits,
        // no hyphens). Otherwise the id is trimmed, so "  abc " is sent as "abc", and calls that
        // pass the same id send the same value. The fixed 5000 is passed on unchanged.
        var dto = new SendBulkMessageDto(
            contacts,
            message,
            messageType,
            attachmentId,
            5000,
            string.IsNullOrWhiteSpace(clientRequestId) ? Guid.NewGuid().ToString("N") : clientRequestId.Trim());
        var response = await _messageApi.SendBulkMessageAsync(dto);
        return response.IsSuccessStatusCode;
    }
}
