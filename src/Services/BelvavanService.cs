/*
 * Declares immutable record types that carry request and result data for password reset, group
 * sync, group participants and bulk sending; they hold no logic or shared state.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.AspNetCore.Components;

namespace SendMessageManagerFrontend.Services
{
  public record ForgotPasswordResetRequest(string Username, string Code, string NewPassword);
  public record ForgotPasswordSendCodeResponse(string Destination, string Method);
  public record ForgotPasswordResetResponse(string Message);

  /// <summary>
  /// JsonPropertyName binds lowercase JSON keys; Removed is optional in the constructor and
  /// defaults to 0.
  /// </summary>
  public record SyncGroupsResult(
      [property: JsonPropertyName("created")] int Created,
      [property: JsonPropertyName("updated")] int Updated,
      [property: JsonPropertyName("removed")] int Removed = 0
  );

  public record GroupParticipantDto(
      string Id,
      string PhoneNumber,
      string Admin,
      string Name,
      string ImgUrl
  );

  public record BulkSendResult(int Queued, List<Guid> Messages);
}
