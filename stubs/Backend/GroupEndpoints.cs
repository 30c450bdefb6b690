// Stands in for the app's server: contact groups with their members, their conversion into a
// WhatsApp group, and the WhatsApp groups synced from the simulated gateway.
using SendMessageManagerFrontend.DTOs;
using SendMessageManagerFrontend.Services;
using static Backend.ContactEndpoints;

namespace Backend;

public static class GroupEndpoints
{
    public static void MapGroups(this RouteGroupBuilder api)
    {
        api.MapGet("/v1/contactgroups", (HttpContext context, Store store) =>
        {
            var userId = context.CurrentUser().Id;
            lock (store.Sync)
                return store.ContactGroups.Where(g => g.UserId == userId).Select(g => WithCount(store, g.Item))
                    .OrderBy(g => g.Name).ToList();
        }).RequireUser();

        api.MapGet("/v1/contactgroups/{id:guid}", (Guid id, HttpContext context, Store store) =>
        {
            lock (store.Sync)
                return FindGroup(store, context, id) is { } g ? Results.Ok(WithCount(store, g.Item)) : Results.NotFound();
        }).RequireUser();

        api.MapGet("/v1/contactgroups/{id:guid}/contacts", (Guid id, HttpContext context, Store store) =>
        {
            lock (store.Sync)
                return FindGroup(store, context, id) is null ? Results.NotFound() : Results.Ok(Members(store, id));
        }).RequireUser();

        api.MapPost("/v1/contactgroups", (HttpContext context, Store store, CreateContactGroupDto dto) =>
        {
            var userId = context.CurrentUser().Id;
            if (string.IsNullOrWhiteSpace(dto.Name)) return Results.BadRequest(new { error = "The name is required." });
            var group = new ContactGroupDto(Guid.NewGuid(), dto.Name.Trim(), dto.Description, dto.Color,
                dto.AllowSubscription, dto.SubscriptionKeyword, 0);
            lock (store.Sync) store.ContactGroups.Add(new Owned<ContactGroupDto>(userId, group));
            store.Changed(userId);
            return Results.Ok(group);
        }).RequireUser();

        api.MapPut("/v1/contactgroups/{id:guid}", (Guid id, HttpContext context, Store store, UpdateContactGroupDto dto) =>
        {
            ContactGroupDto group;
            lock (store.Sync)
            {
                if (FindGroup(store, context, id) is not { } owned) return Results.NotFound();
                owned.Item = owned.Item with
                {
                    Name = string.IsNullOrWhiteSpace(dto.Name) ? owned.Item.Name : dto.Name.Trim(),
                    Description = dto.Description ?? owned.Item.Description,
                    Color = dto.Color ?? owned.Item.Color,
                    AllowSubscription = dto.AllowSubscription ?? owned.Item.AllowSubscription,
                    SubscriptionKeyword = dto.SubscriptionKeyword ?? owned.Item.SubscriptionKeyword,
                };
                group = WithCount(store, owned.Item);
            }
            store.Changed(context.CurrentUser().Id);
            return Results.Ok(group);
        }).RequireUser();

        api.MapDelete("/v1/contactgroups/{id:guid}", (Guid id, HttpContext context, Store store) =>
        {
            lock (store.Sync)
            {
                if (FindGroup(store, context, id) is not { } owned) return Results.NotFound();
                store.ContactGroups.Remove(owned);
                store.GroupMembers.RemoveAll(m => m.GroupId == id);
            }
            store.Changed(context.CurrentUser().Id);
            return Results.NoContent();
        }).RequireUser();

        api.MapPost("/v1/contactgroups/{id:guid}/contacts", (Guid id, HttpContext context, Store store, AddContactsToGroupDto dto) =>
        {
            var userId = context.CurrentUser().Id;
            int added = 0;
            lock (store.Sync)
            {
                if (FindGroup(store, context, id) is null) return Results.NotFound();
                foreach (var contactId in dto.ContactIds.Distinct())
                {
                    if (!store.Contacts.Any(c => c.UserId == userId && c.Item.Id == contactId) ||
                        store.GroupMembers.Contains((id, contactId))) continue;
                    store.GroupMembers.Add((id, contactId));
                    added++;
                }
            }
            store.Changed(userId);
            return Results.Ok(new { added });
        }).RequireUser();

        api.MapDelete("/v1/contactgroups/{id:guid}/contacts/{contactId:guid}", (Guid id, Guid contactId, HttpContext context, Store store) =>
        {
            lock (store.Sync)
            {
                if (FindGroup(store, context, id) is null) return Results.NotFound();
                store.GroupMembers.Remove((id, contactId));
            }
            store.Changed(context.CurrentUser().Id);
            return Results.NoContent();
        }).RequireUser();

        api.MapPost("/v1/contactgroups/{id:guid}/convert-to-whatsapp", (Guid id, HttpContext context, Store store, ConvertToWhatsAppRequest dto) =>
        {
            var user = context.CurrentUser();
            if (!Connected(store, user.Id))
                return Results.Ok(new ConvertToWhatsAppResult(false, null, NotConnectedText(context), null, 0, 0));
            ConvertToWhatsAppResult result;
            lock (store.Sync)
            {
                if (FindGroup(store, context, id) is not { } owned) return Results.NotFound();
                var members = Members(store, id);
                var invited = members.Where(c => c.IsActive && !c.OptOut && c.PhoneNumber.Length > 0).ToList();
                var jid = $"120363{Random.Shared.NextInt64(100_000_000_000, 999_999_999_999)}@g.us";
                var owner = Digits(user.PhoneNumber);
                var participants = invited.Select(c => c.PhoneNumber).ToList();
                if (owner.Length > 0) participants.Insert(0, owner);
                if (!store.WhatsAppGatewayGroups.TryGetValue(user.Id, out var gateway))
                    store.WhatsAppGatewayGroups[user.Id] = gateway = new();
                gateway.Add(new GatewayGroup { Jid = jid, Name = dto.Subject, Owner = owner, Participants = participants });
                owned.Item = owned.Item with { WhatsAppGroupJid = jid };
                result = new ConvertToWhatsAppResult(true, jid, null,
                    members.Except(invited).Select(c => c.Name).ToList(), invited.Count, 0);
            }
            store.Changed(user.Id);
            return Results.Ok(result);
        }).RequireUser();

        api.MapGet("/v1/groups", (HttpContext context, Store store, int page = 1, int pageSize = 50) =>
        {
            var userId = context.CurrentUser().Id;
            List<WhatsAppGroupDto> groups;
            lock (store.Sync)
                groups = store.WhatsAppGroups.Where(g => g.UserId == userId).Select(g => g.Item).OrderBy(g => g.Name).ToList();
            page = Math.Max(page, 1);
            pageSize = pageSize < 1 ? 50 : pageSize;
            return new PagedResultDto<WhatsAppGroupDto>(groups.Skip((page - 1) * pageSize).Take(pageSize).ToList(),
                groups.Count, page, pageSize);
        }).RequireUser();

        api.MapPost("/v1/groups/sync", (HttpContext context, Store store) =>
        {
            var userId = context.CurrentUser().Id;
            if (!Connected(store, userId)) return NotConnected(context);
            int created = 0, updated = 0, removed = 0;
            var now = DateTime.UtcNow;
            lock (store.Sync)
            {
                var gateway = store.WhatsAppGatewayGroups.GetValueOrDefault(userId) ?? [];
                foreach (var g in gateway)
                {
                    var stored = store.WhatsAppGroups.FirstOrDefault(s => s.UserId == userId && s.Item.GroupJid == g.Jid);
                    var dto = new WhatsAppGroupDto(stored?.Item.Id ?? Guid.NewGuid(), g.Name, g.Jid, g.Participants.Count,
                        g.Owner, null, now);
                    if (stored is null)
                    {
                        store.WhatsAppGroups.Add(new Owned<WhatsAppGroupDto>(userId, dto));
                        created++;
                    }
                    else
                    {
                        stored.Item = dto;
                        updated++;
                    }
                    store.WhatsAppGroupParticipants[dto.Id] = g.Participants.ToList();
                }
                foreach (var gone in store.WhatsAppGroups.Where(s => s.UserId == userId && gateway.All(g => g.Jid != s.Item.GroupJid)).ToList())
                {
                    store.WhatsAppGroups.Remove(gone);
                    store.WhatsAppGroupParticipants.Remove(gone.Item.Id);
                    removed++;
                }
            }
            store.Changed(userId);
            return Results.Ok(new SyncGroupsResult(created, updated, removed));
        }).RequireUser();

        api.MapDelete("/v1/groups/{id:guid}", (Guid id, HttpContext context, Store store) =>
        {
            var userId = context.CurrentUser().Id;
            lock (store.Sync)
            {
                if (store.WhatsAppGroups.RemoveAll(g => g.UserId == userId && g.Item.Id == id) == 0) return Results.NotFound();
                store.WhatsAppGroupParticipants.Remove(id);
            }
            store.Changed(userId);
            return Results.NoContent();
        }).RequireUser();

        api.MapGet("/v1/groups/{id:guid}/participants", (Guid id, HttpContext context, Store store) =>
        {
            var userId = context.CurrentUser().Id;
            lock (store.Sync)
            {
                if (store.WhatsAppGroups.FirstOrDefault(g => g.UserId == userId && g.Item.Id == id) is not { } group)
                    return Results.NotFound();
                var names = store.Contacts.Where(c => c.UserId == userId && c.Item.PhoneNumber.Length > 0)
                    .GroupBy(c => c.Item.PhoneNumber).ToDictionary(c => c.Key, c => c.First().Item.Name);
                return Results.Ok((store.WhatsAppGroupParticipants.GetValueOrDefault(id) ?? []).Select(phone =>
                    new GroupParticipantDto($"{phone}@s.whatsapp.net", $"{phone}@s.whatsapp.net",
                        phone == group.Item.Owner ? "superadmin" : "", names.GetValueOrDefault(phone, ""), "")).ToList());
            }
        }).RequireUser();
    }

    private static Owned<ContactGroupDto>? FindGroup(Store store, HttpContext context, Guid id)
    {
        var userId = context.CurrentUser().Id;
        return store.ContactGroups.FirstOrDefault(g => g.UserId == userId && g.Item.Id == id);
    }

    private static ContactGroupDto WithCount(Store store, ContactGroupDto group) =>
        group with { ContactCount = store.GroupMembers.Count(m => m.GroupId == group.Id) };

    private static List<ContactDto> Members(Store store, Guid groupId) =>
        store.Contacts.Where(c => store.GroupMembers.Contains((groupId, c.Item.Id))).Select(c => c.Item)
            .OrderBy(c => c.Name).ToList();
}
