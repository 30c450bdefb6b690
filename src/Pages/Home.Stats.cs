/*
 * Runs the home dashboard's statistics. On startup it loads the current user and sends them to the
 * terms, onboarding or phone-verification page if that setup step is missing. Otherwise it sets
 * the user's time zone, subscribes to two SignalR events, loads the stats and joins the user's
 * dashboard channel. Stats arrive either as a full reload through MessageService after any message
 * status change, or as a pushed dashboard DTO. Both paths rebuild _chartData the same way. The
 * quota and subscription helpers read _stats and _userTimeZone for display, and Dispose detaches
 * both handlers.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Authorization;
using Microsoft.Extensions.Localization;
using SendMessageManagerFrontend.Resources;
using SendMessageManagerFrontend.Services;
using SendMessageManagerFrontend.DTOs;
using MudBlazor;

namespace SendMessageManagerFrontend.Pages;

public partial class Home : ComponentBase, IDisposable
{
    [Inject] private NavigationManager NavigationManager { get; set; } = default!;
    [Inject] private IPhoneVerificationApi PhoneVerificationApi { get; set; } = default!;
    [Inject] private IAuthService AuthService { get; set; } = default!;
    [Inject] private IStringLocalizer<Strings> L { get; set; } = default!;
    [Inject] private BroadcastSignalRService SignalRService { get; set; } = default!;
    [Inject] private IMessageService MessageService { get; set; } = default!;

    /// <summary>
    /// Status counts sorted from largest to smallest. It is an empty array when there are no stats,
    /// so the chart draws nothing.
    /// </summary>
    private double[] _chartData = Array.Empty<double>();

    /// <summary>
    /// The checks run in order: terms, then time zone, then verified phone. Each redirect returns
    /// before any SignalR handler is attached. A null user skips all redirects, gets the default
    /// time zone and loads stats, but never joins a dashboard channel.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        // Get user info
        var user = await AuthService.GetCurrentUserAsync(forceRefresh: true);
        
        // Redirect to accept-terms if terms not accepted
        if (user != null && !user.TermsAccepted)
        {
            NavigationManager.NavigateTo("/accept-terms");
            return;
        }
        
        // Redirect to onboarding if user hasn't completed setup (no timezone set)
        if (user != null && string.IsNullOrEmpty(user.TimeZone))
        {
            NavigationManager.NavigateTo("/onboarding");
            return;
        }

        if (user != null && (!user.PhoneNumberVerified || string.IsNullOrWhiteSpace(user.PhoneNumber)))
        {
            NavigationManager.NavigateTo("/verify-phone?setup=1");
            return;
        }

        _userTimeZone = ResolveUserTimeZone(user?.TimeZone);

        // Subscribe to SignalR updates
        SignalRService.OnMessageStatusUpdated += HandleMessageUpdate;
        SignalRService.OnUserDashboardStatsUpdated += HandleDashboardStatsUpdate;

        // Stats are loaded before joining the channel, so the first render has figures even if no
        // push arrives.
        await LoadStats();
        if (user != null)
        {
            await SignalRService.JoinUserDashboardAsync(user.Id);
        }
    }

    private static string GetStatusColor(string status)
    {
        // The comparison ignores case through ToLower and accepts both English and Portuguese
        // labels. Any unmatched status gets the neutral gray.
        return status.ToLower() switch
        {
            "sent" or "enviada" => "#25D366",      // Verde WhatsApp (enviado)
            "delivered" or "entregue" => "#34B7F1", // Azul claro (entregue)
            "read" or "lida" => "#128C7E",          // Verde escuro (lida)
            "erro" or "failed" or "falhou" or "error" => "#FF3B30", // Vermelho (erro)
            "pending" or "pendente" => "#FFCC00",   // Amarelo (pendente)
            "na fila" or "queued" => "#A6A6A6",     // Cinza claro (na fila)
            _ => "#54656F"                         // Cinza (outros)
        };
    }

    /// <summary>
    /// Counts calendar days in the user's zone, not elapsed hours. For example, in UTC−3 at 10:00
    /// local, an expiry of 02:00 UTC the next day is 23:00 local today, so the result is 0. An
    /// expiry already past gives a negative number.
    /// </summary>
    private int GetSubscriptionDaysLeft(DateTime expiresAtUtc)
    {
        // Falls back to the default zone if this is called before OnInitializedAsync has set
        // _userTimeZone.
        var tz = _userTimeZone ?? ResolveUserTimeZone(null);
        var nowLocal = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, tz);
        // SpecifyKind marks the value as UTC so ConvertTimeFromUtc does not reject a value whose
        // Kind is Local.
        var expiresLocal = TimeZoneInfo.ConvertTimeFromUtc(DateTime.SpecifyKind(expiresAtUtc, DateTimeKind.Utc), tz);
        return (expiresLocal.Date - nowLocal.Date).Days;
    }

    private string FormatSubscriptionExpiry(DateTime expiresAtUtc)
    {
        var tz = _userTimeZone ?? ResolveUserTimeZone(null);
        var expiresLocal = TimeZoneInfo.ConvertTimeFromUtc(DateTime.SpecifyKind(expiresAtUtc, DateTimeKind.Utc), tz);
        return expiresLocal.ToString("dd/MM/yyyy");
    }

    private static TimeZoneInfo ResolveUserTimeZone(string? timeZoneId)
    {
        // A blank id, or a null result from TimeZoneProvider, falls back to America/Sao_Paulo
        // before the TimeZoneInfo lookup.
        var idToResolve = !string.IsNullOrWhiteSpace(timeZoneId)
            ? (TimeZoneProvider.FindSystemTimeZoneById(timeZoneId) ?? "America/Sao_Paulo")
            : "America/Sao_Paulo";

        return TimeZoneInfo.FindSystemTimeZoneById(idToResolve);
    }

    private async Task LoadStats()
    {
        // Any failure is swallowed. The previous _stats and _chartData stay in place, and no
        // re-render is requested.
        try
        {
            _stats = await MessageService.GetStatsAsync();
            
            // A null result or an empty ByStatus clears the chart.
            if (_stats?.ByStatus is not null && _stats.ByStatus.Any())
            {
                // Ordenar do maior para o menor e pegar os valores para o gráfico
                var sorted = _stats.ByStatus.OrderByDescending(s => s.Count).ToList();
                _chartData = sorted.Select(s => (double)s.Count).ToArray();
            }
            else
            {
                _chartData = Array.Empty<double>();
            }

            StateHasChanged();
        }
        catch
        {
            // Silently ignore stats load errors
        }
    }

    private void HandleMessageUpdate(string payload)
    {
        // The payload is ignored, and every status change triggers a full reload. InvokeAsync runs
        // LoadStats on the component's dispatcher whatever thread raises the event.
        _ = InvokeAsync(LoadStats); // Atualiza o dashboard se alguma mensagem mudar de status
    }

    private void HandleDashboardStatsUpdate(UserDashboardStatsDto stats)
    {
        // Builds stats straight from the pushed DTO without a server call. SubscriptionExpiresAt
        // is carried over from the previous _stats and is null if nothing has loaded yet.
        _stats = new MessageStats(
            ByStatus: stats.ByStatus,
            TodaySent: stats.TodaySent,
            TodayRead: stats.TodayRead,
            TodayReadPercentage: stats.TodayReadPercentage,
            ReadCount: stats.ReadCount,
            ReadPercentage: stats.ReadPercentage,
            DeliveredCount: stats.DeliveredCount,
            DeliveredPercentage: stats.DeliveredPercentage,
            TotalContacts: stats.TotalContacts,
            TotalContactGroups: stats.TotalContactGroups,
            TotalGroups: stats.TotalGroups,
            ActiveSchedules: stats.ActiveSchedules,
            SentLast7Days: stats.SentLast7Days,
            ReadLast7Days: stats.ReadLast7Days,
            SentThisMonth: stats.SentThisMonth,
            ReadThisMonth: stats.ReadThisMonth,
            SentLast31Days: stats.SentLast31Days,
            ReadLast31Days: stats.ReadLast31Days,
            BandwidthTodayMb: stats.BandwidthTodayMb,
            BandwidthLast7DaysMb: stats.BandwidthLast7DaysMb,
            BandwidthThisMonthMb: stats.BandwidthThisMonthMb,
            BandwidthLast31DaysMb: stats.BandwidthLast31DaysMb,
            QuotaBytesUsed: stats.QuotaBytesUsed,
            QuotaBytesLimit: stats.QuotaBytesLimit,
            SubscriptionExpiresAt: _stats?.SubscriptionExpiresAt,
            QuotaPlanName: stats.QuotaPlanName
        );

        if (_stats.ByStatus is not null && _stats.ByStatus.Any())
        {
            var sorted = _stats.ByStatus.OrderByDescending(s => s.Count).ToList();
            _chartData = sorted.Select(s => (double)s.Count).ToArray();
        }
        else
        {
            _chartData = Array.Empty<double>();
        }

        _ = InvokeAsync(StateHasChanged);
    }

    private string GetQuotaUsedMb()
    {
        if (_stats == null) return "0";

        // Converts bytes to MiB. For example, 524288 bytes gives "0.50" with two decimals, and
        // 5242880 gives "5".
        var mb = _stats.QuotaBytesUsed / (1024.0 * 1024.0);
        if (mb < 1.0)
        {
            return mb.ToString("F2");
        }
        return mb.ToString("F0");
    }

    private string GetQuotaLimitMb()
    {
        // A limit of zero or less is shown as unlimited.
        if (_stats == null || _stats.QuotaBytesLimit <= 0) return "∞";

        var mb = _stats.QuotaBytesLimit / (1024.0 * 1024.0);
        // For example, 2147483648 bytes is 2048 MB and gives "2.0 GB". Below 1024 MB, a whole
        // number with no unit is returned.
        if (mb >= 1024.0)
        {
            return $"{(mb / 1024.0):F1} GB";
        }
        return mb.ToString("F0");
    }

    private double GetQuotaPercent()
    {
        if (_stats == null || _stats.QuotaBytesLimit <= 0) return 0;

        // The cast makes the division floating-point, so 750 of 1000 gives 75. The result is
        // capped at 100, so going over the limit shows a full bar.
        var percent = (double)_stats.QuotaBytesUsed / _stats.QuotaBytesLimit * 100.0;
        return Math.Min(100.0, percent);
    }

    private MudBlazor.Color GetQuotaColor()
    {
        var percent = GetQuotaPercent();
        // Values strictly between 49 and 50, such as 49.5, fall into Warning. GetQuotaColorStr
        // uses the same thresholds, so the two methods must change together.
        if (percent <= 49) return MudBlazor.Color.Success;
        if (percent <= 79) return MudBlazor.Color.Warning;
        return MudBlazor.Color.Error;
    }

    private string GetQuotaColorStr()
    {
        var percent = GetQuotaPercent();
        if (percent <= 49) return "success";
        if (percent <= 79) return "warning";
        return "error";
    }

    public void Dispose()
    {
        // Without this, the service would keep calling into a disposed component. Removing a
        // handler that was never attached, as after a redirect, has no effect.
        SignalRService.OnMessageStatusUpdated -= HandleMessageUpdate;
        SignalRService.OnUserDashboardStatsUpdated -= HandleDashboardStatsUpdate;
    }
}
