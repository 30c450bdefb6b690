/*
 * Calls IAppointmentApi for appointments, service providers and reminder settings. Each method
 * awaits one API call and reduces the response through Content to its body on success, or to a
 * bool for calls that return no body. Every response is disposed once read. Only the status code
 * is checked; an exception thrown by the call itself passes to the caller.
 */
using SendMessageManagerFrontend.DTOs;

namespace SendMessageManagerFrontend.Services;

/// <summary>
/// Appointments, service providers and reminder settings over IAppointmentApi. A failed request
/// gives null, false or an empty list rather than an exception.
/// </summary>
public class AppointmentService
{
    private readonly IAppointmentApi _api;

    public AppointmentService(IAppointmentApi api)
    {
        _api = api;
    }

    public async Task<CalendarWeekResponse?> GetWeekAsync(DateOnly weekStart, Guid? providerId) =>
        Content(await _api.GetWeekAsync(weekStart, providerId));

    public async Task<AppointmentResponse?> CreateAsync(CreateAppointmentRequest request) =>
        Content(await _api.CreateAsync(request));

    public async Task<AppointmentResponse?> UpdateAsync(Guid id, UpdateAppointmentRequest request) =>
        Content(await _api.UpdateAsync(id, request));

    public async Task<AppointmentResponse?> ConfirmAsync(Guid id) =>
        Content(await _api.ConfirmAsync(id));

    public async Task<bool> CancelAsync(Guid id, bool cancelSeries)
    {
        // The response is disposed when the method returns, after its status has been read.
        using var response = await _api.CancelAsync(id, new CancelAppointmentRequest { CancelSeries = cancelSeries });
        return response.IsSuccessStatusCode;
    }

    public async Task<AppointmentReminderConfigResponse?> GetReminderConfigAsync() =>
        Content(await _api.GetReminderConfigAsync());

    public async Task<AppointmentReminderConfigResponse?> UpdateReminderConfigAsync(UpdateAppointmentReminderConfigRequest request) =>
        Content(await _api.UpdateReminderConfigAsync(request));

    /// <summary>
    /// A failure and an empty body both become an empty list, so callers cannot tell them apart.
    /// </summary>
    public async Task<List<ServiceProviderResponse>> GetServiceProvidersAsync() =>
        Content(await _api.GetServiceProvidersAsync()) ?? [];

    public async Task<ServiceProviderResponse?> CreateServiceProviderAsync(UpsertServiceProviderRequest request) =>
        Content(await _api.CreateServiceProviderAsync(request));

    public async Task<ServiceProviderResponse?> UpdateServiceProviderAsync(Guid id, UpsertServiceProviderRequest request) =>
        Content(await _api.UpdateServiceProviderAsync(id, request));

    public async Task<bool> DeleteServiceProviderAsync(Guid id)
    {
        using var response = await _api.DeleteServiceProviderAsync(id);
        return response.IsSuccessStatusCode;
    }

    /// <summary>
    /// Disposes the response before returning, after its content has been read. For example, a 404
    /// gives null even when content is present.
    /// </summary>
    private static T? Content<T>(Refit.ApiResponse<T> response) where T : class
    {
        using (response)
            return response.IsSuccessStatusCode ? response.Content : null;
    }
}
