// Stands in for the app's server: the message history with resending, and attachments kept in
// memory (upload, delete, download).
using SendMessageManagerFrontend.DTOs;

namespace Backend;

public static class MessageEndpoints
{
    public static void MapMessages(this RouteGroupBuilder api, ScheduleDispatcher dispatcher)
    {
        var store = ((IEndpointRouteBuilder)api).ServiceProvider.GetRequiredService<Store>();

        var messages = api.MapGroup("/v1/messages").RequireUser();
        messages.MapGet("", (HttpContext context, int? page, int? pageSize, MessageStatus? status, MessageDirection? direction,
            DateTime? from, DateTime? toDate) =>
        {
            var userId = context.CurrentUser().Id;
            lock (store.Sync)
            {
                var found = store.Messages.Where(m => m.UserId == userId && (status is null || m.Item.Status == status)
                        && (direction is null || m.Item.Direction == direction)
                        && (from is null || m.CreatedAt >= from.Value.Date)
                        && (toDate is null || m.CreatedAt < toDate.Value.Date.AddDays(1)))
                    .OrderByDescending(m => m.CreatedAt).Select(m => m.Item).ToList();
                int p = Math.Max(page ?? 1, 1), size = Math.Max(pageSize ?? 20, 1);
                return new MessageListDto(found.Skip((p - 1) * size).Take(size).ToList(), found.Count, p, size, null);
            }
        });

        messages.MapGet("{id:guid}", (HttpContext context, Guid id) =>
            Find(store, context, id) is { } m ? Results.Ok(m.Item) : Results.NotFound());

        messages.MapPost("{id:guid}/resend", async (HttpContext context, Guid id) =>
        {
            StoredMessage resent;
            lock (store.Sync)
            {
                if (Find(store, context, id) is not { } original) return Results.NotFound();
                if (original.Item.Status != MessageStatus.Failed) return Results.Conflict();
                original.Item = original.Item with { HasBeenResent = true };
                resent = new StoredMessage(original.UserId, original.Item with
                {
                    Id = Guid.NewGuid(), Status = MessageStatus.Pending, SentAt = null, DeliveredAt = null, ErrorMessage = null,
                    ResentFromId = id, HasBeenResent = false,
                }) { ContactId = original.ContactId, ScheduleId = original.ScheduleId };
                store.Messages.Add(resent);
            }
            await dispatcher.MessagesChanged(resent.UserId);
            return Results.Ok(resent.Item);
        });

        var attachments = api.MapGroup("/v1/attachments").RequireUser();
        attachments.MapPost("upload", async (HttpContext context) =>
        {
            var form = await context.Request.ReadFormAsync();
            if (form.Files["file"] is not { } file) return Results.BadRequest();
            using var buffer = new MemoryStream();
            await file.CopyToAsync(buffer);
            var type = file.ContentType switch
            {
                "application/pdf" => AttachmentType.Pdf,
                var t when t.StartsWith("image/") => AttachmentType.Image,
                var t when t.StartsWith("video/") => AttachmentType.Video,
                var t when t.StartsWith("audio/") => AttachmentType.Audio,
                _ => AttachmentType.Document,
            };
            var id = Guid.NewGuid();
            var item = new AttachmentDto(id, id.ToString("N") + Path.GetExtension(file.FileName), file.FileName, file.ContentType,
                file.Length, type, DateTime.UtcNow, $"/api/v1/attachments/{id}/download");
            lock (store.Sync) store.Attachments.Add(new StoredAttachment(context.CurrentUser().Id, item, buffer.ToArray()));
            return Results.Ok(new UploadAttachmentResponse(id, item.FileName, item.OriginalFileName, item.ContentType, item.FileSize, item.Type));
        });

        attachments.MapDelete("{id:guid}", (HttpContext context, Guid id) =>
        {
            lock (store.Sync)
                return store.Attachments.RemoveAll(a => a.UserId == context.CurrentUser().Id && a.Item.Id == id) > 0
                    ? Results.NoContent() : Results.NotFound();
        });

        attachments.MapGet("{id:guid}/download", (HttpContext context, Guid id) =>
        {
            StoredAttachment? found;
            lock (store.Sync) found = store.Attachments.FirstOrDefault(a => a.UserId == context.CurrentUser().Id && a.Item.Id == id);
            return found is null ? Results.NotFound() : Results.File(found.Bytes, found.Item.ContentType, found.Item.OriginalFileName);
        });
    }

    private static StoredMessage? Find(Store store, HttpContext context, Guid id)
    {
        var userId = context.CurrentUser().Id;
        lock (store.Sync) return store.Messages.FirstOrDefault(m => m.UserId == userId && m.Item.Id == id);
    }
}
