/*
 * Application-level authentication contract that combines password and email-code registration,
 * OIDC and dev-user login, session checks, current-user lookup with an optional forced refresh,
 * and scheduling or cancelling account deletion.
 */
using SendMessageManagerFrontend.DTOs;

namespace SendMessageManagerFrontend.Services;

public interface IAuthService
{
    Task<bool> LoginAsync(string email, string password, string? turnstileToken = null);
    Task<bool> RegisterAsync(string email, string password, string? emailCode = null, string? turnstileToken = null);
    Task<bool> SendEmailCodeAsync(string email);
    Task LogoutAsync(bool signOutIdentityProvider = false);
    Task<bool> IsAuthenticatedAsync();
    Task<UserDto?> GetCurrentUserAsync(bool forceRefresh = false);
    Task LoginWithOidcAsync();
    Task LoginAsDevUserAsync();
    bool IsOidcConfigured();
    string GetOidcAuthority();
    string GetOidcClientId();
    Task<bool> ScheduleDeletionAsync();
    Task<bool> CancelDeletionAsync();
}
