/*
 * Lists the system time zones with UTC-prefixed labels, checks ids against the system list, and
 * reads the local zone id, falling back to "America/Sao_Paulo" when the local zone can't be read.
 */
namespace SendMessageManagerFrontend.Services;

public static class TimeZoneProvider
{
    private const string DefaultTimeZoneId = "America/Sao_Paulo";

    public static List<TimeZoneItem> GetAll()
    {
        // The hh\:mm format drops the sign of a negative TimeSpan, so the sign is added in front:
        // a base offset of -03:00 gives "(UTC-03:00) " before the display name.
        return TimeZoneInfo.GetSystemTimeZones()
            .Select(tz => new TimeZoneItem(
                tz.Id,
                $"(UTC{(tz.BaseUtcOffset < TimeSpan.Zero ? "-" : "+")}{tz.BaseUtcOffset:hh\\:mm}) {tz.DisplayName}"))
            .ToList();
    }

    public static string? FindSystemTimeZoneById(string id)
    {
        try
        {
            return TimeZoneInfo.FindSystemTimeZoneById(id).Id;
        }
        catch
        {
            return null;
        }
    }

    public static string GetLocalId()
    {
        try
        {
            return TimeZoneInfo.Local.Id;
        }
        catch
        {
            return DefaultTimeZoneId;
        }
    }
}
