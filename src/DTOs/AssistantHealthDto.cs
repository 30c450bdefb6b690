/*
 * Immutable record carrying assistant health counts for one scope and state over a window measured
 * in minutes.
 */
namespace SendMessageManagerFrontend.DTOs;

/// <summary>
/// AverageDurationMs is nullable, so an average may be absent.
/// </summary>
public sealed record AssistantHealthDto(
    string Scope,
    string State,
    int WindowMinutes,
    long Attempts,
    long Failures,
    long Fallbacks,
    long Ignored,
    long Clarifications,
    long LoopSuppressed,
    long KnowledgeRejected,
    long Skipped,
    long IdentityRejected,
    double? AverageDurationMs,
    IReadOnlyList<string> Reasons);
