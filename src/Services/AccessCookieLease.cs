namespace SendMessageManagerFrontend.Services;

/// <summary>
/// Represents the timestamps associated with an access cookie so callers can determine when it expires.
/// </summary>
public sealed record AccessCookieLease(DateTimeOffset RecordedAt, DateTimeOffset ExpiresAt);
