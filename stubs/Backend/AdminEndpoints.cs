// Stands in for the app's server: /api/v1/admin — the live dashboard, users and their actions,
// site switches, the system notifier, background jobs, proxy rotation and invites.
using Microsoft.AspNetCore.SignalR;
using SendMessageManagerFrontend.DTOs;
using SendMessageManagerFrontend.Services;

namespace Backend;

public static class AdminEndpoints
{
    private static readonly string[] Plans = ["Basic", "Pro", "Business", "Enterprise"];

    public static void MapAdmin(this RouteGroupBuilder api)
    {
        var services = ((IEndpointRouteBuilder)api).ServiceProvider;
        var hub = services.GetRequiredService<IHubContext<BroadcastHub>>();
        var store = services.GetRequiredService<Store>();
        void Push() => _ = hub.Clients.Group(BroadcastHub.AdminGroup).SendAsync("AdminDashboardUpdated", Dashboard(store, 0));
        store.UserDataChanged += _ => Push();

        var admin = api.MapGroup("/v1/admin").RequireAdmin();

        admin.MapGet("/dashboard", (int? userTimezoneOffsetMinutes) => Dashboard(store, userTimezoneOffsetMinutes ?? 0));

        // Users and their actions
        admin.MapGet("/users", () => { lock (store.Sync) return store.Users.Select(u => ToAdminUser(store, u)).ToList(); });
        admin.MapGet("/users/{userId:guid}", (Guid userId) => WithUser(store, userId, u => Results.Ok(ToAdminUser(store, u))));
        IResult Act(Guid userId, Func<StoredUser, IResult> action) => WithUser(store, userId, u =>
        {
            var result = action(u);
            Push();
            return result;
        });
        admin.MapPost("/users/{userId:guid}/disconnect-whatsapp", (Guid userId) => Act(userId, u => { store.SetWhatsAppStatus(u.Id, "disconnected"); return Results.Ok(); }));
        IResult Logout(StoredUser u)
        {
            store.EndSessionsOf(u.Id);
            _ = hub.Clients.Group(BroadcastHub.UserGroup(u.Id)).SendAsync("ForceLogout");
            return Results.Ok();
        }
        admin.MapPost("/users/{userId:guid}/logout", (Guid userId) => Act(userId, Logout));
        admin.MapPost("/users/{userId:guid}/ban", (Guid userId) => Act(userId, u => { u.IsBanned = true; return Logout(u); }));
        admin.MapPost("/users/{userId:guid}/unban", (Guid userId) => Act(userId, u => { u.IsBanned = false; return Results.Ok(); }));
        admin.MapPost("/users/{userId:guid}/promote", (Guid userId) => Act(userId, u =>
        {
            if (u.Role != "super-admin") u.Role = "admin";
            _ = hub.Clients.Group(BroadcastHub.UserGroup(u.Id)).SendAsync("RoleChanged");
            return Results.Ok();
        }));
        admin.MapPost("/users/{userId:guid}/demote", (Guid userId) => Act(userId, u =>
        {
            lock (store.Sync)
            {
                if (u.Role == "super-admin" && store.Users.Count(x => x.Role == "super-admin") == 1)
                    return Results.Text("The last super-admin cannot be demoted.", statusCode: 400);
                u.Role = "user";
            }
            _ = hub.Clients.Group(BroadcastHub.UserGroup(u.Id)).SendAsync("RoleChanged");
            return Results.Ok();
        }));
        admin.MapDelete("/users/{userId:guid}", (Guid userId) => Act(userId, u =>
        {
            store.EndSessionsOf(u.Id);
            lock (store.Sync) store.Users.Remove(u);
            return Results.Ok();
        }));

        // Background jobs
        admin.MapGet("/hangfire/jobs", () =>
        {
            lock (store.Sync)
                return new HangfireQueueSummaryDto
                {
                    EnqueuedCount = store.Jobs.Count(j => j.Status == "Enqueued"),
                    ScheduledCount = store.Jobs.Count(j => j.Status == "Scheduled"),
                    ProcessingCount = store.Jobs.Count(j => j.Status == "Processing"),
                    FailedCount = store.Jobs.Count(j => j.Status == "Failed"),
                };
        });
        admin.MapGet("/hangfire/jobs/{status}", (string status, int? page, int? pageSize, string? sortBy, string? sortDirection) =>
        {
            lock (store.Sync)
            {
                var jobs = store.Jobs.Where(j => j.Status.Equals(status, StringComparison.OrdinalIgnoreCase));
                Func<HangfireJobDto, object?> key = sortBy switch
                {
                    "Method" => j => j.Method,
                    "EnqueuedAt" => j => j.EnqueuedAt,
                    "ScheduledAt" => j => j.ScheduledAt,
                    _ => j => int.Parse(j.Id),
                };
                jobs = sortDirection == "desc" ? jobs.OrderByDescending(key) : jobs.OrderBy(key);
                var size = Math.Max(1, pageSize ?? 10);
                var list = jobs.ToList();
                return new HangfireJobPageDto { Jobs = list.Skip((Math.Max(1, page ?? 1) - 1) * size).Take(size).ToList(), TotalCount = list.Count };
            }
        });
        admin.MapPost("/hangfire/jobs/{jobId}/requeue", (string jobId) =>
        {
            lock (store.Sync)
            {
                var index = store.Jobs.FindIndex(j => j.Id == jobId);
                if (index < 0) return Results.NotFound();
                store.Jobs[index] = store.Jobs[index] with { Status = "Enqueued", EnqueuedAt = DateTime.UtcNow, ScheduledAt = null };
                return Results.Ok();
            }
        });
        admin.MapDelete("/hangfire/jobs/{jobId}", (string jobId) =>
        {
            lock (store.Sync) return store.Jobs.RemoveAll(j => j.Id == jobId) == 0 ? Results.NotFound() : Results.Ok();
        });

        // Proxies
        admin.MapPost("/proxy/toggle", (ProxyToggleRequest request) =>
        {
            store.ProxyEnabled = request.Enabled;
            Push();
            return Results.Ok();
        });
        admin.MapGet("/proxy/instance/{instanceName}/active-message-count", (string instanceName) =>
            Owner(store, instanceName) is { } user ? Results.Ok(ActiveCount(store, user, instanceName)) : Results.NotFound());
        admin.MapPost("/proxy/force-rotation/{instanceName}", (string instanceName, bool bypass) =>
        {
            if (Owner(store, instanceName) is not { } user) return Results.NotFound();
            if (!bypass && ActiveCount(store, user, instanceName).TotalActive > 0)
                return Results.Text("The instance still has active messages.", statusCode: 409);
            lock (store.Sync)
            {
                if (store.ProxyOf(instanceName) is not { } current) return Results.NotFound();
                var index = store.ProxyPool.IndexOf(current);
                store.ProxyOfInstance[instanceName] = store.ProxyPool[(index + 1) % store.ProxyPool.Count].Id;
            }
            Push();
            return Results.Ok();
        });

        // The system notifier
        admin.MapGet("/system-notifier/status", () => store.NotifierResponse());
        admin.MapPost("/system-notifier/connect", () => { store.ConnectNotifier(); return store.NotifierResponse(); });
        admin.MapPost("/system-notifier/disconnect", () => { store.DisconnectNotifier(); return Results.Ok(); });

        // Super-admin: invite-only login and invites
        admin.MapGet("/settings/invite-only", () => store.InviteOnly).RequireSuperAdmin();
        admin.MapPut("/settings/invite-only", (ProxyToggleRequest request) => store.InviteOnly = request.Enabled).RequireSuperAdmin();
        admin.MapGet("/invites", () => { lock (store.Sync) return store.Invites.ToList(); }).RequireSuperAdmin();
        admin.MapPost("/invites", (InviteRequest request) =>
        {
            if (!Plans.Contains(request.Plan) || request.ValidDays < 1)
                return Results.BadRequest("A plan and a number of valid days are required.");
            var now = DateTime.UtcNow;
            var invite = new StoredInvite(Guid.NewGuid(), Convert.ToHexString(Guid.NewGuid().ToByteArray())[..8],
                request.Email, request.Phone is null ? null : request.DialCode + request.Phone, request.Plan!,
                now, now.AddDays(request.ValidDays), request.ValidDays, false);
            lock (store.Sync) store.Invites.Add(invite);
            return Results.Ok(invite);
        }).RequireSuperAdmin();
        admin.MapDelete("/invites/{id:guid}", (Guid id) =>
        {
            lock (store.Sync) return store.Invites.RemoveAll(i => i.Id == id) == 0 ? Results.NotFound() : Results.Ok();
        }).RequireSuperAdmin();
    }

    private sealed record InviteRequest(string? Email, string? Phone, string? DialCode, string? Plan, int ValidDays);

    private static TBuilder RequireSuperAdmin<TBuilder>(this TBuilder builder) where TBuilder : IEndpointConventionBuilder =>
        builder.AddEndpointFilter(async (context, next) =>
            context.HttpContext.CurrentUser().Role == "super-admin" ? await next(context) : Results.StatusCode(StatusCodes.Status403Forbidden));

    private static IResult WithUser(Store store, Guid userId, Func<StoredUser, IResult> action)
    {
        StoredUser? user;
        lock (store.Sync) user = store.Users.FirstOrDefault(u => u.Id == userId);
        return user is null ? Results.NotFound() : action(user);
    }

    private static AdminUserDto ToAdminUser(Store store, StoredUser u)
    {
        lock (store.Sync)
            return new(u.Id, u.Name, u.Email, u.PhoneNumber, IsActive: true, u.IsBanned, u.Role, u.Role == "super-admin", u.Roles,
                store.IsWhatsAppConnected(u.Id) ? 1 : 0, store.Messages.Count(m => m.UserId == u.Id), LastLoginAt: null, u.CreatedAt);
    }

    private static StoredUser? Owner(Store store, string instanceName)
    {
        lock (store.Sync) return store.Users.FirstOrDefault(u => Store.InstanceOf(u) == instanceName);
    }

    private static InstanceActiveMessageCountDto ActiveCount(Store store, StoredUser user, string instanceName)
    {
        lock (store.Sync)
        {
            var messages = store.Messages.Where(m => m.UserId == user.Id).Select(m => m.Item).ToList();
            var queued = messages.Count(m => m.Status == MessageStatus.Queued);
            var pending = messages.Count(m => m.Status == MessageStatus.Pending);
            var recent = messages.Count(m => m.SentAt >= DateTime.UtcNow.AddMinutes(-2));
            return new(instanceName, queued, pending, recent, queued + pending + recent);
        }
    }

    /// <summary>The figures of the admin dashboard, with days counted in the caller's UTC offset.</summary>
    private static AdminDashboardDto Dashboard(Store store, int offsetMinutes)
    {
        lock (store.Sync)
        {
            var today = DateTime.UtcNow.AddMinutes(offsetMinutes).Date;
            DateTime LocalDay(StoredMessage m) => m.CreatedAt.AddMinutes(offsetMinutes).Date;
            var todays = store.Messages.Where(m => LocalDay(m) == today).ToList();
            var linked = store.Users.Count(u => store.IsWhatsAppConnected(u.Id));
            var assignments = store.ProxyAssignments();
            return new AdminDashboardDto(
                linked, store.Users.Count - linked,
                todays.Count, store.Messages.Count(m => LocalDay(m) > today.AddDays(-7)),
                todays.Count(m => m.Item.Status == MessageStatus.Failed),
                store.Messages.Count(m => m.Item.Attachment is not null),
                store.Messages.Count(m => m.Item.Content.Contains("http", StringComparison.OrdinalIgnoreCase)),
                store.Users.Count, store.Users.Count(u => u.Roles.Contains("admin")), store.Users.Count(u => u.IsBanned),
                store.ProxyEnabled, store.ProxyPool.Count,
                todays.Sum(m => m.Item.MessageSizeBytes), store.Messages.Sum(m => m.Item.MessageSizeBytes),
                assignments.GroupBy(a => $"{a.ProxyAddress}:{a.ProxyPort}").Select(g => new ProxyAssignmentDto(g.Key, g.Count())).ToList(),
                todays.GroupBy(m => m.UserId).Select(g => new UserTrafficDto(g.Key,
                    store.Users.FirstOrDefault(u => u.Id == g.Key)?.Name ?? "", g.Sum(m => m.Item.MessageSizeBytes), g.Count())).ToList());
        }
    }
}
