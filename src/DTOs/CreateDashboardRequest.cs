/*
 * Holds the data for creating a dashboard; its layout defaults to an empty JSON object.
 */
namespace SendMessageManagerFrontend.DTOs;

public class CreateDashboardRequest
{
    public string Name { get; set; } = string.Empty;
    public string? Description { get; set; }
    public string LayoutJson { get; set; } = "{}";
    public Guid? FromPresetId { get; set; }
}
