/*
 * Immutable records for billing plan changes, public pricing and payment method settings, plus a
 * helper that sorts prices by amount ascending.
 */
namespace SendMessageManagerFrontend.DTOs;

/// <summary>
/// The expected adjustment amount and used days are optional and default to null when a caller
/// passes only the plan.
/// </summary>
public sealed record ChangeBillingPlanDto(
    string Plan,
    decimal? ExpectedAdjustmentAmount = null,
    int? ExpectedUsedDays = null);

public sealed record BillingPlanChangeDto(
    Guid PlanChangeId,
    string Status,
    string CurrentPlan,
    decimal CurrentAmount,
    string RequestedPlan,
    decimal RequestedAmount,
    int CycleDays,
    int UsedDays,
    decimal ConsumedAmount,
    decimal RemainingCredit,
    decimal RequestedRemainingAmount,
    decimal AdjustmentAmount,
    DateTime EffectiveAt,
    string? CheckoutUrl);

public sealed record PublicPricingResponseDto(
    bool Published,
    List<PublicPriceDto> Prices,
    string? Message = null,
    string? MessageEn = null);

public sealed record PublicPriceDto(
    string Plan,
    decimal Price);

public sealed record BillingPaymentMethodUpdateDto(
    string Provider,
    string Method,
    bool Enabled);

/// <summary>
/// LINQ's OrderBy defers the sort until the result is enumerated, so changes to the source
/// collection before then show up in the output.
/// </summary>
public static class BillingPlanOrdering
{
    /// <summary>Cheapest monthly price first; equal prices keep their given order.</summary>
    public static IEnumerable<PublicPriceDto> OrderByMonthlyPrice(IEnumerable<PublicPriceDto> prices) =>
        prices.OrderBy(p => p.Price);
}
