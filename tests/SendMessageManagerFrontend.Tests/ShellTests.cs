/*
 * Checks that opening an admin page while signed out redirects to the login page, which shows the
 * provider's sign-in button.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Localization;
using SendMessageManagerFrontend.Resources;

namespace SendMessageManagerFrontend.Tests;

public class ShellTests(StandIn standIn) : IClassFixture<StandIn>
{
    [Fact]
    public async Task SignedOutUserIsSentToTheLoginPage()
    {
        await using var ctx = new AppTestContext(standIn);
        var app = ctx.RenderApp("admin/pricing");

        app.WaitForAssertion(() =>
        {
            // The whole absolute address must end in /login, so the redirect really happened.
            Assert.EndsWith("/login", ctx.Services.GetRequiredService<NavigationManager>().Uri);
            var L = ctx.Services.GetRequiredService<IStringLocalizer<Strings>>();
            Assert.Contains(L["LoginWithGalroTix"].Value, app.Markup);
        }, TimeSpan.FromSeconds(10));
    }
}
