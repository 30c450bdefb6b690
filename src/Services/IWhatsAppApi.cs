using Refit;
using SendMessageManagerFrontend.DTOs;

namespace SendMessageManagerFrontend.Services;

/// <summary>
/// Connection status; QrCode and QrCodeImage are nullable, and Error defaults to null when no error
/// is present.
/// </summary>
public record WhatsAppStatusResponse(
    string Status,
    bool Ready,
    string? QrCode,
    string? QrCodeImage,
    string? Error = null);

/// <summary>
/// Webhook setup result; Configured counts how many of Total were set up.
/// </summary>
public record WebhookConfigResponse(
    string Message,
    string Url,
    int Configured,
    int Total);
