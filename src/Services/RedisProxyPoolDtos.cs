namespace SendMessageManagerFrontend.Services;

/// <summary>Redis池代理状态DTO</summary>
public record RedisProxyPoolStatusDto(
    int TotalActiveProxies,
    int TotalConnections,
    List<RedisProxyInfoDto> Proxies,
    List<FailedProxyInfoDto> FailedProxies,
    int Page,
    int PageSize,
    int TotalCount,
    int TotalPages);

/// <summary>代理信息DTO</summary>
public record RedisProxyInfoDto(
    string ProxyId,
    string Host,
    int Port,
    string Protocol,
    int ConnectionCount,
    int Score,
    List<string> Instances,
    bool IsHealthy,
    bool IsActive);

/// <summary>失败代理信息DTO</summary>
public record FailedProxyInfoDto(
    string ProxyId,
    string Host,
    int Port,
    int FailureCount,
    string? LastError,
    DateTime? FailedAt,
    DateTime? NextRetryAt,
    int PendingHealthChecks);
