/*
 * Converts a contact group after the user confirms. The subject and description are prefilled from
 * the parameters. Submitting checks the subject, asks for confirmation in a message box, then
 * sends the subject, description and welcome message to the contact group service. On success it
 * reports the added contacts, any failed participants and the migrated schedules, closes the
 * dialog with true, then syncs groups. On failure it shows an error and the dialog stays open.
 * _isConverting is set true before the service call and false after it returns.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using MudBlazor;
using SendMessageManagerFrontend.Resources;
using SendMessageManagerFrontend.Services;

namespace SendMessageManagerFrontend.Dialogs;

public partial class ConvertToWhatsAppGroupDialog
{
    [CascadingParameter] private IMudDialogInstance MudDialog { get; set; } = default!;
    [Inject] private IStringLocalizer<Strings> L { get; set; } = default!;
    [Inject] private IDialogService DialogService { get; set; } = default!;
    [Inject] private ISnackbar Snackbar { get; set; } = default!;
    [Inject] private IGroupApi GroupApi { get; set; } = default!;
    [Inject] private IContactGroupService ContactGroupService { get; set; } = default!;

    [Parameter] public Guid GroupId { get; set; }
    [Parameter] public string GroupName { get; set; } = "";
    [Parameter] public string GroupDescription { get; set; } = "";
    [Parameter] public int ContactCount { get; set; }

    private string _subject = "";
    private string _description = "";
    private string _welcomeMessage = "";
    private bool _isConverting;

    protected override void OnInitialized()
    {
        _subject = GroupName;
        // The fallback keeps _description non-null for the request even if the caller passes null.
        _description = GroupDescription ?? "";
    }

    private void Cancel()
    {
        MudDialog.Cancel();
    }

    private async Task DoConvert()
    {
        // This only rejects empty or whitespace subjects; the subject is sent untrimmed.
        if (string.IsNullOrWhiteSpace(_subject))
        {
            Snackbar.Add(L["GroupNameRequired"], Severity.Warning);
            return;
        }

        var confirm = await DialogService.ShowMessageBoxAsync(
            L["ConfirmConversion"],
            L["ConfirmConversionMessage"],
            yesText: L["YesConvert"].Value,
            cancelText: L["Cancel"].Value);

        // ShowMessageBoxAsync yields a nullable bool, so false and a dismissed box (null) both
        // abort.
        if (confirm != true) return;

        _isConverting = true;
        // Forces a render before the await so the converting state shows during the call.
        StateHasChanged();

        var result = await ContactGroupService.ConvertToWhatsAppGroupAsync(GroupId, new ConvertToWhatsAppRequest(
            Subject: _subject,
            Description: _description,
            WelcomeMessage: _welcomeMessage));

        _isConverting = false;

        if (result != null && result.Success)
        {
            // AddedCount and SchedulesMigrated fill the localized format's placeholders in that
            // order.
            var successMsg = string.Format(L["GroupConversionSuccess"], result.AddedCount, result.SchedulesMigrated);
            if (result.FailedParticipants is { Count: > 0 })
            {
                successMsg += $" {result.FailedParticipants.Count} contatos não puderam ser adicionados: {string.Join(", ", result.FailedParticipants)}";
            }
            Snackbar.Add(successMsg, Severity.Success);
            // The dialog closes before the sync is awaited, so the caller gets the result without
            // waiting on the sync, and any sync exception is ignored.
            MudDialog.Close(DialogResult.Ok(true));
            // Sync groups to update its type immediately
            try { await GroupApi.SyncGroupsAsync(); } catch { }
        }
        else
        {
            // A null result also lands here and falls back to the localized generic error text.
            Snackbar.Add(result?.ErrorMessage ?? L["Error"].Value, Severity.Error);
        }
    }
}
