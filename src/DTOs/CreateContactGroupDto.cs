/*
 * Immutable record of the fields for creating a contact group; subscription is off by default.
 */
namespace SendMessageManagerFrontend.DTOs
{
    public record CreateContactGroupDto(
        string Name,
        string Description,
        string Color,
        bool AllowSubscription = false,
        string? SubscriptionKeyword = null,
        string? WelcomeMessage = null
    );
}
