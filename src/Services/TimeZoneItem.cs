/*
 * Immutable pair of a Value string and a Label string, compared by value.
 */
namespace SendMessageManagerFrontend.Services;

public record TimeZoneItem(string Value, string Label);
