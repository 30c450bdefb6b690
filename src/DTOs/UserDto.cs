/*
 * Immutable user record in which only the first eight positional values are required and the rest
 * fall back to defaults.
 */
using System;
using System.Collections.Generic;

namespace SendMessageManagerFrontend.DTOs
{
    /// <summary>
    /// Roles defaults to null rather than an empty set, and record equality compares that HashSet
    /// by reference.
    /// </summary>
    public record UserDto(
        Guid Id,
        string Name,
        string Email,
        string? PhoneNumber,
        bool PhoneNumberVerified,
        bool IsActive,
        string? Role,
        bool IsBanned,
        bool TermsAccepted = false,
        string? TermsAcceptedAt = null,
        bool IsSuperAdmin = false,
        string TimeZone = "",
        string CountryCode = "",
        string CountryIsoCode = "",
        string DialCode = "",
        HashSet<string>? Roles = null,
        string Theme = "",
        string? AvatarUrl = "",
        DateTime? ScheduledDeletionAt = null);
}
