/*
 * Immutable records carry proxy data: Webshare activity entries, sync status, per-country limits
 * and allocation results. WebshareActivityDto and WebshareAllocationResultDto pin each property to
 * a snake_case JSON name with JsonPropertyName, so renaming a C# property leaves the JSON mapping
 * intact. The other records have no attributes, so their JSON names follow whatever serializer
 * options are in use. In the allocation result, AllocatedCountries may be null, and it maps each
 * country key to a count.
 */
using System.Text.Json.Serialization;

namespace SendMessageManagerFrontend.Services;

/// <summary>
/// Represents a single activity/log entry from the Webshare API.
/// </summary>
public record WebshareActivityDto(
    [property: JsonPropertyName("timestamp")] DateTime Timestamp,
    [property: JsonPropertyName("hostname")] string? Hostname,
    [property: JsonPropertyName("proxy_address")] string? ProxyAddress,
    [property: JsonPropertyName("proxy_ip")] string? ProxyIp,
    [property: JsonPropertyName("bytes")] long Bytes,
    [property: JsonPropertyName("client_address")] string? ClientAddress,
    [property: JsonPropertyName("port")] int Port,
    [property: JsonPropertyName("protocol")] string? Protocol,
    [property: JsonPropertyName("error_reason")] string? ErrorReason,
    [property: JsonPropertyName("request_duration")] double RequestDuration
);

/// <summary>
/// State of the proxy synchronisation.
/// </summary>
public record ProxySyncStatusDto(
    DateTime? LastSyncAt,
    bool LastSyncSuccess,
    int LastFetchedCount,
    int LastAddedCount,
    int LastRemovedCount,
    int LastReplacedCount,
    int TotalReplacements,
    int TotalSyncs
);

/// <summary>
/// Response for per-country proxy config endpoints
/// </summary>
public record ProxyCountryConfigDto(
    Guid Id,
    string CountryCode,
    int MaxProxies,
    bool IsDefault,
    int AllocatedCount,
    int AvailableToAllocate,
    int WebshareAvailableCount
);

/// <summary>
/// Holds only the two values a caller supplies for a country, a code and a limit; the Id, IsDefault
/// and computed counts appear only on ProxyCountryConfigDto.
/// </summary>
public record ProxyCountryConfigRequestDto(
    string CountryCode,
    int MaxProxies
);

/// <summary>
/// Result of the allocation endpoint.
/// </summary>
public record WebshareAllocationResultDto(
    [property: JsonPropertyName("success")] bool Success,
    [property: JsonPropertyName("message")] string Message,
    [property: JsonPropertyName("allocated_countries")] Dictionary<string, int>? AllocatedCountries
);
