// Stands in for the app's server: the session check that guards the API.
namespace Backend;

public static class Sessions
{
    private const string UserKey = "standin.user";

    /// <summary>Answers 401 unless the request carries a valid access cookie.</summary>
    public static TBuilder RequireUser<TBuilder>(this TBuilder builder) where TBuilder : IEndpointConventionBuilder =>
        builder.AddEndpointFilter(async (context, next) =>
        {
            var user = context.HttpContext.RequestServices.GetRequiredService<Store>().UserFor(context.HttpContext);
            if (user is null) return Results.Unauthorized();
            context.HttpContext.Items[UserKey] = user;
            return await next(context);
        });

    /// <summary>Answers 401 without a session and 403 without the admin role.</summary>
    public static TBuilder RequireAdmin<TBuilder>(this TBuilder builder) where TBuilder : IEndpointConventionBuilder =>
        builder.AddEndpointFilter(async (context, next) =>
        {
            var user = context.HttpContext.RequestServices.GetRequiredService<Store>().UserFor(context.HttpContext);
            if (user is null) return Results.Unauthorized();
            if (!user.Roles.Contains("admin")) return Results.StatusCode(StatusCodes.Status403Forbidden);
            context.HttpContext.Items[UserKey] = user;
            return await next(context);
        });

    /// <summary>The signed-in user of a request that passed RequireUser or RequireAdmin.</summary>
    public static StoredUser CurrentUser(this HttpContext context) => (StoredUser)context.Items[UserKey]!;
}
