/*
 * Gives the proxy admin help component the shared LanguageService through injection; it has no
 * other logic.
 */
using Microsoft.AspNetCore.Components;
using SendMessageManagerFrontend.Services;

namespace SendMessageManagerFrontend.Components.HelpContent;

public partial class ProxyAdminHelp : ComponentBase
{
    [Inject]
    private LanguageService LanguageService { get; set; } = default!;
}
