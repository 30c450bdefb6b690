// Stands in for the app's server: user preferences, avatar, email change, account deletion, data
// export and WhatsApp account-notice preferences.
using System.IO.Compression;
using System.Net.Mail;
using System.Security.Cryptography;
using System.Text.Json;
using SendMessageManagerFrontend.Services;

namespace Backend;

public static class ProfileEndpoints
{
    private const int MaxAvatarBytes = 512000;
    private static readonly string[] AvatarTypes = ["image/jpeg", "image/png", "image/gif"];

    /// <summary>The "WhatsApp profile photo": a plain generated 64×64 green PNG.</summary>
    private static readonly byte[] WhatsAppPhoto = Convert.FromBase64String(
        "iVBORw0KGgoAAAANSUhEUgAAAEAAAABACAIAAAAlC+aJAAAAT0lEQVR42u3PQQkAAAgEsCtjNQtbyAi+hcEKLDX9WgQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQELgsN2eE8bjmSLgAAAABJRU5ErkJggg==");

    public static void MapProfile(this RouteGroupBuilder api)
    {
        var prefs = api.MapGroup("/v1/user-preferences").RequireUser();
        prefs.MapPut("/theme", (UpdateThemeRequest request, HttpContext context, Store store) =>
        {
            if (request.Theme is not ("dark" or "light")) return Refused("Tema inválido.");
            lock (store.Sync) context.CurrentUser().Theme = request.Theme;
            return Results.NoContent();
        });
        prefs.MapPut("/name", (UpdateNameRequest request, HttpContext context, Store store) =>
        {
            if (string.IsNullOrWhiteSpace(request.Name)) return Refused("Informe o nome.");
            lock (store.Sync) context.CurrentUser().Name = request.Name.Trim();
            return Results.NoContent();
        });
        // An empty URL removes the avatar.
        prefs.MapPut("/avatar", (UpdateAvatarRequest request, HttpContext context, Store store) =>
        {
            lock (store.Sync) context.CurrentUser().AvatarUrl = string.IsNullOrEmpty(request.AvatarUrl) ? null : request.AvatarUrl;
            return Results.NoContent();
        });

        api.MapPost("/v1/avatar/upload", async (HttpContext context, Store store) =>
        {
            var file = context.Request.HasFormContentType ? (await context.Request.ReadFormAsync()).Files["file"] : null;
            if (file is null || !AvatarTypes.Contains(file.ContentType)) return Refused("Envie uma imagem JPEG, PNG ou GIF.");
            if (file.Length > MaxAvatarBytes) return Refused("A imagem deve ter no máximo 500 KB.");
            using var ms = new MemoryStream();
            await file.CopyToAsync(ms);
            return Results.Ok(new AvatarUploadResponse(SetAvatar(store, context.CurrentUser(), file.ContentType, ms.ToArray())));
        }).RequireUser();
        api.MapPost("/v1/avatar/from-whatsapp", (HttpContext context, Store store) =>
            !store.IsWhatsAppConnected(context.CurrentUser().Id) ? Refused("Conecte o WhatsApp primeiro.")
                : Results.Ok(new AvatarUploadResponse(SetAvatar(store, context.CurrentUser(), "image/png", WhatsAppPhoto)))).RequireUser();
        // Served without a session check, as <img> tags load it.
        api.MapGet("/v1/avatar/{id:guid}", (Guid id, Store store) =>
        {
            lock (store.Sync)
                return store.Avatars.TryGetValue(id, out var image) ? Results.File(image.Bytes, image.ContentType) : Results.NotFound();
        });

        MapEmailChange(api.MapGroup("/v1/email-change").RequireUser());

        api.MapPost("/v1/tos/account/delete", (HttpContext context, Store store) =>
        {
            lock (store.Sync) context.CurrentUser().ScheduledDeletionAt = DateTime.UtcNow.AddDays(30);
            return Results.NoContent();
        }).RequireUser();
        api.MapPost("/v1/tos/account/cancel-deletion", (HttpContext context, Store store) =>
        {
            lock (store.Sync) context.CurrentUser().ScheduledDeletionAt = null;
            return Results.NoContent();
        }).RequireUser();

        api.MapGet("/v1/me/export", (HttpContext context, Store store) =>
            Results.File(Export(store, context.CurrentUser()), "application/zip", "data-export.zip")).RequireUser();

        api.MapGet("/v1/account-notices", (HttpContext context, Store store) => Notices(store, context.CurrentUser().Id)).RequireUser();
        api.MapPut("/v1/account-notices", (AccountNoticeSettings settings, HttpContext context, Store store) =>
        {
            lock (store.Sync)
            {
                var stored = Notices(store, context.CurrentUser().Id);
                if (settings.Revision != stored.Revision) return Results.Conflict();
                // End may be below start (a window across midnight), but not equal to it.
                if (settings.StartHour is < 0 or > 23 || settings.EndHour is < 0 or > 23 || settings.StartHour == settings.EndHour)
                    return Refused("Janela de horário inválida.");
                settings.Revision = Guid.NewGuid();
                store.AccountNotices[context.CurrentUser().Id] = settings;
                return Results.Ok(settings);
            }
        }).RequireUser();
    }

    /// <summary>A WhatsApp code to the verified phone, then a code to the new address.</summary>
    private static void MapEmailChange(RouteGroupBuilder group)
    {
        group.MapPost("/start", (StartEmailChangeRequest request, HttpContext context, Store store) =>
        {
            var user = context.CurrentUser();
            if (!MailAddress.TryCreate(request.NewEmail?.Trim(), out var address)) return Refused("E-mail inválido.");
            if (!user.PhoneVerified || string.IsNullOrEmpty(user.PhoneNumber)) return Refused("Verifique seu telefone antes de alterar o e-mail.");
            lock (store.Sync)
            {
                if (store.Users.Any(u => u != user && string.Equals(u.Email, address.Address, StringComparison.OrdinalIgnoreCase)))
                    return Refused("Este e-mail já está em uso.");
                var change = new EmailChange { NewEmail = address.Address, WhatsAppCode = NewCode() };
                store.EmailChanges[user.Id] = change;
                Console.WriteLine($"[email-change] WhatsApp code for {user.Email} to +{user.PhoneNumber}: {change.WhatsAppCode}");
            }
            return Results.NoContent();
        });
        group.MapPost("/verify-whatsapp", (VerifyCodeRequest request, HttpContext context, Store store) =>
        {
            var user = context.CurrentUser();
            lock (store.Sync)
            {
                if (!store.EmailChanges.TryGetValue(user.Id, out var change) || request.Code?.Trim() != change.WhatsAppCode)
                    return Refused("Código inválido.");
                change.EmailCode = NewCode();
                Console.WriteLine($"[email-change] email code to {change.NewEmail}: {change.EmailCode}");
            }
            return Results.Ok(new EmailChangeResponse("Código enviado ao novo e-mail."));
        });
        group.MapPost("/verify-email", (VerifyCodeRequest request, HttpContext context, Store store) =>
        {
            var user = context.CurrentUser();
            lock (store.Sync)
            {
                if (!store.EmailChanges.TryGetValue(user.Id, out var change) || change.EmailCode is null || request.Code?.Trim() != change.EmailCode)
                    return Refused("Código inválido.");
                user.Email = change.NewEmail;
                store.EmailChanges.Remove(user.Id);
            }
            return Results.Ok(new EmailChangeFinalResponse("E-mail alterado."));
        });
    }

    private static string SetAvatar(Store store, StoredUser user, string contentType, byte[] bytes)
    {
        var id = Guid.NewGuid();
        var url = $"/api/v1/avatar/{id}";
        lock (store.Sync)
        {
            store.Avatars[id] = (contentType, bytes);
            user.AvatarUrl = url;
        }
        return url;
    }

    private static AccountNoticeSettings Notices(Store store, Guid userId)
    {
        lock (store.Sync)
        {
            if (!store.AccountNotices.TryGetValue(userId, out var settings))
                store.AccountNotices[userId] = settings = new AccountNoticeSettings { Revision = Guid.NewGuid() };
            return settings;
        }
    }

    /// <summary>A 400 whose plain-text body the dialogs show as it is.</summary>
    internal static IResult Refused(string message) => Results.Text(message, "text/plain; charset=utf-8", statusCode: 400);

    private static string NewCode() => RandomNumberGenerator.GetInt32(0, 1_000_000).ToString("D6");

    /// <summary>A zip with one JSON file per kind of data the user has stored.</summary>
    private static byte[] Export(Store store, StoredUser user)
    {
        var files = new Dictionary<string, object?>();
        lock (store.Sync)
        {
            files["profile.json"] = user.ToDto();
            files["contacts.json"] = store.Contacts.Where(c => c.UserId == user.Id).Select(c => c.Item).ToList();
            files["contact-groups.json"] = store.ContactGroups.Where(g => g.UserId == user.Id).Select(g => g.Item).ToList();
            files["whatsapp-groups.json"] = store.WhatsAppGroups.Where(g => g.UserId == user.Id).Select(g => g.Item).ToList();
            files["schedules.json"] = store.Schedules.Where(s => s.UserId == user.Id).Select(s => s.Item).ToList();
            files["messages.json"] = store.Messages.Where(m => m.UserId == user.Id).Select(m => m.Item).ToList();
            files["account-notices.json"] = store.AccountNotices.GetValueOrDefault(user.Id);
            files["subscriptions.json"] = store.Subscriptions.Where(s => s.UserId == user.Id).ToList();
        }
        var options = new JsonSerializerOptions(JsonSerializerDefaults.Web) { WriteIndented = true };
        using var ms = new MemoryStream();
        using (var zip = new ZipArchive(ms, ZipArchiveMode.Create))
            foreach (var (name, data) in files)
            {
                using var entry = zip.CreateEntry(name).Open();
                JsonSerializer.Serialize(entry, data, options);
            }
        return ms.ToArray();
    }
}
