/*
 * Immutable record holding the token, user and refresh token; ExpiresIn defaults to 3600.
 */
namespace SendMessageManagerFrontend.DTOs
{
    public record AuthResponse(
        string Token,
        UserDto User,
        string RefreshToken,
        int ExpiresIn = 3600,
        string? IdToken = null);
}
