using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Authorization;
using SendMessageManagerFrontend.Services;
namespace SendMessageManagerFrontend.Pages;

[Authorize]
[Route("/")]
public partial class Home : ComponentBase, IDisposable
{
    /// <summary>
    /// Starts as an empty stats object rather than null, so the page can render before real
    /// statistics are assigned.
    /// Starts as an empty MessageStats so both cards can render before the first push arrives; each
    /// push replaces it whole rather than merging fields.
    /// Starts as a default instance so the cards can render before any stats are assigned. Until
    /// then every count and bandwidth shows its type's default value.
    /// Starts as an empty MessageStats, so the cards can render before any data has been loaded.
    /// </summary>
    private MessageStats _stats = new();

    /// <summary>
    /// Defaults to the local zone, which under WebAssembly is the browser's zone, until another is
    /// assigned.
    /// </summary>
    private TimeZoneInfo _userTimeZone = TimeZoneInfo.Local;
}
