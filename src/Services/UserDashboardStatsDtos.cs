/*
 * Immutable positional records that carry dashboard statistics, per-day usage and the result of
 * adding contacts; they hold data only and compare by value.
 */
using System;
using System.Collections.Generic;

namespace SendMessageManagerFrontend.Services;

/// <summary>
/// Callers must pass these positional parameters in the declared order, so inserting a field shifts
/// every positional argument after it.
/// </summary>
public record UserDashboardStatsDto(
    List<StatusCount> ByStatus,
    int TodaySent, int TodayRead, double TodayReadPercentage,
    int ReadCount, double ReadPercentage,
    int DeliveredCount, double DeliveredPercentage,
    int TotalContacts, int TotalContactGroups, int TotalGroups, int ActiveSchedules,
    int SentLast7Days, int ReadLast7Days,
    int SentThisMonth, int ReadThisMonth,
    int SentLast31Days, int ReadLast31Days,
    double BandwidthTodayMb, double BandwidthLast7DaysMb, double BandwidthThisMonthMb, double BandwidthLast31DaysMb,
    long QuotaBytesUsed, long QuotaBytesLimit, string QuotaPlanName);
public record UserDailyUsageDto(
    DateTime Date,
    int MessagesSent,
    int UniqueContacts,
    int UniqueGroups,
    int ContactGroupMembers,
    long MessageBytesSent,
    long TotalBytesSent);

/// <summary>
/// Wraps a single count so callers get a named value instead of a bare int.
/// </summary>
public record AddContactsResult(int Added);
