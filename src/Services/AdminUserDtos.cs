namespace SendMessageManagerFrontend.Services;

/// <summary>
/// Admin user data for listing
/// </summary>
public record AdminUserDto(
    Guid Id,
    string Name,
    string Email,
    string? PhoneNumber,
    bool IsActive,
    bool IsBanned,
    string Role,
    bool IsSuperAdmin,
    HashSet<string> Roles,
    int ActiveWhatsAppSessions,
    int TotalMessages,
    DateTime? LastLoginAt,
    DateTime CreatedAt
);

/// <summary>
/// Proxy failure alert status from server-side monitoring
/// </summary>
public record ProxyFailureAlertDto(
    int FailedMessagesLastMinute,
    int TotalMessagesSent10Min,
    int TotalFailures10Min,
    int ProxiesWithFailures,
    int ProxiesTested,
    int ProxiesConfirmedFailed,
    int ProxiesRecovered,
    DateTime Timestamp
);
