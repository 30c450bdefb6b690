/*
 * Admin client that reads and updates billing payment methods; the PUT sends the whole collection
 * of updates in one body and gets the resulting list back.
 */
using Refit;
using SendMessageManagerFrontend.DTOs;

namespace SendMessageManagerFrontend.Services;

public interface IBillingAdminApi
{
    [Get("/api/v1/admin/billing/payment-methods")]
    Task<ApiResponse<List<BillingPaymentMethodDto>>> GetPaymentMethodsAsync();

    [Put("/api/v1/admin/billing/payment-methods")]
    Task<ApiResponse<List<BillingPaymentMethodDto>>> UpdatePaymentMethodsAsync([Body] IReadOnlyCollection<BillingPaymentMethodUpdateDto> requests);
}
