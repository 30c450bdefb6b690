/*
 * Immutable record for one message: recipient, content, type, status, direction, lifecycle
 * timestamps and attachment. The trailing parameters have defaults, so callers may omit them.
 */
namespace SendMessageManagerFrontend.DTOs;

public record MessageDto(
    Guid Id,
    string To,
    string Content,
    MessageType MessageType,
    MessageStatus Status,
    MessageDirection Direction,
    DateTime? ScheduledAt,
    DateTime? SentAt,
    DateTime? DeliveredAt,
    string? ErrorMessage,
    AttachmentDto? Attachment,
    long MessageSizeBytes,
    Guid? ResentFromId = null,
    bool HasBeenResent = false,
    string? ContactName = null,
    bool HasSuccessfulResend = false,
    MessageSource Source = MessageSource.Manual);
