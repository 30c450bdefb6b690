/*
 * Immutable record holding a started billing checkout: plan, amount, status, and optional checkout
 * URL.
 */
namespace SendMessageManagerFrontend.DTOs;

public sealed record BillingCheckoutDto(
    Guid SubscriptionId,
    string Provider,
    string Plan,
    decimal Amount,
    string Currency,
    string Status,
    string? CheckoutUrl,
    DateTime? NextDueAt,
    string? PaymentMethod);
