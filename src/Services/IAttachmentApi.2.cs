/*
 * Exposes the attachment endpoints under /api/v1/attachments as a Refit client covering paged
 * listing, single lookup, multipart upload and delete.
 */
using Refit;
using SendMessageManagerFrontend.DTOs;

namespace SendMessageManagerFrontend.Services;

public interface IAttachmentApi
{
    [Get("/api/v1/attachments")]
    Task<ApiResponse<PagedResultDto<AttachmentDto>>> GetAttachmentsAsync(
        [Query] int page = 1,
        [Query] int pageSize = 20);

    [Get("/api/v1/attachments/{id}")]
    Task<ApiResponse<AttachmentDto>> GetAttachmentAsync(Guid id);

    [Post("/api/v1/attachments/upload")]
    [Multipart]
    Task<ApiResponse<UploadAttachmentResponse>> UploadAsync(
        [AliasAs("file")] StreamPart file);

    [Delete("/api/v1/attachments/{id}")]
    Task<ApiResponse<object>> DeleteAttachmentAsync(Guid id);
}
