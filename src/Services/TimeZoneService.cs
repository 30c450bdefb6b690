/*
 * Turns the browser's UTC offset into a fixed-offset TimeZoneInfo for the user; the offset is read
 * once through a JavaScript call and then cached.
 */
using Microsoft.JSInterop;

namespace SendMessageManagerFrontend.Services;

public class TimeZoneService
{
    private readonly IJSRuntime _js;
    /// <summary>
    /// Filled on the first call and reused afterwards, including the 180 fallback after a failed
    /// script call, so this instance never retries a failed lookup.
    /// </summary>
    private int? _cachedOffsetMinutes;

    public TimeZoneService(IJSRuntime js)
    {
        _js = js;
    }

    public async Task<int> GetUtcOffsetMinutesAsync()
    {
        if (_cachedOffsetMinutes.HasValue)
        {
            return _cachedOffsetMinutes.Value;
        }

        var offset = await ResolveOffsetAsync();
        _cachedOffsetMinutes = offset;
        return offset;
    }

    public async Task<TimeZoneInfo> GetUserTimeZoneAsync()
    {
        var offsetMinutes = await GetUtcOffsetMinutesAsync();
        // The cached value is negated, so 180 minutes becomes a base offset of -03:00.
        return TimeZoneInfo.CreateCustomTimeZone(
            "BrowserLocal",
            TimeSpan.FromMinutes(-offsetMinutes),
            "Browser Local Time",
            "Browser Local Time"
        );
    }

    private async Task<int> ResolveOffsetAsync()
    {
        try
        {
            return await _js.InvokeAsync<int>("getTimezoneOffsetMinutes");
        }
        catch
        {
            return 180;
        }
    }
}
