/*
 * Immutable record describing a billing subscription's plan, price, cycle, status and period
 * dates.
 */
namespace SendMessageManagerFrontend.DTOs;

/// <summary>
/// Every date is nullable, so missing period or cancellation values stay null.
/// </summary>
public sealed record BillingSubscriptionDto(
    Guid SubscriptionId,
    string Provider,
    string Plan,
    decimal Amount,
    string Currency,
    string Cycle,
    string Status,
    DateTime? PeriodStartAt,
    DateTime? PeriodEndAt,
    DateTime? NextDueAt,
    DateTime? CanceledAt,
    string? PaymentMethod);
