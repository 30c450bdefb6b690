/*
 * Read-only record pairing a Guid identifier with three optional text fields.
 */
using System;

namespace SendMessageManagerFrontend.DTOs;

public record SexualOrientationDto(
    Guid Id,
    string? NamePt,
    string? NameEn,
    string? IdentifiesWith
);
