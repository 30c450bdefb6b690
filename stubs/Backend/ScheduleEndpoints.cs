// Stands in for the app's server: schedules, their push broadcasts and the sending batches, and the
// sending service that works them off (ScheduleDispatcher).
using SendMessageManagerFrontend.DTOs;
using SendMessageManagerFrontend.Services;

namespace Backend;

public static class ScheduleEndpoints
{
    public static void MapSchedules(this RouteGroupBuilder api)
    {
        var services = ((IEndpointRouteBuilder)api).ServiceProvider;
        var store = services.GetRequiredService<Store>();
        var dispatcher = ActivatorUtilities.CreateInstance<ScheduleDispatcher>(services);
        var lifetime = services.GetRequiredService<IHostApplicationLifetime>();
        lifetime.ApplicationStarted.Register(() => dispatcher.StartAsync(CancellationToken.None));
        lifetime.ApplicationStopping.Register(() => dispatcher.StopAsync(CancellationToken.None).Wait());

        var schedules = api.MapGroup("/v1/schedules").RequireUser();
        schedules.MapGet("", (HttpContext context, bool? isActive, string? search, int? page, int? pageSize) =>
        {
            var userId = context.CurrentUser().Id;
            lock (store.Sync)
            {
                var found = store.Schedules.Where(s => s.UserId == userId && (isActive is null || s.Item.IsActive == isActive)
                        && (string.IsNullOrWhiteSpace(search) || s.Item.Name.Contains(search, StringComparison.OrdinalIgnoreCase)))
                    .Select(s => store.Fresh(s.Item)).ToList();
                int p = Math.Max(page ?? 1, 1), size = Math.Max(pageSize ?? 20, 1);
                return new PagedResultDto<ScheduleDto>(found.Skip((p - 1) * size).Take(size).ToList(), found.Count, p, size);
            }
        });

        schedules.MapGet("{id:guid}", (HttpContext context, Guid id) =>
            Find(store, context, id) is { } s ? Results.Ok(store.Fresh(s.Item)) : Results.NotFound());

        schedules.MapPost("", async (HttpContext context, CreateScheduleDto dto) =>
        {
            var user = context.CurrentUser();
            Owned<ScheduleDto> schedule;
            lock (store.Sync)
            {
                var item = new ScheduleDto(Guid.NewGuid(), dto.Name, dto.MessageContent, dto.MessageType, dto.Type, dto.DaysOfWeek ?? [],
                    dto.DayOfMonth, dto.SendTime, true, dto.StartDate ?? DateTime.UtcNow, dto.EndDate, null, dto.AllowOptOut, dto.OptOutMessage,
                    dto.AllowSubscription, dto.SubscriptionKeyword, dto.WelcomeMessage, dto.IncludeFooter, dto.LinkCaption, dto.TriggerKeyword,
                    dto.CustomInterval, dto.CustomPeriodicity, dto.BatchBehaviorType, AttachmentOf(store, user.Id, dto.AttachmentId), [], [], []);
                schedule = new Owned<ScheduleDto>(user.Id,
                    store.WithRecipients(user.Id, item, dto.ContactIds ?? [], dto.WhatsAppGroupIds ?? [], dto.ContactGroupIds ?? []));
                store.Schedules.Add(schedule);
                Plan(store, schedule, user, DateTime.UtcNow);
            }
            await dispatcher.SchedulesChanged(user.Id);
            return store.Fresh(schedule.Item);
        });

        schedules.MapPut("{id:guid}", async (HttpContext context, Guid id, UpdateScheduleDto dto) =>
        {
            var user = context.CurrentUser();
            ScheduleDto updated;
            lock (store.Sync)
            {
                if (Find(store, context, id) is not { } schedule) return Results.NotFound();
                var s = schedule.Item;
                s = s with
                {
                    Name = dto.Name ?? s.Name, MessageContent = dto.MessageContent ?? s.MessageContent,
                    MessageType = dto.MessageType ?? s.MessageType, Type = dto.Type ?? s.Type, SendTime = dto.SendTime ?? s.SendTime,
                    DaysOfWeek = dto.DaysOfWeek ?? s.DaysOfWeek, DayOfMonth = dto.DayOfMonth ?? s.DayOfMonth, IsActive = dto.IsActive ?? s.IsActive,
                    StartDate = dto.StartDate ?? s.StartDate, EndDate = dto.EndDate ?? s.EndDate,
                    Attachment = dto.AttachmentId is null ? s.Attachment : AttachmentOf(store, user.Id, dto.AttachmentId),
                    AllowOptOut = dto.AllowOptOut ?? s.AllowOptOut, OptOutMessage = dto.OptOutMessage ?? s.OptOutMessage,
                    AllowSubscription = dto.AllowSubscription ?? s.AllowSubscription, SubscriptionKeyword = dto.SubscriptionKeyword ?? s.SubscriptionKeyword,
                    WelcomeMessage = dto.WelcomeMessage ?? s.WelcomeMessage, IncludeFooter = dto.IncludeFooter ?? s.IncludeFooter,
                    LinkCaption = dto.LinkCaption ?? s.LinkCaption, TriggerKeyword = dto.TriggerKeyword ?? s.TriggerKeyword,
                    CustomInterval = dto.CustomInterval ?? s.CustomInterval, CustomPeriodicity = dto.CustomPeriodicity ?? s.CustomPeriodicity,
                    BatchBehaviorType = dto.BatchBehaviorType ?? s.BatchBehaviorType,
                    LastExecutedAt = dto.ClearLastExecuted ? null : s.LastExecutedAt,
                };
                schedule.Item = store.WithRecipients(user.Id, s, dto.ContactIds, dto.WhatsAppGroupIds, dto.ContactGroupIds);
                // Sending again today means planning from the start of the user's day.
                var zone = Store.ZoneOf(user);
                var now = DateTime.UtcNow;
                Plan(store, schedule, user, dto.ClearLastExecuted
                    ? TimeZoneInfo.ConvertTimeToUtc(TimeZoneInfo.ConvertTimeFromUtc(now, zone).Date, zone) : now);
                updated = store.Fresh(schedule.Item);
            }
            await dispatcher.SchedulesChanged(user.Id);
            return Results.Ok(updated);
        });

        schedules.MapDelete("{id:guid}", async (HttpContext context, Guid id) =>
        {
            lock (store.Sync)
            {
                if (Find(store, context, id) is not { } schedule) return Results.NotFound();
                store.Schedules.Remove(schedule);
                store.NextRuns.Remove(id);
            }
            await dispatcher.SchedulesChanged(context.CurrentUser().Id);
            return Results.NoContent();
        });

        schedules.MapPost("{id:guid}/toggle", async (HttpContext context, Guid id) =>
        {
            bool isActive;
            lock (store.Sync)
            {
                if (Find(store, context, id) is not { } schedule) return Results.NotFound();
                schedule.Item = schedule.Item with { IsActive = !schedule.Item.IsActive };
                Plan(store, schedule, context.CurrentUser(), DateTime.UtcNow);
                isActive = schedule.Item.IsActive;
            }
            await dispatcher.SchedulesChanged(context.CurrentUser().Id);
            return Results.Ok(new ToggleResult(isActive));
        });

        schedules.MapPost("{id:guid}/duplicate", async (HttpContext context, Guid id) =>
        {
            ScheduleDto copy;
            lock (store.Sync)
            {
                if (Find(store, context, id) is not { } schedule) return Results.NotFound();
                var duplicate = new Owned<ScheduleDto>(schedule.UserId, schedule.Item with { Id = Guid.NewGuid(), LastExecutedAt = null });
                store.Schedules.Add(duplicate);
                Plan(store, duplicate, context.CurrentUser(), DateTime.UtcNow);
                copy = store.Fresh(duplicate.Item);
            }
            await dispatcher.SchedulesChanged(context.CurrentUser().Id);
            return Results.Ok(copy);
        });

        schedules.MapPost("{id:guid}/contacts", async (HttpContext context, Guid id, List<Guid> contactIds) =>
        {
            int added;
            lock (store.Sync)
            {
                if (Find(store, context, id) is not { } schedule) return Results.NotFound();
                var before = schedule.Item.Contacts.Count;
                schedule.Item = store.WithRecipients(schedule.UserId, schedule.Item,
                    schedule.Item.Contacts.Select(c => c.Id).Union(contactIds).ToList(), null, null);
                added = schedule.Item.Contacts.Count - before;
            }
            await dispatcher.SchedulesChanged(context.CurrentUser().Id);
            return Results.Ok(new AddContactsResult(added));
        });

        schedules.MapDelete("{id:guid}/contacts/{contactId:guid}", async (HttpContext context, Guid id, Guid contactId) =>
        {
            lock (store.Sync)
            {
                if (Find(store, context, id) is not { } schedule) return Results.NotFound();
                schedule.Item = schedule.Item with { Contacts = schedule.Item.Contacts.Where(c => c.Id != contactId).ToList() };
            }
            await dispatcher.SchedulesChanged(context.CurrentUser().Id);
            return Results.NoContent();
        });

        // Running broadcasts and those of the last day, newest first.
        schedules.MapGet("push/active", (HttpContext context) =>
        {
            var userId = context.CurrentUser().Id;
            lock (store.Sync)
                return store.Broadcasts.Where(b => b.UserId == userId && b.Item.CreatedAt > DateTime.UtcNow.AddDays(-1))
                    .OrderByDescending(b => b.Item.CreatedAt).Select(b => b.Item).ToList();
        });

        schedules.MapPost("push/cancel/{broadcastId:guid}", async (HttpContext context, Guid broadcastId) =>
        {
            var userId = context.CurrentUser().Id;
            PushBroadcastDto broadcast;
            lock (store.Sync)
            {
                if (store.Broadcasts.FirstOrDefault(b => b.UserId == userId && b.Item.Id == broadcastId)?.Item is not { } found) return Results.NotFound();
                if (found.Status is not (BroadcastStatus.Pending or BroadcastStatus.InProgress)) return Results.Conflict();
                store.CancelBatch(store.Batches.First(b => b.BroadcastId == broadcastId), "User");
                broadcast = found;
            }
            await dispatcher.Progress(broadcast);
            await dispatcher.MessagesChanged(userId);
            return Results.Ok();
        });

        var batches = api.MapGroup("/batches").RequireUser();
        batches.MapGet("", (HttpContext context, BatchStatus? status, int? limit) =>
        {
            var userId = context.CurrentUser().Id;
            lock (store.Sync)
                return store.Batches.Where(b => b.UserId == userId && (status is null || b.Status == status))
                    .OrderByDescending(b => b.CreatedAt).Take(limit ?? 50).Select(b => ToDto(store, b)).ToList();
        });

        batches.MapPost("{id:guid}/pause", (HttpContext context, Guid id) =>
            ActOnBatch(store, context, id, BatchStatus.Running, b => { b.Status = BatchStatus.Paused; b.NextAt = null; }));
        batches.MapPost("{id:guid}/resume", (HttpContext context, Guid id) =>
            ActOnBatch(store, context, id, BatchStatus.Paused, b => { b.Status = BatchStatus.Running; b.NextAt = DateTime.UtcNow; }));
        batches.MapPost("{id:guid}/cancel", async (HttpContext context, Guid id) =>
        {
            StoredBatch? batch = null;
            var result = ActOnBatch(store, context, id, null, b => store.CancelBatch(batch = b, "User"));
            if (batch is null) return result;
            PushBroadcastDto broadcast;
            lock (store.Sync) broadcast = store.Broadcasts.First(b => b.Item.Id == batch.BroadcastId).Item;
            await dispatcher.Progress(broadcast);
            await dispatcher.MessagesChanged(batch.UserId);
            return result;
        });

        api.MapMessages(dispatcher);
    }

    private static Owned<ScheduleDto>? Find(Store store, HttpContext context, Guid id)
    {
        var userId = context.CurrentUser().Id;
        lock (store.Sync) return store.Schedules.FirstOrDefault(s => s.UserId == userId && s.Item.Id == id);
    }

    private static AttachmentDto? AttachmentOf(Store store, Guid userId, Guid? id) =>
        store.Attachments.FirstOrDefault(a => a.UserId == userId && a.Item.Id == id)?.Item;

    /// <summary>Plans the schedule's next send: Push sends at once, unless it already has.</summary>
    private static void Plan(Store store, Owned<ScheduleDto> schedule, StoredUser user, DateTime afterUtc)
    {
        var s = schedule.Item;
        var next = !s.IsActive ? null
            : s.Type == ScheduleType.Push ? (s.LastExecutedAt is null ? DateTime.UtcNow : null)
            : Store.NextRun(s, Store.ZoneOf(user), afterUtc);
        if (next is { } at) store.NextRuns[s.Id] = at;
        else store.NextRuns.Remove(s.Id);
    }

    /// <summary>Acts on the user's batch if it is in the required state (any unfinished one when null).</summary>
    private static IResult ActOnBatch(Store store, HttpContext context, Guid id, BatchStatus? required, Action<StoredBatch> act)
    {
        var userId = context.CurrentUser().Id;
        lock (store.Sync)
        {
            if (store.Batches.FirstOrDefault(b => b.UserId == userId && b.Id == id) is not { } batch) return Results.NotFound();
            var allowed = required is { } r ? batch.Status == r : batch.Status is not (BatchStatus.Completed or BatchStatus.Cancelled or BatchStatus.Failed);
            if (!allowed) return Results.Conflict();
            act(batch);
            return Results.Ok();
        }
    }

    private static BatchDto ToDto(Store store, StoredBatch batch)
    {
        var messages = store.Messages.Where(m => m.BatchId == batch.Id).ToList();
        var processed = messages.Count(m => m.Item.Status != MessageStatus.Pending);
        var failed = messages.Count(m => m.Item.Status == MessageStatus.Failed);
        return new BatchDto(batch.Id, batch.Status.ToString(), batch.Behavior.ToString(),
            messages.Count == 0 ? 100 : 100.0 * processed / messages.Count, processed - failed, failed, processed, messages.Count, batch.NextAt);
    }
}
