/*
 * Lets the user edit the maximum proxy count for one country inside a MudBlazor dialog and returns
 * the new number to the opener. The caller passes CountryCode and MaxProxies, and OnInitialized
 * copies MaxProxies into the string _maxStr, which the text field edits. Submit parses that string
 * and closes with the number. Cancel, or an entry Submit cannot accept, ends the dialog without a
 * value.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using MudBlazor;
using SendMessageManagerFrontend.Resources;

namespace SendMessageManagerFrontend.Dialogs;

public class EditCountryDialog : ComponentBase
{
    [CascadingParameter] private IMudDialogInstance MudDialog { get; set; } = null!;
    [Inject] private IStringLocalizer<Strings> L { get; set; } = null!;
    [Parameter] public string CountryCode { get; set; } = "";
    [Parameter] public int MaxProxies { get; set; }

    /// <summary>
    /// Holds raw text so the field can show input that is not yet a valid number; parsing waits
    /// until Submit.
    /// </summary>
    private string _maxStr = "10";

    protected override void OnInitialized()
    {
        // Overwrites the default "10", so a caller that never sets MaxProxies starts from "0",
        // which Submit would reject.
        _maxStr = MaxProxies.ToString();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudBlazor.MudDialog>(0);

        builder.AddAttribute(1, "DialogContent", (RenderFragment)(content =>
        {
            content.OpenComponent<MudText>(2);
            content.AddComponentParameter(3, "Typo", Typo.h6);
            content.AddComponentParameter(4, "Class", "mb-4");
            content.AddAttribute(5, "ChildContent", (RenderFragment)(text =>
            {
                text.AddContent(6, CountryCode);
                text.AddContent(7, " - ");
                text.AddContent(8, (string)L["MaxProxies"]);
            }));
            content.CloseComponent();

            content.OpenComponent<MudTextField<string>>(10);
            content.AddComponentParameter(11, "Label", (string)L["MaxProxies"]);
            content.AddComponentParameter(12, "Variant", Variant.Outlined);
            content.AddComponentParameter(13, "Value", _maxStr);
            // Two-way binding done by hand: each edit is stored back in _maxStr so the next render
            // passes it as Value.
            content.AddComponentParameter(14, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { _maxStr = value; }));
            content.CloseComponent();
        }));

        builder.AddAttribute(15, "DialogActions", (RenderFragment)(actions =>
        {
            actions.OpenComponent<MudButton>(16);
            actions.AddComponentParameter(17, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Cancel));
            actions.AddAttribute(18, "ChildContent", (RenderFragment)(text => text.AddContent(19, (string)L["Cancel"])));
            actions.CloseComponent();

            actions.OpenComponent<MudButton>(21);
            actions.AddComponentParameter(22, "Color", Color.Primary);
            actions.AddComponentParameter(23, "Variant", Variant.Filled);
            actions.AddComponentParameter(24, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Submit));
            actions.AddAttribute(25, "ChildContent", (RenderFragment)(text => text.AddContent(26, (string)L["Save"])));
            actions.CloseComponent();
        }));

        builder.CloseComponent();
    }

    private void Submit()
    {
        // Only a positive whole number is accepted. "25" closes with Ok(25), while "0", "-3",
        // "abc" or an empty field close with a cancel result.
        if (int.TryParse(_maxStr, out int max) && max > 0)
            MudDialog.Close(DialogResult.Ok(max));
        else
            MudDialog.Close(DialogResult.Cancel());
    }

    private void Cancel() => MudDialog.Cancel();
}
