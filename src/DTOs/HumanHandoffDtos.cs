/*
 * Immutable records describing a human handoff, its conversation entries, and a request to control
 * it.
 */
namespace SendMessageManagerFrontend.DTOs;

public sealed record HumanHandoffEntry(
    string Role,
    string Text,
    DateTime AtUtc,
    string? EventId);

public sealed record HumanHandoffResponse(
    Guid Id,
    string Phone,
    string Status,
    string? ContextSummary,
    IReadOnlyList<HumanHandoffEntry> Entries,
    DateTime RequestedAtUtc,
    DateTime UpdatedAtUtc,
    Guid Revision);

/// <summary>
/// Resolution is optional and defaults to null, while Revision is a Guid of the same type as the
/// one HumanHandoffResponse carries.
/// </summary>
public sealed record HumanHandoffControlRequest(
    Guid Revision,
    string? Resolution = null);
