/*
 * Shows a MudBlazor dialog with a text body and two action buttons, whose labels default to
 * Confirm and Cancel unless the caller sets them. The filled primary button closes the cascaded
 * dialog instance with Ok(true). The other button cancels it, so the caller gets back either an Ok
 * result or a canceled one.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace SendMessageManagerFrontend.Dialogs;

/// <summary>
/// Generic confirmation dialog for yes/no questions
/// </summary>
public class ConfirmationDialog : ComponentBase
{
    /// <summary>
    /// Cascaded by the dialog host; Confirm and Cancel both act on it.
    /// </summary>
    [CascadingParameter] private IMudDialogInstance MudDialog { get; set; } = null!;
    
    [Parameter]
    public string ContentText { get; set; } = "";
    [Parameter] public string ButtonText { get; set; } = "Confirm";
    [Parameter] public string CancelText { get; set; } = "Cancel";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudDialog>(0);
        builder.AddComponentParameter(1, "DialogContent", (RenderFragment)(content =>
        {
            content.OpenComponent<MudText>(2);
            content.AddComponentParameter(3, "ChildContent", (RenderFragment)(text => text.AddContent(4, ContentText)));
            content.CloseComponent();
        }));
        // DialogActions is a separate slot from DialogContent, so MudDialog places these buttons
        // in its actions area apart from the text.
        builder.AddComponentParameter(5, "DialogActions", (RenderFragment)(actions =>
        {
            actions.OpenComponent<MudButton>(6);
            actions.AddComponentParameter(7, "Variant", Variant.Filled);
            actions.AddComponentParameter(8, "Color", Color.Primary);
            actions.AddComponentParameter(9, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Confirm));
            actions.AddComponentParameter(10, "ChildContent", (RenderFragment)(text => text.AddContent(11, ButtonText)));
            actions.CloseComponent();

            // No variant or colour is set, so this button keeps MudButton's defaults and looks
            // secondary beside the filled confirm button.
            actions.OpenComponent<MudButton>(12);
            actions.AddComponentParameter(13, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Cancel));
            actions.AddComponentParameter(14, "ChildContent", (RenderFragment)(text => text.AddContent(15, CancelText)));
            actions.CloseComponent();
        }));
        builder.CloseComponent();
    }

    private void Confirm()
    {
        // The data is just true; only the canceled flag separates this outcome from the Cancel
        // path.
        MudDialog.Close(DialogResult.Ok(true));
    }

    private void Cancel()
    {
         MudDialog.Cancel();
    }
}
