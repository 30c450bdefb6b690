/*
 * Adds a download link builder to attachment DTOs and declares small request and response records
 * for OIDC authorization and time zone updates.
 */
using SendMessageManagerFrontend.DTOs;
using System.Text.Json.Serialization;

namespace SendMessageManagerFrontend.Services;

public static class AttachmentApiExtensions
{
    public static string GetDownloadUrl(this AttachmentDto attachment, string baseUrl)
    {
        // Joins baseUrl and Id as given, with no trimming or escaping; e.g. Id 5 yields
        // {baseUrl}/api/v1/attachments/5/download.
        return $"{baseUrl}/api/v1/attachments/{attachment.Id}/download";
    }
}

public record OidcAuthorizeUrlResponse(string Url, string State);
public record UpdateTimeZoneRequest(string TimeZone);
