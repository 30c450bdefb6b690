/*
 * Supplies the help dialog with its page key, title and a close action, and translates its few
 * fixed interface strings by the current language.
 */
using Microsoft.AspNetCore.Components;
using MudBlazor;
using SendMessageManagerFrontend.Services;

namespace SendMessageManagerFrontend.Components;

public partial class PageHelpDialog : ComponentBase
{
    [CascadingParameter] private IMudDialogInstance MudDialog { get; set; } = default!;
    [Parameter] public string PageKey { get; set; } = string.Empty;
    [Parameter] public string? PageTitle { get; set; }
    [Inject] private LanguageService LanguageService { get; set; } = default!;

    private bool IsPtBR => LanguageService.CurrentLanguage == "pt-BR";

    /// <summary>
    /// Only "pt-BR" gives Portuguese; any other language gets English, and an unknown key is
    /// returned as written.
    /// </summary>
    private string T(string key) => key switch
    {
        "GotIt" => IsPtBR ? "Entendi" : "Got it",
        "HelpNotFound" => IsPtBR ? "Ajuda não encontrada para esta página." : "Help not found for this page.",
        _ => key
    };

    /// <summary>
    /// Closing cancels the dialog rather than returning a result.
    /// </summary>
    private void Close() => MudDialog.Cancel();
}
