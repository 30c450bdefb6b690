/*
 * Drives the admin page. On start it checks the current user's roles, loads the dashboard, users,
 * proxy assignments and job summary through the admin API, subscribes to SignalR dashboard pushes,
 * and may start connecting the system notifier. The user list in _users is re-filtered into
 * _filteredUsers by ApplyFilters whenever the data or a filter changes. The job table pulls each
 * page through ServerReloadJobs, which picks the job status from _activeTab. Connecting the
 * notifier cancels any earlier polling token source, makes a new one and polls every two seconds
 * until the notifier is ready or the polling is cancelled. Each user action shows a confirmation
 * dialog, calls the API, then reloads the data with LoadData.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.JSInterop;
using MudBlazor;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Security.Claims;
using SendMessageManagerFrontend.Dialogs;
using SendMessageManagerFrontend.DTOs;
using SendMessageManagerFrontend.Resources;
using SendMessageManagerFrontend.Services;
using Microsoft.Extensions.Localization;
using Blazored.LocalStorage;
using Microsoft.Extensions.Logging;

namespace SendMessageManagerFrontend.Pages
{
    [Authorize(Roles = "admin")]
    [Route("/admin")]
    public partial class Admin : ComponentBase, IDisposable
    {
        /// <summary>
        /// Set by LoadData when the dashboard call succeeds and by every SignalR push; it stays
        /// null until one of them runs.
        /// </summary>
        private Services.AdminDashboardDto _dashboard;
        private List<Services.AdminUserDto> _users = new();
        private DTOs.HangfireQueueSummaryDto _hangfireSummary = new();

        /// <summary>
        /// When true, ApplyFilters keeps only banned users.
        /// </summary>
        private bool _bannedFilter = false;

        /// <summary>
        /// True for both admin and super-admin; false sends the user away in OnInitializedAsync
        /// before anything loads.
        /// </summary>
        private bool _isAdmin = false;
        /// <summary>
        /// Decides whether LoadData also fetches the invite-only setting.
        /// </summary>
        private bool _isSuperAdmin = false;

        /// <summary>
        /// Tab index read by ServerReloadJobs: 0 to 3 pick enqueued, scheduled, processing or
        /// failed, and any other value falls back to enqueued.
        /// </summary>
        private int _activeTab = 0;

        /// <summary>
        /// Null until the table has rendered, so each reload checks it first.
        /// </summary>
        private MudTable<DTOs.HangfireJobDto>? _jobTable;

        // Notifier Section
        private Services.WhatsAppStatusResponse? _notifierStatus;
        /// <summary>
        /// Stops ConnectNotifierAsync from running again while a connect request is still in
        /// flight.
        /// </summary>
        private bool _isConnecting;

        /// <summary>
        /// Token source of the current notifier poll. ConnectNotifierAsync replaces it,
        /// CancelConnectAsync cancels it and sets it to null, and Dispose cancels and disposes it.
        /// </summary>
        private CancellationTokenSource? _pollingCts;

        // Time zone
        /// <summary>
        /// Defaults to UTC until another time zone is assigned.
        /// </summary>
        private TimeZoneInfo _userTimeZone = TimeZoneInfo.Utc;

        // Estado das travas de segurança
        // Proxy
        private bool _proxyEnabled;
        // Whitelist
        private bool _inviteOnly;
        // Instance Proxy Assignments
        private bool _isForcingRotation;

    /// <summary>
    /// Raises the admin dashboard push events handled by HandleAdminDashboardUpdate.
    /// </summary>
    [Inject] private BroadcastSignalRService SignalRService { get; set; } = default!;
    [Inject] private ISnackbar Snackbar { get; set; } = default!;
    [Inject] private IStringLocalizer<Strings> L { get; set; } = default!;
    [Inject] private ILocalStorageService LocalStorage { get; set; } = default!;
    [Inject] private IDialogService DialogService { get; set; } = default!;
    [Inject] private NavigationManager NavigationManager { get; set; } = default!;
    [Inject] private IAuthService AuthService { get; set; } = default!;
    [Inject] private IAdminApi AdminApi { get; set; } = default!;
    [Inject] private ILogger<Admin> Logger { get; set; } = default!;

    /// <summary>
    /// Cached debug-level log delegate with event id 3101, used only when the pushed refresh
    /// throws.
    /// </summary>
    private static readonly Action<ILogger, Exception?> LogBackgroundFailure =
        LoggerMessage.Define(LogLevel.Debug, new EventId(3101), "Background UI operation did not complete");


    // Filter state
    private string _searchTerm = string.Empty;
    /// <summary>
    /// Only "connected" and "disconnected" narrow the list; any other value keeps every user.
    /// </summary>
    private string _whatsAppFilter = string.Empty;
    /// <summary>
    /// Empty means no role filter.
    /// </summary>
    private string _roleFilter = string.Empty;
    /// <summary>
    /// Searched by GetInstancesForProxy and refreshed after a forced rotation succeeds.
    /// </summary>
    private List<InstanceProxyAssignmentDto> _instanceProxyAssignments = [];
    private List<AdminUserDto> _filteredUsers = [];

    /// <summary>
    /// Runs on each SignalR push. It stores the dashboard and proxy flag at once, then moves the
    /// user reload, job summary reload, table reload and re-render onto the renderer through
    /// InvokeAsync. The method is async void, so nothing awaits it, and the catch here is where its
    /// exceptions end up.
    /// </summary>
    private async void HandleAdminDashboardUpdate(AdminDashboardDto dashboard)
    {
        _dashboard = dashboard;
        _proxyEnabled = dashboard.ProxyEnabled;

        try
        {
            await InvokeAsync(async () =>
            {
                var result = await AdminApi.GetUsersAsync();
                // A failed user fetch keeps the previous list and its filtered view.
                if (result.IsSuccessStatusCode && result.Content != null)
                {
                    _users = result.Content;
                    ApplyFilters();
                }

                await LoadHangfireSummary();

                // ReloadServerData calls ServerReloadJobs, which loads the summary a second time.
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

    /// <summary>
    /// Steps run in order: read roles, resolve the time zone, redirect non-admins, load the data,
    /// load the notifier status, subscribe, then join the dashboard group. The notifier status must
    /// be loaded before the auto-connect check reads it. An exception at any step is swallowed by
    /// the outer catch, and the later steps do not run.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        try
        {
            var user = await AuthService.GetCurrentUserAsync();
            // A super-admin counts as an admin.
            _isAdmin = user?.Roles?.Contains("super-admin") == true || user?.Roles?.Contains("admin") == true;
            _isSuperAdmin = user?.Roles?.Contains("super-admin") == true;

            // Load admin timezone from profile
            if (user is not null && !string.IsNullOrEmpty(user.TimeZone))
            {
                // FindSystemTimeZoneById throws for an unknown id. The catch then sets the zone to
                // null, and ToLocal skips the zone conversion.
                try { _userTimeZone = TimeZoneInfo.FindSystemTimeZoneById(user.TimeZone); }
                catch { _userTimeZone = null; }
            }

            // The redirect comes before the subscription, so removing the handler in Dispose has
            // nothing to remove.
            if (!_isAdmin)
            {
                NavigationManager.NavigateTo("/");
                return;
            }

            await LoadData();
            await LoadNotifierStatus();
            // The subscription follows the first load, so pushes only refresh data that is already
            // on screen.
            SignalRService.OnAdminDashboardUpdated += HandleAdminDashboardUpdate;
            await SignalRService.JoinAdminDashboardAsync();

            // Auto-connect notifier flow
            if (_notifierStatus is not null && !_notifierStatus.Ready && _notifierStatus.Status != "disconnected")
                await ConnectNotifierAsync();
        }
        catch { }
    }

    /// <summary>
    /// Unsubscribes so pushes stop reaching this component, and cancels polling. PollNotifierAsync
    /// catches the cancellation that follows.
    /// </summary>
    public void Dispose()
    {
        SignalRService.OnAdminDashboardUpdated -= HandleAdminDashboardUpdate;
        _pollingCts?.Cancel();
        _pollingCts?.Dispose();
    }

    /// <summary>
    /// Utc and Unspecified values are treated as UTC and converted into _userTimeZone. For example,
    /// 12:00 Unspecified in a zone at UTC-3 gives 09:00. Local values come back unchanged. With a
    /// null zone, Utc values go to the machine's local time and Unspecified values come back as
    /// they are.
    /// </summary>
    private DateTime ToLocal(DateTime dt)
    {
        if (_userTimeZone != null && (dt.Kind == DateTimeKind.Utc || dt.Kind == DateTimeKind.Unspecified))
            return TimeZoneInfo.ConvertTimeFromUtc(DateTime.SpecifyKind(dt, DateTimeKind.Utc), _userTimeZone);
        return dt.Kind == DateTimeKind.Utc ? dt.ToLocalTime() : dt;
    }

    /// <summary>
    /// Each unit is 1024 of the one before. For example, 1536 gives "1.5 KB" and 5368709120 gives
    /// "5.00 GB". Gigabytes get two decimals, the other units one, and the decimal separator
    /// follows the current culture.
    /// </summary>
    private static string FormatBytes(long bytes)
    {
        if (bytes < 1024) return $"{bytes} B";
        if (bytes < 1024L * 1024) return $"{bytes / 1024.0:F1} KB";
        if (bytes < 1024L * 1024 * 1024) return $"{bytes / (1024.0 * 1024):F1} MB";
        return $"{bytes / (1024.0 * 1024 * 1024):F2} GB";
    }

    /// <summary>
    /// The token is checked only after the response arrives and is not passed to the request. A
    /// failed response leaves the previous status in place.
    /// </summary>
    private async Task LoadNotifierStatus(CancellationToken cancellationToken = default)
    {
        var response = await AdminApi.GetSystemNotifierStatusAsync();
        // A poll cancelled while its request was out must not bring back the QR code it fetched.
        if (response.IsSuccessStatusCode && response.Content is not null && !cancellationToken.IsCancellationRequested)
        {
            // While _notifierStatus is still null, the carried-over QR values below are null too.
            var newStatus = response.Content;
            // Se o Notifier nos manda o status mas sem o QR Code e nós já temos um, preservamos o anterior
            // Isso evita o sumiço temporário da imagem durante pooling ou flutuações na resposta
            if (!newStatus.Ready)
            {
                if (string.IsNullOrEmpty(newStatus.QrCodeImage))
                    newStatus = newStatus with { QrCodeImage = _notifierStatus?.QrCodeImage };
                
                if (string.IsNullOrEmpty(newStatus.QrCode))
                    newStatus = newStatus with { QrCode = _notifierStatus?.QrCode };
            }
            _notifierStatus = newStatus;
        }
    }

    /// <summary>
    /// The poll is started only when the connect call succeeds. _isConnecting is reset in the
    /// finally block even if the call throws.
    /// </summary>
    private async Task ConnectNotifierAsync()
    {
        if (_isConnecting) return;
        _isConnecting = true;

        if (_pollingCts != null)
            await _pollingCts.CancelAsync();
        
        _pollingCts = new CancellationTokenSource();
        // Copied into a local so the poll keeps this source's token even if a later connect
        // replaces the field.
        var cts = _pollingCts;

        try
        {
            var response = await AdminApi.ConnectSystemNotifierAsync();
            if (response.IsSuccessStatusCode && response.Content is not null)
            {
                _notifierStatus = response.Content;
                // Not awaited, so the method returns while polling goes on in the background.
                _ = PollNotifierAsync(cts.Token);
            }
        }
        finally
        {
            _isConnecting = false;
        }
    }

    /// <summary>
    /// Ticks every two seconds for up to 30 ticks, about a minute, and stops early once the status
    /// is ready. Each tick reloads the status and re-renders on the renderer through InvokeAsync.
    /// Cancelling the token makes WaitForNextTickAsync throw, and the filter below catches that
    /// only when this poll's own token is cancelled.
    /// </summary>
    private async Task PollNotifierAsync(CancellationToken cancellationToken)
    {
        try
        {
            using var timer = new PeriodicTimer(TimeSpan.FromSeconds(2));
            int attempt = 0;
            while (attempt < 30 && await timer.WaitForNextTickAsync(cancellationToken))
            {
                await InvokeAsync(async () =>
                {
                    await LoadNotifierStatus(cancellationToken);
                    StateHasChanged();
                });

                // Checked after the render, so the ready state is shown before the loop ends.
                if (_notifierStatus?.Ready == true)
                    break;

                attempt++;
            }
        }
        catch (OperationCanceledException) when (cancellationToken.IsCancellationRequested)
        {
            // Normal se cancelarmos o polling
        }
    }

    /// <summary>
    /// State is cleared before the disconnect call, so a poll still in flight sees the cancelled
    /// token and cannot restore the QR code. The reload inside DisconnectNotifierAsync may then
    /// fill _notifierStatus again from the server.
    /// </summary>
    private async Task CancelConnectAsync()
    {
        if (_pollingCts != null)
            await _pollingCts.CancelAsync();
        
        _pollingCts = null;
        _isConnecting = false;
        _notifierStatus = null;

        await DisconnectNotifierAsync();
    }

    /// <summary>
    /// Reloads with the default token, so the response always replaces the status when it succeeds.
    /// </summary>
    private async Task DisconnectNotifierAsync()
    {
        await AdminApi.DisconnectSystemNotifierAsync();
        await LoadNotifierStatus();
    }

    /// <summary>
    /// Proxy assignments and the invite-only flag load only when the dashboard call succeeds, and
    /// the flag only for super-admins. Users and the job summary load either way. It does not call
    /// StateHasChanged itself, so the re-render comes from the calling event handler.
    /// </summary>
    private async Task LoadData()
    {
        var dashboardResponse = await AdminApi.GetDashboardAsync();
        if (dashboardResponse.IsSuccessStatusCode && dashboardResponse.Content is not null)
        {
            _dashboard = dashboardResponse.Content;
            _proxyEnabled = _dashboard.ProxyEnabled;
            await LoadInstanceProxyAssignmentsAsync();

            if (_isSuperAdmin)
            {
                var whitelistResponse = await AdminApi.GetInviteOnlyAsync();
                if (whitelistResponse.IsSuccessStatusCode)
                    _inviteOnly = whitelistResponse.Content;
            }
        }

        var usersResponse = await AdminApi.GetUsersAsync();
        if (usersResponse.IsSuccessStatusCode && usersResponse.Content is not null)
        {
            _users = usersResponse.Content;
            ApplyFilters();
        }

        await LoadHangfireSummary();
    }

    /// <summary>
    /// Reloads only the user list and re-renders it explicitly.
    /// </summary>
    private async Task RefreshUsers()
    {
        var response = await AdminApi.GetUsersAsync();
        if (response.IsSuccessStatusCode && response.Content is not null)
        {
            _users = response.Content;
            ApplyFilters();
            StateHasChanged();
        }
    }

    private async Task LoadHangfireSummary()
    {
        var response = await AdminApi.GetHangfireJobsAsync();
        if (response.IsSuccessStatusCode && response.Content is not null)
        {
            _hangfireSummary = response.Content;
        }
    }

    /// <summary>
    /// Updates the switch first for a quick response, then reverts it and shows an error if the API
    /// call fails.
    /// </summary>
    private async Task OnProxyToggled(bool value)
    {
        _proxyEnabled = value;
        var response = await AdminApi.ToggleProxyAsync(new ProxyToggleRequest(value));
        if (response.IsSuccessStatusCode)
        {
            Snackbar.Add(value ? L["ProxyRotationActivated"].ToString() : L["ProxyRotationDeactivated"].ToString(), Severity.Success);
        }
        else
        {
            _proxyEnabled = !value; // revert
            Snackbar.Add(L["OperationFailed"].ToString(), Severity.Error);
        }
    }

    /// <summary>
    /// An assignment matches by "address:port" or by the bare address. For example, host proxy-a on
    /// port 8080 matches both "proxy-a:8080" and "proxy-a".
    /// </summary>
    private List<string> GetInstancesForProxy(string? proxyAddress)
    {
        return _instanceProxyAssignments
            .Where(a => $"{a.ProxyAddress}:{a.ProxyPort}" == proxyAddress || a.ProxyAddress == proxyAddress)
            .Select(a => a.InstanceName)
            .ToList();
    }

    /// <summary>
    /// Errors go to the console's error stream, and the current list is kept.
    /// </summary>
    private async Task LoadInstanceProxyAssignmentsAsync()
    {
        try
        {
            var response = await AdminApi.GetInstanceProxyAssignmentsAsync();
            if (response.IsSuccessStatusCode && response.Content is not null)
            {
                _instanceProxyAssignments = response.Content;
            }
        }
        catch (Exception ex)
        {
            await Console.Error.WriteLineAsync($"Failed to load instance proxy assignments: {ex.Message}");
        }
    }

    /// <summary>
    /// Returns if a rotation is already running. It proceeds only when the dialog was not cancelled
    /// and returned a ForceProxyRotationDialogResult, whose Bypass flag is passed on.
    /// </summary>
    private async Task OpenForceRotationDialog(string instanceName)
    {
        if (_isForcingRotation) return;

        var parameters = new DialogParameters { ["InstanceName"] = instanceName };
        var dialog = await DialogService.ShowAsync<ForceProxyRotationDialog>(L["ForceProxyRotationTitle"], parameters);
        var result = await dialog.Result;

        if (result is null || result.Canceled) return;

        if (result.Data is ForceProxyRotationDialogResult forceResult)
        {
            await ForceProxyRotationAsync(instanceName, forceResult.Bypass);
        }
    }

    /// <summary>
    /// The flag is cleared in finally so the dialog can open again after a success, a failure or an
    /// exception. The error text is the response body, or the generic failure message when there is
    /// none.
    /// </summary>
    private async Task ForceProxyRotationAsync(string instanceName, bool bypass)
    {
        _isForcingRotation = true;
        try
        {
            var response = await AdminApi.ForceProxyRotationAsync(instanceName, bypass);
            if (response.IsSuccessStatusCode)
            {
                Snackbar.Add(L["ForceProxyRotationSucceeded"].ToString(), Severity.Success);
                await LoadInstanceProxyAssignmentsAsync();
            }
            else
            {
                var errorContent = response.Error.GetResponseContent() ?? L["OperationFailed"].ToString();
                Snackbar.Add($"{L["ForceProxyRotationFailed"]}: {errorContent}", Severity.Error);
            }
        }
        catch (Exception ex)
        {
            Snackbar.Add($"{L["ForceProxyRotationFailed"]}: {ex.Message}", Severity.Error);
        }
        finally
        {
            _isForcingRotation = false;
        }
    }

    /// <summary>
    /// Same optimistic update and revert as OnProxyToggled.
    /// </summary>
    private async Task OnInviteOnlyToggled(bool value)
    {
        _inviteOnly = value;
        var response = await AdminApi.SetInviteOnlyAsync(new { enabled = value });
        if (response.IsSuccessStatusCode)
        {
            Snackbar.Add(value ? "Login somente com convite ativado" : "Login liberado para todos", Severity.Success);
        }
        else
        {
            _inviteOnly = !value; // revert
            Snackbar.Add(L["OperationFailed"].ToString(), Severity.Error);
        }
    }

    /// <summary>
    /// The table calls this for each page. It also refreshes the summary counts, then asks the API
    /// for the status picked by _activeTab.
    /// </summary>
    private async Task<TableData<HangfireJobDto>> ServerReloadJobs(TableState state, CancellationToken token)
    {
        await LoadHangfireSummary();

        string status = _activeTab switch
        {
            0 => "enqueued",
            1 => "scheduled",
            2 => "processing",
            3 => "failed",
            _ => "enqueued"
        };

        // Empty sort labels and SortDirection.None are both sent as null.
        string? sortCol = string.IsNullOrWhiteSpace(state.SortLabel) ? null : state.SortLabel;
        string? sortDir = state.SortDirection switch
        {
            SortDirection.Ascending => "asc",
            SortDirection.Descending => "desc",
            _ => null
        };

        // The table counts pages from zero and the API from one, so table page 0 of size 10 asks
        // for page 1.
        var response = await AdminApi.GetHangfireJobsByStatusAsync(status, state.Page + 1, state.PageSize, sortCol, sortDir);
        if (response.IsSuccessStatusCode && response.Content is not null)
        {
            return new TableData<HangfireJobDto>
            {
                TotalItems = (int)response.Content.TotalCount,
                Items = response.Content.Jobs
            };
        }

        // A failed request shows an empty table rather than keeping the old rows.
        return new TableData<HangfireJobDto> { TotalItems = 0, Items = [] };
    }

    private async Task ReloadJobs()
    {
        if (_jobTable is not null)
            await _jobTable.ReloadServerData();
    }

    /// <summary>
    /// _activeTab is set before the reload because ServerReloadJobs reads it.
    /// </summary>
    private async Task OnTabChanged(int index)
    {
        _activeTab = index;
        await ReloadJobs();
    }

    /// <summary>
    /// Matches are case-sensitive; any other status is shown as is.
    /// </summary>
    private string GetLocalStatus(string status) => status switch
    {
        "Enqueued" => L["Enqueued"],
        "Scheduled" => L["HangfireScheduled"],
        "Processing" => L["Processing"],
        "Failed" => L["HangfireFailed"],
        _ => status
    };

    /// <summary>
    /// Reloads only on success; a failure shows no message.
    /// </summary>
    private async Task RequeueJob(string jobId)
    {
        var response = await AdminApi.RequeueJobAsync(jobId);
        if (response.IsSuccessStatusCode)
            await ReloadJobs();
    }

    /// <summary>
    /// The message box returns bool?, and only true goes on to delete; closing the box or choosing
    /// cancel does nothing.
    /// </summary>
    private async Task ConfirmDeleteJob(string jobId)
    {
        var result = await DialogService.ShowMessageBoxAsync(
            L["ConfirmDeletion"],
            L["ConfirmDeleteJob"],
            L["Delete"],
            cancelText: L["Cancel"]);

        if (result == true)
        {
            var response = await AdminApi.DeleteHangfireJobAsync(jobId);
            if (response.IsSuccessStatusCode)
                await ReloadJobs();
        }
    }

    private static Color GetJobStatusColor(string status) => status switch
    {
        "Enqueued" => Color.Info,
        "Scheduled" => Color.Warning,
        "Processing" => Color.Success,
        "Failed" => Color.Error,
        _ => Color.Default
    };

    /// <summary>
    /// The filters are combined with AND in this order: banned, role, WhatsApp, search. The query
    /// is deferred and runs at ToList. A null _users gives an empty result.
    /// </summary>
    private void ApplyFilters()
    {
        if (_users is null) 
        {
            _filteredUsers = new List<AdminUserDto>();
            return;
        }

        var result = _users.AsEnumerable();

        // Banned
        if (_bannedFilter)
        {
            result = result.Where(u => u.IsBanned);
        }

        // Role
        if (!string.IsNullOrEmpty(_roleFilter))
        {
            result = result.Where(u => u.Roles.Contains(_roleFilter));
        }

        // WhatsApp
        if (_whatsAppFilter == "connected")
        {
            result = result.Where(u => u.ActiveWhatsAppSessions > 0);
        }
        else if (_whatsAppFilter == "disconnected")
        {
            result = result.Where(u => u.ActiveWhatsAppSessions <= 0);
        }

        // Search
        if (!string.IsNullOrWhiteSpace(_searchTerm))
        {
            // Lowered once so each match is case-insensitive. For example, "ANA" matches the name
            // "Banana". Phone numbers are compared as typed.
            string term = _searchTerm.ToLower();
            result = result.Where(u => 
                (u.Name.ToLower().Contains(term)) || 
                (u.Email.ToLower().Contains(term)) || 
                (u.PhoneNumber?.Contains(term) == true));
        }

        _filteredUsers = result.ToList();
    }

    /// <summary>
    /// Each filter handler stores its value, then rebuilds the filtered list at once.
    /// </summary>
    private void OnBannedFilterChanged(bool value)
    {
        _bannedFilter = value;
        ApplyFilters();
    }

    private void OnRoleFilterChanged(string? value)
    {
        _roleFilter = value ?? string.Empty;
        ApplyFilters();
    }

    private void OnWhatsAppFilterChanged(string? value)
    {
        _whatsAppFilter = value ?? string.Empty;
        ApplyFilters();
    }

    private void OnSearchTermChanged(string? value)
    {
        _searchTerm = value;
        ApplyFilters();
    }

    /// <summary>
    /// Takes the highest role by precedence: super-admin, then admin, then guest, otherwise "user".
    /// For example, roles ["guest", "admin"] give "admin".
    /// </summary>
    private static string GetPrimaryRole(AdminUserDto user)
    {
        if (user.Roles.Contains("super-admin")) return "super-admin";
        if (user.Roles.Contains("admin")) return "admin";
        if (user.Roles.Contains("guest")) return "guest";
        return "user";
    }

    /// <summary>
    /// Each Confirm method follows this pattern: a message box with the user's details, then the
    /// action only when the result is true.
    /// </summary>
    private async Task ConfirmPromoteUser(AdminUserDto user)
    {
        var result = await DialogService.ShowMessageBoxAsync(
            L["MakeAdmin"],
            string.Format(L["ConfirmPromoteUser"], user.Name, user.Email),
            L["MakeAdmin"],
            cancelText: L["Cancel"],
            options: new DialogOptions { MaxWidth = MaxWidth.Large });

        if (result == true)
        {
            await PromoteUser(user);
        }
    }

    private async Task ConfirmDemoteUser(AdminUserDto user)
    {
        var result = await DialogService.ShowMessageBoxAsync(
            L["RemoveAdmin"],
            string.Format(L["ConfirmDemoteUser"], user.Name, user.Email),
            L["RemoveAdmin"],
            cancelText: L["Cancel"],
            options: new DialogOptions { MaxWidth = MaxWidth.Large });

        if (result == true)
        {
            await DemoteUser(user);
        }
    }

    private async Task ConfirmDisconnectWhatsApp(AdminUserDto user)
    {
        var result = await DialogService.ShowMessageBoxAsync(
            L["DisconnectWhatsApp"],
            string.Format(L["ConfirmDisconnectWhatsApp"], user.Name),
            L["Disconnect"],
            cancelText: L["Cancel"],
            options: new DialogOptions { MaxWidth = MaxWidth.Large });

        if (result == true)
        {
            await DisconnectWhatsApp(user);
        }
    }

    private async Task ConfirmLogoutUser(AdminUserDto user)
    {
        var result = await DialogService.ShowMessageBoxAsync(
            L["ForceLogout"],
            string.Format(L["ConfirmLogoutUser"], user.Name),
            L["ForceLogout"],
            cancelText: L["Cancel"],
            options: new DialogOptions { MaxWidth = MaxWidth.Large });

        if (result == true)
        {
            await LogoutUser(user);
        }
    }

    private async Task ConfirmBanUser(AdminUserDto user)
    {
        var result = await DialogService.ShowMessageBoxAsync(
            L["Ban"],
            string.Format(L["ConfirmBanUser"], user.Name, user.Email),
            L["Ban"],
            cancelText: L["Cancel"],
            options: new DialogOptions { MaxWidth = MaxWidth.Large });

        if (result == true)
        {
            await BanUser(user);
        }
    }

    private async Task ConfirmUnbanUser(AdminUserDto user)
    {
        var result = await DialogService.ShowMessageBoxAsync(
            L["Unban"],
            string.Format(L["ConfirmUnbanUser"], user.Name),
            L["Unban"],
            cancelText: L["Cancel"],
            options: new DialogOptions { MaxWidth = MaxWidth.Large });

        if (result == true)
        {
            await UnbanUser(user);
        }
    }

    /// <summary>
    /// On success it adds a note that the user must log in again and reloads all data. On failure
    /// it shows the server's response body when there is one.
    /// </summary>
    private async Task PromoteUser(AdminUserDto user)
    {
        var response = await AdminApi.PromoteToAdminAsync(user.Id);
        if (response.IsSuccessStatusCode)
        {
            Snackbar.Add(string.Format(L["UserPromotedToAdmin"], user.Name) + " " + L["UserMustRelogin"], Severity.Success);
            await LoadData();
        }
        else
        {
            var message = response.Error.GetResponseContent() ?? L["OperationFailed"].ToString();
            Snackbar.Add(message, Severity.Error);
        }
    }

    /// <summary>
    /// Same flow as PromoteUser, shown as a warning.
    /// </summary>
    private async Task DemoteUser(AdminUserDto user)
    {
        var response = await AdminApi.DemoteFromAdminAsync(user.Id);
        if (response.IsSuccessStatusCode)
        {
            Snackbar.Add(string.Format(L["UserDemotedFromAdmin"], user.Name) + " " + L["UserMustRelogin"], Severity.Warning);
            await LoadData();
        }
        else
        {
            var message = response.Error.GetResponseContent() ?? L["OperationFailed"].ToString();
            Snackbar.Add(message, Severity.Error);
        }
    }

    /// <summary>
    /// Reloads after success and failure alike, so the list shows the server's current state either
    /// way.
    /// </summary>
    private async Task DisconnectWhatsApp(AdminUserDto user)
    {
        var response = await AdminApi.DisconnectWhatsAppAsync(user.Id);
        if (response.IsSuccessStatusCode)
        {
            Snackbar.Add(L["WhatsAppDisconnected"].ToString(), Severity.Success);
        }
        else
        {
            Snackbar.Add(L["OperationFailed"].ToString(), Severity.Error);
        }
        await LoadData();
    }

    private async Task LogoutUser(AdminUserDto user)
    {
        var response = await AdminApi.LogoutUserAsync(user.Id);
        if (response.IsSuccessStatusCode)
        {
            Snackbar.Add(L["UserLoggedOut"].ToString(), Severity.Success);
        }
        else
        {
            Snackbar.Add(L["OperationFailed"].ToString(), Severity.Error);
        }
        await LoadData();
    }

    private async Task BanUser(AdminUserDto user)
    {
        var response = await AdminApi.BanUserAsync(user.Id);
        if (response.IsSuccessStatusCode)
        {
            Snackbar.Add(string.Format(L["UserBanned"], user.Name), Severity.Success);
        }
        else
        {
            Snackbar.Add(L["OperationFailed"].ToString(), Severity.Error);
        }
        await LoadData();
    }

    private async Task UnbanUser(AdminUserDto user)
    {
        var response = await AdminApi.UnbanUserAsync(user.Id);
        if (response.IsSuccessStatusCode)
        {
            Snackbar.Add(string.Format(L["UserUnbanned"], user.Name), Severity.Success);
        }
        else
        {
            Snackbar.Add(L["OperationFailed"].ToString(), Severity.Error);
        }
        await LoadData();
    }

    /// <summary>
    /// Deletes and reloads after any result of the call, showing no message.
    /// </summary>
    private async Task ConfirmDeleteUser(AdminUserDto user)
    {
        var result = await DialogService.ShowMessageBoxAsync(
            L["ConfirmDeletion"],
            string.Format(L["ConfirmDeleteAccountFull"], user.Name, user.Email),
            L["Delete"],
            cancelText: L["Cancel"],
            options: new DialogOptions { MaxWidth = MaxWidth.Large });

        if (result == true)
        {
            await AdminApi.DeleteUserAsync(user.Id);
            await LoadData();
        }
    }
    }
}
