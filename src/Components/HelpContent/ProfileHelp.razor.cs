/*
 * Gives the profile help component the shared LanguageService through injection; it has no logic.
 */
using Microsoft.AspNetCore.Components;
using SendMessageManagerFrontend.Services;

namespace SendMessageManagerFrontend.Components.HelpContent;

public partial class ProfileHelp
{
    [Inject] private LanguageService LanguageService { get; set; } = default!;
}
