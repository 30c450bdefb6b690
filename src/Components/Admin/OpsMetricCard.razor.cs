/*
 * Display-only card whose five string parameters come from the parent; Tone defaults to "cyan" and
 * the other parameters default to empty strings.
 */
using Microsoft.AspNetCore.Components;

namespace SendMessageManagerFrontend.Components.Admin;

public partial class OpsMetricCard : ComponentBase
{
    [Parameter]
    public string Label { get; set; } = string.Empty;

    [Parameter]
    public string Value { get; set; } = string.Empty;

    [Parameter]
    public string Hint { get; set; } = string.Empty;

    [Parameter]
    public string Tone { get; set; } = "cyan";

    [Parameter]
    public string Icon { get; set; } = string.Empty;
}
