namespace SendMessageManagerFrontend.DTOs;

/// <summary>
/// Response from attachment upload
/// </summary>
public record UploadAttachmentResponse(
    Guid Id,
    string FileName,
    string OriginalFileName,
    string ContentType,
    long FileSize,
    AttachmentType Type);
