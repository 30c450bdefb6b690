/*
 * Immutable records carry admin data between layers: daily message counts, user summaries, a
 * user-management request, a user's login state, and background job and queue figures. They hold
 * data only, with no behaviour or validation.
 */
using System;

namespace SendMessageManagerFrontend.DTOs;

/// <summary>
/// As records, two instances with equal property values compare equal, and init-only setters fix
/// values once the object is built.
/// </summary>
public record MessageStatsByDayDto
{
    public DateTime Date { get; init; }
    public int SentCount { get; init; }
    public int FailedCount { get; init; }
    public int WithAttachmentCount { get; init; }
}

public record UserSummaryDto
{
    public Guid Id { get; init; }
    public string Name { get; init; } = string.Empty;
    public string Email { get; init; } = string.Empty;
    public string PhoneNumber { get; init; } = string.Empty;
    public bool IsActive { get; init; }
    public bool IsBanned { get; init; }
    /// <summary>
    /// Role falls back to "user" when it is not set, while other strings default to empty rather
    /// than null.
    /// </summary>
    public string Role { get; init; } = "user";
    public bool IsSuperAdmin { get; init; }
    public int ActiveWhatsAppSessions { get; init; }
    public int TotalMessages { get; init; }
    /// <summary>
    /// Null means no login time is recorded.
    /// </summary>
    public DateTime? LastLoginAt { get; init; }
    public DateTime CreatedAt { get; init; }
}

public record UserManagementDto
{
    public Guid UserId { get; init; }
    /// <summary>
    /// Action is a free string that is empty unless set.
    /// </summary>
    public string Action { get; init; } = string.Empty;
    public bool ForceDisconnectWhatsapp { get; init; }
    public bool DeleteAllData { get; init; }
}

public record UserSessionDto
{
    public Guid UserId { get; init; }
    public string UserEmail { get; init; } = string.Empty;
    public bool IsLoggedIn { get; init; }
}

public record HangfireJobDto
{
    public string Id { get; init; } = string.Empty;
    public string Method { get; init; } = string.Empty;
    public string Arguments { get; init; } = string.Empty;
    /// <summary>
    /// Both timestamps are nullable, so a job may carry either, both or neither.
    /// </summary>
    public DateTime? EnqueuedAt { get; init; }
    public DateTime? ScheduledAt { get; init; }
    public string Status { get; init; } = string.Empty;
}

public record HangfireQueueSummaryDto
{
    /// <summary>
    /// These counts are long, unlike the int counts in the message and user records.
    /// </summary>
    public long EnqueuedCount { get; init; }
    public long ScheduledCount { get; init; }
    public long ProcessingCount { get; init; }
    public long FailedCount { get; init; }
}
