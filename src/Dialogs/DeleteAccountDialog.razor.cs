/*
 * Builds, in code rather than markup, a two-step confirmation dialog for deleting an account
 * inside a MudBlazor dialog. The private _step field decides what the title, body and action
 * buttons show. Step 1 shows a warning and a Continue button, and NextStep switches to step 2,
 * which shows a final warning and the confirm button. Cancel dismisses the dialog through the
 * cascaded dialog instance. Confirm closes it with an Ok result carrying true, so the caller that
 * opened the dialog decides what deletion work follows.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using MudBlazor;
using SendMessageManagerFrontend.Resources;

namespace SendMessageManagerFrontend.Dialogs;

public class DeleteAccountDialog : ComponentBase
{
    /// <summary>
    /// Supplied by the enclosing MudBlazor dialog provider; Cancel and Confirm both call through
    /// it.
    /// </summary>
    [CascadingParameter] private IMudDialogInstance MudDialog { get; set; } = null!;
    [Inject] private IStringLocalizer<Strings> L { get; set; } = null!;

    /// <summary>
    /// 1 for the first warning, 2 for the final confirmation; only NextStep changes it, and nothing
    /// moves it back to 1.
    /// </summary>
    private int _step = 1;
    /// <summary>
    /// Set when Confirm runs; in step 2 it disables the confirm button and swaps its label to the
    /// processing text.
    /// </summary>
    private bool _confirming;

    private string TitleText => _step == 1
        ? L["DeleteAccount"]
        : L["AccountDeletionConfirmTitle"];

    /// <summary>
    /// The literal numbers are render-tree sequence numbers that Blazor uses to match frames
    /// between renders, so they must stay fixed constants. The two steps use distinct ranges, so
    /// switching steps replaces their frames rather than patching one step into the other.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudBlazor.MudDialog>(0);

        builder.AddAttribute(1, "TitleContent", (RenderFragment)(title =>
        {
            title.OpenComponent<MudText>(2);
            title.AddComponentParameter(3, "Typo", Typo.h6);
            title.AddAttribute(4, "ChildContent", (RenderFragment)(text => text.AddContent(5, TitleText)));
            title.CloseComponent();
        }));

        builder.AddAttribute(6, "DialogContent", (RenderFragment)(content =>
        {
            // The early return keeps step 1 from also rendering the step 2 content below it.
            if (_step == 1)
            {
                content.OpenComponent<MudAlert>(7);
                content.AddComponentParameter(8, "Severity", Severity.Error);
                content.AddComponentParameter(9, "Class", "mb-4");
                content.AddAttribute(10, "ChildContent", (RenderFragment)(text => text.AddContent(11, (string)L["AccountDeletionStep1"])));
                content.CloseComponent();

                content.OpenComponent<MudText>(13);
                content.AddComponentParameter(14, "Typo", Typo.body2);
                content.AddAttribute(15, "ChildContent", (RenderFragment)(text => text.AddContent(16, (string)L["AccountDeletionWarningDetail"])));
                content.CloseComponent();
                return;
            }

            content.OpenComponent<MudAlert>(17);
            content.AddComponentParameter(18, "Severity", Severity.Error);
            content.AddComponentParameter(19, "Variant", Variant.Filled);
            content.AddComponentParameter(20, "Class", "mb-4");
            content.AddAttribute(21, "ChildContent", (RenderFragment)(text => text.AddContent(22, (string)L["AccountDeletionStep2"])));
            content.CloseComponent();

            content.OpenComponent<MudText>(24);
            content.AddComponentParameter(25, "Typo", Typo.body2);
            content.AddComponentParameter(26, "Color", Color.Error);
            content.AddComponentParameter(27, "Class", "mb-4");
            content.AddAttribute(28, "ChildContent", (RenderFragment)(text => text.AddContent(29, (string)L["AccountDeletionFinalConfirm"])));
            content.CloseComponent();
        }));

        builder.AddAttribute(30, "DialogActions", (RenderFragment)(actions =>
        {
            if (_step == 1)
            {
                actions.OpenComponent<MudButton>(31);
                actions.AddComponentParameter(32, "Variant", Variant.Text);
                // Creating the callbacks against this component makes Blazor re-render it after
                // each handler runs, which is how setting _step in NextStep brings up the step 2
                // content.
                actions.AddComponentParameter(33, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Cancel));
                actions.AddAttribute(34, "ChildContent", (RenderFragment)(text => text.AddContent(35, (string)L["Cancel"])));
                actions.CloseComponent();

                actions.OpenComponent<MudButton>(37);
                actions.AddComponentParameter(38, "Variant", Variant.Filled);
                actions.AddComponentParameter(39, "Color", Color.Error);
                actions.AddComponentParameter(40, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, NextStep));
                actions.AddAttribute(41, "ChildContent", (RenderFragment)(text => text.AddContent(42, (string)L["Continue"])));
                actions.CloseComponent();
                return;
            }

            actions.OpenComponent<MudButton>(43);
            actions.AddComponentParameter(44, "Variant", Variant.Text);
            actions.AddComponentParameter(45, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Cancel));
            actions.AddAttribute(46, "ChildContent", (RenderFragment)(text => text.AddContent(47, (string)L["Cancel"])));
            actions.CloseComponent();

            // Example: after Continue is clicked, _step is 2 and this button shows the confirm
            // label, enabled while _confirming is false.
            actions.OpenComponent<MudButton>(49);
            actions.AddComponentParameter(50, "Variant", Variant.Filled);
            actions.AddComponentParameter(51, "Color", Color.Error);
            actions.AddComponentParameter(52, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Confirm));
            actions.AddComponentParameter(53, "Disabled", _confirming);
            actions.AddAttribute(54, "ChildContent", (RenderFragment)(text =>
                text.AddContent(55, _confirming ? (string)L["Processing"] : (string)L["ConfirmDeleteAccountButton"])));
            actions.CloseComponent();
        }));

        builder.CloseComponent();
    }

    private void NextStep() => _step = 2;
    private void Cancel() => MudDialog.Cancel();

    private async Task Confirm()
    {
        _confirming = true;
        // The opener receives Ok(true) and can tell it apart from the cancel result that Cancel
        // produces.
        MudDialog.Close(DialogResult.Ok(true));
    }
}
