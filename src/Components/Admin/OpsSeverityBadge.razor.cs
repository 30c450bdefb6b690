/*
 * Renders the Level text inside a span whose CSS class marks it as danger or warning, so admin
 * views can show a severity badge.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace SendMessageManagerFrontend.Components.Admin;

public class OpsSeverityBadge : ComponentBase
{
    [Parameter] public string Level { get; set; } = string.Empty;

    /// <summary>
    /// Case-insensitive, so "ERROR" gives is-danger; any other value, including "Info" or empty,
    /// gives is-warn.
    /// </summary>
    private string Tone => Level.Equals("Critical", StringComparison.OrdinalIgnoreCase) ||
                           Level.Equals("Error", StringComparison.OrdinalIgnoreCase)
        ? "is-danger"
        : "is-warn";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The sequence numbers stay fixed so Blazor's diffing can match elements between renders.
        builder.OpenElement(0, "span");
        builder.AddAttribute(1, "class", "ops-status " + Tone);
        builder.AddContent(2, Level);
        builder.CloseElement();
    }
}
