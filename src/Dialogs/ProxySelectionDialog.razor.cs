/*
 * Dialog code-behind that lets the user pick a proxy from a search-filtered list, then closes with
 * the chosen id and reconnect flag, or cancels.
 */
using Microsoft.AspNetCore.Components;
using MudBlazor;
using SendMessageManagerFrontend.Services;

namespace SendMessageManagerFrontend.Dialogs;

public partial class ProxySelectionDialog : ComponentBase
{
    [CascadingParameter]
    private IMudDialogInstance MudDialog { get; set; } = null!;

    [Parameter]
    public List<ProxySelectionDto> AvailableProxies { get; set; } = [];

    [Parameter]
    public string InstanceName { get; set; } = string.Empty;

    [Parameter]
    public ProxyDto? CurrentProxy { get; set; }

    [Inject]
    private IDialogService DialogService { get; set; } = null!;

    private string _searchText = "";
    /// <summary>
    /// Defaults to true and travels with the chosen id in the result.
    /// </summary>
    private bool _forceReconnect = true;

    /// <summary>
    /// Recomputed on every read: a blank search shows all proxies; otherwise address, country code
    /// or city must contain the text, ignoring case, and a null country or city counts as no match.
    /// </summary>
    private IEnumerable<ProxySelectionDto> _filteredProxies =>
        string.IsNullOrWhiteSpace(_searchText)
            ? AvailableProxies
            : AvailableProxies.Where(p =>
                p.ProxyAddress.Contains(_searchText, StringComparison.OrdinalIgnoreCase) ||
                (p.CountryCode?.Contains(_searchText, StringComparison.OrdinalIgnoreCase) ?? false) ||
                (p.CityName?.Contains(_searchText, StringComparison.OrdinalIgnoreCase) ?? false));

    private void SelectProxy(Guid proxyId)
    {
        MudDialog?.Close(DialogResult.Ok(new ProxySelectionResult(proxyId, _forceReconnect)));
    }

    private void Cancel()
    {
        MudDialog?.Cancel();
    }
}
