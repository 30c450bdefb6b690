/*
 * Holds one push broadcast's schedule link, message text, timing, status and message progress
 * counts, which can be set property by property or all at once through the full constructor.
 */
namespace SendMessageManagerFrontend.DTOs;

public class PushBroadcastDto
{
    public Guid Id { get; set; }
    public Guid ScheduleId { get; set; }
    public string ScheduleName { get; set; } = string.Empty;
    public string MessageContent { get; set; } = string.Empty;
    public DateTime CreatedAt { get; set; }
    public DateTime ScheduledAt { get; set; }
    public BroadcastStatus Status { get; set; }
    public string? CancellationSource { get; set; }
    public int TotalMessages { get; set; }
    public int ProcessedMessages { get; set; }

    /// <summary>
    /// Leaves both strings empty, CancellationSource null and the Guid, DateTime and count fields
    /// at their defaults until callers set them.
    /// </summary>
    public PushBroadcastDto()
    {
    }

    /// <summary>
    /// Copies each argument unchanged with no null or range check, so a null scheduleName replaces
    /// the empty default.
    /// </summary>
    public PushBroadcastDto(
        Guid id,
        Guid scheduleId,
        string scheduleName,
        string messageContent,
        DateTime createdAt,
        DateTime scheduledAt,
        BroadcastStatus status,
        string? cancellationSource,
        int totalMessages,
        int processedMessages)
    {
        Id = id;
        ScheduleId = scheduleId;
        ScheduleName = scheduleName;
        MessageContent = messageContent;
        CreatedAt = createdAt;
        ScheduledAt = scheduledAt;
        Status = status;
        CancellationSource = cancellationSource;
        TotalMessages = totalMessages;
        ProcessedMessages = processedMessages;
    }
}
