/*
 * Confirmation dialog for forcing proxy rotation on one named instance. On initialization it
 * fetches that instance's active message count from the admin API and uses the outcome to decide
 * whether confirming is enabled, while a loading flag covers the call. Confirm closes the dialog
 * with a result carrying the bypass flag; Cancel dismisses it.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using MudBlazor;
using Refit;
using SendMessageManagerFrontend.Resources;
using SendMessageManagerFrontend.Services;

namespace SendMessageManagerFrontend.Dialogs;

public partial class ForceProxyRotationDialog : ComponentBase
{
    [CascadingParameter]
    private IMudDialogInstance MudDialog { get; set; } = null!;

    [Inject]
    private IStringLocalizer<Strings> L { get; set; } = null!;

    [Inject]
    private ISnackbar Snackbar { get; set; } = null!;

    [Inject]
    private IAdminApi AdminApi { get; set; } = null!;

    [Parameter]
    public string InstanceName { get; set; } = string.Empty;

    /// <summary>
    /// Stays null unless a load succeeds with content.
    /// </summary>
    private InstanceActiveMessageCountDto? _activeMessageCount;
    /// <summary>
    /// Starts true so the first render shows loading; the finally block clears it on success,
    /// failure or exception.
    /// </summary>
    private bool _isLoadingStats = true;
    private bool _bypass;
    private bool _canConfirm;

    protected override async Task OnInitializedAsync()
    {
        await LoadActiveMessageCountAsync();
    }

    private async Task LoadActiveMessageCountAsync()
    {
        _isLoadingStats = true;
        try
        {
            var response = await AdminApi.GetInstanceActiveMessageCountAsync(InstanceName);
            // A success status with a null body goes to the else branch, like any failed response.
            if (response.IsSuccessStatusCode && response.Content is not null)
            {
                _activeMessageCount = response.Content;
                // Enable confirm only if instance is safe to rotate (TotalActive == 0)
                _canConfirm = _activeMessageCount.TotalActive == 0;
            }
            else
            {
                Snackbar.Add(L["FailedToLoadActiveMessageCount"], Severity.Warning);
                // If we can't load stats, allow confirm anyway (user might want to force rotation)
                _canConfirm = true;
            }
        }
        catch (Exception ex)
        {
            Snackbar.Add($"{L["ErrorWithDetailPrefix"]}: {ex.Message}", Severity.Error);
            _canConfirm = true; // Allow confirm on error, user can decide
        }
        finally
        {
            _isLoadingStats = false;
        }
    }

    private void Confirm()
    {
        // Hands the current _bypass value back to the dialog's caller.
        MudDialog.Close(DialogResult.Ok(new ForceProxyRotationDialogResult(_bypass)));
    }

    private void Cancel() => MudDialog.Cancel();
}
