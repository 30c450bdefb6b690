
namespace SendMessageManagerFrontend.DTOs;

/// <summary>
/// Updates a schedule.
/// </summary>
/// <param name="DaysOfWeek">Days of the week to send the schedule. Provided if weekly mode.</param>
/// <param name="DayOfMonth">Day of the month to send the schedule. Provided if monthly mode.</param>
/// <param name="IsActive">Specifies whether this schedule is active.</param>
/// <param name="StartDate">Start date.</param>
/// <param name="EndDate">End date.</param>
/// <param name="AttachmentId">Attached file identifier, if applicable.</param>
/// <param name="GroupIds">Scheduled messaging group identifiers.</param>
/// <param name="WhatsAppGroupIds">Scheduled messaging WhatsApp group identifiers.</param>
/// <param name="ContactIds">Contact identifiers.</param>
/// <param name="ContactGroupIds">Contact group ids.</param>
/// <param name="CustomInterval">Interval for <see cref="CustomPeriodicity"/>.</param>
/// <param name="CustomPeriodicity">Whether the interval should be evaluated in hours or days.</param>
public record UpdateScheduleDto(
    string? Name,
    string? MessageContent,
    MessageType? MessageType,
    ScheduleType? Type,
    TimeSpan? SendTime,
    DayOfWeek[]? DaysOfWeek,
    int? DayOfMonth,
    bool? IsActive,
    DateTime? StartDate,
    DateTime? EndDate,
    Guid? AttachmentId,
    bool? AllowOptOut,
    string? OptOutMessage,
    bool? AllowSubscription,
    string? SubscriptionKeyword,
    string? WelcomeMessage,
    bool? IncludeFooter,
    string? LinkCaption,
    string? TriggerKeyword,
    int? CustomInterval,
    CustomPeriodicity? CustomPeriodicity,
    BatchBehaviorType? BatchBehaviorType = null,
    bool ClearLastExecuted = false,
    List<Guid>? ContactIds = null,
    List<Guid>? GroupIds = null,
    List<Guid>? WhatsAppGroupIds = null,
    List<Guid>? ContactGroupIds = null);

/// <summary>
/// Result for schedule creation/modification.
/// </summary>
/// <param name="IsEditing">Whether the action is creating (false) or editing (true).</param>
/// <param name="ScheduleId">Id of the schedule to edit. Exists only if <c>IsEditing</c> flag is true.</param>
/// <param name="Dto">Trimmed DTO.</param>
public record ScheduleDialogResult(bool IsEditing, Guid? ScheduleId, CreateScheduleDto Dto);
