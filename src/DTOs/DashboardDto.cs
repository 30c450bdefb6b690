/*
 * Immutable dashboard data with its widgets, layout JSON, preset flag and timestamps.
 */
using SendMessageManagerFrontend.DTOs;

namespace SendMessageManagerFrontend.DTOs;

public record DashboardDto(
    Guid Id,
    string Name,
    string Description,
    List<WidgetDto> Widgets,
    string LayoutJson,
    bool IsFromPreset,
    DateTime CreatedAt,
    DateTime? UpdatedAt
);
