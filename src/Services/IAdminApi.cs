/*
 * Declares the admin HTTP client for the backend's /api/v1/admin endpoints, and Refit builds its
 * implementation at runtime from the route attributes on each method. Every call returns Refit's
 * ApiResponse wrapper, so a non-success status comes back as a response object carrying the status
 * and error rather than as a thrown exception, and callers must check it before reading Content.
 * Query parameters become URL pairs named after the parameter, braces in the route fill path
 * segments, and Body parameters are serialized into the request body. The calls cover health and
 * metrics dashboards, user moderation, Hangfire jobs, proxy pools and country allocation, the
 * system notifier and site settings.
 */
using Refit;
using SendMessageManagerFrontend.DTOs;

namespace SendMessageManagerFrontend.Services;

public interface IAdminApi
{
    // Assistant Health
    [Get("/api/v1/admin/assistant-health")]
    Task<ApiResponse<List<AssistantHealthDto>>> GetAssistantHealthAsync();

    /// <summary>
    /// A null timezone offset is left out of the query string entirely, so the server receives no
    /// offset, while a value is sent as userTimezoneOffsetMinutes in minutes.
    /// </summary>
    [Get("/api/v1/admin/dashboard")]
    Task<ApiResponse<AdminDashboardDto>> GetDashboardAsync([Query] int? userTimezoneOffsetMinutes = null);

    [Get("/api/v1/admin/observability")]
    Task<ApiResponse<InstanceObservabilityDto>> GetObservabilityAsync();

    [Get("/api/v1/admin/operational-logs")]
    Task<ApiResponse<OperationalLogDashboardDto>> GetOperationalLogsAsync([Query] int limit = 25, [Query] int page = 1);

    [Get("/api/v1/admin/access-metrics")]
    Task<ApiResponse<AccessMetricsDashboardDto>> GetAccessMetricsAsync([Query] int limit = 12);

    [Get("/api/v1/admin/database-health")]
    Task<ApiResponse<DatabaseHealthDto>> GetDatabaseHealthAsync();

    [Get("/api/v1/admin/database-scale")]
    Task<ApiResponse<DatabaseScaleDashboardDto>> GetDatabaseScaleAsync([Query] int days = 30);

    [Get("/api/v1/admin/messages/stats")]
    Task<ApiResponse<List<MessageStatsByDayDto>>> GetMessageStatsAsync([Query] int days = 7);

    [Get("/api/v1/admin/users/{userId}/messages")]
    Task<ApiResponse<List<UserMessagesByDayDto>>> GetUserMessagesByDayAsync(Guid userId, [Query] int days = 7, [Query] int? userTimezoneOffsetMinutes = null);

    [Get("/api/v1/admin/traffic/by-date")]
    Task<ApiResponse<List<UserTrafficDto>>> GetTrafficByDateAsync([Query] string dateValue, [Query] int? userTimezoneOffsetMinutes = null);

    [Get("/api/v1/admin/users")]
    Task<ApiResponse<List<AdminUserDto>>> GetUsersAsync();

    [Get("/api/v1/admin/users/{userId}")]
    Task<ApiResponse<AdminUserDto>> GetUserByIdAsync(Guid userId);

    [Post("/api/v1/admin/users/{userId}/disconnect-whatsapp")]
    Task<ApiResponse<object>> DisconnectWhatsAppAsync(Guid userId);

    [Post("/api/v1/admin/users/{userId}/logout")]
    Task<ApiResponse<object>> LogoutUserAsync(Guid userId);

    [Post("/api/v1/admin/users/{userId}/ban")]
    Task<ApiResponse<object>> BanUserAsync(Guid userId);

    [Post("/api/v1/admin/users/{userId}/unban")]
    Task<ApiResponse<object>> UnbanUserAsync(Guid userId);

    [Post("/api/v1/admin/users/{userId}/promote")]
    Task<ApiResponse<object>> PromoteToAdminAsync(Guid userId);

    [Post("/api/v1/admin/users/{userId}/demote")]
    Task<ApiResponse<object>> DemoteFromAdminAsync(Guid userId);

    [Delete("/api/v1/admin/users/{userId}")]
    Task<ApiResponse<object>> DeleteUserAsync(Guid userId);

    #region Hangfire Management

    [Get("/api/v1/admin/hangfire/jobs")]
    Task<ApiResponse<HangfireQueueSummaryDto>> GetHangfireJobsAsync();

    [Get("/api/v1/admin/hangfire/jobs/{status}")]
    Task<ApiResponse<HangfireJobPageDto>> GetHangfireJobsByStatusAsync(string status, [Query] int page = 1, [Query] int pageSize = 10, [Query] string? sortBy = null, [Query] string? sortDirection = null);

    [Post("/api/v1/admin/hangfire/jobs/{jobId}/requeue")]
    Task<ApiResponse<object>> RequeueJobAsync(string jobId);

    [Delete("/api/v1/admin/hangfire/jobs/{jobId}")]
    Task<ApiResponse<object>> DeleteHangfireJobAsync(string jobId);

    #endregion

    #region Proxy Management

    [Post("/api/v1/admin/proxy/toggle")]
    Task<ApiResponse<object>> ToggleProxyAsync([Body] ProxyToggleRequest request);

    [Get("/api/v1/admin/proxy/status")]
    Task<ApiResponse<ProxyAdminStatusDto>> GetProxyStatusAsync();

    [Get("/api/v1/admin/proxy/pool")]
    Task<ApiResponse<ProxyPoolDto>> GetProxyPoolAsync();

    [Get("/api/v1/admin/proxy/redis-pool")]
    Task<ApiResponse<RedisProxyPoolStatusDto>> GetRedisProxyPoolStatusAsync(
        [Query] int page = 1,
        [Query] int pageSize = 50);

    [Get("/api/v1/admin/proxy/health/redis")]
    Task<ApiResponse<RedisHealthDTO>> GetRedisHealthAsync();

    [Get("/api/v1/admin/proxy/webshare/list")]
    Task<ApiResponse<WebshareProxyListDto>> GetWebshareProxyListAsync([Query] int page = 1, [Query] int pageSize = 100);

    [Get("/api/v1/admin/proxy/webshare/stats")]
    Task<ApiResponse<List<WebshareStatsDto>>> GetWebshareStatsAsync([Query] string? from = null, [Query] string? toDate = null);

    [Get("/api/v1/admin/proxy/webshare/activity")]
    Task<ApiResponse<WebshareActivityListDto>> GetWebshareActivityAsync([Query] int page = 1, [Query] int pageSize = 50, [Query] string? from = null, [Query] string? toDate = null);

    [Get("/api/v1/admin/proxy/webshare/plan")]
    Task<ApiResponse<WebsharePlanDto>> GetWebsharePlanAsync();

    [Post("/api/v1/admin/proxy/webshare/refresh")]
    Task<ApiResponse<object>> RefreshWebshareProxyListAsync();

    [Get("/api/v1/admin/proxy/sync-status")]
    Task<ApiResponse<ProxySyncStatusDto>> GetProxySyncStatusAsync();

    #endregion

    #region Country-Centric Proxy Management

    [Get("/api/v1/admin/proxy/countries")]
    Task<ApiResponse<List<ProxyCountryConfigDto>>> GetProxyCountryConfigsAsync();

    [Get("/api/v1/admin/proxy/countries/assignments")]
    Task<ApiResponse<List<InstanceProxyAssignmentDto>>> GetInstanceProxyAssignmentsAsync();

    [Get("/api/v1/admin/proxies")]
    Task<ApiResponse<List<ProxyDto>>> GetProxiesAsync();

    [Post("/api/v1/admin/proxy/reassign-proxy/{instanceName}")]
    Task<ApiResponse<ReassignProxyResponseDto>> ReassignProxyAsync(string instanceName, [Query] Guid proxyId, [Query] bool forceReconnect = false);

    [Post("/api/v1/admin/proxy/force-rotation/{instanceName}")]
    Task<ApiResponse<object>> ForceProxyRotationAsync(string instanceName, [Query] bool bypass = false);

    [Get("/api/v1/admin/proxy/instance/{instanceName}/active-message-count")]
    Task<ApiResponse<InstanceActiveMessageCountDto>> GetInstanceActiveMessageCountAsync(string instanceName);

    [Get("/api/v1/admin/webshare/country-availability")]
    Task<ApiResponse<Dictionary<string, int>>> GetCountryAvailabilityAsync();

    [Put("/api/v1/admin/proxy/countries/{id}")]
    Task<ApiResponse<ProxyCountryConfigDto>> UpdateProxyCountryConfigAsync(Guid id, [Body] ProxyCountryConfigRequestDto request);

    [Delete("/api/v1/admin/proxy/countries/{id}")]
    Task<ApiResponse<object>> DeleteProxyCountryConfigAsync(Guid id);

    [Post("/api/v1/admin/proxy/allocate-countries")]
    Task<ApiResponse<WebshareAllocationResultDto>> AllocateCountriesAsync();

    #endregion

    [Get("/api/v1/admin/system-notifier/status")]
    Task<ApiResponse<WhatsAppStatusResponse>> GetSystemNotifierStatusAsync();

    [Post("/api/v1/admin/system-notifier/connect")]
    Task<ApiResponse<WhatsAppStatusResponse>> ConnectSystemNotifierAsync();

    [Post("/api/v1/admin/system-notifier/disconnect")]
    Task<ApiResponse<object>> DisconnectSystemNotifierAsync();

    // Site settings
    [Get("/api/v1/admin/settings/invite-only")]
    Task<ApiResponse<bool>> GetInviteOnlyAsync();

    [Put("/api/v1/admin/settings/invite-only")]
    Task<ApiResponse<bool>> SetInviteOnlyAsync([Body] object payload);
}
