// Stands in for the app's server: computes what a dashboard widget shows from the user's stored
// contacts, contact groups, schedules and messages. Run under store.Sync.
using SendMessageManagerFrontend.DTOs;

namespace Backend;

public static class WidgetData
{
    /// <summary>The grouping a metric implies when the widget names none.</summary>
    private static readonly Dictionary<WidgetMetric, string> DefaultGroupBy = new()
    {
        [WidgetMetric.SubscribersByKeyword] = "Keyword",
        [WidgetMetric.ContactsByOrientation] = "SexualOrientation",
        [WidgetMetric.ContactsByAge] = "AgeRange",
        [WidgetMetric.ContactsByTag] = "Tags",
        [WidgetMetric.EngagementByGroup] = "ContactGroup",
        [WidgetMetric.MessagesOverTime] = "CreatedAt",
        [WidgetMetric.MessagesBySchedule] = "Schedule",
    };

    /// <summary>One contact or message the metric looks at; Hit says whether it counts.</summary>
    private sealed record Item(DateTime Date, bool Hit, Func<string, IEnumerable<string>> Keys);

    public static WidgetDataResult Compute(Store store, Guid userId, WidgetDto widget, DateTime now)
    {
        var contacts = store.Contacts.Where(c => c.UserId == userId).ToDictionary(c => c.Item.Id, c => c.Item);
        var groups = store.ContactGroups.Where(g => g.UserId == userId).Select(g => g.Item).ToList();
        var schedules = store.Schedules.Where(s => s.UserId == userId).Select(s => s.Item).ToList();

        // A contact's values under a group-by or filter field; a contact may have none or several.
        IEnumerable<string> ContactKeys(ContactDto? c, string field) => c is null ? [] : field switch
        {
            "Keyword" => OneOrNone(c.OptInSource),
            "SexualOrientation" => OneOrNone(c.SexualOrientationName),
            "AgeRange" => OneOrNone(AgeRange(c.Birthday, now)),
            "Tags" => c.Tags ?? [],
            "ContactGroup" => groups.Where(g => store.GroupMembers.Contains((g.Id, c.Id))).Select(g => g.Name),
            "CreatedAt" => [Day(c.CreatedAt)],
            "Schedule" => schedules.Where(s => s.Contacts.Any(x => x.Id == c.Id)).Select(s => s.Name),
            _ => [],
        };

        var metric = widget.Metric;
        var items = metric switch
        {
            WidgetMetric.TotalContacts or WidgetMetric.ActiveContacts or WidgetMetric.OptOutRate
                or WidgetMetric.NewSubscribers or WidgetMetric.SubscribersByKeyword
                or WidgetMetric.ContactsByOrientation or WidgetMetric.ContactsByAge or WidgetMetric.ContactsByTag =>
                contacts.Values.Select(c => new Item(
                    metric is WidgetMetric.NewSubscribers or WidgetMetric.SubscribersByKeyword ? c.OptInAt ?? c.CreatedAt : c.CreatedAt,
                    metric switch
                    {
                        WidgetMetric.ActiveContacts => c.IsActive && !c.OptOut,
                        WidgetMetric.OptOutRate => c.OptOut,
                        WidgetMetric.NewSubscribers or WidgetMetric.SubscribersByKeyword => c.OptIn,
                        _ => true,
                    },
                    field => ContactKeys(c, field))),
            // Message metrics look at the outbound messages that went out (sent, delivered or read).
            _ => store.Messages
                .Where(m => m.UserId == userId && m.Item.Direction == MessageDirection.Outbound
                    && m.Item.Status is MessageStatus.Sent or MessageStatus.Delivered or MessageStatus.Read)
                .Select(m => new Item(
                    m.CreatedAt,
                    metric switch
                    {
                        WidgetMetric.MessagesDelivered => m.Item.Status is MessageStatus.Delivered or MessageStatus.Read,
                        WidgetMetric.MessagesRead or WidgetMetric.ReadRate or WidgetMetric.EngagementByGroup => m.Item.Status == MessageStatus.Read,
                        _ => true,
                    },
                    field => field switch
                    {
                        "CreatedAt" => [Day(m.CreatedAt)],
                        "Schedule" => schedules.Where(s => s.Id == m.ScheduleId).Select(s => s.Name),
                        _ => ContactKeys(m.ContactId is { } id ? contacts.GetValueOrDefault(id) : null, field),
                    })),
        };

        var from = PeriodStart(widget.Period, now);
        var selected = items
            .Where(i => from is null || i.Date >= from)
            .Where(i => widget.Filters.All(f => Matches(i.Keys(f.Field), f)))
            .ToList();

        var isRate = metric is WidgetMetric.OptOutRate or WidgetMetric.ReadRate or WidgetMetric.EngagementByGroup;
        double Figure(IReadOnlyCollection<Item> xs) => !isRate ? xs.Count(x => x.Hit)
            : xs.Count == 0 ? 0 : Math.Round(100.0 * xs.Count(x => x.Hit) / xs.Count, 1);

        var groupBy = widget.GroupBy ?? DefaultGroupBy.GetValueOrDefault(metric);
        if (groupBy is null)
            return new(widget.Title, metric, Figure(selected), null, null, null);

        var buckets = selected
            .SelectMany(i => i.Keys(groupBy).Distinct().Select(key => (key, i)))
            .GroupBy(p => p.key, p => p.i)
            .Select(g => new ChartDataPoint(g.Key, Figure(g.ToList())));
        var series = (groupBy == "CreatedAt"
            ? buckets.OrderBy(p => p.Label)
            : buckets.OrderByDescending(p => p.Value).ThenBy(p => p.Label)).ToList();
        var rows = widget.Type is WidgetType.Table or WidgetType.List
            ? series.Select(p => new Dictionary<string, object?> { [groupBy] = p.Label, [metric.ToString()] = p.Value }).ToList()
            : null;
        return new(widget.Title, metric, null, null, series, rows);
    }

    private static bool Matches(IEnumerable<string> values, WidgetFilterDto filter) => filter.Operator switch
    {
        FilterOperator.Contains => values.Any(v => v.Contains(filter.Value, StringComparison.OrdinalIgnoreCase)),
        FilterOperator.In => values.Any(v => filter.Value.Split(',').Any(x => string.Equals(v, x.Trim(), StringComparison.OrdinalIgnoreCase))),
        _ => values.Any(v => string.Equals(v, filter.Value, StringComparison.OrdinalIgnoreCase)),
    };

    /// <summary>The start of a widget's period, counting whole days up to today; null for all time.</summary>
    private static DateTime? PeriodStart(string? period, DateTime now) => period switch
    {
        "Last7Days" => now.Date.AddDays(-6),
        "Last30Days" => now.Date.AddDays(-29),
        "Last90Days" => now.Date.AddDays(-89),
        "ThisMonth" => new DateTime(now.Year, now.Month, 1),
        "ThisYear" => new DateTime(now.Year, 1, 1),
        _ => null,
    };

    /// <summary>The WidgetDialog's age-range buckets.</summary>
    private static string? AgeRange(DateOnly? birthday, DateTime now)
    {
        if (birthday is not { } b) return null;
        var age = now.Year - b.Year - (DateOnly.FromDateTime(now) < b.AddYears(now.Year - b.Year) ? 1 : 0);
        return age switch { < 18 => "0-17", < 25 => "18-24", < 35 => "25-34", < 45 => "35-44", < 55 => "45-54", _ => "55+" };
    }

    private static IEnumerable<string> OneOrNone(string? value) => string.IsNullOrEmpty(value) ? [] : [value];

    private static string Day(DateTime at) => at.ToString("yyyy-MM-dd");
}
