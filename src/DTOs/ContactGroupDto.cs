/*
 * Immutable records for contact group data and for adding contacts to a group.
 */
namespace SendMessageManagerFrontend.DTOs;

public record ContactGroupDto(
    Guid Id,
    string Name,
    string? Description,
    string? Color,
    bool AllowSubscription,
    string? SubscriptionKeyword,
    int ContactCount,
    string? WhatsAppGroupJid = null);

/// <summary>
/// Carries only the ids of the contacts to add.
/// </summary>
public record AddContactsToGroupDto(List<Guid> ContactIds);
