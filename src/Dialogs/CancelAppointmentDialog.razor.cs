/*
 * Builds a MudBlazor dialog in code that shows a message and lets the user pick how to cancel an
 * appointment. When ShowSeriesOption is true it offers a series cancellation and a single one;
 * otherwise it offers only the single one. Each choice closes the cascaded dialog instance with an
 * Ok result carrying "series" or "single". A last button cancels the dialog instead. All button
 * labels come from the injected string localizer.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using Microsoft.Extensions.Localization;
using SendMessageManagerFrontend.Resources;

namespace SendMessageManagerFrontend.Dialogs;

public class CancelAppointmentDialog : ComponentBase
{
    /// <summary>
    /// Cascaded by the dialog host; all three click handlers close or cancel through it.
    /// </summary>
    [CascadingParameter] IMudDialogInstance MudDialog { get; set; } = null!;
    [Parameter] public string Message { get; set; } = "";
    [Parameter] public bool ShowSeriesOption { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudDialog>(0);
        builder.AddComponentParameter(1, "DialogContent", (RenderFragment)(content =>
        {
            content.OpenComponent<MudText>(2);
            content.AddComponentParameter(3, "Typo", Typo.body1);
            content.AddComponentParameter(4, "Class", "mb-4");
            content.AddComponentParameter(5, "ChildContent", (RenderFragment)(text => text.AddContent(6, Message)));
            content.CloseComponent();

            content.OpenComponent<MudStack>(7);
            content.AddComponentParameter(8, "Spacing", 2);
            content.AddComponentParameter(9, "ChildContent", (RenderFragment)(stack =>
            {
                // Each branch uses its own sequence numbers (10 and 11 versus 12), so the render
                // diff treats a change of ShowSeriesOption as swapping buttons rather than
                // patching one button into another.
                if (ShowSeriesOption)
                {
                    RenderButton(stack, 10, Variant.Filled, Color.Error, null, CancelSeriesClick, L["CancelSeriesButton"]);
                    RenderButton(stack, 11, Variant.Outlined, Color.Error, null, CancelSingleClick, L["CancelThisOnlyButton"]);
                }
                else
                {
                    RenderButton(stack, 12, Variant.Filled, Color.Error, null, CancelSingleClick, L["CancelThisOnlyButton"]);
                }
                // Rendered after either branch with a fixed sequence, so the don't-cancel button
                // always comes last, with extra top margin and no colour.
                RenderButton(stack, 13, Variant.Text, null, "mt-2", DontCancelClick, L["DontCancel"]);
            }));
            content.CloseComponent();
        }));
        builder.CloseComponent();
    }

    private void RenderButton(RenderTreeBuilder builder, int sequence, Variant variant, Color? color, string? cssClass, Action onClick, string text)
    {
        // The region gives each call its own sequence-number space, so the inner numbers 0 to 6
        // repeat safely across the four calls; only the outer sequence must differ per call.
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudButton>(0);
        builder.AddComponentParameter(1, "Variant", variant);
        // Color and Class are added only when supplied, so passing null leaves MudButton's own
        // defaults in place.
        if (color.HasValue)
        {
            builder.AddComponentParameter(2, "Color", color.Value);
        }
        builder.AddComponentParameter(3, "FullWidth", true);
        if (cssClass != null)
        {
            builder.AddComponentParameter(4, "Class", cssClass);
        }
        // Wraps the parameterless action as a click callback bound to this component, which makes
        // the component re-render after the handler runs.
        builder.AddComponentParameter(5, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
        builder.AddComponentParameter(6, "ChildContent", (RenderFragment)(child => child.AddContent(0, text)));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    private void CancelSeriesClick()
    {
        // The data string is the only thing in the result that tells a series cancellation from a
        // single one.
        MudDialog.Close(DialogResult.Ok("series"));
    }

    private void CancelSingleClick()
    {
        MudDialog.Close(DialogResult.Ok("single"));
    }

    private void DontCancelClick()
    {
        // Produces a canceled result rather than an Ok one, unlike both cancel buttons.
        MudDialog.Cancel();
    }

     /// <summary>
     /// Injected before rendering; its keys supply every button label in the tree above.
     /// </summary>
     [Inject] IStringLocalizer<Strings> L { get; set; } = null!;
}
