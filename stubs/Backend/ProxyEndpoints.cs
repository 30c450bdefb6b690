// Stands in for the app's server: proxy administration over the stand-in's one in-memory pool
// (see Store.Proxies.cs), with the provider's stats and activity, the traffic by date and a user's
// messages by day computed from the stored messages.
using System.Globalization;
using Microsoft.AspNetCore.SignalR;
using SendMessageManagerFrontend.DTOs;
using SendMessageManagerFrontend.Services;

namespace Backend;

public static class ProxyEndpoints
{
    private static readonly MessageStatus[] SentStatuses = [MessageStatus.Sent, MessageStatus.Delivered, MessageStatus.Read];

    public static void MapProxyAdmin(this RouteGroupBuilder api)
    {
        var admin = api.MapGroup("/v1/admin").RequireAdmin();
        var proxy = admin.MapGroup("/proxy");

        proxy.MapGet("/status", (Store store) => Status(store));
        proxy.MapGet("/pool", (Store store) =>
        {
            var counts = store.ProxyAssignments().GroupBy(a => a.ProxyId).ToDictionary(g => g.Key, g => g.Count());
            lock (store.Sync)
                return new ProxyPoolDto
                {
                    Proxies = store.ProxyPool.Select(p => new ProxyPoolItemDto
                    {
                        Id = p.Id, ProxyAddress = p.Address, ProxyPort = p.Port, CountryCode = p.CountryCode,
                        IsActive = p.IsActive, FailureCount = p.FailureCount, InstanceCount = counts.GetValueOrDefault(p.Id)
                    }).ToList(),
                    TotalCount = store.ProxyPool.Count,
                    ActiveCount = store.ProxyPool.Count(p => p.IsActive),
                    InactiveCount = store.ProxyPool.Count(p => !p.IsActive)
                };
        });
        proxy.MapGet("/redis-pool", (Store store, int page = 1, int pageSize = 50) =>
        {
            var instances = store.ProxyAssignments().ToLookup(a => a.ProxyId, a => a.InstanceName);
            lock (store.Sync)
            {
                var proxies = store.ProxyPool.Select(p => new RedisProxyInfoDto(p.Id.ToString(), p.Address, p.Port, "http",
                    instances[p.Id].Count(), 100 - p.FailureCount, instances[p.Id].ToList(), p.FailureCount == 0, p.IsActive)).ToList();
                var failed = store.ProxyPool.Where(p => p.FailureCount > 0)
                    .Select(p => new FailedProxyInfoDto(p.Id.ToString(), p.Address, p.Port, p.FailureCount, null, null, null, 0)).ToList();
                return new RedisProxyPoolStatusDto(proxies.Count(p => p.IsActive), proxies.Sum(p => p.ConnectionCount),
                    proxies.Skip((Math.Max(page, 1) - 1) * pageSize).Take(pageSize).ToList(), failed,
                    page, pageSize, proxies.Count, (proxies.Count + pageSize - 1) / Math.Max(pageSize, 1));
            }
        });
        proxy.MapGet("/health/redis", () => new RedisHealthDTO { Status = "Healthy", Redis = "Connected" });
        proxy.MapGet("/webshare/stats", (Store store, string? from, string? toDate) =>
            Sent(store, Date(from) ?? DateTime.UtcNow.AddDays(-7), Date(toDate) ?? DateTime.UtcNow)
                .GroupBy(m => Hour(At(m)))
                .OrderBy(g => g.Key)
                .Select(g => new WebshareStatsDto(g.Key, false, g.Sum(m => m.Item.MessageSizeBytes), g.Sum(m => m.Item.MessageSizeBytes),
                    (long)g.Average(m => m.Item.MessageSizeBytes), g.Count(), g.Count(m => m.Item.Status != MessageStatus.Failed),
                    g.Count(m => m.Item.Status == MessageStatus.Failed), new Dictionary<string, int> { ["BR"] = g.Count() },
                    g.Select(m => m.UserId).Distinct().Count(), 1, g.Count() / 3600.0, g.Max(At)))
                .ToList());
        proxy.MapGet("/webshare/activity", (Store store, int page = 1, int pageSize = 50, string? from = null, string? toDate = null) =>
        {
            var proxies = store.ProxyAssignments().ToDictionary(a => a.InstanceName);
            var messages = Sent(store, Date(from) ?? DateTime.MinValue, Date(toDate) ?? DateTime.MaxValue).OrderByDescending(At).ToList();
            var results = messages.Skip((Math.Max(page, 1) - 1) * pageSize).Take(pageSize).Select(m =>
            {
                var assigned = proxies.GetValueOrDefault(Store.InstanceName(m.UserId));
                return new WebshareActivityDto(At(m), "web.whatsapp.com", assigned?.ProxyAddress, assigned?.ProxyAddress,
                    m.Item.MessageSizeBytes, "stand-in", assigned?.ProxyPort ?? 0, "http",
                    m.Item.Status == MessageStatus.Failed ? m.Item.ErrorMessage ?? "failed" : null, 0.2);
            }).ToList();
            return new WebshareActivityListDto(messages.Count, null, null, results);
        });
        proxy.MapPost("/webshare/refresh", async (Store store, IHubContext<BroadcastHub> hub) =>
        {
            var sync = store.SyncProxyPool();
            await hub.Clients.Group(BroadcastHub.AdminGroup).SendAsync("ProxySyncCompleted");
            return new { message = $"{sync.LastFetchedCount} proxies" };
        });
        proxy.MapGet("/sync-status", (Store store) => store.ProxySync);

        proxy.MapGet("/countries", (Store store) => store.ProxyCountryConfigs());
        proxy.MapPut("/countries/{id:guid}", (Guid id, ProxyCountryConfigRequestDto request, Store store) =>
        {
            if (request.MaxProxies < 0 || request.CountryCode.Length != 2)
                return Results.BadRequest(new { message = "A country needs a two-letter code and a maximum of zero or more." });
            lock (store.Sync)
            {
                var code = request.CountryCode.ToUpperInvariant();
                var index = store.ProxyCountries.FindIndex(c => c.Id == id || c.CountryCode == code);
                if (index < 0) store.ProxyCountries.Add(new(id, code, request.MaxProxies, false, 0, 0, 0));
                else store.ProxyCountries[index] = store.ProxyCountries[index] with { CountryCode = code, MaxProxies = request.MaxProxies };
                id = index < 0 ? id : store.ProxyCountries[index].Id;
            }
            return Results.Ok(store.ProxyCountryConfigs().First(c => c.Id == id));
        });
        proxy.MapDelete("/countries/{id:guid}", (Guid id, Store store) =>
        {
            lock (store.Sync)
                return store.ProxyCountries.RemoveAll(c => c.Id == id) > 0 ? Results.NoContent() : Results.NotFound(new { message = "No such country." });
        });
        proxy.MapGet("/countries/assignments", (Store store) => store.ProxyAssignments());
        proxy.MapPost("/allocate-countries", async (Store store, IHubContext<BroadcastHub> hub) =>
        {
            var sync = store.SyncProxyPool();
            await hub.Clients.Group(BroadcastHub.AdminGroup).SendAsync("ProxySyncCompleted");
            Dictionary<string, int> allocated;
            lock (store.Sync) allocated = store.ProxyPool.GroupBy(p => p.CountryCode).ToDictionary(g => g.Key, g => g.Count());
            return new WebshareAllocationResultDto(true, $"{sync.LastAddedCount} added, {sync.LastRemovedCount} removed", allocated);
        });
        proxy.MapPost("/reassign-proxy/{instanceName}", (string instanceName, Guid proxyId, Store store, bool forceReconnect = false) =>
        {
            var current = store.ProxyAssignments().FirstOrDefault(a => a.InstanceName == instanceName);
            lock (store.Sync)
            {
                var target = store.ProxyPool.FirstOrDefault(p => p.Id == proxyId);
                if (current is null || target is null) return Results.NotFound(new { message = "No such instance or proxy." });
                store.ProxyOfInstance[instanceName] = target.Id;
                store.ProxySync = store.ProxySync with { TotalReplacements = store.ProxySync.TotalReplacements + 1 };
                return Results.Ok(new ReassignProxyResponseDto($"{instanceName} moved", $"{current.ProxyAddress}:{current.ProxyPort}", $"{target.Address}:{target.Port}"));
            }
        });
        admin.MapGet("/proxies", (Store store) =>
        {
            lock (store.Sync)
                return store.ProxyPool.Select(p => new ProxyDto(p.Id, p.Address, p.Port, "http", p.CountryCode, "", p.IsActive)).ToList();
        });

        admin.MapGet("/traffic/by-date", (Store store, string dateValue, int? userTimezoneOffsetMinutes) =>
        {
            var start = DateTime.Parse(dateValue, CultureInfo.InvariantCulture).Date.AddMinutes(-(userTimezoneOffsetMinutes ?? 0));
            var sent = Sent(store, start, start.AddDays(1)).Where(m => m.Item.Status != MessageStatus.Failed);
            lock (store.Sync)
                return sent.GroupBy(m => m.UserId).Select(g => new UserTrafficDto(g.Key,
                    store.Users.FirstOrDefault(u => u.Id == g.Key)?.Name ?? "", g.Sum(m => m.Item.MessageSizeBytes), g.Count())).ToList();
        });
        admin.MapGet("/users/{userId:guid}/messages", (Guid userId, Store store, int days = 7, int? userTimezoneOffsetMinutes = null) =>
        {
            var offset = TimeSpan.FromMinutes(userTimezoneOffsetMinutes ?? 0);
            var today = (DateTime.UtcNow + offset).Date;
            List<StoredMessage> messages;
            lock (store.Sync) messages = store.Messages.Where(m => m.UserId == userId && m.Item.Direction == MessageDirection.Outbound).ToList();
            var byDay = messages.ToLookup(m => (At(m) + offset).Date);
            return Enumerable.Range(0, days).Select(i => today.AddDays(i - days + 1)).Select(day =>
            {
                var list = byDay[day].ToList();
                return new UserMessagesByDayDto(day, list.Count(m => SentStatuses.Contains(m.Item.Status)),
                    list.Count(m => m.Item.Status == MessageStatus.Failed),
                    list.Count(m => m.Item.Status is MessageStatus.Pending or MessageStatus.Queued),
                    list.Count(m => m.Item.Status is MessageStatus.Delivered or MessageStatus.Read),
                    list.Sum(m => m.Item.MessageSizeBytes),
                    list.Select(m => new UserMessageDto(m.Item.Id, m.Item.To, m.Item.Content, m.Item.MessageType.ToString(),
                        m.Item.Status.ToString(), m.Item.SentAt, m.Item.DeliveredAt, m.Item.ErrorMessage, m.Item.MessageSizeBytes)).ToList());
            }).ToList();
        });

        WatchFailures(((IEndpointRouteBuilder)api).ServiceProvider);
    }

    /// <summary>Alerts the admins when more outbound messages failed in the last minute than at the last alert.</summary>
    private static void WatchFailures(IServiceProvider services)
    {
        var store = services.GetRequiredService<Store>();
        var hub = services.GetRequiredService<IHubContext<BroadcastHub>>();
        var alerted = 0;
        store.UserDataChanged += userId =>
        {
            var now = DateTime.UtcNow;
            var recent = Sent(store, now.AddMinutes(-10), now);
            var lastMinute = recent.Count(m => m.Item.Status == MessageStatus.Failed && At(m) >= now.AddMinutes(-1));
            if (lastMinute <= alerted)
            {
                alerted = Math.Min(alerted, lastMinute);
                return;
            }
            alerted = lastMinute;
            var proxies = store.ProxyAssignments().Select(a => a.ProxyId).Distinct().Count();
            var failing = recent.Where(m => m.Item.Status == MessageStatus.Failed).Select(m => m.UserId).Distinct().Count();
            _ = hub.Clients.Group(BroadcastHub.AdminGroup).SendAsync("ProxyFailureAlert", new ProxyFailureAlertDto(lastMinute, recent.Count,
                recent.Count(m => m.Item.Status == MessageStatus.Failed), failing, proxies, 0, 0, now));
        };
    }

    private static ProxyAdminStatusDto Status(Store store)
    {
        var assignments = store.ProxyAssignments();
        var all = Sent(store, DateTime.MinValue, DateTime.MaxValue);
        var today = all.Where(m => At(m) >= DateTime.UtcNow.Date).ToList();
        var now = DateTime.UtcNow;
        var month = all.Where(m => At(m) >= new DateTime(now.Year, now.Month, 1)).Sum(m => m.Item.MessageSizeBytes);
        var projected = month * DateTime.DaysInMonth(now.Year, now.Month) / now.Day;
        const long Limit = 1L << 30;
        bool enabled;
        lock (store.Sync) enabled = store.ProxyPool.Count > 0;
        return new ProxyAdminStatusDto(enabled, assignments.Count,
            today.Sum(m => m.Item.MessageSizeBytes), all.Sum(m => m.Item.MessageSizeBytes), today.Count, all.Count,
            month, Limit, projected, today.Count, today.Count(m => m.Item.Status != MessageStatus.Failed),
            today.Count(m => m.Item.Status == MessageStatus.Failed), assignments.Select(a => a.ProxyId).Distinct().Count(),
            all.Where(m => m.Item.Status == MessageStatus.Failed).GroupBy(m => m.Item.ErrorMessage ?? "failed")
                .Select(g => new WebshareErrorReasonDto(g.Key, g.Count())).OrderByDescending(r => r.Count).ToList());
    }

    /// <summary>Outbound messages that went out (or failed to) between the two instants, in UTC.</summary>
    private static List<StoredMessage> Sent(Store store, DateTime from, DateTime to)
    {
        lock (store.Sync)
            return store.Messages.Where(m => m.Item.Direction == MessageDirection.Outbound
                && (SentStatuses.Contains(m.Item.Status) || m.Item.Status == MessageStatus.Failed)
                && At(m) >= from && At(m) < to).ToList();
    }

    private static DateTime At(StoredMessage m) => DateTime.SpecifyKind(m.Item.SentAt ?? m.CreatedAt, DateTimeKind.Utc);

    private static DateTime Hour(DateTime at) => new(at.Year, at.Month, at.Day, at.Hour, 0, 0, DateTimeKind.Utc);

    private static DateTime? Date(string? value) =>
        DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out var date) ? date : null;
}
