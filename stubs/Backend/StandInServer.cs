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
        // #4 Home figures and WhatsApp
        api.MapHome();
        api.MapWhatsApp();

        // #5 contacts and groups
        api.MapContacts();
        api.MapGroups();

        // #6 schedules, batches, messages, attachments
        api.MapSchedules();

        // #7 dashboards
        api.MapDashboards();

        // #8 appointments, providers, care settings, handoffs
        api.MapAppointments();
        api.MapHandoffs();

        // #9 profile, billing, pricing
        api.MapProfile();
        api.MapBilling();

        // #10 admin
        api.MapAdmin();

        // #11 observability and proxies
        app.UseRequestLog();
        api.MapObservability();
        api.MapProxyAdmin();


        app.MapHub<BroadcastHub>("/hubs/broadcast");
        app.MapFallbackToFile("index.html");
        return app;
    }
}
