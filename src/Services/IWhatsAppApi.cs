/*
 * Refit generates the HTTP client from this interface, and wrapping each result in ApiResponse
 * lets callers check IsSuccessStatusCode instead of catching exceptions for error status codes.
 * Status, connect and reconnect share WhatsAppStatusResponse, disconnect has an untyped body, and
 * configure-webhook reports counts in WebhookConfigResponse.
 */
using Refit;
using SendMessageManagerFrontend.DTOs;

namespace SendMessageManagerFrontend.Services;

public record WhatsAppStatusResponse(
    string Status,
    bool Ready,
    string? QrCode,
    string? QrCodeImage,
    string? Error = null);

public record WebhookConfigResponse(
    string Message,
    string Url,
    int Configured,
    int Total);

/// <summary>
/// Refit contract for the user's WhatsApp session.
/// </summary>
public interface IWhatsAppApi
{
    [Get("/api/v1/whatsapp/status")]
    Task<ApiResponse<WhatsAppStatusResponse>> GetStatusAsync();

    [Post("/api/v1/whatsapp/connect")]
    Task<ApiResponse<WhatsAppStatusResponse>> ConnectAsync();

    [Post("/api/v1/whatsapp/reconnect")]
    Task<ApiResponse<WhatsAppStatusResponse>> ReconnectAsync();

    [Post("/api/v1/whatsapp/disconnect")]
    Task<ApiResponse<object>> DisconnectAsync();

    [Post("/api/v1/whatsapp/configure-webhook")]
    Task<ApiResponse<WebhookConfigResponse>> ConfigureWebhookAsync();
}
