// Stands in for the app's server: wiring of the in-memory app (front end, API, hub).
namespace Backend;

public static class StandInServer
{
    public static WebApplication Build(string[] args)
    {
        var builder = WebApplication.CreateBuilder(args);
        builder.WebHost.UseStaticWebAssets();
        builder.Services.AddSingleton<Store>();
        builder.Services.AddSingleton(TimeProvider.System);
        builder.Services.AddSignalR();
        builder.Services.ConfigureHttpJsonOptions(o =>
            o.SerializerOptions.Converters.Add(new EnumNamesInNumbersOutConverter()));

        var app = builder.Build();
        app.UseBlazorFrameworkFiles();
        app.UseStaticFiles();
        app.UseRouting();

        var api = app.MapGroup("/api");
        api.MapAuth();
        // Home figures and WhatsApp
        api.MapHome();
        api.MapWhatsApp();

        // Contacts and groups
        api.MapContacts();
        api.MapGroups();

        // Schedules, batches, messages, attachments
        api.MapSchedules();

        // Dashboards
        api.MapDashboards();

        // Appointments, providers, care settings, handoffs
        api.MapAppointments();
        api.MapHandoffs();

        // Profile, billing, pricing
        api.MapProfile();
        api.MapBilling();

        // Admin
        api.MapAdmin();

        // Observability and proxies
        app.UseRequestLog();
        api.MapObservability();
        api.MapProxyAdmin();


        app.MapHub<BroadcastHub>("/hubs/broadcast");
        app.MapFallbackToFile("index.html");
        return app;
    }
}
