/*
 * Describes the appointment calendar client, which handles week views, creating, updating,
 * cancelling and confirming appointments, reminder settings and service provider records, all
 * under /api/v1/appointments. Each call is wrapped in Refit's ApiResponse, so failures surface as
 * status codes on the response instead of exceptions.
 */
using Refit;
using SendMessageManagerFrontend.DTOs;

namespace SendMessageManagerFrontend.Services;

public interface IAppointmentApi
{
    [Get("/api/v1/appointments/week")]
    Task<ApiResponse<CalendarWeekResponse>> GetWeekAsync([Query] DateOnly weekStart, [Query] Guid? providerId = null);

    [Post("/api/v1/appointments")]
    Task<ApiResponse<AppointmentResponse>> CreateAsync([Body] CreateAppointmentRequest request);

    [Put("/api/v1/appointments/{id}")]
    Task<ApiResponse<AppointmentResponse>> UpdateAsync(Guid id, [Body] UpdateAppointmentRequest request);

    [Post("/api/v1/appointments/{id}/cancel")]
    Task<ApiResponse<object>> CancelAsync(Guid id, [Body] CancelAppointmentRequest request);

    [Post("/api/v1/appointments/{id}/confirm")]
    Task<ApiResponse<AppointmentResponse>> ConfirmAsync(Guid id);

    [Get("/api/v1/appointments/reminders/config")]
    Task<ApiResponse<AppointmentReminderConfigResponse>> GetReminderConfigAsync();

    [Put("/api/v1/appointments/reminders/config")]
    Task<ApiResponse<AppointmentReminderConfigResponse>> UpdateReminderConfigAsync([Body] UpdateAppointmentReminderConfigRequest request);

    [Get("/api/v1/appointments/providers")]
    Task<ApiResponse<List<ServiceProviderResponse>>> GetServiceProvidersAsync();

    [Post("/api/v1/appointments/providers")]
    Task<ApiResponse<ServiceProviderResponse>> CreateServiceProviderAsync([Body] UpsertServiceProviderRequest request);

    [Put("/api/v1/appointments/providers/{id}")]
    Task<ApiResponse<ServiceProviderResponse>> UpdateServiceProviderAsync(Guid id, [Body] UpsertServiceProviderRequest request);

    [Delete("/api/v1/appointments/providers/{id}")]
    Task<ApiResponse<object>> DeleteServiceProviderAsync(Guid id);
}
