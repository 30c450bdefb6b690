/*
 * Holds appointment reminder settings as one immutable positional record: reminder toggles, timing
 * limits, message templates, confirm and cancel keyword lists, and cancellation display options.
 */
namespace SendMessageManagerFrontend.DTOs;

public record AppointmentReminderConfigResponse(
    bool Reminder24hEnabled,
    bool ReminderDayOfEnabled,
    int MinMinutesBeforeAppointment,
    string ReminderDayOfTime,
    string ReminderMessageTemplate,
    string[] ConfirmKeywords,
    string[] CancelKeywords,
    bool EnableClientSelfBooking,
    bool ShowManualCancellations,
    bool ShowWhatsAppCancellations,
    bool NotifyCancellationViaWhatsApp,
    string BookingCreatedTemplate,
    int PendingTimeoutMinutes
);
