// Stands in for the app's server: sign-in (with its own identity-provider page), session, terms,
// time zone and phone verification endpoints.
using System.Net;
using SendMessageManagerFrontend.DTOs;
using SendMessageManagerFrontend.Services;

namespace Backend;

public static class AuthEndpoints
{
    private const string SignInPage = "/standin/sign-in";
    // Where the sign-in page sends an email it refuses: the app's login, which shows "account unavailable".
    private const string AccountUnavailable = "/login?oidc_error=account_unavailable";

    public static void MapAuth(this RouteGroupBuilder api)
    {
        api.MapGet("/v1/auth/me", (HttpContext context) => context.CurrentUser().ToDto()).RequireUser();

        api.MapGet("/v1/oidc/authorize-url", (HttpContext context, string? redirectUri) =>
        {
            var state = Guid.NewGuid().ToString("N");
            var url = $"{context.Request.Scheme}://{context.Request.Host}/api{SignInPage}?state={state}&redirectUri={WebUtility.UrlEncode(redirectUri)}";
            return new OidcAuthorizeUrlResponse(url, state);
        });

        api.MapGet(SignInPage, (string? redirectUri) => Results.Content($$"""
            <!doctype html><html><head><meta charset="utf-8"><title>Stand-in sign-in</title></head>
            <body style="font-family:sans-serif;max-width:360px;margin:60px auto">
            <h2>Stand-in identity provider</h2>
            <form method="post">
              <input type="hidden" name="redirectUri" value="{{WebUtility.HtmlEncode(redirectUri)}}">
              <p><label>Email<br><input name="email" type="email" required autofocus style="width:100%"></label></p>
              <p><label>Role<br><select name="role" style="width:100%"><option>user</option><option>admin</option><option>super-admin</option></select></label></p>
              <p><button type="submit">Sign in</button></p>
            </form></body></html>
            """, "text/html"));

        api.MapPost(SignInPage, async (HttpContext context, Store store) =>
        {
            var form = await context.Request.ReadFormAsync();
            string? email = form["email"], role = form["role"], redirectUri = form["redirectUri"];
            if (string.IsNullOrWhiteSpace(email) || role is not ("user" or "admin" or "super-admin")) return Results.BadRequest();
            if (!store.Admits(email.Trim())) return Results.Redirect(AccountUnavailable);
            var user = store.FindOrCreateUser(email.Trim(), role);
            if (user.IsBanned) return Results.Redirect(AccountUnavailable);
            store.StartSession(context, user);
            var target = Uri.TryCreate(redirectUri, UriKind.Absolute, out var uri) && uri.Authority == context.Request.Host.Value
                ? redirectUri! : "/oidc-login";
            return Results.Redirect($"{target}?sid={store.CreateOidcSession(user.Id)}");
        });

        // A JSON null answers an unknown, used or expired sid.
        api.MapGet("/v1/oidc/session/{sid}", (string sid, Store store) =>
        {
            var user = store.TakeOidcSession(sid);
            return user is null ? Results.Content("null", "application/json") : Results.Json(
                new OidcSessionResponse("", null, null, user.Id.ToString(), user.Name, user.Email, user.PhoneNumber, user.PhoneVerified,
                    user.TermsAccepted, user.TermsAcceptedAt?.ToString("O"), user.Roles, user.TimeZone, user.CountryCode,
                    user.CountryIsoCode, user.DialCode, user.Theme, user.AvatarUrl)
                { AccessCookieExpiresIn = (int)Store.AccessLifetime.TotalSeconds });
        });

        api.MapPost("/v1/auth/refresh", (HttpContext context, Store store) =>
        {
            if (store.UserForRefresh(context) is not { } user) return Results.Unauthorized();
            store.IssueAccessCookie(context, user.Id);
            return Results.Ok(Auth(user));
        });

        api.MapPost("/v1/auth/revoke", (HttpContext context, Store store) => store.EndSession(context));

        api.MapPost("/v1/auth/login", (LoginDto dto, HttpContext context, Store store) =>
        {
            lock (store.Sync)
                if (!store.Passwords.TryGetValue(dto.Email, out var password) || password != dto.Password) return Results.Unauthorized();
            var user = store.FindOrCreateUser(dto.Email);
            store.StartSession(context, user);
            return Results.Ok(Auth(user));
        });

        api.MapPost("/v1/auth/send-email-code", ([Microsoft.AspNetCore.Mvc.FromBody] string email, Store store) =>
        {
            var code = Store.NewCode();
            lock (store.Sync) store.EmailCodes[email] = code;
            Console.WriteLine($"[stand-in e-mail] code for {email}: {code}");
        });

        api.MapPost("/v1/auth/register", (RegisterDto dto, Store store) =>
        {
            lock (store.Sync)
            {
                if (store.Passwords.ContainsKey(dto.Email)) return Results.Conflict("Email already registered.");
                if (!store.EmailCodes.Remove(dto.Email, out var code) || code != dto.EmailCode) return Results.BadRequest("Invalid code.");
                store.Passwords[dto.Email] = dto.Password;
            }
            return Results.Ok(store.FindOrCreateUser(dto.Email).ToDto());
        });

        api.MapGet("/v1/tos/documents/{language}", (string language, Store store) =>
            store.LegalDocuments.TryGetValue(language, out var documents) ? Results.Ok(documents) : Results.NotFound()).RequireUser();

        api.MapPost("/v1/tos/accept", (AcceptLegalDocumentsRequest request, HttpContext context, Store store) =>
        {
            if (!store.LegalDocuments.TryGetValue(request.Language, out var documents) || documents.Version != request.Version
                || documents.TermsSha256 != request.TermsSha256 || documents.PrivacySha256 != request.PrivacySha256)
                return Results.Conflict("The documents changed; read them again.");
            var user = context.CurrentUser();
            user.TermsAccepted = true;
            user.TermsAcceptedAt = DateTime.UtcNow;
            return Results.Ok();
        }).RequireUser();

        api.MapDelete("/v1/tos/account", (HttpContext context, Store store) =>
        {
            var user = context.CurrentUser();
            lock (store.Sync)
            {
                store.Users.Remove(user);
                store.Passwords.Remove(user.Email);
            }
            store.EndSession(context, user.Id);
        }).RequireUser();

        api.MapPut("/v1/user-preferences/timezone", (UpdateTimeZoneRequest request, HttpContext context) =>
        {
            if (!TimeZoneInfo.TryFindSystemTimeZoneById(request.TimeZone ?? "", out _)) return Results.BadRequest("Unknown time zone.");
            context.CurrentUser().TimeZone = request.TimeZone!;
            return Results.Ok();
        }).RequireUser();

        var phone = api.MapGroup("/v1/phone-verification").RequireUser();
        phone.MapPost("/send-code", (SendPhoneCodeRequest request, HttpContext context, Store store) =>
        {
            var number = new string(request.PhoneNumber.Where(char.IsDigit).ToArray());
            if (number.Length < 8) return Results.BadRequest(Message(context, "Número de telefone inválido.", "Invalid phone number."));
            var code = Store.NewCode();
            lock (store.Sync) store.PhoneCodes[context.CurrentUser().Id] = (number, code);
            Console.WriteLine($"[stand-in WhatsApp] verification code for +{number}: {code}");
            return Results.Ok();
        });
        phone.MapPost("/verify", (VerifyPhoneCodeRequest request, HttpContext context, Store store) =>
        {
            var user = context.CurrentUser();
            var number = new string(request.PhoneNumber.Where(char.IsDigit).ToArray());
            lock (store.Sync)
            {
                if (!store.PhoneCodes.TryGetValue(user.Id, out var sent) || sent.Phone != number || sent.Code != request.Code.Trim())
                    return Results.BadRequest(Message(context, "Código inválido.", "Invalid code."));
                store.PhoneCodes.Remove(user.Id);
                user.PhoneNumber = number;
                user.PhoneVerified = true;
                user.DialCode = user.CountryCode = request.DialCode ?? "";
                user.CountryIsoCode = request.CountryCode ?? CountryHelper.NormalizeToIsoCode(request.DialCode);
            }
            return Results.Ok();
        });
        phone.MapGet("/available", () => new PhoneAvailabilityResponse(true));
    }

    private static AuthResponse Auth(StoredUser user) =>
        new("", user.ToDto(), "", (int)Store.AccessLifetime.TotalSeconds);

    private static string Message(HttpContext context, string portuguese, string english) =>
        context.Request.Headers.AcceptLanguage.ToString().StartsWith("en") ? english : portuguese;
}
