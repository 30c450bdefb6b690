/*
 * Declares a record for one user message and a per-day summary that pairs that day's messages with
 * status counts and a byte total.
 */
using Refit;

namespace SendMessageManagerFrontend.Services;

/// <summary>
/// Content, SentAt, DeliveredAt and ErrorMessage are nullable, so consumers must handle their
/// absence.
/// </summary>
public record UserMessageDto(
    Guid Id,
    string To,
    string? Content,
    string MessageType,
    string Status,
    DateTime? SentAt,
    DateTime? DeliveredAt,
    string? ErrorMessage,
    long MessageSizeBytes
);

public record UserMessagesByDayDto(
    DateTime Date,
    int SentCount,
    int FailedCount,
    int PendingCount,
    int DeliveredCount,
    long TotalBytes,
    List<UserMessageDto> Messages
);
