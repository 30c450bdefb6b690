// Stands in for the app's server: TEMPORARY stand-in of the WhatsApp session check that #4's
// simulated session provides (Store.WhatsApp.cs); to be reconciled with it at merge time.
namespace Backend;

public partial class Store
{
    public bool IsWhatsAppConnected(Guid userId) { lock (Sync) return ConnectedUsersForTests.Contains(userId); }
    public HashSet<Guid> ConnectedUsersForTests { get; } = new();
}

/// <summary>TEMPORARY: the session status the pages read, until #4's WhatsApp endpoints are merged.</summary>
public static class WhatsAppStatusStandIn
{
    public static void MapWhatsAppStatusStandIn(this RouteGroupBuilder api) =>
        api.MapGet("/v1/whatsapp/status", (HttpContext context, Store store) =>
        {
            var ready = store.IsWhatsAppConnected(context.CurrentUser().Id);
            return new { status = ready ? "connected" : "disconnected", ready };
        }).RequireUser();
}
