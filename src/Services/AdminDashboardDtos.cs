/*
 * Declares positional records for an admin dashboard: counts, byte totals and a proxy flag with
 * per-proxy and per-user lists, plus per-day message stats and a proxy toggle body.
 */
using SendMessageManagerFrontend.DTOs;

namespace SendMessageManagerFrontend.Services;

/// <summary>
/// Byte totals are long because cumulative traffic can pass the int range.
/// </summary>
public record AdminDashboardDto(
    int ActiveWhatsappSessions,
    int InactiveWhatsappSessions,
    int MessagesToday,
    int MessagesLast7Days,
    int ErrorMessagesToday,
    int MessagesWithAttachment,
    int MessagesWithLink,
    int TotalUsers,
    int AdminUsers,
    int BannedUsers,
    bool ProxyEnabled,
    int TotalProxiesInPool,
    long TotalBytesSentToday,
    long TotalBytesSent,
    List<ProxyAssignmentDto> ProxyAssignments,
    List<UserTrafficDto> UserTrafficToday);

public record ProxyAssignmentDto(string ProxyAddress, int InstanceCount);
public record MessageStatsByDayDto(DateTime Date, int SentCount, int FailedCount, int WithAttachmentCount);
public record ProxyToggleRequest(bool Enabled);
