using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components.Authorization;
using Refit;
using SendMessageManagerFrontend.DTOs;
using SendMessageManagerFrontend.Services;
namespace SendMessageManagerFrontend.Services
{
    /// <summary>
    /// 🔐 קריאות API לניהול משתמשים
    /// </summary>
    public interface IAuthApi
    {
        /// <summary>
        /// 📱 שליחת קוד אימייל
        /// </summary>
        [Post("/api/v1/auth/send-email-code")]
        Task<ApiResponse<object>> SendEmailCodeAsync([Body] string email);

        /// <summary>
        /// ✅ הרשמת משתמש חדש
        /// </summary>
        [Post("/api/v1/auth/register")]
        Task<ApiResponse<UserDto>> RegisterAsync([Body] RegisterDto dto);

        /// <summary>
        /// ✅ כניסת משתמש
        /// </summary>
        [Post("/api/v1/auth/login")]
        Task<ApiResponse<AuthResponse>> LoginAsync([Body] LoginDto dto);

        /// <summary>
        /// 🔄 רענון טוקן
        /// </summary>
        [Post("/api/v1/auth/refresh")]
        Task<ApiResponse<AuthResponse>> RefreshAsync([Body] TokenApiModel model);

        /// <summary>
        /// 🚪 ביטול טוקן
        /// </summary>
        [Post("/api/v1/auth/revoke")]
        Task<ApiResponse<object>> RevokeAsync([Body(BodySerializationMethod.Serialized)] string refreshToken);

        /// <summary>
        /// 👤 פרטי המשתמש הנוכחי
        /// </summary>
        [Get("/api/v1/auth/me")]
        Task<ApiResponse<UserDto>> GetMeAsync([Query] bool fresh = false);

        /// <summary>
        /// 📸 העלאת תמונת פרופיל
        /// </summary>
        [Multipart]
        [Post("/api/v1/avatar/upload")]
        Task<ApiResponse<AvatarUploadResponse>> UploadAvatarAsync([AliasAs("file")] StreamPart file);

        /// <summary>
        /// 📸 משיכת תמונת פרופיל מ-WhatsApp
        /// </summary>
        [Post("/api/v1/avatar/from-whatsapp")]
        Task<ApiResponse<AvatarUploadResponse>> SetAvatarFromWhatsAppAsync();

        /// <summary>
        /// 🗑️ מחיקת חשבון משתמש
        /// </summary>
        [Delete("/api/v1/tos/account")]
        Task<ApiResponse<object>> DeleteAccountAsync();

        /// <summary>
        /// 📄 קבלת מסמכים משפטיים לפי שפה
        /// </summary>
        [Get("/api/v1/tos/documents/{language}")]
        Task<ApiResponse<LegalDocumentDto>> GetLegalDocumentsAsync(string language);

        /// <summary>
        /// 🔗 בקשת URL לאימות OIDC מהשרת
        /// </summary>
        [Get("/api/v1/oidc/authorize-url")]
        Task<ApiResponse<OidcAuthorizeUrlResponse>> GetOidcAuthorizeUrlAsync([Query] string? redirectUri = null);

        /// <summary>
        /// 🔢 שליחת קוד ל-WhatsApp לפני שינוי אימייל
        /// </summary>
        [Post("/api/v1/email-change/start")]
        Task<ApiResponse<object>> StartEmailChangeAsync([Body] StartEmailChangeRequest request);

        /// <summary>
        /// ✅ אימות קוד WhatsApp
        /// </summary>
        [Post("/api/v1/email-change/verify-whatsapp")]
        Task<ApiResponse<EmailChangeResponse>> VerifyWhatsAppCodeAsync([Body] VerifyCodeRequest request);

        /// <summary>
        /// ✅ אימות קוד אימייל ושינוי לדוא"ל החדש
        /// </summary>
        [Post("/api/v1/email-change/verify-email")]
        Task<ApiResponse<EmailChangeFinalResponse>> VerifyEmailCodeAsync([Body] VerifyCodeRequest request);
    }
}
