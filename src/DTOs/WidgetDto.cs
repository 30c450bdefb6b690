/*
 * Immutable widget data with the same fields as the create request plus an Id, with enum values
 * sent as names.
 */
using SendMessageManagerFrontend.DTOs;
using System.Text.Json.Serialization;

namespace SendMessageManagerFrontend.DTOs;

public record WidgetDto(
    Guid Id,
    string Title,
    [property: JsonConverter(typeof(JsonStringEnumConverter))] WidgetType Type,
    [property: JsonConverter(typeof(JsonStringEnumConverter))] WidgetChartType? ChartType,
    [property: JsonConverter(typeof(JsonStringEnumConverter))] WidgetMetric Metric,
    List<WidgetFilterDto> Filters,
    string? GroupBy,
    string? Period,
    int GridX,
    int GridY,
    int GridW,
    int GridH,
    int SortOrder
);
