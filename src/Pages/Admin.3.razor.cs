using System.Security.Claims;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.JSInterop;
using MudBlazor;
using SendMessageManagerFrontend.Dialogs;
using SendMessageManagerFrontend.DTOs;
using SendMessageManagerFrontend.Resources;
using SendMessageManagerFrontend.Services;
using Microsoft.Extensions.Localization;
using Blazored.LocalStorage;
using Microsoft.Extensions.Logging;

namespace SendMessageManagerFrontend.Pages;

public partial class Admin : ComponentBase, IDisposable
{
    [Inject] private BroadcastSignalRService SignalRService { get; set; } = default!;
    [Inject] private ISnackbar Snackbar { get; set; } = default!;
    [Inject] private IStringLocalizer<Strings> L { get; set; } = default!;
    [Inject] private ILocalStorageService LocalStorage { get; set; } = default!;
    [Inject] private IDialogService DialogService { get; set; } = default!;
    [Inject] private NavigationManager NavigationManager { get; set; } = default!;
    [Inject] private IAuthService AuthService { get; set; } = default!;
    [Inject] private IAdminApi AdminApi { get; set; } = default!;
    [Inject] private ILogger<Admin> Logger { get; set; } = default!;

    private static readonly Action<ILogger, Exception?> LogBackgroundFailure =
        LoggerMessage.Define(LogLevel.Debug, new EventId(3101), "Background UI operation did not complete");

    private AdminDashboardDto? _dashboard;
    private List<AdminUserDto>? _users;
    private MudTable<HangfireJobDto>? _jobTable;
    private CancellationTokenSource? _pollingCts;
    private bool _proxyEnabled;

    // Filter state
    private string _searchTerm = string.Empty;
    private string _whatsAppFilter = string.Empty;
    private string _roleFilter = string.Empty;
    private List<InstanceProxyAssignmentDto> _instanceProxyAssignments = [];
    private List<AdminUserDto> _filteredUsers = [];

    /// <summary>
    /// async void because it is a SignalR event handler; any exception escaping the try would be
    /// unobservable, so everything after the field updates must stay inside it.
    /// </summary>
    private async void HandleAdminDashboardUpdate(AdminDashboardDto dashboard)
    {
        _dashboard = dashboard;
        _proxyEnabled = dashboard.ProxyEnabled;

        try
        {
            // Marshals onto the renderer's context since SignalR callbacks arrive off the
            // component's synchronization context; the whole refresh runs there so state and
            // rendering stay consistent.
            await InvokeAsync(async () =>
            {
                var result = await AdminApi.GetUsersAsync();
                // On a failed or empty response the previous user list and filters are kept rather
                // than cleared.
                if (result.IsSuccessStatusCode && result.Content != null)
                {
                    _users = result.Content;
                    ApplyFilters();
                }

                await LoadHangfireSummary();

                if (_jobTable != null)
                {
                    await _jobTable.ReloadServerData();
                }

                StateHasChanged();
            });
        }
        catch
        {
            // Component might be disposed
            LogBackgroundFailure(Logger, null);
        }
    }

    protected override async Task OnInitializedAsync()
    {
        try
        {
            var user = await AuthService.GetCurrentUserAsync();
            // super-admin implies admin, so either role grants access; a null user or null role
            // list yields false and redirects.
            _isAdmin = user?.Roles?.Contains("super-admin") == true || user?.Roles?.Contains("admin") == true;
            _isSuperAdmin = user?.Roles?.Contains("super-admin") == true;

            // Load admin timezone from profile
            if (user is not null && !string.IsNullOrEmpty(user.TimeZone))
            {
                // An unknown or invalid time zone id leaves the zone null instead of failing
                // initialization.
                try { _userTimeZone = TimeZoneInfo.FindSystemTimeZoneById(user.TimeZone); }
                catch { _userTimeZone = null; }
            }

            if (!_isAdmin)
            {
                NavigationManager.NavigateTo("/");
                return;
            }

            await LoadData();
            await LoadNotifierStatus();
            // Subscribed only after the first load so an update cannot race the initial data;
            // Dispose removes this handler to avoid callbacks into a disposed component.
            SignalRService.OnAdminDashboardUpdated += HandleAdminDashboardUpdate;
            await SignalRService.JoinAdminDashboardAsync();

            // Auto-connect notifier flow
            if (_notifierStatus is not null && !_notifierStatus.Ready && _notifierStatus.Status != "disconnected")
                await ConnectNotifierAsync();
        }
        catch { }
    }

    public void Dispose()
    {
        SignalRService.OnAdminDashboardUpdated -= HandleAdminDashboardUpdate;
        // Cancel before Dispose so any polling loop observes cancellation first.
        _pollingCts?.Cancel();
        _pollingCts?.Dispose();
    }
}
