/*
 * Picks a CSS class from a status code: 500 and above is danger, 400–499 is warn, and anything
 * lower, including 0, is safe.
 */
using Microsoft.AspNetCore.Components;

namespace SendMessageManagerFrontend.Components.Admin;

public partial class OpsStatusBadge : ComponentBase
{
    [Parameter]
    public int StatusCode { get; set; }

    private string Tone => StatusCode switch
    {
        >= 500 => "is-danger",
        >= 400 => "is-warn",
        _ => "is-safe"
    };
}
