/*
 * Holds batch behavior names as string constants, spelled like the members of the DTOs enum of the
 * same name.
 */
namespace SendMessageManagerFrontend.Services;

public static class BatchBehaviorType
{
    public const string Instant = "Instant";
    public const string HumanizedNormal = "HumanizedNormal";
    public const string HumanizedSlow = "HumanizedSlow";
    public const string Conservative = "Conservative";
    public const string Custom = "Custom";
}
