/*
 * Shows instance-to-proxy assignments, filters them by a search text and lets the user move an
 * instance to another proxy. The parent passes in the services and the data lists. Opening the
 * selection dialog counts how many instances each proxy serves, shows the candidate proxies, and
 * on confirmation calls the reassign API. After a successful reassign it raises OnDataRefresh so
 * the parent can reload the lists this panel receives.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using MudBlazor;
using SendMessageManagerFrontend.Dialogs;
using SendMessageManagerFrontend.Resources;
using SendMessageManagerFrontend.Services;

namespace SendMessageManagerFrontend.Components.ProxyAdmin;

public partial class InstanceManagementPanel
{
    [Parameter]
    [EditorRequired]
    public IAdminApi AdminApi { get; set; } = default!;

    [Parameter]
    [EditorRequired]
    public IDialogService DialogService { get; set; } = default!;

    [Parameter]
    [EditorRequired]
    public ISnackbar Snackbar { get; set; } = default!;

    [Parameter]
    [EditorRequired]
    public IStringLocalizer<Strings> L { get; set; } = default!;

    [Parameter]
    [EditorRequired]
    public IReadOnlyList<InstanceProxyAssignmentDto> InstanceAssignments { get; set; } = [];

    [Parameter]
    [EditorRequired]
    public IReadOnlyList<ProxyDto> AvailableProxies { get; set; } = [];

    [Parameter]
    [EditorRequired]
    public EventCallback OnDataRefresh { get; set; }

    /// <summary>
    /// InstanceSearch and InstanceSearchChanged form a pair, so the parent can bind the search text
    /// two-way.
    /// </summary>
    [Parameter]
    public string InstanceSearch { get; set; } = "";

    [Parameter]
    public EventCallback<string> InstanceSearchChanged { get; set; }

    private IEnumerable<InstanceProxyAssignmentDto> FilteredInstanceAssignments
    {
        get
        {
            // A blank or whitespace-only search returns the full list unfiltered.
            if (string.IsNullOrWhiteSpace(InstanceSearch))
            {
                return InstanceAssignments;
            }
            // A case-insensitive substring match on any of the four fields keeps a row, so "br"
            // matches country code "BR". A null UserName or CountryCode counts as no match instead
            // of throwing.
            return InstanceAssignments.Where(i =>
                (i.UserName?.Contains(InstanceSearch, StringComparison.OrdinalIgnoreCase) ?? false) ||
                i.InstanceName.Contains(InstanceSearch, StringComparison.OrdinalIgnoreCase) ||
                i.ProxyAddress.Contains(InstanceSearch, StringComparison.OrdinalIgnoreCase) ||
                (i.CountryCode?.Contains(InstanceSearch, StringComparison.OrdinalIgnoreCase) ?? false));
        }
    }

    /// <summary>
    /// Counts assignments per proxy id, drops the current proxy and sorts the rest by load, busiest
    /// first. For example, with A serving 3 instances, B serving none and C being current, the
    /// dialog lists A then B.
    /// </summary>
    private async Task OnOpenProxySelectionDialog(string instanceName, Guid currentProxyId)
    {
        // Calculate instance counts for each proxy
        var instanceCounts = InstanceAssignments
            ?.GroupBy(x => x.ProxyId)
            .ToDictionary(g => g.Key, g => g.Count()) ?? [];

        // Convert and filter proxies
        var proxySelectionDtos = AvailableProxies
            .Where(p => p.Id != currentProxyId)
            .Select(p => new ProxySelectionDto(
                p.Id, p.ProxyAddress, p.ProxyPort, p.Protocol,
                p.CountryCode, p.CityName, p.IsActive,
                instanceCounts.GetValueOrDefault(p.Id, 0)))
            .OrderByDescending(p => p.InstanceCount)
            .ToList();

        // If the current proxy is the only one available, the list is empty, so a warning is shown
        // and no dialog opens.
        if (!proxySelectionDtos.Any())
        {
            Snackbar.Add("Não há outros proxies disponíveis para troca.", Severity.Warning);
            return;
        }

        // This stays null when the current id is not among AvailableProxies and is passed to the
        // dialog as is.
        var currentProxy = AvailableProxies.FirstOrDefault(p => p.Id == currentProxyId);

        var parameters = new DialogParameters
        {
            { "AvailableProxies", proxySelectionDtos },
            { "InstanceName", instanceName },
            { "CurrentProxy", currentProxy }
        };

        var options = new DialogOptions
        {
            CloseOnEscapeKey = true,
            CloseButton = true,
            MaxWidth = MaxWidth.Medium
        };

        var dialog = await DialogService.ShowAsync<ProxySelectionDialog>("Selecionar Proxy", parameters, options);
        var result = await dialog.Result;

        // Nothing happens unless the dialog was confirmed and returned a ProxySelectionResult.
        if (result is not null && !result.Canceled && result.Data is ProxySelectionResult selectionResult)
        {
            await ReassignProxy(instanceName, selectionResult.ProxyId, selectionResult.ForceReconnect);
        }
    }

    private async Task ReassignProxy(string instanceName, Guid newProxyId, bool forceReconnect = false)
    {
        try
        {
            var response = await AdminApi.ReassignProxyAsync(instanceName, newProxyId, forceReconnect);
            if (response.IsSuccessStatusCode)
            {
                // If Content is null, the message ends with an empty proxy name.
                Snackbar.Add($"Proxy trocado para {response.Content?.NewProxy}", Severity.Success);
                // Refreshes only on success.
                await OnDataRefresh.InvokeAsync();
            }
            else
            {
                Snackbar.Add("Falha ao trocar proxy", Severity.Error);
            }
        }
        catch (Exception)
        {
            // Exceptions from the call show a localized message instead of the status-based one.
            Snackbar.Add(L["OperationFailed"], Severity.Error);
        }
    }
}
