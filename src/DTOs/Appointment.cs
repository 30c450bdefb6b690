/*
 * Data shapes exchanged with the backend for appointments: create and update requests carrying a
 * start time, a bounded duration and optional recurrence days and end date, a cancel request, the
 * detailed appointment view and a week of appointments. A separate request holds reminder,
 * confirmation keyword, cancellation display and self-booking settings.
 */
using System.ComponentModel.DataAnnotations;

namespace SendMessageManagerFrontend.DTOs;

public class CreateAppointmentRequest
{
    public Guid ContactId { get; set; }
    public Guid ProviderId { get; set; }
    public string? Notes { get; set; }
    public DateTime StartDateTime { get; set; }

    /// <summary>
    /// Data-annotation validation rejects values outside 30 to 120 inclusive; the default of 45
    /// falls inside that range.
    /// </summary>
    [Range(30, 120)]
    public int DurationMinutes { get; set; } = 45;

    public bool IsRecurring { get; set; }
    /// <summary>
    /// Both recurrence fields are nullable, so a non-recurring request can leave them unset.
    /// </summary>
    public DayOfWeek[]? DaysOfWeek { get; set; }
    public DateOnly? RecurrenceEndDate { get; set; }
}

public class UpdateAppointmentRequest
{
    /// <summary>
    /// Unlike the create request, these IDs are nullable, so an update may omit them.
    /// </summary>
    public Guid? ContactId { get; set; }
    public Guid? ProviderId { get; set; }
    public string? Notes { get; set; }
    public DateTime StartDateTime { get; set; }

    [Range(30, 120)]
    public int DurationMinutes { get; set; } = 45;

    public bool IsRecurring { get; set; }
    public bool SingleOccurrenceOnly { get; set; }
    public DayOfWeek[]? DaysOfWeek { get; set; }
    public DateOnly? RecurrenceEndDate { get; set; }
}

/// <summary>
/// Positional record, so direct construction must supply the arguments in exactly this order.
/// </summary>
public record AppointmentResponse(
    Guid Id,
    Guid ContactId,
    string ContactName,
    Guid ProviderId,
    string ProviderName,
    string? Notes,
    DateTime StartDateTime,
    DateTime EndDateTime,
    int DurationMinutes,
    bool IsRecurring,
    DayOfWeek[]? DaysOfWeek,
    List<DateOnly> SkippedDates,
    AppointmentStatus Status,
    Guid? SeriesMasterId,
    DateOnly? SeriesDate,
    bool Reminder24hSent,
    bool ReminderDayOfSent,
    bool ConfirmedByClient,
    bool CancelledByClient,
    AppointmentCreatedBy CreatedBy,
    DateTime BookedAt,
    string CreatedByName);

public class CancelAppointmentRequest
{
    public bool CancelSeries { get; set; }
}

public record CalendarWeekResponse(DateOnly WeekStart, List<AppointmentResponse> Appointments);

public class UpdateAppointmentReminderConfigRequest
{
    public bool Reminder24hEnabled { get; set; } = true;
    public bool ReminderDayOfEnabled { get; set; } = true;
    public int MinMinutesBeforeAppointment { get; set; } = 30;
    /// <summary>
    /// Kept as a plain "HH:mm"-style string; nothing in this class checks its format.
    /// </summary>
    public string ReminderDayOfTime { get; set; } = "09:00";
    /// <summary>
    /// Tokens in braces such as {nome} and {data} appear literally in the default template.
    /// </summary>
    public string ReminderMessageTemplate { get; set; } = "Olá {nome}! Lembrete de atendimento com {prestador} ({especialidade}): {data} às {hora}. Duração: {duracao}. Responda OK para confirmar.";
    /// <summary>
    /// null! only silences the nullable warning; both keyword arrays stay null until assigned.
    /// </summary>
    public string[] ConfirmKeywords { get; set; } = null!;
    public string[] CancelKeywords { get; set; } = null!;
    public bool ShowManualCancellations { get; set; } = true;
    public bool ShowWhatsAppCancellations { get; set; } = true;
    public bool NotifyCancellationViaWhatsApp { get; set; } = false;
    public bool EnableClientSelfBooking { get; set; } = false;
    public string BookingCreatedTemplate { get; set; } = "";
    public int PendingTimeoutMinutes { get; set; } = 5;
}
