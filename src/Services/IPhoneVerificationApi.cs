using Refit;
using SendMessageManagerFrontend.DTOs;

namespace SendMessageManagerFrontend.Services;

/// <summary>
/// Refit contract for verifying the user's phone with a code sent over WhatsApp.
/// </summary>
public interface IPhoneVerificationApi
{
    [Post("/api/v1/phone-verification/send-code")]
    Task<ApiResponse<object>> SendCodeAsync([Body] SendPhoneCodeRequest request);

    [Post("/api/v1/phone-verification/verify")]
    Task<ApiResponse<object>> VerifyCodeAsync([Body] VerifyPhoneCodeRequest request);

    [Get("/api/v1/phone-verification/available")]
    Task<ApiResponse<PhoneAvailabilityResponse>> IsAvailableAsync();
}
