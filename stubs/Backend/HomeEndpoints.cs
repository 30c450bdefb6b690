// Stands in for the app's server: Home's figures, computed from the stored data of each user and
// pushed to the user's dashboard whenever that data changes. The quota plan and expiry come from
// billing: only a paid (Active or PastDue) subscription gives a plan, its quota and its period end.
using Microsoft.AspNetCore.SignalR;
using SendMessageManagerFrontend.DTOs;
using SendMessageManagerFrontend.Services;

namespace Backend;

public static class HomeEndpoints
{
    /// <summary>The monthly bandwidth quota of each plan, as the pricing page lists it.</summary>
    private static readonly Dictionary<string, long> PlanQuotaBytes = new()
    {
        ["Basic"] = 100L << 20, ["Pro"] = 500L << 20, ["Business"] = 2L << 30, ["Enterprise"] = 8L << 30,
    };

    public static void MapHome(this RouteGroupBuilder api)
    {
        api.MapGet("/v1/messages/stats", (HttpContext context, Store store) => Stats(store, context.CurrentUser())).RequireUser();

        var services = ((IEndpointRouteBuilder)api).ServiceProvider;
        var store = services.GetRequiredService<Store>();
        var hub = services.GetRequiredService<IHubContext<BroadcastHub>>();
        store.UserDataChanged += userId =>
        {
            StoredUser? user;
            lock (store.Sync) user = store.Users.FirstOrDefault(u => u.Id == userId);
            if (user is null) return;
            var dashboard = hub.Clients.Group(BroadcastHub.DashboardGroup(userId));
            // MessageStats carries every member of UserDashboardStatsDto under the same name.
            _ = dashboard.SendAsync("UserDashboardStatsUpdated", Stats(store, user));
            _ = dashboard.SendAsync("MessageStatusUpdated", userId.ToString("N"));
        };
    }

    public static MessageStats Stats(Store store, StoredUser user)
    {
        var zone = TimeZoneInfo.TryFindSystemTimeZoneById(user.TimeZone, out var found) ? found : TimeZoneInfo.Utc;
        var today = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, zone).Date;
        DateTime LocalDay(StoredMessage m) =>
            TimeZoneInfo.ConvertTimeFromUtc(DateTime.SpecifyKind(m.Item.SentAt ?? m.CreatedAt, DateTimeKind.Utc), zone).Date;
        static double Percent(int part, int whole) => whole == 0 ? 0 : Math.Round(100.0 * part / whole, 1);

        lock (store.Sync)
        {
            var messages = store.Messages.Where(m => m.UserId == user.Id && m.Item.Direction == MessageDirection.Outbound).ToList();
            var sent = messages.Where(m => m.Item.Status is MessageStatus.Sent or MessageStatus.Delivered or MessageStatus.Read).ToList();
            (int Sent, int Read, long Bytes) Since(DateTime day)
            {
                var period = sent.Where(m => LocalDay(m) >= day).ToList();
                return (period.Count, period.Count(m => m.Item.Status == MessageStatus.Read), period.Sum(m => m.Item.MessageSizeBytes));
            }
            var (day, week, month, days31) = (Since(today), Since(today.AddDays(-6)), Since(new DateTime(today.Year, today.Month, 1)), Since(today.AddDays(-30)));
            var read = sent.Count(m => m.Item.Status == MessageStatus.Read);
            var delivered = sent.Count(m => m.Item.Status is MessageStatus.Delivered or MessageStatus.Read);
            const double Mb = 1024 * 1024;
            var plan = store.CurrentSubscription(user.Id) is { Status: "Active" or "PastDue" } paid ? paid : null;
            return new MessageStats(
                messages.GroupBy(m => m.Item.Status).Select(g => new StatusCount(g.Key.ToString(), g.Count())).ToList(),
                day.Sent, day.Read, Percent(day.Read, day.Sent),
                read, Percent(read, sent.Count), delivered, Percent(delivered, sent.Count),
                store.Contacts.Count(c => c.UserId == user.Id),
                store.ContactGroups.Count(g => g.UserId == user.Id),
                store.WhatsAppGroups.Count(g => g.UserId == user.Id),
                store.Schedules.Count(s => s.UserId == user.Id && s.Item.IsActive),
                week.Sent, week.Read, month.Sent, month.Read, days31.Sent, days31.Read,
                day.Bytes / Mb, week.Bytes / Mb, month.Bytes / Mb, days31.Bytes / Mb,
                QuotaBytesUsed: month.Bytes, QuotaBytesLimit: plan is null ? 0 : PlanQuotaBytes.GetValueOrDefault(plan.Plan),
                QuotaPlanName: plan?.Plan ?? "", SubscriptionExpiresAt: plan?.PeriodEndAt);
        }
    }
}
