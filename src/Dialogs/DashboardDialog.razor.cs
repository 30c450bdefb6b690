/*
 * Creates or edits a dashboard. The name and description parameters are copied into editable
 * fields, and Submit closes the dialog with a CreateDashboardRequest while Cancel closes it with
 * no data.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using MudBlazor;
using SendMessageManagerFrontend.DTOs;
using SendMessageManagerFrontend.Resources;

namespace SendMessageManagerFrontend.Dialogs;

public partial class DashboardDialog : ComponentBase
{
    [CascadingParameter] private IMudDialogInstance MudDialog { get; set; } = default!;

    [Inject] private IStringLocalizer<Strings> L { get; set; } = default!;

    [Parameter] public bool IsEditing { get; set; }
    [Parameter] public string DashboardName { get; set; } = "";
    [Parameter] public string DashboardDescription { get; set; } = "";

    private string _name = "";
    private string _description = "";

    protected override void OnInitialized()
    {
        _name = DashboardName;
        _description = DashboardDescription;
    }

    private void Submit()
    {
        // The name is trimmed but not checked, a blank or whitespace description becomes null, and
        // LayoutJson is always an empty JSON object.
        var request = new CreateDashboardRequest
        {
            Name = _name.Trim(),
            Description = string.IsNullOrWhiteSpace(_description) ? null : _description.Trim(),
            LayoutJson = "{}"
        };
        MudDialog.Close(DialogResult.Ok(request));
    }

    private void Cancel() => MudDialog.Cancel();
}
