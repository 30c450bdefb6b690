using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using Refit;
using SendMessageManagerFrontend.DTOs;
using SendMessageManagerFrontend.Services;
namespace SendMessageManagerFrontend.Services
{
    /// <summary>
    /// 🔐 קריאות API לניהול שינוי אימייל (דורש אימות)
    /// </summary>
    public interface IEmailChangeApi
    {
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
        /// ✅ אימות קוד אימייל ושינוי מהיר לדוא"ל החדש
        /// </summary>
        [Post("/api/v1/email-change/verify-email")]
        Task<ApiResponse<EmailChangeFinalResponse>> VerifyEmailCodeAsync([Body] VerifyCodeRequest request);
    }
}
