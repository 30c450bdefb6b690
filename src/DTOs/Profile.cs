/*
 * Records for phone code send and verify requests, a phone availability answer, and a session
 * carrying tokens, user profile fields, terms status and roles.
 */
using System.Collections.Generic;

namespace SendMessageManagerFrontend.DTOs;

public record SendPhoneCodeRequest(string PhoneNumber, string? DialCode = null, string? CountryCode = null);

public record VerifyPhoneCodeRequest(string PhoneNumber, string Code, string? DialCode = null, string? CountryCode = null);

public record PhoneAvailabilityResponse(bool Available);

public record OidcSessionResponse(
    string AccessToken,
    string? IdToken,
    string? RefreshToken,
    string? UserId,
    string? Name,
    string? Email,
    string? PhoneNumber,
    bool PhoneVerified,
    bool TermsAccepted = false,
    string? TermsAcceptedAt = null,
    HashSet<string>? Roles = null,
    string? TimeZone = "",
    string? CountryCode = null,
    string? CountryIsoCode = "",
    string? DialCode = "",
    string? Theme = "",
    string? AvatarUrl = ""
)
{
    /// <summary>
    /// Declared outside the positional parameters, so the constructor does not take it: it is set
    /// only through an object initializer and stays 0 when omitted.
    /// </summary>
    public int AccessCookieExpiresIn { get; init; }
};
