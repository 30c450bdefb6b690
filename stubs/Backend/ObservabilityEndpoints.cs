// Stands in for the app's server: the observability figures, computed from the stand-in's own log
// of API requests; the database figures are those of the in-memory store, and the AI assistant,
// which the stand-in hasn't got, reports no attempts.
using System.Diagnostics;
using System.Text.Json;
using SendMessageManagerFrontend.DTOs;

namespace Backend;

public static class ObservabilityEndpoints
{
    /// <summary>Logs every API request once it is answered.</summary>
    public static void UseRequestLog(this WebApplication app) => app.Use(async (context, next) =>
    {
        if (!context.Request.Path.StartsWithSegments("/api"))
        {
            await next();
            return;
        }
        var store = context.RequestServices.GetRequiredService<Store>();
        var started = Stopwatch.GetTimestamp();
        Interlocked.Increment(ref store.InFlightRequests);
        try
        {
            await next();
        }
        finally
        {
            Interlocked.Decrement(ref store.InFlightRequests);
            var route = (context.GetEndpoint() as RouteEndpoint)?.RoutePattern.RawText ?? context.Request.Path.Value ?? "";
            var visitor = store.UserFor(context)?.Id.ToString() ?? context.Connection.RemoteIpAddress?.ToString() ?? "";
            store.LogRequest(new(DateTimeOffset.UtcNow, $"{context.Request.Method} {route}", context.Response.StatusCode,
                Stopwatch.GetElapsedTime(started).TotalMilliseconds, visitor));
        }
    });

    public static void MapObservability(this RouteGroupBuilder api)
    {
        var admin = api.MapGroup("/v1/admin").RequireAdmin();
        admin.MapGet("/observability", (Store store, IWebHostEnvironment env) =>
        {
            var log = Log(store);
            return new InstanceObservabilityDto
            {
                Version = typeof(Store).Assembly.GetName().Version?.ToString() ?? "",
                Environment = env.EnvironmentName,
                StartedAt = store.StartedAt,
                CollectedAt = DateTimeOffset.UtcNow,
                InFlightRequests = Interlocked.Read(ref store.InFlightRequests),
                TotalRequests = log.Count,
                ErrorRequests = log.Count(e => e.StatusCode >= 500),
                HttpSeries = log.GroupBy(e => (e.Route, e.StatusCode)).Select(g => new HttpObservabilitySeriesDto
                {
                    Path = g.Key.Route,
                    StatusCode = g.Key.StatusCode,
                    RequestCount = g.Count(),
                    ErrorCount = g.Count(e => e.StatusCode >= 500),
                    AverageDurationMs = g.Average(e => e.DurationMs),
                    MaxDurationMs = g.Max(e => e.DurationMs)
                }).OrderByDescending(s => s.RequestCount).ToList()
            };
        });

        admin.MapGet("/operational-logs", (Store store, int limit = 25, int page = 1) =>
        {
            var issues = Log(store).Select((e, i) => (Id: i + 1L, Entry: e)).Where(x => x.Entry.StatusCode >= 400).ToList();
            static string Level(RequestLogEntry e) => e.StatusCode >= 500 ? "Error" : "Warning";
            return new OperationalLogDashboardDto
            {
                From = issues.Count > 0 ? issues[0].Entry.At : store.StartedAt,
                To = DateTimeOffset.UtcNow,
                Bucket = "hour",
                Total = issues.Count,
                WarningCount = issues.Count(x => x.Entry.StatusCode < 500),
                ErrorCount = issues.Count(x => x.Entry.StatusCode >= 500),
                Timeline = issues.GroupBy(x => Hour(x.Entry.At)).Select(g => new OperationalLogTimelineDto
                {
                    Bucket = g.Key,
                    Total = g.Count(),
                    Warnings = g.Count(x => x.Entry.StatusCode < 500),
                    Errors = g.Count(x => x.Entry.StatusCode >= 500)
                }).ToList(),
                TopIssues = issues.GroupBy(x => $"{x.Entry.Route} {x.Entry.StatusCode}").Select(g => new OperationalLogIssueDto
                {
                    Fingerprint = g.Key,
                    Level = Level(g.First().Entry),
                    Category = g.First().Entry.Route,
                    Message = Message(g.First().Entry),
                    Occurrences = g.Count(),
                    LastOccurredAt = g.Max(x => x.Entry.At)
                }).OrderByDescending(i => i.Occurrences).Take(10).ToList(),
                Recent = issues.AsEnumerable().Reverse().Skip((Math.Max(page, 1) - 1) * limit).Take(limit).Select(x => new OperationalLogEntryDto
                {
                    Id = x.Id,
                    OccurredAt = x.Entry.At,
                    Environment = "stand-in",
                    Service = "api",
                    Level = Level(x.Entry),
                    Category = x.Entry.Route,
                    EventId = x.Entry.StatusCode,
                    EventName = "HttpResponse",
                    Message = Message(x.Entry),
                    Fingerprint = $"{x.Entry.Route} {x.Entry.StatusCode}"
                }).ToList()
            };
        });

        admin.MapGet("/access-metrics", (Store store, int limit = 12) =>
        {
            var log = Log(store);
            return new AccessMetricsDashboardDto
            {
                From = log.Count > 0 ? log[0].At : store.StartedAt,
                To = DateTimeOffset.UtcNow,
                Bucket = "hour",
                TotalRequests = log.Count,
                UniqueVisitors = log.Select(e => e.Visitor).Distinct().Count(),
                SuccessRequests = log.Count(e => e.StatusCode < 400),
                ClientErrorRequests = log.Count(e => e.StatusCode is >= 400 and < 500),
                ServerErrorRequests = log.Count(e => e.StatusCode >= 500),
                AverageDurationMs = log.Count > 0 ? (decimal)log.Average(e => e.DurationMs) : 0,
                MaxDurationMs = log.Count > 0 ? (long)log.Max(e => e.DurationMs) : 0,
                Timeline = log.GroupBy(e => Hour(e.At)).TakeLast(limit).Select(g => new AccessMetricTimelineDto
                {
                    Bucket = g.Key,
                    Requests = g.Count(),
                    Errors = g.Count(e => e.StatusCode >= 400),
                    AverageDurationMs = (decimal)g.Average(e => e.DurationMs)
                }).ToList(),
                TopRoutes = log.GroupBy(e => e.Route).Select(g => new AccessMetricRouteDto
                {
                    Route = g.Key,
                    Requests = g.Count(),
                    Errors = g.Count(e => e.StatusCode >= 400),
                    AverageDurationMs = (decimal)g.Average(e => e.DurationMs)
                }).OrderByDescending(r => r.Requests).Take(limit).ToList(),
                StatusBreakdown = log.GroupBy(e => e.StatusCode).OrderBy(g => g.Key)
                    .Select(g => new AccessMetricStatusDto { StatusCode = g.Key, Requests = g.Count() }).ToList()
            };
        });

        admin.MapGet("/database-health", (Store store) => Health(store));

        admin.MapGet("/database-scale", (Store store, int days = 30) =>
        {
            var health = Health(store);
            var largest = health.Tables.MaxBy(t => t.TotalBytes)!;
            var latest = new PostgresScaleAssessmentDto
            {
                CapturedAt = health.GeneratedAt,
                DatabaseSizeBytes = health.DatabaseSizeBytes,
                LargestTableName = largest.TableName,
                LargestTableBytes = largest.TotalBytes,
                ActiveConnections = health.Connections.Sum(c => c.Count),
                PartitionThresholdBytes = 10L << 30,
                PoolerThresholdConnections = 100,
                PartitioningRecommendation = "Not needed",
                PoolerRecommendation = "Not needed",
                Source = "stand-in"
            };
            return new DatabaseScaleDashboardDto { Latest = latest, History = [latest] };
        });

        admin.MapGet("/assistant-health", () => new[] { "system", "appointment" }.Select(scope =>
            new AssistantHealthDto(scope, "insufficient_data", 15, 0, 0, 0, 0, 0, 0, 0, 0, 0, null, [])).ToList());
    }

    private static List<RequestLogEntry> Log(Store store)
    {
        lock (store.Sync) return store.RequestLog.ToList();
    }

    private static DateTimeOffset Hour(DateTimeOffset at) => new(at.Year, at.Month, at.Day, at.Hour, 0, 0, at.Offset);

    private static string Message(RequestLogEntry e) => $"{e.Route} answered {e.StatusCode}";

    /// <summary>The store's lists as tables: rows, and their size as JSON.</summary>
    private static DatabaseHealthDto Health(Store store)
    {
        DatabaseTableSizeDto Table(string name, System.Collections.ICollection rows)
        {
            var bytes = JsonSerializer.SerializeToUtf8Bytes(rows).Length;
            return new() { TableName = name, EstimatedRows = rows.Count, TableBytes = bytes, TotalBytes = bytes };
        }
        List<DatabaseTableSizeDto> tables;
        lock (store.Sync)
            tables =
            [
                Table("users", store.Users), Table("contacts", store.Contacts), Table("contact_groups", store.ContactGroups),
                Table("whatsapp_groups", store.WhatsAppGroups), Table("schedules", store.Schedules), Table("messages", store.Messages),
                Table("proxies", store.ProxyPool), Table("proxy_country_configs", store.ProxyCountries), Table("request_log", store.RequestLog)
            ];
        return new DatabaseHealthDto
        {
            GeneratedAt = DateTimeOffset.UtcNow,
            DatabaseSizeBytes = tables.Sum(t => t.TotalBytes),
            Tables = tables.OrderByDescending(t => t.TotalBytes).ToList(),
            Connections = [new() { State = "active", Count = store.ActiveSessionCount() }],
            CurrentRole = new() { RoleName = "standin" }
        };
    }
}
