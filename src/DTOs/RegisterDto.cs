namespace SendMessageManagerFrontend.DTOs;

/// <summary>
/// 用户注册请求模型
/// </summary>
public record RegisterDto(
    string Email,
    string Password,
    string? EmailCode = null,
    string? TurnstileToken = null
);
