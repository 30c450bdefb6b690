// Stands in for the app's server: pricing periods and subscriptions. No payment provider is
// reachable, so nothing here ever marks a subscription paid (Active); only a test may.
namespace Backend;

public partial class Store
{
    public List<PricingPeriod> PricingPeriods { get; } = new();
    public List<Subscription> Subscriptions { get; } = new();

    /// <summary>The newest published period already in force, or null.</summary>
    public PricingPeriod? PublicPricing()
    {
        lock (Sync)
            return PricingPeriods.Where(p => p.IsPublished && p.StartDate <= DateTime.Today)
                .MaxBy(p => p.StartDate);
    }

    /// <summary>The user's latest subscription, whatever its status.</summary>
    public Subscription? CurrentSubscription(Guid userId)
    {
        lock (Sync) return Subscriptions.LastOrDefault(s => s.UserId == userId);
    }
}

public sealed class PricingPeriod
{
    public Guid Id { get; } = Guid.NewGuid();
    public DateTime StartDate { get; set; }
    public DateTime CreatedAt { get; } = DateTime.UtcNow;
    public bool IsPublished { get; set; }
    public Dictionary<string, decimal> Prices { get; set; } = new();
}

public sealed class Subscription
{
    public Guid Id { get; } = Guid.NewGuid();
    public Guid UserId { get; init; }
    public string Provider { get; init; } = "";
    public string? PaymentMethod { get; init; }
    public string Plan { get; set; } = "";
    public decimal Amount { get; set; }
    /// <summary>Pending, Active, PastDue or Canceled.</summary>
    public string Status { get; set; } = "Pending";
    public DateTime? PeriodStartAt { get; set; }
    public DateTime? PeriodEndAt { get; set; }
    public DateTime? CanceledAt { get; set; }
    /// <summary>A downgrade waiting for the next cycle.</summary>
    public string? ScheduledPlan { get; set; }
}
