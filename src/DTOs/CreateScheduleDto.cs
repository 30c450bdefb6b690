/*
 * Holds the values for creating a schedule in one mutable record: message text and type, timing,
 * recipient id lists, an optional attachment, opt-out and subscription options, and batch
 * behavior. It can be filled through the parameterless constructor and setters, or in one call
 * through the full constructor. That constructor's parameter defaults match the property
 * initializers, so values left out come out the same either way.
 */
using System;
using System.Collections.Generic;

namespace SendMessageManagerFrontend.DTOs;

public record CreateScheduleDto
{
    /// <summary>
    /// These start as empty strings, so they are non-null even when never set.
    /// </summary>
    public string Name { get; set; } = "";
    public string MessageContent { get; set; } = "";
    public MessageType MessageType { get; set; }
    public ScheduleType Type { get; set; }
    public TimeSpan SendTime { get; set; }
    /// <summary>
    /// These timing fields are nullable, so an absent value stays distinct from zero or a default
    /// date.
    /// </summary>
    public DayOfWeek[]? DaysOfWeek { get; set; }
    public int? DayOfMonth { get; set; }
    public DateTime? StartDate { get; set; }
    public DateTime? EndDate { get; set; }

    /// <summary>
    /// Any of these lists may be null or empty; nothing here checks that one is filled or that ids
    /// are unique.
    /// </summary>
    public List<Guid>? ContactIds { get; set; }
    public List<Guid>? GroupIds { get; set; }
    public List<Guid>? WhatsAppGroupIds { get; set; }
    public List<Guid>? ContactGroupIds { get; set; }
    public Guid? AttachmentId { get; set; }

    /// <summary>
    /// These initializers take effect only through the parameterless constructor; the full
    /// constructor overwrites them with its own matching defaults.
    /// </summary>
    public bool AllowOptOut { get; set; } = true;
    public string? OptOutMessage { get; set; }
    public bool AllowSubscription { get; set; } = false;
    public string? SubscriptionKeyword { get; set; }
    public string? WelcomeMessage { get; set; }
    public bool IncludeFooter { get; set; } = true;
    public string? LinkCaption { get; set; }
    public string? TriggerKeyword { get; set; }
    
    public int? CustomInterval { get; set; }
    public CustomPeriodicity? CustomPeriodicity { get; set; }
    public BatchBehaviorType BatchBehaviorType { get; set; } = BatchBehaviorType.HumanizedNormal;

    /// <summary>
    /// Object-initializer syntax needs this constructor.
    /// </summary>
    public CreateScheduleDto()
    {
    }

    public CreateScheduleDto(
        string name,
        string messageContent,
        MessageType messageType,
        ScheduleType type,
        TimeSpan sendTime,
        DayOfWeek[]? daysOfWeek = null,
        int? dayOfMonth = null,
        DateTime? startDate = null,
        DateTime? endDate = null,
        List<Guid>? contactIds = null,
        List<Guid>? groupIds = null,
        List<Guid>? whatsAppGroupIds = null,
        List<Guid>? contactGroupIds = null,
        Guid? attachmentId = null,
        bool allowOptOut = true,
        string? optOutMessage = null,
        bool allowSubscription = false,
        string? subscriptionKeyword = null,
        string? welcomeMessage = null,
        bool includeFooter = true,
        string? linkCaption = null,
        string? triggerKeyword = null,
        int? customInterval = null,
        CustomPeriodicity? customPeriodicity = null,
        BatchBehaviorType batchBehaviorType = BatchBehaviorType.HumanizedNormal)
    {
        Name = name;
        MessageContent = messageContent;
        // `this.` makes clear that the property is assigned, not the enum type that has the same
        // name.
        this.MessageType = messageType;
        Type = type;
        SendTime = sendTime;
        DaysOfWeek = daysOfWeek;
        DayOfMonth = dayOfMonth;
        StartDate = startDate;
        EndDate = endDate;
        ContactIds = contactIds;
        GroupIds = groupIds;
        WhatsAppGroupIds = whatsAppGroupIds;
        ContactGroupIds = contactGroupIds;
        AttachmentId = attachmentId;
        AllowOptOut = allowOptOut;
        OptOutMessage = optOutMessage;
        AllowSubscription = allowSubscription;
        SubscriptionKeyword = subscriptionKeyword;
        WelcomeMessage = welcomeMessage;
        IncludeFooter = includeFooter;
        LinkCaption = linkCaption;
        TriggerKeyword = triggerKeyword;
        CustomInterval = customInterval;
        this.CustomPeriodicity = customPeriodicity;
        this.BatchBehaviorType = batchBehaviorType;
    }
}
