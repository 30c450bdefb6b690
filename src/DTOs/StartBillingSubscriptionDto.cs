/*
 * Request record for starting a subscription with a chosen plan and provider.
 */
namespace SendMessageManagerFrontend.DTOs;

/// <summary>
/// PayerEmail defaults to null when omitted.
/// </summary>
public sealed record StartBillingSubscriptionDto(
    string Plan,
    string Provider,
    string? PaymentMethod,
    string? PayerEmail = null);
