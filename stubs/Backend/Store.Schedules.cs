// Stands in for the app's server: push broadcasts, sending batches and uploaded attachments, and the
// rules that turn a schedule into a broadcast with one message per recipient.
using System.Text;
using SendMessageManagerFrontend.DTOs;
using SendMessageManagerFrontend.Services;
using BatchBehaviorType = SendMessageManagerFrontend.DTOs.BatchBehaviorType;

namespace Backend;

public partial class Store
{
    /// <summary>
    /// Turns a schedule into sending work held in memory. Recipient lists are reread from the
    /// shared contacts, groups and memberships. StartBroadcast then records a broadcast, a batch
    /// that is running unless there are no recipients, and one pending outbound message for each
    /// distinct contact plus one for each WhatsApp group, all linked by ids. Cancelling a batch
    /// marks its still-pending messages failed and the linked broadcast cancelled. NextRun finds a
    /// timed schedule's next send in the user's time zone, stepping day by day for at most 400 days
    /// from the later of its start and the given instant, while a custom schedule that has already
    /// run counts its interval from the last run. The shared lists are read and changed under the
    /// Sync lock.
    /// </summary>
    public List<Owned<PushBroadcastDto>> Broadcasts { get; } = new();
    public List<StoredBatch> Batches { get; } = new();
    public List<StoredAttachment> Attachments { get; } = new();
    /// <summary>When each active timed schedule sends next (UTC).</summary>
    public Dictionary<Guid, DateTime> NextRuns { get; } = new();

    /// <summary>The schedule with its recipient lists read afresh from the shared data.</summary>
    public ScheduleDto Fresh(ScheduleDto s)
    {
        lock (Sync)
            return s with
            {
                Contacts = s.Contacts.Select(c => Contacts.FirstOrDefault(x => x.Item.Id == c.Id)?.Item).OfType<ContactDto>().ToList(),
                Groups = WhatsAppGroups.Where(g => s.Groups.Any(x => x.Id == g.Item.Id)).Select(AsGroup).ToList(),
                ContactGroups = ContactGroups.Where(g => s.ContactGroups.Any(x => x.Id == g.Item.Id))
                    .Select(g => g.Item with { ContactCount = GroupMembers.Count(m => m.GroupId == g.Item.Id) }).ToList(),
            };
    }

    /// <summary>A schedule lists its WhatsApp groups in the contact-group shape.</summary>
    private static ContactGroupDto AsGroup(Owned<WhatsAppGroupDto> g) =>
        new(g.Item.Id, g.Item.Name, null, null, false, null, g.Item.ParticipantCount, g.Item.GroupJid);

    /// <summary>The schedule's lists of recipients, from their ids (only ids the user owns).</summary>
    public ScheduleDto WithRecipients(Guid userId, ScheduleDto s, List<Guid>? contactIds, List<Guid>? whatsAppGroupIds, List<Guid>? contactGroupIds)
    {
        lock (Sync)
            return Fresh(s with
            {
                Contacts = contactIds is null ? s.Contacts : Contacts.Where(c => c.UserId == userId && contactIds.Contains(c.Item.Id)).Select(c => c.Item).ToList(),
                Groups = whatsAppGroupIds is null ? s.Groups : WhatsAppGroups.Where(g => g.UserId == userId && whatsAppGroupIds.Contains(g.Item.Id)).Select(AsGroup).ToList(),
                ContactGroups = contactGroupIds is null ? s.ContactGroups : ContactGroups.Where(g => g.UserId == userId && contactGroupIds.Contains(g.Item.Id)).Select(g => g.Item).ToList(),
            });
    }

    /// <summary>
    /// Starts a broadcast of the schedule: a running batch and one pending message per recipient
    /// (contacts, members of its contact groups, and each WhatsApp group once).
    /// </summary>
    public PushBroadcastDto StartBroadcast(Owned<ScheduleDto> schedule)
    {
        lock (Sync)
        {
            var s = Fresh(schedule.Item);
            var now = DateTime.UtcNow;
            var memberIds = s.ContactGroups.SelectMany(g => GroupMembers.Where(m => m.GroupId == g.Id).Select(m => m.ContactId));
            var contacts = s.Contacts.Select(c => c.Id).Concat(memberIds).Distinct()
                .Select(id => Contacts.FirstOrDefault(c => c.Item.Id == id)?.Item).OfType<ContactDto>().ToList();
            var recipients = contacts.Select(c => (To: c.PhoneNumber, Name: c.Name, ContactId: (Guid?)c.Id))
                .Concat(s.Groups.Select(g => (To: g.WhatsAppGroupJid ?? "", Name: g.Name, ContactId: (Guid?)null))).ToList();

            var broadcast = new PushBroadcastDto(Guid.NewGuid(), s.Id, s.Name, s.MessageContent, now, now,
                recipients.Count > 0 ? BroadcastStatus.InProgress : BroadcastStatus.Completed, null, recipients.Count, 0);
            var batch = new StoredBatch
            {
                UserId = schedule.UserId, BroadcastId = broadcast.Id, Behavior = s.BatchBehaviorType,
                Status = recipients.Count > 0 ? BatchStatus.Running : BatchStatus.Completed, NextAt = now,
            };
            var size = Encoding.UTF8.GetByteCount(s.MessageContent) + (s.Attachment?.FileSize ?? 0);
            foreach (var r in recipients)
                Messages.Add(new StoredMessage(schedule.UserId, new MessageDto(Guid.NewGuid(), r.To, s.MessageContent, s.MessageType,
                    MessageStatus.Pending, MessageDirection.Outbound, now, null, null, null, s.Attachment, size,
                    ContactName: r.Name, Source: MessageSource.Broadcast))
                { ContactId = r.ContactId, ScheduleId = s.Id, BroadcastId = broadcast.Id, BatchId = batch.Id, CreatedAt = now });
            Broadcasts.Add(new Owned<PushBroadcastDto>(schedule.UserId, broadcast));
            Batches.Add(batch);
            schedule.Item = schedule.Item with { LastExecutedAt = now };
            return broadcast;
        }
    }

    /// <summary>Stops a batch and its broadcast; its unsent messages fail.</summary>
    public void CancelBatch(StoredBatch batch, string source)
    {
        lock (Sync)
        {
            batch.Status = BatchStatus.Cancelled;
            batch.NextAt = null;
            foreach (var m in Messages.Where(m => m.BatchId == batch.Id && m.Item.Status == MessageStatus.Pending))
                m.Item = m.Item with { Status = MessageStatus.Failed, ErrorMessage = "Cancelled" };
            var broadcast = Broadcasts.First(b => b.Item.Id == batch.BroadcastId).Item;
            broadcast.Status = BroadcastStatus.Cancelled;
            broadcast.CancellationSource = source;
        }
    }

    public static TimeZoneInfo ZoneOf(StoredUser? user) =>
        user is not null && TimeZoneInfo.TryFindSystemTimeZoneById(user.TimeZone, out var zone) ? zone : TimeZoneInfo.Utc;

    /// <summary>The schedule's first send time after the given instant, in UTC; none for Push.</summary>
    public static DateTime? NextRun(ScheduleDto s, TimeZoneInfo zone, DateTime afterUtc)
    {
        if (s.Type == ScheduleType.Push) return null;
        if (s.Type == ScheduleType.Custom && s.LastExecutedAt is { } last)
        {
            var n = s.CustomInterval ?? 1;
            var next = s.CustomPeriodicity switch
            {
                CustomPeriodicity.Minutes => last.AddMinutes(n),
                CustomPeriodicity.Hours => last.AddHours(n),
                CustomPeriodicity.Weeks => last.AddDays(7 * n),
                CustomPeriodicity.Months => last.AddMonths(n),
                _ => last.AddDays(n),
            };
            return next > afterUtc ? next : afterUtc;
        }
        var start = TimeZoneInfo.ConvertTimeFromUtc(DateTime.SpecifyKind(s.StartDate, DateTimeKind.Utc), zone).Date;
        var from = TimeZoneInfo.ConvertTimeFromUtc(afterUtc, zone).Date;
        for (var day = from < start ? start : from; day < from.AddDays(400); day = day.AddDays(1))
        {
            if (s.EndDate is { } end && day > TimeZoneInfo.ConvertTimeFromUtc(DateTime.SpecifyKind(end, DateTimeKind.Utc), zone).Date) return null;
            var at = TimeZoneInfo.ConvertTimeToUtc(day + s.SendTime, zone);
            var matches = s.Type switch
            {
                ScheduleType.Once => day == start,
                ScheduleType.Weekly => s.DaysOfWeek.Contains(day.DayOfWeek),
                ScheduleType.Biweekly => (day - start).Days % 14 < 7 && (s.DaysOfWeek.Length == 0 ? day.DayOfWeek == start.DayOfWeek : s.DaysOfWeek.Contains(day.DayOfWeek)),
                ScheduleType.Monthly => day.Day == (s.DayOfMonth ?? 1),
                ScheduleType.Weekdays => day.DayOfWeek is not (DayOfWeek.Saturday or DayOfWeek.Sunday),
                ScheduleType.WeekdaysAndSaturday => day.DayOfWeek != DayOfWeek.Sunday,
                ScheduleType.WeekendsOnly => day.DayOfWeek is DayOfWeek.Saturday or DayOfWeek.Sunday,
                _ => true,
            };
            if (matches && at > afterUtc) return at;
        }
        return null;
    }
}

public sealed class StoredBatch
{
    public Guid Id { get; } = Guid.NewGuid();
    public Guid UserId { get; init; }
    public Guid BroadcastId { get; init; }
    public BatchBehaviorType Behavior { get; init; }
    public BatchStatus Status { get; set; }
    /// <summary>When the batch sends its next message; null unless running.</summary>
    public DateTime? NextAt { get; set; }
    public DateTime CreatedAt { get; } = DateTime.UtcNow;

    /// <summary>Seconds between two messages of the batch.</summary>
    public double Interval => Behavior switch
    {
        BatchBehaviorType.Instant => 0,
        BatchBehaviorType.HumanizedSlow => 5,
        BatchBehaviorType.Conservative => 8,
        _ => 3,
    };
}

public sealed record StoredAttachment(Guid UserId, AttachmentDto Item, byte[] Bytes);
