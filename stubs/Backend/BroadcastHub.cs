// Stands in for the app's server: the SignalR hub, authenticated by the same session cookie.
using Microsoft.AspNetCore.SignalR;

namespace Backend;

public class BroadcastHub(Store store) : Hub
{
    public const string AdminGroup = "admin";

    public static string UserGroup(Guid userId) => "user:" + userId.ToString("N");
    public static string DashboardGroup(Guid userId) => "dashboard:" + userId.ToString("N");
    public static string BroadcastGroup(Guid broadcastId) => "broadcast:" + broadcastId.ToString("D");

    public override async Task OnConnectedAsync()
    {
        var user = Context.GetHttpContext() is { } http ? store.UserFor(http) : null;
        if (user is null)
        {
            Context.Abort();
            return;
        }
        Context.Items["userId"] = user.Id;
        await Groups.AddToGroupAsync(Context.ConnectionId, UserGroup(user.Id));
        await base.OnConnectedAsync();
    }

    private Guid UserId => (Guid)Context.Items["userId"]!;

    public Task JoinBroadcastGroup(string broadcastId) =>
        Groups.AddToGroupAsync(Context.ConnectionId, BroadcastGroup(Guid.Parse(broadcastId)));

    public Task LeaveBroadcastGroup(string broadcastId) =>
        Groups.RemoveFromGroupAsync(Context.ConnectionId, BroadcastGroup(Guid.Parse(broadcastId)));

    public Task JoinUserDashboard(string userId) =>
        Guid.Parse(userId) == UserId
            ? Groups.AddToGroupAsync(Context.ConnectionId, DashboardGroup(UserId))
            : Task.CompletedTask;

    public Task JoinAdminDashboard()
    {
        StoredUser? user;
        lock (store.Sync) user = store.Users.FirstOrDefault(u => u.Id == UserId);
        return user is not null && user.Roles.Contains("admin")
            ? Groups.AddToGroupAsync(Context.ConnectionId, AdminGroup)
            : Task.CompletedTask;
    }
}
