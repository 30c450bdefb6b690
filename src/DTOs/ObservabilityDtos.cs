/*
 * Read-only shapes for operational dashboards: per-instance HTTP counters, log summaries, access
 * metrics, database health and Postgres scale assessments. Each class exposes init-only
 * properties, so its values are fixed once the object is built. Dashboard classes nest lists of
 * smaller row types, such as timeline buckets, top entries and breakdowns. Strings start empty and
 * lists start as empty collections, so those properties hold no null unless one is assigned; only
 * the types declared nullable are meant to carry null.
 */
namespace SendMessageManagerFrontend.DTOs;

/// <summary>
/// Counters for one instance as of CollectedAt, with StartedAt as its start time; HttpSeries breaks
/// the requests down by path and status code.
/// </summary>
public sealed class InstanceObservabilityDto
{
    public string Version { get; init; } = string.Empty;
    public string Environment { get; init; } = string.Empty;
    public DateTimeOffset StartedAt { get; init; }
    public DateTimeOffset CollectedAt { get; init; }
    public long InFlightRequests { get; init; }
    public long TotalRequests { get; init; }
    public long ErrorRequests { get; init; }
    public List<HttpObservabilitySeriesDto> HttpSeries { get; init; } = [];
}

/// <summary>
/// One row per pair of Path and StatusCode; durations are doubles here, unlike the decimal averages
/// in the access-metric types.
/// </summary>
public sealed class HttpObservabilitySeriesDto
{
    public string Path { get; init; } = string.Empty;
    public int StatusCode { get; init; }
    public long RequestCount { get; init; }
    public long ErrorCount { get; init; }
    public double AverageDurationMs { get; init; }
    public double MaxDurationMs { get; init; }
}

/// <summary>
/// Log summary for the window From to To; Bucket is a text label for the timeline grouping, while
/// each timeline row carries its bucket as a timestamp.
/// </summary>
public sealed class OperationalLogDashboardDto
{
    public DateTimeOffset From { get; init; }
    public DateTimeOffset To { get; init; }
    public string Bucket { get; init; } = string.Empty;
    public long Total { get; init; }
    public long WarningCount { get; init; }
    public long ErrorCount { get; init; }
    public List<OperationalLogTimelineDto> Timeline { get; init; } = [];
    public List<OperationalLogIssueDto> TopIssues { get; init; } = [];
    public List<OperationalLogEntryDto> Recent { get; init; } = [];
}

public sealed class OperationalLogTimelineDto
{
    public DateTimeOffset Bucket { get; init; }
    public long Total { get; init; }
    public long Warnings { get; init; }
    public long Errors { get; init; }
}

/// <summary>
/// Issue keyed by Fingerprint, the same field each OperationalLogEntryDto carries, with an
/// occurrence count and the latest time seen.
/// </summary>
public sealed class OperationalLogIssueDto
{
    public string Fingerprint { get; init; } = string.Empty;
    public string Level { get; init; } = string.Empty;
    public string Category { get; init; } = string.Empty;
    public string Message { get; init; } = string.Empty;
    public long Occurrences { get; init; }
    public DateTimeOffset LastOccurredAt { get; init; }
}

/// <summary>
/// A single log record; the exception and trace fields default to empty strings rather than null,
/// so checks for absence should test for empty text.
/// </summary>
public sealed class OperationalLogEntryDto
{
    public long Id { get; init; }
    public DateTimeOffset OccurredAt { get; init; }
    public string Environment { get; init; } = string.Empty;
    public string Service { get; init; } = string.Empty;
    public string Level { get; init; } = string.Empty;
    public string Category { get; init; } = string.Empty;
    public int EventId { get; init; }
    public string EventName { get; init; } = string.Empty;
    public string Message { get; init; } = string.Empty;
    public string ExceptionType { get; init; } = string.Empty;
    public string ExceptionMessage { get; init; } = string.Empty;
    public string StackTrace { get; init; } = string.Empty;
    public string Fingerprint { get; init; } = string.Empty;
    public string TraceId { get; init; } = string.Empty;
}

/// <summary>
/// Access summary over From to To; success, client-error and server-error counts are separate
/// totals, and StatusBreakdown gives requests per individual status code.
/// </summary>
public sealed class AccessMetricsDashboardDto
{
    public DateTimeOffset From { get; init; }
    public DateTimeOffset To { get; init; }
    public string Bucket { get; init; } = string.Empty;
    public long TotalRequests { get; init; }
    public long UniqueVisitors { get; init; }
    public long SuccessRequests { get; init; }
    public long ClientErrorRequests { get; init; }
    public long ServerErrorRequests { get; init; }
    /// <summary>
    /// The average is decimal, while MaxDurationMs is a whole-millisecond long.
    /// </summary>
    public decimal AverageDurationMs { get; init; }
    public long MaxDurationMs { get; init; }
    public List<AccessMetricTimelineDto> Timeline { get; init; } = [];
    public List<AccessMetricRouteDto> TopRoutes { get; init; } = [];
    public List<AccessMetricStatusDto> StatusBreakdown { get; init; } = [];
}

public sealed class AccessMetricTimelineDto
{
    public DateTimeOffset Bucket { get; init; }
    public long Requests { get; init; }
    public long Errors { get; init; }
    public decimal AverageDurationMs { get; init; }
}

public sealed class AccessMetricRouteDto
{
    public string Route { get; init; } = string.Empty;
    public long Requests { get; init; }
    public long Errors { get; init; }
    public decimal AverageDurationMs { get; init; }
}

public sealed class AccessMetricStatusDto
{
    public int StatusCode { get; init; }
    public long Requests { get; init; }
}

/// <summary>
/// Database snapshot at GeneratedAt: total size, per-table sizes, connection counts by state,
/// maintenance times, top queries and the current role's privileges.
/// </summary>
public sealed class DatabaseHealthDto
{
    public DateTimeOffset GeneratedAt { get; init; }
    public long DatabaseSizeBytes { get; init; }
    /// <summary>
    /// Refers to the PostgreSQL pg_stat_statements extension, the usual source of per-query
    /// statistics like those in TopQueries.
    /// </summary>
    public bool PgStatStatementsEnabled { get; init; }
    public List<DatabaseTableSizeDto> Tables { get; init; } = [];
    public List<DatabaseConnectionDto> Connections { get; init; } = [];
    public List<DatabaseMaintenanceDto> Maintenance { get; init; } = [];
    public List<DatabaseQueryStatDto> TopQueries { get; init; } = [];
    /// <summary>
    /// Starts as an empty role object, so the property is not null even when no role data is
    /// supplied.
    /// </summary>
    public DatabaseRoleDto CurrentRole { get; init; } = new();
}

public sealed class DatabaseTableSizeDto
{
    public string TableName { get; init; } = string.Empty;
    public long TotalBytes { get; init; }
    public long TableBytes { get; init; }
    public long IndexBytes { get; init; }
    public long EstimatedRows { get; init; }
}

public sealed class DatabaseConnectionDto
{
    public string State { get; init; } = string.Empty;
    public int Count { get; init; }
}

/// <summary>
/// Each vacuum and analyze timestamp is nullable, and null means no time is recorded for that
/// table.
/// </summary>
public sealed class DatabaseMaintenanceDto
{
    public string TableName { get; init; } = string.Empty;
    public long LiveRows { get; init; }
    public long DeadRows { get; init; }
    public DateTimeOffset? LastVacuum { get; init; }
    public DateTimeOffset? LastAutovacuum { get; init; }
    public DateTimeOffset? LastAnalyze { get; init; }
    public DateTimeOffset? LastAutoanalyze { get; init; }
}

/// <summary>
/// Times are decimal milliseconds, given both as a total and as a mean; Query holds the statement
/// text as a plain string.
/// </summary>
public sealed class DatabaseQueryStatDto
{
    public long Calls { get; init; }
    public decimal TotalExecTimeMs { get; init; }
    public decimal MeanExecTimeMs { get; init; }
    public string Query { get; init; } = string.Empty;
}

public sealed class DatabaseRoleDto
{
    public string RoleName { get; init; } = string.Empty;
    public bool IsSuperuser { get; init; }
    public bool CanCreateDb { get; init; }
    public bool CanCreateRole { get; init; }
    public bool CanReplicate { get; init; }
}

/// <summary>
/// One assessment captured at CapturedAt: measured size and active connections, set beside the
/// PartitionThresholdBytes and PoolerThresholdConnections limits and a recommendation text for
/// each.
/// </summary>
public sealed class PostgresScaleAssessmentDto
{
    public DateTimeOffset CapturedAt { get; init; }
    public long DatabaseSizeBytes { get; init; }
    public string LargestTableName { get; init; } = string.Empty;
    public long LargestTableBytes { get; init; }
    public int ActiveConnections { get; init; }
    public long PartitionThresholdBytes { get; init; }
    public int PoolerThresholdConnections { get; init; }
    public string PartitioningRecommendation { get; init; } = string.Empty;
    public string PoolerRecommendation { get; init; } = string.Empty;
    public string Source { get; init; } = string.Empty;
}

/// <summary>
/// Latest may be null, while History starts as an empty list, so only Latest needs a null check.
/// </summary>
public sealed class DatabaseScaleDashboardDto
{
    public PostgresScaleAssessmentDto? Latest { get; init; }
    public List<PostgresScaleAssessmentDto> History { get; init; } = [];
}
