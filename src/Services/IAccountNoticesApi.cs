/*
 * Refit client that reads and saves account notice settings, using GET and PUT on the same
 * endpoint.
 */
using Refit;

namespace SendMessageManagerFrontend.Services;

public interface IAccountNoticesApi
{
    [Get("/api/v1/account-notices")]
    Task<ApiResponse<AccountNoticeSettings>> GetAsync();

    [Put("/api/v1/account-notices")]
    Task<ApiResponse<AccountNoticeSettings>> SaveAsync([Body] AccountNoticeSettings settings);
}
