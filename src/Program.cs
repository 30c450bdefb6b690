/*
 * Starts the WebAssembly host. It mounts App at #app and HeadOutlet after the head element,
 * registers services through AddAppServices with the app's base address, builds the host,
 * initialises LanguageService and then runs. Every typed API client and the default HttpClient
 * send requests through TokenHandler. AddAppServices is public and static, so it can fill any
 * service collection apart from startup.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.WebAssembly.Hosting;
using MudBlazor;
using MudBlazor.Services;
using Refit;
using SendMessageManagerFrontend;
using SendMessageManagerFrontend.Services;

var builder = WebAssemblyHostBuilder.CreateDefault(args);
builder.RootComponents.Add<App>("#app");
builder.RootComponents.Add<HeadOutlet>("head::after");

// BaseAddress is where the app is served from, so API requests stay on the same origin.
Program.AddAppServices(builder.Services, new Uri(builder.HostEnvironment.BaseAddress));

var host = builder.Build();
// Runs after the host is built and before it runs, on the same singleton that components receive,
// so it is ready before anything renders.
await host.Services.GetRequiredService<LanguageService>().InitializeAsync();
await host.RunAsync();

public partial class Program
{
    /// <summary>
    /// Registers every service the components inject. The API, the auth cookie and the hub live on
    /// the app's own origin, given as <paramref name="api"/>.
    /// </summary>
    public static void AddAppServices(IServiceCollection services, Uri api)
    {
        services.AddBlazoredLocalStorageAsSingleton();
        services.AddAuthorizationCore();
        services.AddCascadingAuthenticationState();
        // Singletons: TokenHandler resolves them from the HttpClient factory's own scope.
        services.AddSingleton<CustomAuthStateProvider>();
        // Resolving AuthenticationStateProvider returns the same CustomAuthStateProvider instance,
        // so notifications sent through it reach the framework's auth state.
        services.AddSingleton<AuthenticationStateProvider>(sp => sp.GetRequiredService<CustomAuthStateProvider>());
        services.AddSingleton<LanguageService>();

        // Transient, as the HttpClient factory requires for message handlers, so each client
        // pipeline gets its own instance.
        services.AddTransient<TokenHandler>();
        services.AddHttpClient("Authenticated", c => c.BaseAddress = api).AddHttpMessageHandler<TokenHandler>();
        // A plainly injected HttpClient is the Authenticated client, so it sends through
        // TokenHandler as well.
        services.AddScoped(sp => sp.GetRequiredService<IHttpClientFactory>().CreateClient("Authenticated"));

        AddApi<IAuthApi>(services, api);
        AddApi<IAdminApi>(services, api);
        AddApi<IBillingApi>(services, api);
        AddApi<IBillingAdminApi>(services, api);
        AddApi<IHumanHandoffApi>(services, api);
        AddApi<IAccountNoticesApi>(services, api);
        AddApi<IAppointmentApi>(services, api);
        AddApi<IAttachmentApi>(services, api);
        AddApi<IMessageApi>(services, api);
        AddApi<IContactGroupApi>(services, api);
        AddApi<IContactApi>(services, api);
        AddApi<IGroupApi>(services, api);
        AddApi<IPhoneVerificationApi>(services, api);
        AddApi<IWhatsAppApi>(services, api);
        AddApi<IScheduleApi>(services, api);
        AddApi<IDashboardApi>(services, api);

        services.AddMudServices();
        services.AddLocalization();
        // Registered after AddMudServices so that this later registration wins when MudLocalizer
        // is resolved.
        services.AddTransient<MudLocalizer, MudBlazorLocalizer>();

        services.AddScoped<IAuthService, AuthService>();
        services.AddScoped<ThemeService>();
        services.AddScoped<TimeZoneService>();
        services.AddScoped<BroadcastSignalRService>();
        services.AddScoped<VersionService>();
        services.AddScoped<IContactService, ContactService>();
        services.AddScoped<IContactGroupService, ContactGroupService>();
        services.AddScoped<IWhatsAppService, WhatsAppService>();
        services.AddScoped<IMessageService, MessageService>();
        services.AddScoped<IScheduleService, ScheduleService>();
        services.AddScoped<IDashboardService, DashboardService>();
        // Schedules, batches, messages
        AddApi<IBatchApi>(services, api);
        services.AddScoped<IAttachmentService, AttachmentService>();

        // Appointments
        services.AddScoped<AppointmentService>();
    }

    /// <summary>
    /// Gives each API interface its own typed client with the same base address and TokenHandler.
    /// </summary>
    private static void AddApi<T>(IServiceCollection services, Uri api) where T : class =>
        services.AddRefitGeneratedClient<T>()
            .ConfigureHttpClient(c => c.BaseAddress = api)
            .AddHttpMessageHandler<TokenHandler>();
}
