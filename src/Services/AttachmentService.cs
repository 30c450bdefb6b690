/*
 * Calls IAttachmentApi and turns each response into a list, an upload result or a success flag. A
 * failure becomes an empty list, null or false instead of an exception.
 */
using Refit;
using SendMessageManagerFrontend.DTOs;

namespace SendMessageManagerFrontend.Services;

public class AttachmentService : IAttachmentService
{
    private readonly IAttachmentApi _attachmentApi;

    public AttachmentService(IAttachmentApi attachmentApi)
    {
        _attachmentApi = attachmentApi;
    }

    public async Task<List<AttachmentDto>> GetAttachmentsAsync()
    {
        var response = await _attachmentApi.GetAttachmentsAsync();
        // A failure and a response without Items both give a new empty list.
        return response.IsSuccessStatusCode ? response.Content?.Items ?? new() : new();
    }

    public async Task<UploadAttachmentResponse?> UploadAsync(Stream fileStream, string fileName, string contentType)
    {
        // StreamPart sends the stream as a multipart file with the given name and content type.
        // The stream is not disposed here.
        var response = await _attachmentApi.UploadAsync(new StreamPart(fileStream, fileName, contentType));
        return response.IsSuccessStatusCode ? response.Content : null;
    }

    public async Task<bool> DeleteAttachmentAsync(Guid id)
    {
        var response = await _attachmentApi.DeleteAttachmentAsync(id);
        return response.IsSuccessStatusCode;
    }

    /// <summary>
    /// Returns the bool task as a plain Task, so callers of this method never see the success flag.
    /// </summary>
    public Task DeleteAsync(Guid id) => DeleteAttachmentAsync(id);
}
