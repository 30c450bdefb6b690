/*
 * Carries a schedule's full definition as an immutable positional record: message, recurrence
 * settings, active date range, opt-out and subscription options, attachment and recipients.
 */
namespace SendMessageManagerFrontend.DTOs;

/// <summary>
/// DaysOfWeek holds System.DayOfWeek values, while DayOfMonth, EndDate and LastExecutedAt may be
/// null.
/// </summary>
public record ScheduleDto(
    Guid Id,
    string Name,
    string MessageContent,
    MessageType MessageType,
    ScheduleType Type,
    DayOfWeek[] DaysOfWeek,
    int? DayOfMonth,
    TimeSpan SendTime,
    bool IsActive,
    DateTime StartDate,
    DateTime? EndDate,
    DateTime? LastExecutedAt,
    bool AllowOptOut,
    string? OptOutMessage,
    bool AllowSubscription,
    string? SubscriptionKeyword,
    string? WelcomeMessage,
    bool IncludeFooter,
    string? LinkCaption,
    string? TriggerKeyword,
    int? CustomInterval,
    CustomPeriodicity? CustomPeriodicity,
    BatchBehaviorType BatchBehaviorType,
    AttachmentDto? Attachment,
    List<ContactDto> Contacts,
    List<ContactGroupDto> Groups,
    List<ContactGroupDto> ContactGroups
)
{
}
