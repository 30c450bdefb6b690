/*
 * Describes service providers with an immutable record for reading them and a mutable request
 * class for creating or updating one, both carrying the same contact and schedule fields.
 */
using System;

namespace SendMessageManagerFrontend.DTOs;

public record ServiceProviderResponse(
    Guid Id,
    string Name, 
    string Specialty, 
    bool IsActive, 
    DateTime CreatedAt,
    string PhoneNumber,
    string DialCode,
    string WorkStartTime,
    string WorkEndTime,
    bool EnableMorningSummary,
    DayOfWeek[] WorkDays,
    string LunchStartTime,
    string LunchEndTime
);

public class UpsertServiceProviderRequest
{
    public string Name { get; set; } = string.Empty;
    public string Specialty { get; set; } = string.Empty;
    /// <summary>
    /// A new request starts active unless the caller clears this flag.
    /// </summary>
    public bool IsActive { get; set; } = true;
    /// <summary>
    /// Unlike Name and Specialty, this and the later strings and WorkDays have no initializer, so
    /// they stay null until set.
    /// </summary>
    public string PhoneNumber { get; set; }
    public string DialCode { get; set; } = "55";
    public string WorkStartTime { get; set; }
    public string WorkEndTime { get; set; }
    public bool EnableMorningSummary { get; set; }
    public DayOfWeek[] WorkDays { get; set; }
    public string LunchStartTime { get; set; }
    public string LunchEndTime { get; set; }
}
