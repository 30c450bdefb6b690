/*
 * Renders a select box styled with MudBlazor input classes, pairing a display area that shows the
 * chosen item's label (or the placeholder) with a native select element of class
 * native-select-cover that takes the user's choice. A change goes through OnChange to ValueChanged
 * only; the component never assigns Value itself, so the display and the select update only after
 * the parent passes the new Value back, as two-way binding does.
 */
using Microsoft.AspNetCore.Components;

namespace SendMessageManagerFrontend.Components;

public class NativeSelect : ComponentBase
{
    [Parameter] public string Value { get; set; }
    [Parameter] public EventCallback<string> ValueChanged { get; set; }
    [Parameter] public string Label { get; set; }
    [Parameter] public string Placeholder { get; set; }
    [Parameter] public IEnumerable<KeyValuePair<string, string>> Items { get; set; } = Enumerable.Empty<KeyValuePair<string, string>>();
    [Parameter] public MudBlazor.Variant Variant { get; set; } = MudBlazor.Variant.Outlined;
    [Parameter] public MudBlazor.Margin Margin { get; set; }
    [Parameter] public bool Disabled { get; set; }
    [Parameter] public string Class { get; set; }
    [Parameter] public string Style { get; set; }

    /// <summary>
    /// A missing key makes FirstOrDefault return a default pair whose Value is null, so the text
    /// falls back to the raw Value, then to "". With Items {("a","Apple")}, Value "a" shows "Apple"
    /// and Value "z" shows "z".
    /// </summary>
    private string _selectedLabel => Items
        .FirstOrDefault(i => i.Key == Value).Value ?? Value ?? "";

    /// <summary>
    /// Any variant other than Filled or Text, including Outlined, maps to "outlined".
    /// </summary>
    private string _variantClass => Variant switch
    {
        MudBlazor.Variant.Filled => "filled",
        MudBlazor.Variant.Text => "text",
        _ => "outlined"
    };

    /// <summary>
    /// Only Dense adds these margin classes; every other margin gives an empty string.
    /// </summary>
    private string _marginClass => Margin == MudBlazor.Margin.Dense ? "mud-input-control-margin-dense" : "";
    private string _marginInputClass => Margin == MudBlazor.Margin.Dense ? "mud-input-margin-dense" : "";

    private async Task OnChange(ChangeEventArgs e)
    {
        // A missing event value gives null, which is passed on unchanged.
        var val = e.Value?.ToString();
        await ValueChanged.InvokeAsync(val);
    }

    /// <summary>
    /// The render tree is built by hand, so the sequence numbers are fixed constants that Blazor
    /// uses to match frames between renders; each one must stay unique to its code location and
    /// keep its order when elements are added.
    /// </summary>
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        // A null Class concatenates as an empty string.
        __builder.AddAttribute(1, "class", "mud-input-control " + _marginClass + " " + Class);
        __builder.AddAttribute(2, "style", Style);

        // Label
        if (!string.IsNullOrEmpty(Label))
        {
            __builder.OpenElement(3, "label");
            __builder.AddAttribute(4, "class", "mud-input-label mud-input-label-inputcontrol");
            __builder.AddContent(5, Label);
            __builder.CloseElement();
        }

        // Input container
        __builder.OpenElement(6, "div");
        __builder.AddAttribute(7, "class", "mud-input mud-input-" + _variantClass + " mud-input-" + _marginInputClass + " mud-select mud-input-adorned-end");
        __builder.AddAttribute(8, "style", "position:relative;");

        // Outlined border
        if (Variant == MudBlazor.Variant.Outlined)
        {
            // Only the Outlined variant gets this border element.
            __builder.AddMarkupContent(9, "<div class=\"mud-input-outlined-border\"></div>");
        }

        // Root display (shows selected value)
        __builder.OpenElement(10, "div");
        __builder.AddAttribute(11, "class", "mud-input-root");
        __builder.AddAttribute(12, "style", "padding: 8px 32px 8px 12px; color: inherit; cursor: pointer;");

        // The placeholder shows only when Value is empty and a placeholder exists; otherwise the
        // label is shown, which can be blank.
        if (string.IsNullOrEmpty(Value) && !string.IsNullOrEmpty(Placeholder))
        {
            __builder.OpenElement(13, "span");
            __builder.AddAttribute(14, "style", "color: var(--mud-palette-text-secondary);");
            __builder.AddContent(15, Placeholder);
            __builder.CloseElement();
        }
        else
        {
            __builder.AddContent(16, _selectedLabel);
        }

        __builder.CloseElement(); // mud-input-root

        // Native select
        __builder.AddMarkupContent(17, "\n        ");
        __builder.OpenElement(18, "select");
        // The select is driven by Value alone; the user's pick shows here only once the parent
        // sends it back.
        __builder.AddAttribute(19, "value", Value);
        __builder.AddAttribute(20, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnChange));
        __builder.AddAttribute(21, "class", "native-select-cover");
        // Blazor leaves out a false boolean attribute, so the select is disabled only when
        // Disabled is true.
        __builder.AddAttribute(22, "disabled", Disabled);

        if (!string.IsNullOrEmpty(Placeholder))
        {
            // The placeholder option is disabled so it cannot be chosen, and it is marked selected
            // only while Value is empty.
            __builder.OpenElement(23, "option");
            __builder.AddAttribute(24, "value");
            __builder.AddAttribute(25, "disabled", true);
            __builder.AddAttribute(26, "selected", string.IsNullOrEmpty(Value));
            __builder.AddContent(27, Placeholder);
            __builder.CloseElement();
        }

        foreach (var item in Items)
        {
            __builder.OpenElement(28, "option");
            // Each pair's Key becomes the option value sent to ValueChanged, and its Value becomes
            // the visible text.
            __builder.AddAttribute(29, "value", item.Key);
            __builder.AddContent(30, item.Value);
            __builder.CloseElement();
        }

        __builder.CloseElement(); // select

        // Adornment (chevron icon)
        __builder.AddMarkupContent(31, "\n        ");
        // Inline pointer-events:none on the chevron lets clicks pass through it to the elements
        // beneath.
        __builder.AddMarkupContent(32,
            "<div class=\"mud-input-adornment mud-input-adornment-end\" style=\"pointer-events:none;\">" +
            "<svg class=\"mud-icon-root mud-icon-size-small mud-svg-icon\" focusable=\"false\" viewBox=\"0 0 24 24\" aria-hidden=\"true\" style=\"pointer-events:none;\">" +
            "<path d=\"M7 10l5 5 5-5z\"></path></svg></div>");

        __builder.CloseElement(); // div.mud-input
        __builder.CloseElement(); // div.mud-input-control
    }
}
