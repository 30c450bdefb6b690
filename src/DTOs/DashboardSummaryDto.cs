/*
 * Immutable summary of a dashboard, with its widget count and an optional update time.
 */
namespace SendMessageManagerFrontend.DTOs;

public record DashboardSummaryDto(
    Guid Id,
    string Name,
    string? Description,
    int WidgetCount,
    bool IsFromPreset,
    DateTime CreatedAt,
    DateTime? UpdatedAt);
