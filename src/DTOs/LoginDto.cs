/*
 * Immutable login credentials record; TurnstileToken is optional and defaults to null.
 */
namespace SendMessageManagerFrontend.DTOs
{
    public record LoginDto(
        string Email,
        string Password,
        string? TurnstileToken = null);
}
