/*
 * Builds the admin-only observability page by hand, with no Razor markup. It sets a localized
 * browser tab title, shows a heading stack with a bold title and a secondary-colored description,
 * and then renders the AdminObservabilityPanel component. All visible text comes from the injected
 * localizer when the page renders.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using MudBlazor;
using SendMessageManagerFrontend.Components.Admin;
using SendMessageManagerFrontend.Resources;

namespace SendMessageManagerFrontend.Pages;

[Route("/admin/observability")]
[Authorize(Roles = "admin")]
public class AdminObservability : ComponentBase
{
    [Inject] private IStringLocalizer<Strings> L { get; set; } = default!;

    /// <summary>
    /// Each sequence number is a fixed literal, unique and increasing across the whole tree,
    /// including inside the nested fragments. Blazor's diffing relies on these numbers staying the
    /// same at the same position from render to render, so they must not be computed or reused.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<PageTitle>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(title =>
        {
            // Joins two localized strings into a tab title such as "Observability -
            // Administration".
            title.AddContent(2, L["NavObservability"]);
            title.AddContent(3, " - ");
            title.AddContent(4, L["Administration"]);
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(5, "\n\n");

        builder.OpenComponent<MudStack>(6);
        builder.AddComponentParameter(7, "Spacing", 1);
        builder.AddComponentParameter(8, "Class", "mb-6");
        builder.AddAttribute(9, "ChildContent", (RenderFragment)(stack =>
        {
            stack.OpenComponent<MudText>(10);
            stack.AddComponentParameter(11, "Typo", Typo.h3);
            stack.AddComponentParameter(12, "Style", "font-weight: 800;");
            stack.AddAttribute(13, "ChildContent", (RenderFragment)(heading =>
            {
                heading.AddContent(14, L["NavObservability"]);
            }));
            stack.CloseComponent();
            stack.AddMarkupContent(15, "\n    ");

            stack.OpenComponent<MudText>(16);
            stack.AddComponentParameter(17, "Color", Color.Secondary);
            stack.AddAttribute(18, "ChildContent", (RenderFragment)(description =>
            {
                description.AddContent(19, L["AdminObservabilityDescription"]);
            }));
            stack.CloseComponent();
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(20, "\n\n");

        // The panel gets no parameters, so any data it shows is loaded by the panel itself.
        builder.OpenComponent<AdminObservabilityPanel>(21);
        builder.CloseComponent();
    }
}
