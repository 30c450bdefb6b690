/*
 * Serves /onboarding to authenticated users inside the main layout by rendering only the
 * onboarding wizard, with no parameters and no state of its own.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace SendMessageManagerFrontend.Pages;

[Authorize]
[Layout(typeof(Layout.MainLayout))]
[Route("/onboarding")]
public class Onboarding : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<SendMessageManagerFrontend.Components.Onboarding.OnboardingWizard>(0);
        builder.CloseComponent();
    }
}
