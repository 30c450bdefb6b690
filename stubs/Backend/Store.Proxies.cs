// Stands in for the app's server: the proxy provider, its Redis pool and the proxy sync can't be
// had, so one in-memory pool stands for all three. It is filled from the country configurations,
// and each connected WhatsApp instance is given a proxy from it. Also the log of API requests that
// the observability figures are computed from.
using SendMessageManagerFrontend.DTOs;
using SendMessageManagerFrontend.Services;

namespace Backend;

public partial class Store
{
    public List<StoredProxy> ProxyPool { get; } = new();
    public List<ProxyCountryConfigDto> ProxyCountries { get; } = [new(Guid.NewGuid(), "BR", 5, true, 0, 0, 0)];
    /// <summary>The proxy of each WhatsApp instance, by instance name.</summary>
    public Dictionary<string, Guid> ProxyOfInstance { get; } = new();
    public ProxySyncStatusDto ProxySync { get; set; } = new(null, false, 0, 0, 0, 0, 0, 0);
    private int _proxyNumber;

    /// <summary>How many proxies the provider offers in each country.</summary>
    public const int ProviderProxiesPerCountry = 100;

    public List<RequestLogEntry> RequestLog { get; } = new();
    public DateTimeOffset StartedAt { get; } = DateTimeOffset.UtcNow;
    public long InFlightRequests;

    public static string InstanceName(Guid userId) => "wa-" + userId.ToString("N")[..12];

    /// <summary>
    /// Gives each configured country its maximum of proxies and drops those of other countries.
    /// </summary>
    public ProxySyncStatusDto SyncProxyPool()
    {
        lock (Sync)
        {
            var before = ProxyPool.Count;
            var removed = ProxyPool.RemoveAll(p => ProxyCountries.All(c => c.CountryCode != p.CountryCode));
            var added = 0;
            foreach (var config in ProxyCountries)
            {
                var inCountry = ProxyPool.Where(p => p.CountryCode == config.CountryCode).ToList();
                foreach (var extra in inCountry.Skip(config.MaxProxies)) removed += ProxyPool.Remove(extra) ? 1 : 0;
                for (var i = inCountry.Count; i < config.MaxProxies; i++, added++)
                {
                    var n = ++_proxyNumber;
                    ProxyPool.Add(new StoredProxy(Guid.NewGuid(), $"198.51.{n / 250}.{n % 250 + 1}", 8000 + n, config.CountryCode));
                }
            }
            return ProxySync = new(DateTime.UtcNow, true, ProxyPool.Count, added, removed, 0, ProxySync.TotalReplacements, ProxySync.TotalSyncs + 1);
        }
    }

    public List<ProxyCountryConfigDto> ProxyCountryConfigs()
    {
        lock (Sync)
            return ProxyCountries.Select(c =>
            {
                var allocated = ProxyPool.Count(p => p.CountryCode == c.CountryCode);
                return c with { AllocatedCount = allocated, AvailableToAllocate = Math.Max(0, c.MaxProxies - allocated), WebshareAvailableCount = ProviderProxiesPerCountry };
            }).ToList();
    }

    /// <summary>
    /// The connected WhatsApp instances and their proxies; an instance without one (or whose proxy
    /// left the pool) gets the least used proxy.
    /// </summary>
    public List<InstanceProxyAssignmentDto> ProxyAssignments()
    {
        lock (Sync)
        {
            var result = new List<InstanceProxyAssignmentDto>();
            foreach (var (userId, _) in _whatsAppSessions.Where(s => s.Value.Status == "connected"))
            {
                var name = InstanceName(userId);
                if (!ProxyOfInstance.TryGetValue(name, out var proxyId) || ProxyPool.All(p => p.Id != proxyId))
                {
                    var least = ProxyPool.MinBy(p => ProxyOfInstance.Values.Count(v => v == p.Id));
                    if (least is null) continue;
                    ProxyOfInstance[name] = proxyId = least.Id;
                }
                var proxy = ProxyPool.First(p => p.Id == proxyId);
                var user = Users.FirstOrDefault(u => u.Id == userId);
                result.Add(new(name, proxy.Id, proxy.Address, proxy.Port, proxy.CountryCode, user?.Name ?? "", user?.PhoneNumber ?? ""));
            }
            return result;
        }
    }

    public void LogRequest(RequestLogEntry entry)
    {
        lock (Sync) RequestLog.Add(entry);
    }
}

public sealed record StoredProxy(Guid Id, string Address, int Port, string CountryCode)
{
    public bool IsActive { get; set; } = true;
    public int FailureCount { get; set; }
}

/// <summary>One answered API request: when, which route, its status code, how long it took and who asked.</summary>
public sealed record RequestLogEntry(DateTimeOffset At, string Route, int StatusCode, double DurationMs, string Visitor);
