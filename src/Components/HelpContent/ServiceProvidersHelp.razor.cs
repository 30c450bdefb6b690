/*
 * Blazor component code-behind that declares only an injected LanguageService.
 */
using Microsoft.AspNetCore.Components;
using MudBlazor;
using SendMessageManagerFrontend.Services;

namespace SendMessageManagerFrontend.Components.HelpContent;

public partial class ServiceProvidersHelp : ComponentBase
{
    /// <summary>
    /// Blazor sets this before first render; default! only silences nullability warnings.
    /// </summary>
    [Inject]
    private LanguageService LanguageService { get; set; } = default!;
}
