/*
 * Immutable record pairing an access token with a refresh token.
 */
namespace SendMessageManagerFrontend.DTOs
{
    public record TokenApiModel(
        string AccessToken,
        string RefreshToken);
}
