/*
 * LoginAsync, RegisterAsync, SendEmailCodeAsync, the two deletion calls and GetCurrentUserAsync
 * catch every exception and return false or null. OIDC and development sign-in throw
 * InvalidOperationException instead. A successful login or user fetch stores the user under "user"
 * in local storage, and GetCurrentUserAsync returns that stored copy unless asked to refresh.
 * LogoutAsync tries to revoke on the server and then notifies the auth state provider even if
 * revoking fails.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using SendMessageManagerFrontend.DTOs;

namespace SendMessageManagerFrontend.Services;

/// <summary>
/// Signs the user in and out through IAuthApi and keeps CustomAuthStateProvider in step. The
/// session itself lives in HttpOnly cookies set by the server.
/// </summary>
public class AuthService : IAuthService
{
    private const string DevUserEmail = "dev@localhost";
    private const string DevUserPassword = "dev";

    private readonly IAuthApi _authApi;
    private readonly CustomAuthStateProvider _authStateProvider;
    private readonly NavigationManager _navigationManager;
    private readonly ILocalStorageService _localStorage;

    public AuthService(IAuthApi authApi, CustomAuthStateProvider authStateProvider,
        NavigationManager navigationManager, ILocalStorageService localStorage)
    {
        _authApi = authApi;
        _authStateProvider = authStateProvider;
        _navigationManager = navigationManager;
        _localStorage = localStorage;
    }

    public async Task<bool> LoginAsync(string email, string password, string? turnstileToken = null)
    {
        try
        {
            var response = await _authApi.LoginAsync(new LoginDto(email, password, turnstileToken));
            // A success status without a body still counts as a failed login.
            if (!response.IsSuccessStatusCode || response.Content is null) return false;
            var auth = response.Content;
            // The user is stored before the auth state changes; later calls without forceRefresh
            // return this copy until a refresh overwrites it.
            await _localStorage.SetItemAsync("user", auth.User);
            await _authStateProvider.NotifyUserLoggedIn("", "", auth.User, auth.ExpiresIn);
            return true;
        }
        catch { return false; }
    }

    public async Task<bool> RegisterAsync(string email, string password, string? emailCode = null, string? turnstileToken = null)
    {
        try { return (await _authApi.RegisterAsync(new RegisterDto(email, password, emailCode, turnstileToken))).IsSuccessStatusCode; }
        catch { return false; }
    }

    public async Task<bool> SendEmailCodeAsync(string email)
    {
        try { return (await _authApi.SendEmailCodeAsync(email)).IsSuccessStatusCode; }
        catch { return false; }
    }

    public async Task LogoutAsync(bool signOutIdentityProvider = false)
    {
        // Errors from revoking are ignored, so the local sign-out below still runs.
        try { await _authApi.RevokeAsync(""); } catch { }
        await _authStateProvider.NotifyUserLogout(sessionEnded: true);
    }

    public async Task<bool> IsAuthenticatedAsync()
    {
        var state = await _authStateProvider.GetAuthenticationStateAsync();
        return state.User.Identity?.IsAuthenticated == true;
    }

    public async Task<UserDto?> GetCurrentUserAsync(bool forceRefresh = false)
    {
        if (!forceRefresh)
        {
            // A failed storage read falls through to the server instead of failing.
            try
            {
                var cached = await _localStorage.GetItemAsync<UserDto>("user");
                if (cached is not null) return cached;
            }
            catch { }
        }
        try
        {
            // forceRefresh is also passed to the server call.
            var response = await _authApi.GetMeAsync(forceRefresh);
            // On failure, null is returned and the stored user is left unchanged.
            if (!response.IsSuccessStatusCode || response.Content is null) return null;
            await _localStorage.SetItemAsync("user", response.Content);
            return response.Content;
        }
        catch { return null; }
    }

    public async Task LoginWithOidcAsync()
    {
        // The return address is the app's base address plus oidc-login. forceLoad leaves the app
        // entirely for the provider's page.
        var response = await _authApi.GetOidcAuthorizeUrlAsync(_navigationManager.BaseUri + "oidc-login");
        if (!response.IsSuccessStatusCode || response.Content is null)
            throw new InvalidOperationException("The sign-in address could not be obtained.");
        _navigationManager.NavigateTo(response.Content.Url, forceLoad: true);
    }

    public async Task LoginAsDevUserAsync()
    {
        // LoginAsync returns false on both refusal and exceptions, so a network error also ends in
        // this exception.
        if (!await LoginAsync(DevUserEmail, DevUserPassword))
            throw new InvalidOperationException("The development sign-in was refused.");
    }

    public bool IsOidcConfigured() => true;

    /// <summary>
    /// The app's own base address serves as the authority.
    /// </summary>
    public string GetOidcAuthority() => _navigationManager.BaseUri;

    public string GetOidcClientId() => "";

    public async Task<bool> ScheduleDeletionAsync()
    {
        try { return (await _authApi.ScheduleDeletionAsync()).IsSuccessStatusCode; }
        catch { return false; }
    }

    public async Task<bool> CancelDeletionAsync()
    {
        try { return (await _authApi.CancelDeletionAsync()).IsSuccessStatusCode; }
        catch { return false; }
    }
}
