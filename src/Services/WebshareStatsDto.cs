/*
 * Holds a statistics record whose properties are bound to snake_case JSON keys, so
 * System.Text.Json reads and writes these fields under those keys instead of the C# property
 * names.
 */
using System.Text.Json.Serialization;

namespace SendMessageManagerFrontend.Services;

/// <summary>
/// The property: target puts each JsonPropertyName on the generated property, not on the
/// constructor parameter, because the serializer reads the JSON name from the property.
/// </summary>
public record WebshareStatsDto(
    [property: JsonPropertyName("timestamp")]
    DateTime Timestamp,
    [property: JsonPropertyName("is_projected")]
    bool IsProjected,
    [property: JsonPropertyName("bandwidth")]
    long Bandwidth,
    [property: JsonPropertyName("bandwidth_total")]
    long BandwidthTotal,
    [property: JsonPropertyName("bandwidth_average")]
    long BandwidthAverage,
    [property: JsonPropertyName("requests_total")]
    int RequestsTotal,
    [property: JsonPropertyName("requests_successful")]
    int RequestsSuccessful,
    [property: JsonPropertyName("requests_failed")]
    int RequestsFailed,
    [property: JsonPropertyName("countries_used")]
    Dictionary<string, int> CountriesUsed,
    [property: JsonPropertyName("number_of_proxies_used")]
    int NumberOfProxiesUsed,
    [property: JsonPropertyName("average_concurrency")]
    double AverageConcurrency,
    [property: JsonPropertyName("average_rps")]
    double AverageRps,
    [property: JsonPropertyName("last_request_sent_at")]
    DateTime? LastRequestSentAt);
