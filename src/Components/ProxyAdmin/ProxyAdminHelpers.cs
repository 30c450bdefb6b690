/*
 * Stateless formatting helpers for the proxy admin views: byte sizes, sparse chart date labels, a
 * small-value chart scale factor, flag emoji, phone numbers and plan names.
 */
using SendMessageManagerFrontend.Services;

namespace SendMessageManagerFrontend.Components.ProxyAdmin;

public static class ProxyAdminHelpers
{
    public static string FormatBandwidth(long bytes)
    {
        if (bytes < 1024) return $"{bytes} B";
        // Uses 1024-based thresholds and one decimal in the current culture, so 1536 gives 1.5 KB.
        if (bytes < 1024 * 1024) return $"{bytes / 1024.0:F1} KB";
        if (bytes < 1024 * 1024 * 1024) return $"{bytes / (1024.0 * 1024):F1} MB";
        return $"{bytes / (1024.0 * 1024 * 1024):F1} GB";
    }

    public static string[] BuildSparseDateLabels(
        IReadOnlyList<DateTime> dates,
        System.Globalization.CultureInfo culture,
        int maxVisibleLabels = 6)
    {
        ArgumentNullException.ThrowIfNull(dates);
        ArgumentNullException.ThrowIfNull(culture);

        if (dates.Count == 0)
        {
            return [];
        }

        // Clamping to at least 2 keeps the divisor below positive.
        if (maxVisibleLabels < 2)
        {
            maxVisibleLabels = 2;
        }

        // With 20 dates and 6 labels, step is ceil(20/6) = 4, so indexes 0, 4, 8, 12, 16 and the
        // last one, 19, get labels.
        var step = dates.Count <= maxVisibleLabels
            ? 1
            : (int)Math.Ceiling(dates.Count / (double)maxVisibleLabels);
        var labels = new string[dates.Count];

        for (var index = 0; index < dates.Count; index++)
        {
            // The first and last dates are always labelled, even when they fall off the step grid;
            // every other slot is an empty string.
            var isEdge = index == 0 || index == dates.Count - 1;
            var isScheduledTick = index % step == 0;
            labels[index] = isEdge || isScheduledTick
                ? dates[index].ToString("dd/MM", culture)
                : string.Empty;
        }

        return labels;
    }

    public static double CalculateRequestVisualScaleFactor(double maxValue)
    {
        // Values of 5 or below are scaled up: 2 gives ceil(2.5) = 3, and 0.5 gives 10. Zero,
        // negatives and values above 5 give 1.
        if (maxValue <= 0) return 1;
        return maxValue <= 5 ? Math.Ceiling(5.0 / maxValue) : 1;
    }

    public static string GetCountryFlag(string code)
    {
        if (string.IsNullOrEmpty(code) || code.Length != 2) return "🌍";
        try
        {
            var normalized = new System.Globalization.RegionInfo(code.ToUpperInvariant());
            var text = normalized.TwoLetterISORegionName.ToUpperInvariant();
            // Maps each letter A–Z to its Unicode regional indicator symbol; the pair renders as a
            // flag. Codes that RegionInfo rejects throw and fall back to the globe.
            return string.Concat(text.Select(c => char.ConvertFromUtf32(0x1F1E6 + c - 'A')));
        }
        catch
        {
            return "🌍";
        }
    }

    public static string FormatPhoneNumber(string phone)
    {
        if (string.IsNullOrEmpty(phone)) return "—";
        var digits = new string(phone.Where(char.IsDigit).ToArray());
        if (digits.Length < 10) return phone;
        // Inputs with fewer than 10 digits are returned as given. Otherwise "5511987654321"
        // becomes "5511-987654321".
        return digits[..2] + digits.Substring(2, 2) + "-" + digits[4..];
    }

    public static string GetPlanLabel(WebsharePlanDto plan)
    {
        // Known codes get display names; unknown type or subtype values pass through unchanged.
        var proxyType = plan.ProxyType switch { "shared" => "Shared", "dedicated" => "Dedicated", "free" => "Free", _ => plan.ProxyType };
        var subtype = plan.ProxySubtype switch { "default" => "Datacenter", "isp" => "Static Residential", "residential" => "Residential", _ => plan.ProxySubtype };
        return $"{proxyType} {subtype}";
    }
}
