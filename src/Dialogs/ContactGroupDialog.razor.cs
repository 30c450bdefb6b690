/*
 * Shows a dialog for a contact group's name, description and colour, and returns a
 * CreateContactGroupDto when saved. OnInitialized copies the three parameters into private fields.
 * The text fields edit those fields through ValueChanged callbacks, and Save builds the result
 * from them. Cancel closes the dialog with no data.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using SendMessageManagerFrontend.DTOs;
using Microsoft.Extensions.Localization;
using SendMessageManagerFrontend.Resources;

namespace SendMessageManagerFrontend.Dialogs;

public class ContactGroupDialog : ComponentBase
{
    [Inject] private IStringLocalizer<Strings> L { get; set; } = default!;
    [CascadingParameter] private IMudDialogInstance MudDialog { get; set; } = default!;
    [Parameter] public string GroupName { get; set; } = "";
    [Parameter] public string GroupDescription { get; set; } = "";
    /// <summary>
    /// The same hex value is the field default and the colour field's placeholder, so an untouched
    /// dialog saves this colour.
    /// </summary>
    [Parameter] public string GroupColor { get; set; } = "#1976D2";
    [Parameter] public bool IsEditing { get; set; }

    private string _name = "";
    private string _description = "";
    private string _color = "#1976D2";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudDialog>(0);
        builder.AddComponentParameter(1, "DialogContent", (RenderFragment)(content =>
        {
            content.OpenComponent<MudTextField<string>>(2);
            content.AddComponentParameter(3, "Label", L["Name"].Value);
            content.AddComponentParameter(4, "Required", true);
            // Immediate updates _name as the user types rather than on blur, so the Save button's
            // Disabled state changes with each keystroke.
            content.AddComponentParameter(5, "Immediate", true);
            content.AddComponentParameter(6, "Class", "mb-3");
            content.AddComponentParameter(7, "Value", _name);
            content.AddComponentParameter(8, "ValueChanged",
                EventCallback.Factory.Create<string>(this, value => _name = value));
            content.CloseComponent();

            content.OpenComponent<MudTextField<string>>(10);
            content.AddComponentParameter(11, "Label", L["Description"].Value);
            content.AddComponentParameter(12, "Lines", 2);
            content.AddComponentParameter(13, "Class", "mb-3");
            content.AddComponentParameter(14, "Value", _description);
            content.AddComponentParameter(15, "ValueChanged",
                EventCallback.Factory.Create<string>(this, value => _description = value));
            content.CloseComponent();

            content.OpenComponent<MudTextField<string>>(17);
            content.AddComponentParameter(18, "Label", L["ColorHex"].Value);
            content.AddComponentParameter(19, "Placeholder", "#1976D2");
            content.AddComponentParameter(20, "Class", "mb-3");
            content.AddComponentParameter(21, "Value", _color);
            // The colour text is stored as typed. Nothing here checks that it is a valid hex code.
            content.AddComponentParameter(22, "ValueChanged",
                EventCallback.Factory.Create<string>(this, value => _color = value));
            content.CloseComponent();
        }));
        builder.AddComponentParameter(23, "DialogActions", (RenderFragment)(actions =>
        {
            actions.OpenComponent<MudButton>(24);
            actions.AddComponentParameter(25, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Cancel));
            actions.AddComponentParameter(26, "ChildContent", (RenderFragment)(text => text.AddContent(27, L["Cancel"].Value)));
            actions.CloseComponent();

            actions.OpenComponent<MudButton>(29);
            actions.AddComponentParameter(30, "Variant", Variant.Filled);
            actions.AddComponentParameter(31, "Color", Color.Primary);
            actions.AddComponentParameter(32, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Save));
            // Recomputed on every render from the current name, so the button is disabled while
            // the name is empty or only whitespace.
            actions.AddComponentParameter(33, "Disabled", string.IsNullOrWhiteSpace(_name));
            actions.AddComponentParameter(34, "ChildContent", (RenderFragment)(text => text.AddContent(35, L["Save"].Value)));
            actions.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Runs once before the first render, so the fields start from the caller's values. Later
    /// changes to the parameters do not overwrite what the user has typed.
    /// </summary>
    protected override void OnInitialized()
    {
        _name = GroupName;
        _description = GroupDescription;
        _color = GroupColor;
    }

    private void Cancel() => MudDialog.Cancel();

    private void Save()
    {
        // Repeats the button's check in case Save is reached while the name is blank. In that case
        // the dialog stays open.
        if (string.IsNullOrWhiteSpace(_name)) return;
        
        var result = new CreateContactGroupDto(
            _name,
            string.IsNullOrWhiteSpace(_description) ? null : _description,
            _color);
            
        MudDialog.Close(DialogResult.Ok(result));
    }
}
