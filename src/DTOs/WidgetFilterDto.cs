/*
 * One filter condition: a field, an operator sent as a JSON name, and a value.
 */
using System.Text.Json.Serialization;

namespace SendMessageManagerFrontend.DTOs;

public record WidgetFilterDto(
    string Field,
    [property: JsonConverter(typeof(JsonStringEnumConverter))] FilterOperator Operator,
    string Value
);
