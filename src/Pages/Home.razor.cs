using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Authorization;
using SendMessageManagerFrontend.Services;
using SendMessageManagerFrontend.Services.Interfaces;
using SendMessageManagerFrontend.Utils;
using SendMessageManagerFrontend.Services.Api;
using SendMessageManagerFrontend.Services.Security;
namespace SendMessageManagerFrontend.Pages;

[Authorize]
[Route("/")]
public partial class Home : ComponentBase, IDisposable
{
    /// <summary>
    /// Starts as an empty stats object rather than null, so the page can render before real
    /// statistics are assigned.
    /// </summary>
    private MessageStats _stats = new();

    /// <summary>
    /// Defaults to the local zone, which under WebAssembly is the browser's zone, until another is
    /// assigned.
    /// </summary>
    private TimeZoneInfo _userTimeZone = TimeZoneInfo.Local;
}
