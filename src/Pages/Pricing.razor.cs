/*
 * Guards the pricing administration screen. On initialization it asks the auth service for the
 * current user and renders PricingManager only when that user's roles include super-admin; any
 * other user sees a filled error alert. The help button is rendered after the container in both
 * cases, keyed as "Pricing".
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using SendMessageManagerFrontend.Components;
using SendMessageManagerFrontend.Services;

namespace SendMessageManagerFrontend.Pages;

[Authorize]
[Route("/admin/pricing")]
public class Pricing : ComponentBase
{
    [Inject] private IAuthService AuthService { get; set; } = default!;

    /// <summary>
    /// Starts false, so the first render, which happens while GetCurrentUserAsync is still being
    /// awaited, shows the access-denied alert until the check completes.
    /// </summary>
    private bool _canAccess;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudContainer>(0);
        builder.AddComponentParameter(1, "MaxWidth", MaxWidth.Medium);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(contentBuilder =>
        {
            // Returning here skips the alert, so only one of the two children is ever rendered.
            if (_canAccess)
            {
                contentBuilder.OpenComponent<PricingManager>(3);
                contentBuilder.CloseComponent();
                return;
            }

            contentBuilder.OpenComponent<MudAlert>(4);
            contentBuilder.AddComponentParameter(5, "Severity", Severity.Error);
            contentBuilder.AddComponentParameter(6, "Variant", Variant.Filled);
            contentBuilder.AddAttribute(7, "ChildContent", (RenderFragment)(alertBuilder =>
            {
                alertBuilder.AddMarkupContent(8, "\n            Acesso negado. Apenas super-admins podem gerenciar precos.\n        ");
            }));
            contentBuilder.CloseComponent();
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(9, "\n\n");
        // Placed outside the container, so the help button appears whether or not access is
        // granted.
        builder.OpenComponent<PageHelpButton>(10);
        builder.AddComponentParameter(11, "PageKey", "Pricing");
        builder.CloseComponent();
    }

    protected override async Task OnInitializedAsync()
    {
        var user = await AuthService.GetCurrentUserAsync();
        // A null user or null Roles list makes the comparison false, so access is denied in those
        // cases as well. Only the exact role string "super-admin" grants access.
        _canAccess = user?.Roles?.Contains("super-admin") == true;
    }
}
