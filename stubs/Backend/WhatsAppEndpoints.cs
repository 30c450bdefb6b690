// Stands in for the app's server: the user's WhatsApp session (status, connect by QR, reconnect,
// disconnect, webhook), over the simulated gateway in Store.WhatsApp.cs.
using Microsoft.AspNetCore.SignalR;
using SendMessageManagerFrontend.Services;

namespace Backend;

public static class WhatsAppEndpoints
{
    public static void MapWhatsApp(this RouteGroupBuilder api)
    {
        var services = ((IEndpointRouteBuilder)api).ServiceProvider;
        var hub = services.GetRequiredService<IHubContext<BroadcastHub>>();
        services.GetRequiredService<Store>().WhatsAppStatusChanged += (userId, status) =>
            _ = hub.Clients.Group(BroadcastHub.UserGroup(userId)).SendAsync("WhatsAppStatusUpdated", status);

        var whatsApp = api.MapGroup("/v1/whatsapp").RequireUser().AddEndpointFilter(async (context, next) =>
        {
            var session = context.HttpContext.RequestServices.GetRequiredService<Store>()
                .WhatsAppSessionOf(context.HttpContext.CurrentUser().Id);
            return session.FaultStatusCode is { } code
                ? Results.Json(new { detail = session.FaultDetail }, statusCode: code)
                : await next(context);
        });

        whatsApp.MapGet("/status", (HttpContext context, Store store) =>
            store.WhatsAppSessionOf(context.CurrentUser().Id).ToResponse());
        whatsApp.MapPost("/connect", (HttpContext context, Store store) =>
        {
            var userId = context.CurrentUser().Id;
            if (!store.IsWhatsAppConnected(userId)) store.StartWhatsAppPairing(userId);
            return store.WhatsAppSessionOf(userId).ToResponse();
        });
        whatsApp.MapPost("/reconnect", (HttpContext context, Store store) =>
        {
            store.StartWhatsAppPairing(context.CurrentUser().Id);
            return store.WhatsAppSessionOf(context.CurrentUser().Id).ToResponse();
        });
        whatsApp.MapPost("/disconnect", (HttpContext context, Store store) =>
        {
            store.SetWhatsAppStatus(context.CurrentUser().Id, "disconnected");
            return store.WhatsAppSessionOf(context.CurrentUser().Id).ToResponse();
        });
        whatsApp.MapPost("/configure-webhook", (HttpContext context) =>
            new WebhookConfigResponse("Webhook configured",
                $"{context.Request.Scheme}://{context.Request.Host}/api/v1/whatsapp/webhook", 1, 1));
    }
}
