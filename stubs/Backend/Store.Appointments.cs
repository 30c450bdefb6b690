// Stands in for the app's server: appointments, service providers, reminder settings and the
// conversations handed from the bot to a person.
using SendMessageManagerFrontend.DTOs;

namespace Backend;

public partial class Store
{
    /// <summary>Every occurrence of a recurring series is stored; they share SeriesMasterId.</summary>
    public List<Owned<AppointmentResponse>> Appointments { get; } = new();
    public List<Owned<ServiceProviderResponse>> ServiceProviders { get; } = new();
    public Dictionary<Guid, AppointmentReminderConfigResponse> ReminderConfigs { get; } = new();
    /// <summary>Handoffs of a user's WhatsApp; those of the system's own WhatsApp belong to Guid.Empty.</summary>
    public List<Owned<HumanHandoffResponse>> Handoffs { get; } = new();

    /// <summary>
    /// An inbound WhatsApp message from a phone: added to that phone's open handoff, or opening a
    /// new one when it asks for a person. Returns the handoff, or null when none is concerned.
    /// </summary>
    public HumanHandoffResponse? ReceiveInbound(Guid ownerId, string phone, string text)
    {
        var now = DateTime.UtcNow;
        var entry = new HumanHandoffEntry("user", text, now, Guid.NewGuid().ToString("N"));
        lock (Sync)
        {
            var open = Handoffs.FirstOrDefault(h => h.UserId == ownerId && h.Item.Phone == phone && h.Item.Status != "Resumed");
            if (open is not null)
                return (open.Item = open.Item with { Entries = [.. open.Item.Entries, entry], UpdatedAtUtc = now, Revision = Guid.NewGuid() });
            if (!AsksForPerson(text)) return null;
            var handoff = new HumanHandoffResponse(Guid.NewGuid(), phone, "Waiting", text, [entry], now, now, Guid.NewGuid());
            Handoffs.Add(new(ownerId, handoff));
            return handoff;
        }
    }

    private static readonly string[] PersonWords = ["atendente", "humano", "pessoa", "human", "person", "agent"];

    private static bool AsksForPerson(string text) =>
        PersonWords.Any(w => text.Contains(w, StringComparison.OrdinalIgnoreCase));

    public AppointmentReminderConfigResponse ReminderConfigFor(Guid userId)
    {
        lock (Sync)
            return ReminderConfigs.TryGetValue(userId, out var config)
                ? config
                : ToResponse(new UpdateAppointmentReminderConfigRequest { ConfirmKeywords = ["ok", "sim", "confirmo"], CancelKeywords = ["cancelar", "desmarcar"] });
    }

    public static AppointmentReminderConfigResponse ToResponse(UpdateAppointmentReminderConfigRequest r) => new(
        r.Reminder24hEnabled, r.ReminderDayOfEnabled, r.MinMinutesBeforeAppointment, r.ReminderDayOfTime,
        r.ReminderMessageTemplate, r.ConfirmKeywords ?? [], r.CancelKeywords ?? [], r.EnableClientSelfBooking,
        r.ShowManualCancellations, r.ShowWhatsAppCancellations, r.NotifyCancellationViaWhatsApp,
        r.BookingCreatedTemplate, r.PendingTimeoutMinutes);
}
