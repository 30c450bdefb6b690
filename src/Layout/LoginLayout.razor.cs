/*
 * Layout for the login area: on initialization it first awaits the language service's setup, then
 * loads the stored theme choice into a dark-mode flag, and it holds one fixed MudBlazor theme with
 * light and dark palettes.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using MudBlazor;
using SendMessageManagerFrontend.Resources;
using SendMessageManagerFrontend.Services;

namespace SendMessageManagerFrontend.Layout;

public partial class LoginLayout : LayoutComponentBase
{
    [Inject] private IStringLocalizer<Strings> L { get; set; } = null!;
    [Inject] private ThemeService ThemeService { get; set; } = null!;
    [Inject] private LanguageService LanguageService { get; set; } = null!;

    /// <summary>
    /// Stays false, meaning light, until OnInitializedAsync assigns the loaded value.
    /// </summary>
    private bool _isDarkMode;
    /// <summary>
    /// Built once per component instance and never replaced; both palettes use the same Primary
    /// colour, and all corners default to a 12px radius.
    /// </summary>
    private readonly MudTheme _theme = new()
    {
        PaletteLight = new PaletteLight()
        {
            Primary = "#25D366",
            Secondary = "#128C7E",
            AppbarBackground = "#FFFFFF",
            Surface = "#F8F9FA",
            Background = "#F0F2F5",
            ActionDefault = "#54656F",
            TextPrimary = "#111B21",
            LinesDefault = "#E9EDEF"
        },
        PaletteDark = new PaletteDark()
        {
            Primary = "#25D366",
            Secondary = "#00A884",
            Surface = "#111B21",
            Background = "#0B141A",
            AppbarBackground = "#111B21",
            TextPrimary = "#E9EDEF",
            TextSecondary = "#8696A0",
            ActionDefault = "#8696A0",
            LinesDefault = "#222E35"
        },
        LayoutProperties = new LayoutProperties()
        {
            DefaultBorderRadius = "12px"
        }
    };

    protected override async Task OnInitializedAsync()
    {
        // Awaited first, so the language setup finishes before the theme is read; the two calls
        // run in sequence.
        await LanguageService.InitializeAsync();
        _isDarkMode = await ThemeService.LoadThemeAsync();
    }
}
