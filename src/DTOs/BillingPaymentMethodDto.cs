/*
 * Positional record describing one payment method that a billing provider offers.
 */
namespace SendMessageManagerFrontend.DTOs;

/// <summary>
/// All four boolean flags default to true when the caller omits them.
/// </summary>
public sealed record BillingPaymentMethodDto(
    string Provider,
    string Method,
    string DisplayName,
    string Description,
    bool ProviderEnabled = true,
    bool AllowedByEnvironment = true,
    bool Enabled = true,
    bool Available = true);
