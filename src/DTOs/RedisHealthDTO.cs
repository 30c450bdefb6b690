/*
 * Health status and Redis status as strings, both defaulting to empty.
 */
namespace SendMessageManagerFrontend.DTOs;

public record RedisHealthDTO
{
    public string Status { get; init; } = String.Empty;
    public string Redis { get; init; } = String.Empty;
}
