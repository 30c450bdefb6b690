/*
 * Immutable records describing Webshare API responses: a subscription plan with its quota
 * counters, and a paged list of proxies.
 */
using Refit;

namespace SendMessageManagerFrontend.Services;

/// <summary>
/// Each quota is stored as separate Total, Used and Available values, and nothing here checks that
/// they agree.
/// </summary>
public record WebsharePlanDto(
    int Id, string Status, double BandwidthLimit, double MonthlyPrice, double YearlyPrice, string ProxyType, string ProxySubtype,
    int ProxyCount, Dictionary<string, int> ProxyCountries, int OnDemandRefreshesTotal, int OnDemandRefreshesUsed, int OnDemandRefreshesAvailable,
    int ProxyReplacementsTotal, int ProxyReplacementsUsed, int ProxyReplacementsAvailable, int SubusersTotal, int SubusersUsed, int SubusersAvailable, DateTime CreatedAt, DateTime UpdatedAt);

/// <summary>
/// Results holds one page of proxies, while Count, Next and Previous keep the paging data as
/// received.
/// </summary>
public record WebshareProxyListDto(int Count, string Next, string Previous, List<WebshareProxyItemDto> Results);
