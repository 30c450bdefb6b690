/*
 * Enumerations used by the frontend DTOs, each with explicit numeric values, so reordering members
 * does not change what a stored or sent number maps to. Only AppointmentCreatedBy and
 * AppointmentStatus carry JsonStringEnumConverter here, so System.Text.Json reads and writes those
 * two as member names such as "Confirmed" instead of numbers. The other enums have no converter
 * attribute of their own.
 */
using System.Text.Json.Serialization;

namespace SendMessageManagerFrontend.DTOs;

[JsonConverter(typeof(JsonStringEnumConverter))]
public enum AppointmentCreatedBy
{
    Manual = 0,
    SelfBooking = 1,
}

[JsonConverter(typeof(JsonStringEnumConverter))]
public enum AppointmentStatus
{
    Scheduled = 0,
    Confirmed = 1,
    Cancelled = 2,
    Completed = 3,
    NoShow = 4,
    Pending = 5,
}

public enum AttachmentType
{
    Document = 0,
    Image = 1,
    Video = 2,
    Audio = 3,
    Pdf = 4,
    Other = 5,
}

/// <summary>
/// A static class with the same name and matching member names exists in the Services namespace.
/// The two are separate types, one holding numbers and the other strings.
/// </summary>
public enum BatchBehaviorType
{
    Instant = 0,
    HumanizedNormal = 1,
    HumanizedSlow = 2,
    Conservative = 3,
    Custom = 4,
}

public enum BroadcastStatus
{
    Pending = 0,
    InProgress = 1,
    Completed = 2,
    Cancelled = 3,
}

public enum CustomPeriodicity
{
    Minutes = 0,
    Hours = 1,
    Days = 2,
    Weeks = 3,
    Months = 4,
}

public enum FilterOperator
{
    Equals = 0,
    In = 1,
    Between = 2,
    Contains = 3,
}

public enum MessageDirection
{
    Inbound = 0,
    Outbound = 1,
}

public enum MessageSource
{
    Manual = 0,
    Broadcast = 1,
    Davi = 2,
    Reminder = 3,
    Booking = 4,
    Greeting = 5,
}

/// <summary>
/// Pending has value 0, so it is what an unset MessageStatus field defaults to.
/// </summary>
public enum MessageStatus
{
    Pending = 0,
    Queued = 1,
    Sent = 2,
    Delivered = 3,
    Read = 4,
    Failed = 5,
}

public enum MessageType
{
    Text = 0,
    Link = 1,
    File = 2,
}

public enum ScheduleType
{
    Once = 0,
    Daily = 1,
    Weekly = 2,
    Monthly = 3,
    Push = 4,
    Biweekly = 5,
    Custom = 6,
    Weekdays = 7,
    WeekdaysAndSaturday = 8,
    WeekendsOnly = 9,
}

public enum WidgetChartType
{
    Bar = 0,
    Pie = 1,
    Line = 2,
    Donut = 3,
}

public enum WidgetMetric
{
    TotalContacts = 0,
    ActiveContacts = 1,
    OptOutRate = 2,
    MessagesSent = 3,
    MessagesDelivered = 4,
    MessagesRead = 5,
    ReadRate = 6,
    NewSubscribers = 7,
    SubscribersByKeyword = 8,
    ContactsByOrientation = 9,
    ContactsByAge = 10,
    ContactsByTag = 11,
    EngagementByGroup = 12,
    MessagesOverTime = 13,
    MessagesBySchedule = 14,
}

public enum WidgetType
{
    Counter = 0,
    Chart = 1,
    Table = 2,
    List = 3,
}
