/*
 * Tracks whether dark mode is on, keeps it in local storage under "darkMode" and syncs it to the
 * server profile. The constructor and LoadThemeAsync seed IsDarkMode from storage, with the
 * server's user record as a fallback. SaveThemeAsync updates memory, storage and subscribers
 * first, then the server and the cached "user" entry.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Logging;
using SendMessageManagerFrontend.DTOs;

namespace SendMessageManagerFrontend.Services;

public class ThemeService
{
    private const string ThemeStorageKey = "darkMode";
    private readonly ILocalStorageService _localStorage;
    private readonly IAuthApi _authApi;
    private readonly ILogger<ThemeService> _logger;
    private readonly CustomAuthStateProvider _authStateProvider;

    public bool IsDarkMode { get; private set; } = false;

    public event Action<bool>? OnThemeChanged;
    public event Action<string>? OnAvatarChanged;

    public ThemeService(ILocalStorageService localStorage, IAuthApi authApi, ILogger<ThemeService> logger, AuthenticationStateProvider authStateProvider)
    {
        _localStorage = localStorage;
        _authApi = authApi;
        _logger = logger;
        // Precondition: the registered AuthenticationStateProvider must be a
        // CustomAuthStateProvider, or this cast throws.
        _authStateProvider = (CustomAuthStateProvider)authStateProvider;
        try
        {
            // Blocks on the storage read so that IsDarkMode is set as soon as the service exists.
            // Any exception is swallowed, and the value stays false.
            var stored = _localStorage.GetItemAsync<bool?>(ThemeStorageKey).AsTask().GetAwaiter().GetResult();
            if (stored.HasValue) IsDarkMode = stored.Value;
        }
        catch { }
    }

    public async Task<bool> LoadThemeAsync()
    {
        try
        {
            // 1. Tenta carregar do localStorage (mais rápido)
            var isDark = await _localStorage.GetItemAsync<bool?>(ThemeStorageKey);
            if (isDark.HasValue)
            {
                IsDarkMode = isDark.Value;
                return isDark.Value;
            }

            // 2. Fallback: tenta carregar do servidor
            try
            {
                var response = await _authApi.GetMeAsync(false);
                if (response != null && response.IsSuccessStatusCode && response.Content != null && !string.IsNullOrEmpty(response.Content.Theme))
                {
                    // Any theme string other than "dark", such as "light", means light mode. The
                    // result is cached in storage, so the next load skips the server.
                    bool isDarkMode = response.Content.Theme == "dark";
                    IsDarkMode = isDarkMode;
                    await _localStorage.SetItemAsync(ThemeStorageKey, isDarkMode);
                    return isDarkMode;
                }
            }
            catch { /* Ignora erros no fallback */ }

            // Reached when storage is empty and the server gives no theme or fails; the current
            // IsDarkMode is kept.
            return IsDarkMode;
        }
        catch
        {
            return IsDarkMode;
        }
    }

    public async Task SaveThemeAsync(bool isDarkMode)
    {
        // Local state, storage and subscribers change before the server call, so the UI switches
        // even if the server update then fails. Such failures are only logged at Debug level.
        IsDarkMode = isDarkMode;
        await _localStorage.SetItemAsync(ThemeStorageKey, isDarkMode);
        OnThemeChanged?.Invoke(isDarkMode);

        try
        {
            var theme = isDarkMode ? "dark" : "light";
            // Captured before the awaits and passed to AcceptVerifiedUser with the updated user.
            // The cached "user" entry is rewritten only if that call returns true.
            var sessionVersion = _authStateProvider.SessionVersion;
            await _authApi.UpdateThemeAsync(new UpdateThemeRequest(theme));

            var currentUser = await _authStateProvider.GetVerifiedUserAsync();
            if (currentUser is not null)
            {
                var updatedUser = currentUser with { Theme = theme };
                if (_authStateProvider.AcceptVerifiedUser(updatedUser, sessionVersion, false))
                {
                    await _localStorage.SetItemAsync("user", updatedUser);
                }
            }
        }
        catch (Exception ex)
        {
            _logFalhaSalvarTema(_logger, ex);
        }
    }

    private static readonly Action<ILogger, Exception?> _logFalhaSalvarTema =
        LoggerMessage.Define(LogLevel.Debug, new EventId(0), "Falha ao salvar tema no servidor");

    public async Task ApplyUserThemeAsync(UserDto user)
    {
        if (user == null) return;

        // Unlike SaveThemeAsync, this does not set IsDarkMode or call the server; only storage and
        // subscribers get the value.
        bool isDarkMode = user.Theme == "dark";
        await _localStorage.SetItemAsync(ThemeStorageKey, isDarkMode);
        OnThemeChanged?.Invoke(isDarkMode);
    }

    public void NotifyAvatarChanged(string? avatarUrl)
    {
        OnAvatarChanged?.Invoke(avatarUrl!);
    }
}
