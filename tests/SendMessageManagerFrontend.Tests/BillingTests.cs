/*
 * UI tests for the billing page and the super-admin pricing manager, each class with its own
 * StandIn fixture. BillingTests seeds one published pricing period before each test so the billing
 * page has plans to offer. OpenBillingAsync signs in, can add a Business subscription with a given
 * status, renders billing and waits for the plans and layout to settle. Tests then click plan
 * cards and buttons and check the stored subscription and the markup. PricingTests drives the
 * pricing manager through create, edit, publish, cancel and unpublish, then checks that billing
 * shows the published prices.
 */
using AngleSharp.Dom;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using MudBlazor;

namespace SendMessageManagerFrontend.Tests;

public class BillingTests : IClassFixture<StandIn>
{
    private readonly StandIn _standIn;

    public BillingTests(StandIn standIn)
    {
        _standIn = standIn;
        // xUnit builds a new test class per test, but the fixture lives across tests. The Count
        // check keeps the period from being added more than once.
        lock (standIn.Store.Sync)
            if (standIn.Store.PricingPeriods.Count == 0)
                standIn.Store.PricingPeriods.Add(new Backend.PricingPeriod
                {
                    StartDate = DateTime.Today.AddDays(-1), IsPublished = true,
                    Prices = new() { ["Business"] = 199.90m, ["Basic"] = 49.90m, ["Pro"] = 99.90m },
                });
    }

    /// <summary>
    /// Returns the card whose h6 title equals plan, polling through Ui.Wait until it appears.
    /// </summary>
    private static IElement Plan(IRenderedComponent<App> app, string plan) =>
        Ui.Wait(app, () => app.FindAll(".billing-choice").FirstOrDefault(c => c.QuerySelector("h6")?.TextContent == plan));

    /// <summary>
    /// The caller owns the returned context and must dispose it, as each test does with await
    /// using.
    /// </summary>
    private async Task<(AppTestContext, Backend.StoredUser, IRenderedComponent<App>)> OpenBillingAsync(string email, string? status = null)
    {
        var ctx = new AppTestContext(_standIn);
        var user = await ctx.SignInAsync(_standIn, email);
        // The period began 10.5 days ago and ends in 19.5 days, so the downgrade preview reports
        // 10 days used.
        if (status is not null)
            lock (_standIn.Store.Sync)
                _standIn.Store.Subscriptions.Add(new Backend.Subscription
                {
                    UserId = user.Id, Provider = "MercadoPago", PaymentMethod = "Checkout", Plan = "Business", Amount = 199.90m,
                    Status = status, PeriodStartAt = DateTime.UtcNow.AddDays(-10.5), PeriodEndAt = DateTime.UtcNow.AddDays(19.5),
                });
        var app = ctx.RenderApp("billing");
        // Looking up the Basic card is used as a wait for the plans to load.
        Plan(app, "Basic");
        await Ui.SettleAsync<Layout.MainLayout>(app);
        return (ctx, user, app);
    }

    [Fact]
    public async Task PlansAreOfferedByPriceAndAStartedSubscriptionAwaitsPayment()
    {
        var (ctx, user, app) = await OpenBillingAsync("start@x");
        await using var _ = ctx;
        // Plans come first, ordered by price (49.90, 99.90, 199.90), followed by payment options
        // whose cards have a p title instead of h6.
        Assert.Equal(["Basic", "Pro", "Business", "Mercado Pago", "Pix (ASAAS)"],
            app.FindAll(".billing-choice").Select(c => c.QuerySelector("h6")?.TextContent ?? c.QuerySelector("p")!.TextContent));
        // The payer email is prefilled from the signed-in account.
        Assert.Equal("start@x", app.Find("input[type=email]").GetAttribute("value"));

        Plan(app, "Pro").Click();
        Ui.Button(app, "Ir para pagamento seguro").Click();

        var stored = Ui.Wait(app, () => _standIn.Store.CurrentSubscription(user.Id));
        // The stored amount is the seeded Pro price.
        Assert.True(stored is { Plan: "Pro", Amount: 99.90m, Status: "Pending", Provider: "MercadoPago" });
        app.WaitForAssertion(() => Assert.Contains("O pagamento ainda não foi confirmado", app.Markup));
        Assert.Contains("Pendente", app.Markup);
        // A pending subscription is not changed but paid: choosing another plan still leads to checkout.
        Plan(app, "Basic").Click();
        // The lookup itself is the check; the button is not clicked.
        Ui.Button(app, "Ir para pagamento seguro");
    }

    [Fact]
    public async Task CheckoutIsRefusedForAnInvalidPayerEmail()
    {
        var (ctx, user, app) = await OpenBillingAsync("payer@x");
        await using var _ = ctx;
        Assert.False(Ui.Button(app, "Ir para pagamento seguro").HasAttribute("disabled"));

        app.Find("input[type=email]").Input("not-an-email");

        // An invalid payer email disables checkout, and no subscription is stored.
        app.WaitForAssertion(() => Assert.True(Ui.Button(app, "Ir para pagamento seguro").HasAttribute("disabled")));
        Assert.Null(_standIn.Store.CurrentSubscription(user.Id));
    }

    [Fact]
    public async Task PlanOfAnActiveSubscriptionIsChangedAfterTheProrationPreview()
    {
        // Starts with an active Business subscription, so choosing Pro is a downgrade.
        var (ctx, user, app) = await OpenBillingAsync("change@x", status: "Active");
        await using var _ = ctx;

        Plan(app, "Pro").Click();
        Ui.Button(app, "Alterar plano").Click();

        var dialog = Ui.Wait(app, () => app.FindAll(".mud-dialog").FirstOrDefault());
        Assert.Contains("Confirmar downgrade", dialog.TextContent);
        Assert.Contains("Dias já usados: 10", dialog.TextContent);
        Ui.Button(app, "Entendi e confirmar downgrade", ".mud-dialog").Click();

        // The downgrade is only scheduled: ScheduledPlan becomes Pro while Plan stays Business.
        app.WaitForAssertion(() => Assert.Equal("Pro", _standIn.Store.CurrentSubscription(user.Id)!.ScheduledPlan));
        app.WaitForAssertion(() => Assert.Contains("Downgrade agendado", app.Find(".mud-snackbar").TextContent));
        Assert.Equal("Business", _standIn.Store.CurrentSubscription(user.Id)!.Plan);
    }

    [Fact]
    public async Task SubscriptionIsCancelled()
    {
        // Cancels a Pending subscription through the confirmation dialog, after which the cancel
        // button is gone.
        var (ctx, user, app) = await OpenBillingAsync("cancel@x", status: "Pending");
        await using var _ = ctx;

        Ui.Button(app, "Cancelar assinatura").Click();
        Ui.Button(app, "Cancelar assinatura", ".mud-dialog").Click();

        app.WaitForAssertion(() => Assert.Equal("Canceled", _standIn.Store.CurrentSubscription(user.Id)!.Status));
        app.WaitForAssertion(() => Assert.Contains("Cancelada", app.Markup));
        Assert.DoesNotContain(app.FindAll("button"), b => b.TextContent.Trim() == "Cancelar assinatura");
    }
}

/// <summary>
/// IClassFixture gives this class its own StandIn, so its store starts without the period
/// BillingTests seeds.
/// </summary>
public class PricingTests(StandIn standIn) : IClassFixture<StandIn>
{
    /// <summary>
    /// Finds a period's panel by the badge text it contains, such as "Vigente" or "Futura".
    /// </summary>
    private static IElement Period(IRenderedComponent<App> app, string badge) =>
        Ui.Wait(app, () => app.FindAll(".mud-paper.pa-3.mb-3").FirstOrDefault(p => p.TextContent.Contains(badge)));

    /// <summary>
    /// After clicking, waits for the PricingManager to settle so the next lookup sees the updated
    /// panels.
    /// </summary>
    private static async Task ClickAsync(IRenderedComponent<App> app, string button)
    {
        Ui.Button(app, button).Click();
        await Ui.SettleAsync<Components.PricingManager>(app);
    }

    [Fact]
    public async Task SuperAdminManagesPricingPeriodsAndBillingOffersThePublishedOne()
    {
        await using var ctx = new AppTestContext(standIn);
        await ctx.SignInAsync(standIn, "pricing@x", "super-admin");
        var app = ctx.RenderApp("admin/pricing");
        var store = standIn.Store;
        // Looking up the button waits for the page to render.
        Ui.Button(app, "Nova Vigência");
        await Ui.SettleAsync<Layout.MainLayout>(app);

        await ClickAsync(app, "Nova Vigência");
        var picker = app.FindComponent<MudDatePicker>();
        await picker.InvokeAsync(() => picker.Instance.DateChanged.InvokeAsync(DateTime.Today));
        await ClickAsync(app, "Criar Vigência");
        var current = Ui.Wait(app, () => store.PricingPeriods.FirstOrDefault());
        Assert.Equal(DateTime.Today, current.StartDate);
        // A new period starts with a Pro price of 79.90.
        Assert.Equal(79.90m, current.Prices["Pro"]);

        await ClickAsync(app, "Editar Preços");
        // The second number input in the current period's panel is the Pro price, as the assertion
        // below confirms.
        Ui.Wait(app, () => Period(app, "Vigente").QuerySelectorAll("input[role=spinbutton]").ElementAtOrDefault(1)).Change("60");
        await ClickAsync(app, "Salvar");
        app.WaitForAssertion(() => Assert.Equal(60m, current.Prices["Pro"]));

        await ClickAsync(app, "Publicar");
        app.WaitForAssertion(() => Assert.True(current.IsPublished));

        // A second period (tomorrow by default) is created and cancelled; the first is unpublished and published again.
        await ClickAsync(app, "Criar Vigência");
        app.WaitForAssertion(() => Assert.Equal(2, store.PricingPeriods.Count));
        Period(app, "Futura").QuerySelectorAll("button").First(b => b.TextContent.Trim() == "Cancelar").Click();
        await Ui.SettleAsync<Components.PricingManager>(app);
        // Only the first period is left once the future one is cancelled.
        app.WaitForAssertion(() => Assert.Equal([current], store.PricingPeriods));
        await ClickAsync(app, "Despublicar");
        app.WaitForAssertion(() => Assert.False(current.IsPublished));
        await ClickAsync(app, "Publicar");
        app.WaitForAssertion(() => Assert.True(current.IsPublished));

        // Billing shows the published period: the edited Pro price as 60,00, next to 29,90,
        // formatted with a decimal comma.
        ctx.Services.GetRequiredService<NavigationManager>().NavigateTo("billing");
        app.WaitForAssertion(() => Assert.Contains("60,00", app.Markup));
        Assert.Contains("29,90", app.Markup);
    }

    [Fact]
    public async Task OthersSeeAccessDenied()
    {
        await using var ctx = new AppTestContext(standIn);
        await ctx.SignInAsync(standIn, "pricing-admin@x", "admin");
        var app = ctx.RenderApp("admin/pricing");

        app.WaitForAssertion(() => Assert.Contains("Acesso negado", app.Markup));
        Assert.DoesNotContain("Nova Vigência", app.Markup);
    }
}
