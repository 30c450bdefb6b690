/*
 * One page of messages, with totals and an optional continuation cursor.
 */
namespace SendMessageManagerFrontend.DTOs;

public record MessageListDto(
    List<MessageDto> Messages,
    int TotalCount,
    int Page,
    int PageSize,
    string? NextCursor);
