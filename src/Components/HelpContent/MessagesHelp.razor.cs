/*
 * Partial Blazor component class whose only member is an injected LanguageService.
 */
using Microsoft.AspNetCore.Components;

namespace SendMessageManagerFrontend.Components.HelpContent;

public partial class MessagesHelp : ComponentBase
{
    /// <summary>
    /// Blazor sets this before the component first renders; default! only silences the nullable
    /// warning.
    /// </summary>
    [Inject]
    private SendMessageManagerFrontend.Services.LanguageService LanguageService { get; set; } = default!;
}
