/*
 * Immutable records for contact-related payloads: CSV import outcomes, bulk-delete counts, paged
 * contact lists, WhatsApp group conversion requests and results, and password-reset code requests.
 */
using Refit;
using SendMessageManagerFrontend.DTOs;

namespace SendMessageManagerFrontend.Services;

/// <summary>
/// Validations defaults to null, so a result built without per-number checks carries null rather
/// than an empty list.
/// </summary>
public record CsvImportResult(int Created, int Skipped, List<string> Errors, List<NumberValidationResult>? Validations = null);
public record NumberValidationResult(string PhoneNumber, string Name, string Status);
public record BulkDeleteResult(int Deleted);

/// <summary>
/// Carries both page numbers and a nullable cursor.
/// </summary>
public record ContactListResponse(
    List<ContactDto> Contacts,
    long TotalCount,
    int Page,
    int PageSize,
    string? NextCursor);

/// <summary>
/// When omitted, WelcomeMessage is empty and PhotoBase64 is null.
/// </summary>
public record ConvertToWhatsAppRequest(string Subject, string Description, string WelcomeMessage = "", string? PhotoBase64 = null);

public record ConvertToWhatsAppResult(
    bool Success,
    string? GroupJid,
    string? ErrorMessage,
    List<string>? FailedParticipants,
    int AddedCount,
    int SchedulesMigrated
);

public record ForgotPasswordSendCodeRequest(string Username, string? Method = null);
