/*
 * Group update payload: only Name is non-nullable, and no parameter has a default.
 */
namespace SendMessageManagerFrontend.DTOs
{
    public record UpdateContactGroupDto(
        string Name,
        string? Description,
        string? Color,
        bool? AllowSubscription,
        string? SubscriptionKeyword,
        string? WelcomeMessage
    );
}
