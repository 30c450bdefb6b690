/*
 * Refit client for account calls: registration, email codes, login, token refresh and revoke, OIDC
 * authorize URLs, user preferences, avatar upload, a three-route email change, and terms and
 * account-deletion endpoints. Each returns an ApiResponse wrapper, so HTTP failures come back as
 * status codes on the response.
 */
using Refit;
using SendMessageManagerFrontend.DTOs;

namespace SendMessageManagerFrontend.Services;

public interface IAuthApi
{
    [Post("/api/v1/auth/register")]
    Task<ApiResponse<UserDto>> RegisterAsync([Body] RegisterDto dto);

    [Post("/api/v1/auth/send-email-code")]
    Task<ApiResponse<object>> SendEmailCodeAsync([Body] string email);

    [Post("/api/v1/auth/login")]
    Task<ApiResponse<AuthResponse>> LoginAsync([Body] LoginDto dto);

    [Get("/api/v1/auth/me")]
    Task<ApiResponse<UserDto>> GetMeAsync([Query] bool fresh = false);

    [Post("/api/v1/auth/refresh")]
    Task<ApiResponse<AuthResponse>> RefreshAsync([Body] TokenApiModel model);

    [Post("/api/v1/auth/revoke")]
    Task<ApiResponse<object>> RevokeAsync([Body(BodySerializationMethod.Serialized)] string refreshToken);

    [Get("/api/v1/oidc/authorize-url")]
    Task<ApiResponse<OidcAuthorizeUrlResponse>> GetOidcAuthorizeUrlAsync([Query] string? redirectUri = null);

    [Put("/api/v1/user-preferences/timezone")]
    Task<ApiResponse<object>> UpdateTimeZoneAsync([Body] UpdateTimeZoneRequest request);

    [Put("/api/v1/user-preferences/theme")]
    Task<ApiResponse<object>> UpdateThemeAsync([Body] UpdateThemeRequest request);

    [Put("/api/v1/user-preferences/avatar")]
    Task<ApiResponse<object>> UpdateAvatarAsync([Body] UpdateAvatarRequest request);

    [Put("/api/v1/user-preferences/name")]
    Task<ApiResponse<object>> UpdateNameAsync([Body] UpdateNameRequest request);

    [Post("/api/v1/avatar/upload")]
    [Multipart]
    Task<ApiResponse<AvatarUploadResponse>> UploadAvatarAsync([AliasAs("file")] StreamPart file);

    [Post("/api/v1/avatar/from-whatsapp")]
    Task<ApiResponse<AvatarUploadResponse>> SetAvatarFromWhatsAppAsync();

    [Post("/api/v1/email-change/start")]
    Task<ApiResponse<object>> StartEmailChangeAsync([Body] StartEmailChangeRequest request);

    [Post("/api/v1/email-change/verify-whatsapp")]
    Task<ApiResponse<EmailChangeResponse>> VerifyWhatsAppCodeAsync([Body] VerifyCodeRequest request);

    [Post("/api/v1/email-change/verify-email")]
    Task<ApiResponse<EmailChangeFinalResponse>> VerifyEmailCodeAsync([Body] VerifyCodeRequest request);

    [Post("/api/v1/tos/accept")]
    Task<ApiResponse<object>> AcceptTermsAsync([Body] AcceptLegalDocumentsRequest request);

    [Get("/api/v1/tos/documents/{language}")]
    Task<ApiResponse<LegalDocumentDto>> GetLegalDocumentsAsync(string language);

    [Delete("/api/v1/tos/account")]
    Task<ApiResponse<object>> DeleteAccountAsync();

    [Post("/api/v1/tos/account/delete")]
    Task<ApiResponse<object>> ScheduleDeletionAsync();

    [Post("/api/v1/tos/account/cancel-deletion")]
    Task<ApiResponse<object>> CancelDeletionAsync();
}
