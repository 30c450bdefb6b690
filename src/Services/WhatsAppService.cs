/*
 * Wraps the WhatsApp gateway API calls and turns each result into either a response object or a
 * message that can be shown to the user. The connect, reconnect and status calls share one
 * pattern. A successful reply returns its body along with any error text the body carries. A
 * failure returns an error taken from the gateway's body when one can be found, and otherwise a
 * localized message chosen by the kind of failure.
 */
using Microsoft.Extensions.Localization;
using Refit;
using SendMessageManagerFrontend.Resources;

namespace SendMessageManagerFrontend.Services;

/// <summary>
/// Serviço para operações de WhatsApp - QR Code, Status e Sessão
/// </summary>
public class WhatsAppService : IWhatsAppService
{
    private readonly IWhatsAppApi _whatsAppApi;
    private readonly IStringLocalizer<Strings> _localizer;

    public WhatsAppService(IWhatsAppApi whatsAppApi, IStringLocalizer<Strings> localizer)
    {
        _whatsAppApi = whatsAppApi;
        _localizer = localizer;
    }

    public async Task<(WhatsAppStatusResponse? Status, string? Error)> ConnectAsync()
    {
        try
        {
            var response = await _whatsAppApi.ConnectAsync();
            if (response.IsSuccessStatusCode)
    {
        // A successful reply can still carry an error text in its body, and that text is passed on
        // next to the status.
        return (response.Content, response.Content?.Error);
    }

    // The gateway's own message is preferred; the localized text is used only when the body yields
    // none. A request that got no answer (timeout, unreachable gateway) comes back as an
    // ApiRequestException, and gets its own message.
    if (response.Error is ApiRequestException { InnerException: { } sendError }) return (null, GetExceptionMessage(sendError, "ConnectionError"));
    return (null, ExtractError(response.Error.GetResponseContent()) ?? _localizer["ConnectionError"].Value);
        }
        catch (Exception ex)
        {
            return (null, GetExceptionMessage(ex, "ConnectionError"));
        }
    }

    public async Task<(WhatsAppStatusResponse? Status, string? Error)> ReconnectAsync()
    {
        try
        {
            var response = await _whatsAppApi.ReconnectAsync();
            if (response.IsSuccessStatusCode)
    {
        return (response.Content, response.Content?.Error);
    }

    if (response.Error is ApiRequestException { InnerException: { } sendError }) return (null, GetExceptionMessage(sendError, "ReconnectError"));
    return (null, ExtractError(response.Error.GetResponseContent()) ?? _localizer["ReconnectError"].Value);
        }
        catch (Exception ex)
        {
            return (null, GetExceptionMessage(ex, "ReconnectError"));
        }
    }

    public async Task<bool> DisconnectAsync()
    {
        // There is no catch here, so exceptions from the call reach the caller; any non-success
        // status simply yields false.
        var response = await _whatsAppApi.DisconnectAsync();
        return response.IsSuccessStatusCode;
    }

    public async Task<WhatsAppStatusResponse?> GetStatusAsync()
    {
        var (status, _) = await GetStatusWithErrorAsync();
        return status;
    }

    /// <summary>
    /// Obtém status do WhatsApp com informação de erro separada
    /// </summary>
    public async Task<(WhatsAppStatusResponse? Status, string? Error)> GetStatusWithErrorAsync()
    {
        try
        {
            var response = await _whatsAppApi.GetStatusAsync();
            if (response.IsSuccessStatusCode)
    {
        return (response.Content, response.Content?.Error);
    }

    if (response.Error is ApiRequestException { InnerException: { } sendError }) return (null, GetExceptionMessage(sendError, "WhatsAppStatusError"));
    return (null, ExtractError(response.Error.GetResponseContent()) ?? _localizer["WhatsAppStatusError"].Value);
        }
        catch (Exception ex)
        {
            return (null, GetExceptionMessage(ex, "WhatsAppStatusError"));
        }
    }

    public async Task<(WebhookConfigResponse? Config, string? Error)> ConfigureWebhookAsync()
    {
        // Unlike the calls above, this uses the raw body with outer quotes trimmed as the message,
        // and its fallback text is fixed rather than localized.
        var response = await _whatsAppApi.ConfigureWebhookAsync();
        if (response.IsSuccessStatusCode)
    {
        return (response.Content, null);
    }

    var error = response.Error.GetResponseContent();
    return (null, string.IsNullOrEmpty(error) ? "Erro ao configurar webhook" : error.Trim('"'));
    }

    /// <summary>
    /// Looks for detail, error, title and message in that order and returns the first non-blank
    /// string, so {"title":"Bad","detail":"Gone"} gives Gone. Content that is not JSON, or JSON
    /// without such a property, falls back to the trimmed raw text, so {"code":5} comes back whole.
    /// </summary>
    private static string? ExtractError(string? content)
    {
        if (string.IsNullOrWhiteSpace(content)) return null;

        try
        {
            using var document = System.Text.Json.JsonDocument.Parse(content);
            var root = document.RootElement;

            foreach (var name in new[] { "detail", "error", "title", "message" })
            {
                if (root.ValueKind == System.Text.Json.JsonValueKind.Object
                    && root.TryGetProperty(name, out var value)
                    && value.ValueKind == System.Text.Json.JsonValueKind.String
                    && !string.IsNullOrWhiteSpace(value.GetString()))
                {
                    return value.GetString();
                }
            }
        }
        catch (System.Text.Json.JsonException)
        {
            // Plain text response; fall through below.
        }

        // Outer whitespace and double quotes are removed, so "Offline" becomes Offline, and text
        // that trims to nothing gives null.
        var text = content.Trim().Trim('"');
        return text.Length > 0 ? text : null;
    }

    /// <summary>
    /// The arms are tried from the top down. A Refit ApiException has its body read the same way as
    /// ExtractError does. A canceled task, which is what an HttpClient timeout raises, and an
    /// HttpRequestException each get a fixed gateway message. Anything else uses the caller's key.
    /// </summary>
    private string GetExceptionMessage(Exception exception, string fallbackKey)
        => exception switch
        {
            ApiException api => ExtractError(api.Content) ?? _localizer[fallbackKey].Value,
            TaskCanceledException => _localizer["WhatsAppConnectionTimeout"].Value,
            HttpRequestException => _localizer["WhatsAppGatewayUnavailable"].Value,
            _ => _localizer[fallbackKey].Value
        };
}
