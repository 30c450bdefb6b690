/*
 * Positional record describing one stored attachment with its size, type, creation time and
 * download URL.
 */
namespace SendMessageManagerFrontend.DTOs;

/// <summary>
/// IsExpired is optional and defaults to false when omitted.
/// </summary>
public record AttachmentDto(
    Guid Id,
    string FileName,
    string OriginalFileName,
    string ContentType,
    long FileSize,
    AttachmentType Type,
    DateTime CreatedAt,
    string DownloadUrl,
    bool IsExpired = false);
