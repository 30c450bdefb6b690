/*
 * Request records for opting out and opting in by phone number; the reason and keyword default to
 * null.
 */
namespace SendMessageManagerFrontend.DTOs;

public record OptOutRequest(string PhoneNumber, string? Reason = null);
public record OptInRequest(string PhoneNumber, string Name, string? Keyword = null);
