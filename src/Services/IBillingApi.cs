/*
 * Customer billing client that lists payment methods, starts a subscription checkout, reads the
 * current subscription, previews and applies plan changes, and cancels a subscription.
 */
using Refit;
using SendMessageManagerFrontend.DTOs;

namespace SendMessageManagerFrontend.Services;

public interface IBillingApi
{
    [Get("/api/v1/billing/payment-methods")]
    Task<ApiResponse<List<BillingPaymentMethodDto>>> GetPaymentMethodsAsync();

    [Post("/api/v1/billing/subscriptions")]
    Task<ApiResponse<BillingCheckoutDto>> StartSubscriptionAsync([Body] StartBillingSubscriptionDto request);

    [Get("/api/v1/billing/subscriptions/current")]
    Task<ApiResponse<BillingSubscriptionDto?>> GetCurrentSubscriptionAsync();

    [Post("/api/v1/billing/subscriptions/{subscriptionId}/plan-change/preview")]
    Task<ApiResponse<BillingPlanChangeDto>> PreviewPlanChangeAsync(Guid subscriptionId, [Body] ChangeBillingPlanDto request);

    [Post("/api/v1/billing/subscriptions/{subscriptionId}/plan-change")]
    Task<ApiResponse<BillingPlanChangeDto>> ChangePlanAsync(Guid subscriptionId, [Body] ChangeBillingPlanDto request);

    [Delete("/api/v1/billing/subscriptions/{subscriptionId}")]
    Task<ApiResponse<object>> CancelSubscriptionAsync(Guid subscriptionId);
}
