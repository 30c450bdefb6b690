/*
 * Holds a count, nullable Next and Previous strings, and a list of activity entries.
 */
namespace SendMessageManagerFrontend.Services;

public record WebshareActivityListDto(
    int Count,
    string? Next,
    string? Previous,
    List<WebshareActivityDto> Results);
