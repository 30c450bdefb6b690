/*
 * Positional records, each carrying one string, for the request and response bodies of the theme,
 * avatar, name and email-change calls.
 */
namespace SendMessageManagerFrontend.Services;

public record UpdateThemeRequest(string Theme);

public record UpdateAvatarRequest(string AvatarUrl);

public record UpdateNameRequest(string Name);

public record AvatarUploadResponse(string AvatarUrl);

public record StartEmailChangeRequest(string NewEmail);

public record VerifyCodeRequest(string Code);

public record EmailChangeResponse(string Message);

public record EmailChangeFinalResponse(string Message);
