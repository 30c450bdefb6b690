/*
 * Contact update payload: name, phone and email are non-nullable, the rest accept null, and the
 * last three default to null.
 */
using System;
using System.Collections.Generic;

namespace SendMessageManagerFrontend.DTOs;

public record UpdateContactDto(
    string Name,
    string PhoneNumber,
    string Email,
    string? Company,
    bool? IsActive,
    List<string>? Tags,
    string? Notes,
    string? DialCode = null,
    DateOnly? Birthday = null,
    Guid? SexualOrientationId = null
);
