using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;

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
            Assert.EndsWith("/login", ctx.Services.GetRequiredService<NavigationManager>().Uri);
            Assert.Contains("LoginWithGalroTix", app.Markup);
        }, TimeSpan.FromSeconds(10));
    }
}
