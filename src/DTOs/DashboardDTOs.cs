/*
 * Immutable records carrying dashboard widget results and preset descriptions, with
 * System.Text.Json attributes shaping how widget results serialize.
 */
using System.Text.Json.Serialization;

namespace SendMessageManagerFrontend.DTOs;

/// <summary>
/// Metric is written as its enum member name, and Value, FormattedValue, Series and Rows are left
/// out of written JSON when they are null.
/// </summary>
public record WidgetDataResult(
    string Title,
    [property: JsonConverter(typeof(JsonStringEnumConverter))]
    WidgetMetric Metric,
    [property: JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    double? Value,
    [property: JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    string? FormattedValue,
    [property: JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    List<ChartDataPoint>? Series,
    [property: JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    List<Dictionary<string, object?>>? Rows);

public record ChartDataPoint(string Label, double Value, string? Color = null);

/// <summary>
/// Represents a dashboard preset returned by the backend.
/// </summary>
public record DashboardPresetDto(
    Guid Id,
    string Name,
    string Description,
    string Icon,
    string Category);
