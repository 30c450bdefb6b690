/*
 * Opens PageHelpDialog for the current page in a wide dialog that closes with a button or Escape,
 * giving it the page key and a title and using the localized "Help" string as the dialog caption.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using MudBlazor;
using SendMessageManagerFrontend.Resources;

namespace SendMessageManagerFrontend.Components;

public partial class PageHelpButton : ComponentBase
{
    [Parameter] public string PageKey { get; set; } = string.Empty;
    [Parameter] public string? PageTitle { get; set; }
    [Inject] private IStringLocalizer<Strings> L { get; set; } = default!;
    [Inject] private IDialogService DialogService { get; set; } = default!;

    private async Task OpenHelp()
    {
        // Without a PageTitle, the dialog receives the PageKey as its title.
        var parameters = new DialogParameters<PageHelpDialog>
        {
            { x => x.PageKey, PageKey },
            { x => x.PageTitle, PageTitle ?? PageKey }
        };

        var options = new DialogOptions
        {
            MaxWidth = MaxWidth.ExtraExtraLarge,
            FullWidth = true,
            CloseButton = true,
            CloseOnEscapeKey = true
        };

        await DialogService.ShowAsync<PageHelpDialog>(L["Help"], parameters, options);
    }
}
