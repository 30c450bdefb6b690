/*
 * Holds the settings for a new widget: its kind, chart style, metric, filters and grid placement.
 */
using System.Text.Json.Serialization;

namespace SendMessageManagerFrontend.DTOs;

public class CreateWidgetRequest
{
    public string Title { get; set; } = string.Empty;

    /// <summary>
    /// The enums are written and read as member names rather than numbers.
    /// </summary>
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public WidgetType Type { get; set; }

    [JsonConverter(typeof(JsonStringEnumConverter))]
    public WidgetChartType? ChartType { get; set; }

    [JsonConverter(typeof(JsonStringEnumConverter))]
    public WidgetMetric Metric { get; set; }

    public List<WidgetFilterDto> Filters { get; set; } = new();
    public string? GroupBy { get; set; }
    public string? Period { get; set; }
    public int GridX { get; set; }
    public int GridY { get; set; }
    /// <summary>
    /// If these are not set, a widget is 3 cells wide and 2 high, placed at 0,0.
    /// </summary>
    public int GridW { get; set; } = 3;
    public int GridH { get; set; } = 2;
    public int SortOrder { get; set; }
}
