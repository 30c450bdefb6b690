using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using SendMessageManagerFrontend.Services;

namespace SendMessageManagerFrontend.Pages;

[Authorize]
[Route("/")]
public partial class Home : ComponentBase, IDisposable
{
}
