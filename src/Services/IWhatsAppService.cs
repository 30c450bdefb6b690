/*
 * Declares the WhatsApp session calls. Four return a tuple of a nullable result with a nullable
 * error text, DisconnectAsync returns a bool, and GetStatusAsync returns a bare status.
 */
namespace SendMessageManagerFrontend.Services;

public interface IWhatsAppService
{
    Task<(WhatsAppStatusResponse? Status, string? Error)> ConnectAsync();
    Task<(WhatsAppStatusResponse? Status, string? Error)> ReconnectAsync();
    Task<bool> DisconnectAsync();
    Task<WhatsAppStatusResponse?> GetStatusAsync();
    Task<(WhatsAppStatusResponse? Status, string? Error)> GetStatusWithErrorAsync();
    Task<(WebhookConfigResponse? Config, string? Error)> ConfigureWebhookAsync();
}
