/*
 * Renders the admin-only system support page by reusing the HumanHandoffs component with its
 * SystemSupport parameter set to true.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace SendMessageManagerFrontend.Pages;

[Route("/admin/system-support")]
[Authorize(Roles = "admin")]
public class AdminSystemSupport : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<HumanHandoffs>(0);
        builder.AddComponentParameter(1, "SystemSupport", true);
        builder.CloseComponent();
    }
}
