/*
 * Keeps the chosen UI culture in local storage and applies it to the app's default thread
 * cultures. InitializeAsync runs at startup to restore a saved choice and falls back to pt-BR.
 * SetLanguageAsync stores a new choice and reloads the page, so the choice takes effect when
 * InitializeAsync runs again.
 */
using System.Collections.Frozen;
using System.Globalization;
using Blazored.LocalStorage;
using Microsoft.JSInterop;

namespace SendMessageManagerFrontend.Services;

public class LanguageService
{
    private const string StorageKey = "appLanguage";
    private readonly ILocalStorageService _localStorage;
    private readonly IJSRuntime _jsRuntime;

    /// <summary>
    /// Only these keys are accepted as cultures. Both InitializeAsync and SetLanguageAsync check
    /// against them, which also keeps CultureInfo from receiving an unknown name.
    /// </summary>
    public static IReadOnlyDictionary<string, string> SupportedLanguages { get; } = new Dictionary<string, string>
    {
        ["pt-BR"] = "Português (BR)",
        ["en-US"] = "English (US)"
    }.ToFrozenDictionary();

    public string CurrentLanguage { get; private set; } = "pt-BR";

    public LanguageService(ILocalStorageService localStorage, IJSRuntime jsRuntime)
    {
        _localStorage = localStorage;
        _jsRuntime = jsRuntime;
    }

    public async Task InitializeAsync()
    {
        var saved = await _localStorage.GetItemAsync<string>(StorageKey);
        if (!string.IsNullOrEmpty(saved) && SupportedLanguages.ContainsKey(saved))
        {
            CurrentLanguage = saved;
        }

        ApplyCulture(CurrentLanguage);
    }

    public async Task SetLanguageAsync(string culture)
    {
        if (!SupportedLanguages.ContainsKey(culture))
        {
            return;
        }

        if (culture == CurrentLanguage)
        {
            return;
        }

        CurrentLanguage = culture;
        await _localStorage.SetItemAsync(StorageKey, culture);
        ApplyCulture(culture);

        // Storage is written before the reload; otherwise the choice would be lost when
        // InitializeAsync runs again.
        await _jsRuntime.InvokeVoidAsync("location.reload");
    }

    private static void ApplyCulture(string culture)
    {
        var cultureInfo = new CultureInfo(culture);
        CultureInfo.DefaultThreadCurrentCulture = cultureInfo;
        CultureInfo.DefaultThreadCurrentUICulture = cultureInfo;
    }
}
