// Stands in for the app's server: sign-in, session and account endpoints.
namespace Backend;

public static class AuthEndpoints
{
    public static void MapAuth(this RouteGroupBuilder api)
    {
        api.MapGet("/v1/auth/me", (HttpContext context) => context.CurrentUser().ToDto()).RequireUser();
    }
}
