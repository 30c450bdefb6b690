// Stands in for the app's server: the queues of conversations handed from the bot to a person (a
// user's own, and the system WhatsApp's subscription-support queue for admins), and the simulated
// WhatsApp gateway's inbound messages that fill them (and a user's address book and opt-outs).
using SendMessageManagerFrontend.DTOs;

namespace Backend;

public static class HandoffEndpoints
{
    /// <summary>An inbound message to a user's WhatsApp (To = their email) or to the system's (To = "system"),
    /// with the sender's name when WhatsApp gives one.</summary>
    public sealed record InboundMessage(string To, string From, string Text, string? Name = null);

    public static void MapHandoffs(this RouteGroupBuilder api)
    {
        var g = api.MapGroup("/v1/human-handoffs");
        g.MapGet("", (HttpContext c, Store store, bool includeResumed = false) => List(store, c.CurrentUser().Id, includeResumed)).RequireUser();
        g.MapGet("/system-support", (Store store, bool includeResumed = false) => List(store, Guid.Empty, includeResumed)).RequireAdmin();
        g.MapPost("/{id:guid}/claim", (Guid id, HumanHandoffControlRequest r, HttpContext c, Store store) =>
            Apply(store, c.CurrentUser().Id, id, r, "Waiting", "Human")).RequireUser();
        g.MapPost("/{id:guid}/resume", (Guid id, HumanHandoffControlRequest r, HttpContext c, Store store) =>
            Apply(store, c.CurrentUser().Id, id, r, "Human", "Resumed")).RequireUser();
        g.MapPost("/system-support/{id:guid}/claim", (Guid id, HumanHandoffControlRequest r, Store store) =>
            Apply(store, Guid.Empty, id, r, "Waiting", "Human")).RequireAdmin();
        g.MapPost("/system-support/{id:guid}/resume", (Guid id, HumanHandoffControlRequest r, Store store) =>
            Apply(store, Guid.Empty, id, r, "Human", "Resumed")).RequireAdmin();

        api.MapPost("/gateway/inbound", (InboundMessage m, Store store) =>
        {
            Guid owner;
            lock (store.Sync)
                owner = m.To == "system" ? Guid.Empty
                    : store.Users.FirstOrDefault(u => string.Equals(u.Email, m.To, StringComparison.OrdinalIgnoreCase))?.Id ?? default;
            if (owner == default && m.To != "system") return Results.NotFound("No such user.");
            var phone = ContactEndpoints.Digits(m.From);
            if (m.To != "system")
            {
                store.AddToAddressBook(owner, phone, m.Name);
                store.OptOutOnReply(owner, phone, m.Text);
            }
            var handoff = store.ReceiveInbound(owner, phone, m.Text);
            return handoff is null ? Results.Accepted() : Results.Ok(handoff);
        });
    }

    private static List<HumanHandoffResponse> List(Store store, Guid owner, bool includeResumed)
    {
        lock (store.Sync)
            return store.Handoffs.Where(h => h.UserId == owner && (includeResumed || h.Item.Status != "Resumed"))
                .Select(h => h.Item).OrderByDescending(h => h.UpdatedAtUtc).ToList();
    }

    /// <summary>Moves a handoff on; a stale revision or a handoff no longer in that state answers 409.</summary>
    private static IResult Apply(Store store, Guid owner, Guid id, HumanHandoffControlRequest r, string from, string to)
    {
        lock (store.Sync)
        {
            if (store.Handoffs.FirstOrDefault(h => h.UserId == owner && h.Item.Id == id) is not { } h) return Results.NotFound();
            if (h.Item.Revision != r.Revision || h.Item.Status != from) return Results.Conflict();
            var now = DateTime.UtcNow;
            IReadOnlyList<HumanHandoffEntry> entries = string.IsNullOrWhiteSpace(r.Resolution)
                ? h.Item.Entries
                : [.. h.Item.Entries, new HumanHandoffEntry("agent", r.Resolution.Trim(), now, null)];
            h.Item = h.Item with { Status = to, Entries = entries, UpdatedAtUtc = now, Revision = Guid.NewGuid() };
            return Results.Ok(h.Item);
        }
    }
}
