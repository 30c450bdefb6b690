/*
 * Higher-level attachment contract that returns plain lists, a nullable upload result and booleans
 * instead of Refit responses, and takes a raw stream, file name and content type for uploads.
 */
using SendMessageManagerFrontend.DTOs;

namespace SendMessageManagerFrontend.Services;

public interface IAttachmentService
{
    Task<List<AttachmentDto>> GetAttachmentsAsync();
    Task<UploadAttachmentResponse?> UploadAsync(Stream fileStream, string fileName, string contentType);
    Task<bool> DeleteAttachmentAsync(Guid id);

    /// <summary>
    /// Deletes an attachment (alias for DeleteAttachmentAsync)
    /// </summary>
    Task DeleteAsync(Guid id);
}
