// Stands in for the app's server: appointments (single and weekly series), service providers and
// the reminder settings. Every change is pushed to the user as ReceiveAppointmentsChanged.
using Microsoft.AspNetCore.SignalR;
using SendMessageManagerFrontend.DTOs;

namespace Backend;

public static class AppointmentEndpoints
{
    /// <summary>A series without an end date is booked this many weeks ahead.</summary>
    private const int OpenSeriesWeeks = 26;

    public static void MapAppointments(this RouteGroupBuilder api)
    {
        var g = api.MapGroup("/v1/appointments").RequireUser();

        g.MapGet("/week", (DateOnly weekStart, Guid? providerId, HttpContext c, Store store) =>
        {
            var user = c.CurrentUser();
            var userId = user.Id;
            // The week runs from the Monday's midnight in the user's zone.
            var zone = Store.ZoneOf(user);
            var from = TimeZoneInfo.ConvertTimeToUtc(weekStart.ToDateTime(TimeOnly.MinValue), zone);
            var to = TimeZoneInfo.ConvertTimeToUtc(weekStart.AddDays(7).ToDateTime(TimeOnly.MinValue), zone);
            lock (store.Sync)
                return new CalendarWeekResponse(weekStart, store.Appointments
                    .Where(a => a.UserId == userId && (providerId is null || a.Item.ProviderId == providerId)
                        && a.Item.StartDateTime >= from && a.Item.StartDateTime < to)
                    .Select(a => a.Item).OrderBy(a => a.StartDateTime).ToList());
        });

        g.MapPost("", (CreateAppointmentRequest r, HttpContext c, Store store, IHubContext<BroadcastHub> hub) =>
        {
            var user = c.CurrentUser();
            lock (store.Sync)
                return Changed(Book(store, user, r.ContactId, r.ProviderId, r.Notes, r.StartDateTime, r.DurationMinutes,
                    r.IsRecurring ? r.DaysOfWeek : null, r.RecurrenceEndDate, null, []), user.Id, store, hub);
        });

        // One occurrence (or a single appointment) is booked anew in place; a series is booked anew
        // from the edited occurrence on, and its earlier occurrences stay.
        g.MapPut("/{id:guid}", (Guid id, UpdateAppointmentRequest r, HttpContext c, Store store, IHubContext<BroadcastHub> hub) =>
        {
            var user = c.CurrentUser();
            lock (store.Sync)
            {
                if (Find(store, user.Id, id)?.Item is not { } a) return Results.NotFound();
                var series = a.IsRecurring && !r.SingleOccurrenceOnly;
                var replacing = store.Appointments
                    .Where(x => x.Item.Id == id || series && x.UserId == user.Id && x.Item.SeriesMasterId == a.SeriesMasterId
                        && x.Item.StartDateTime >= a.StartDateTime && x.Item.Status != AppointmentStatus.Cancelled)
                    .Select(x => x.Item.Id).ToHashSet();
                var result = Book(store, user, r.ContactId ?? a.ContactId, r.ProviderId ?? a.ProviderId, r.Notes, r.StartDateTime,
                    r.DurationMinutes, r.IsRecurring && !r.SingleOccurrenceOnly ? r.DaysOfWeek : null, r.RecurrenceEndDate, a.SeriesMasterId, replacing);
                if (result is IValueHttpResult { Value: AppointmentResponse })
                    store.Appointments.RemoveAll(x => replacing.Contains(x.Item.Id));
                return Changed(result, user.Id, store, hub);
            }
        });

        g.MapPost("/{id:guid}/confirm", (Guid id, HttpContext c, Store store, IHubContext<BroadcastHub> hub) =>
        {
            var userId = c.CurrentUser().Id;
            lock (store.Sync)
            {
                if (Find(store, userId, id) is not { } a) return Results.NotFound();
                a.Item = a.Item with { Status = AppointmentStatus.Confirmed };
                return Changed(Results.Ok(a.Item), userId, store, hub);
            }
        });

        g.MapPost("/{id:guid}/cancel", (Guid id, CancelAppointmentRequest r, HttpContext c, Store store, IHubContext<BroadcastHub> hub) =>
        {
            var userId = c.CurrentUser().Id;
            lock (store.Sync)
            {
                if (Find(store, userId, id)?.Item is not { } a) return Results.NotFound();
                foreach (var x in store.Appointments.Where(x => x.Item.Id == id
                    || r.CancelSeries && a.SeriesMasterId is { } s && x.UserId == userId && x.Item.SeriesMasterId == s))
                    x.Item = x.Item with { Status = AppointmentStatus.Cancelled };
                return Changed(Results.Ok(), userId, store, hub);
            }
        });

        g.MapGet("/reminders/config", (HttpContext c, Store store) => store.ReminderConfigFor(c.CurrentUser().Id));

        g.MapPut("/reminders/config", (UpdateAppointmentReminderConfigRequest r, HttpContext c, Store store, IHubContext<BroadcastHub> hub) =>
        {
            var userId = c.CurrentUser().Id;
            lock (store.Sync)
                return Changed(Results.Ok(store.ReminderConfigs[userId] = Store.ToResponse(r)), userId, store, hub);
        });

        g.MapGet("/providers", (HttpContext c, Store store) =>
        {
            var userId = c.CurrentUser().Id;
            lock (store.Sync)
                return store.ServiceProviders.Where(p => p.UserId == userId).Select(p => p.Item).OrderBy(p => p.Name).ToList();
        });

        g.MapPost("/providers", (UpsertServiceProviderRequest r, HttpContext c, Store store, IHubContext<BroadcastHub> hub) =>
        {
            var userId = c.CurrentUser().Id;
            var provider = ToProvider(Guid.NewGuid(), DateTime.UtcNow, r);
            lock (store.Sync) store.ServiceProviders.Add(new(userId, provider));
            return Changed(Results.Ok(provider), userId, store, hub);
        });

        g.MapPut("/providers/{id:guid}", (Guid id, UpsertServiceProviderRequest r, HttpContext c, Store store, IHubContext<BroadcastHub> hub) =>
        {
            var userId = c.CurrentUser().Id;
            lock (store.Sync)
            {
                if (store.ServiceProviders.FirstOrDefault(p => p.UserId == userId && p.Item.Id == id) is not { } p) return Results.NotFound();
                p.Item = ToProvider(id, p.Item.CreatedAt, r);
                return Changed(Results.Ok(p.Item), userId, store, hub);
            }
        });

        // The provider's appointments stay, under the name they were booked with.
        g.MapDelete("/providers/{id:guid}", (Guid id, HttpContext c, Store store, IHubContext<BroadcastHub> hub) =>
        {
            var userId = c.CurrentUser().Id;
            lock (store.Sync)
                return store.ServiceProviders.RemoveAll(p => p.UserId == userId && p.Item.Id == id) == 0
                    ? Results.NotFound()
                    : Changed(Results.Ok(), userId, store, hub);
        });
    }

    /// <summary>
    /// Books one appointment, or every chosen weekday of a series up to its end date in the
    /// user's time zone. Dates on which the provider is taken are skipped and reported; when none
    /// is left the answer is 409. Appointments in <paramref name="replacing"/> don't count as taken.
    /// </summary>
    private static IResult Book(Store store, StoredUser user, Guid contactId, Guid providerId, string? notes, DateTime start,
        int minutes, DayOfWeek[]? days, DateOnly? end, Guid? seriesId, HashSet<Guid> replacing)
    {
        var contact = store.Contacts.FirstOrDefault(x => x.UserId == user.Id && x.Item.Id == contactId)?.Item;
        var provider = store.ServiceProviders.FirstOrDefault(x => x.UserId == user.Id && x.Item.Id == providerId)?.Item;
        if (contact is null || provider is null) return Results.BadRequest("Contato ou prestador não encontrado.");

        var zone = TimeZoneInfo.TryFindSystemTimeZoneById(user.TimeZone, out var tz) ? tz : TimeZoneInfo.Utc;
        var local = TimeZoneInfo.ConvertTimeFromUtc(start.ToUniversalTime(), zone);
        var recurring = days is { Length: > 0 };
        var starts = new List<DateTime> { start.ToUniversalTime() };
        if (recurring)
        {
            starts.Clear();
            var last = end ?? DateOnly.FromDateTime(local).AddDays(7 * OpenSeriesWeeks);
            for (var d = DateOnly.FromDateTime(local); d <= last; d = d.AddDays(1))
                if (days!.Contains(d.DayOfWeek))
                    starts.Add(TimeZoneInfo.ConvertTimeToUtc(d.ToDateTime(TimeOnly.FromDateTime(local)), zone));
        }

        bool Taken(DateTime s) => store.Appointments.Any(a => a.UserId == user.Id && a.Item.ProviderId == providerId
            && a.Item.Status != AppointmentStatus.Cancelled && !replacing.Contains(a.Item.Id)
            && a.Item.StartDateTime < s.AddMinutes(minutes) && s < a.Item.EndDateTime);
        DateOnly LocalDate(DateTime s) => DateOnly.FromDateTime(TimeZoneInfo.ConvertTimeFromUtc(s, zone));

        var skipped = starts.Where(Taken).Select(LocalDate).ToList();
        AppointmentResponse? first = null;
        foreach (var s in starts.Where(s => !Taken(s)).ToList())
        {
            var id = Guid.NewGuid();
            var a = new AppointmentResponse(id, contact.Id, contact.Name, provider.Id, provider.Name, notes, s, s.AddMinutes(minutes),
                minutes, recurring, recurring ? days : null, skipped, AppointmentStatus.Scheduled, recurring ? seriesId ??= id : seriesId,
                recurring ? LocalDate(s) : null, false, false, false, false, AppointmentCreatedBy.Manual, DateTime.UtcNow, user.Name);
            store.Appointments.Add(new(user.Id, a));
            first ??= a;
        }
        return first is null ? Results.Conflict("O prestador já tem um atendimento nesse horário.") : Results.Ok(first);
    }

    private static Owned<AppointmentResponse>? Find(Store store, Guid userId, Guid id) =>
        store.Appointments.FirstOrDefault(a => a.UserId == userId && a.Item.Id == id);

    private static ServiceProviderResponse ToProvider(Guid id, DateTime createdAt, UpsertServiceProviderRequest r) =>
        new(id, r.Name, r.Specialty, r.IsActive, createdAt, r.PhoneNumber, r.DialCode, r.WorkStartTime, r.WorkEndTime,
            r.EnableMorningSummary, r.WorkDays ?? [], r.LunchStartTime, r.LunchEndTime);

    /// <summary>Tells the user's pages that their appointments changed, when the result is a success.</summary>
    private static IResult Changed(IResult result, Guid userId, Store store, IHubContext<BroadcastHub> hub)
    {
        if (result is IStatusCodeHttpResult { StatusCode: < 300 })
        {
            store.Changed(userId);
            _ = hub.Clients.Group(BroadcastHub.UserGroup(userId)).SendAsync("ReceiveAppointmentsChanged");
        }
        return result;
    }
}
