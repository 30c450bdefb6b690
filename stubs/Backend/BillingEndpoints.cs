// Stands in for the app's server: public pricing, the user's subscription and the super-admin's
// pricing periods. The payment provider cannot be reached, so subscriptions stay unpaid: they are
// stored Pending with no checkout address.
using System.Net.Mail;
using SendMessageManagerFrontend.DTOs;

namespace Backend;

public static class BillingEndpoints
{
    private const int CycleDays = 30;

    /// <summary>The payment methods configured for this environment.</summary>
    private static readonly BillingPaymentMethodDto[] PaymentMethods =
    [
        new("MercadoPago", "Checkout", "Mercado Pago", "Pix, cartão ou boleto na página segura do Mercado Pago."),
        new("Asaas", "Pix", "Pix (ASAAS)", "Pagamento instantâneo por Pix."),
    ];

    public record PlanPrice(string Plan, decimal Price);
    public record NewPeriodRequest(DateTime StartDate, Guid SourcePeriodId, List<PlanPrice> Prices);

    public static void MapBilling(this RouteGroupBuilder api)
    {
        api.MapGet("/v1/public/pricing", (Store store) =>
        {
            var period = store.PublicPricing();
            return new PublicPricingResponseDto(period is not null,
                period?.Prices.Select(p => new PublicPriceDto(p.Key, p.Value)).ToList() ?? []);
        });

        var billing = api.MapGroup("/v1/billing").RequireUser();
        billing.MapGet("/payment-methods", () => PaymentMethods);
        billing.MapGet("/subscriptions/current", (HttpContext context, Store store) =>
        {
            var current = store.CurrentSubscription(context.CurrentUser().Id);
            lock (store.Sync) return Results.Json(current is null ? null : ToDto(current));
        });
        billing.MapPost("/subscriptions", (StartBillingSubscriptionDto request, HttpContext context, Store store) =>
        {
            var user = context.CurrentUser();
            var method = PaymentMethods.FirstOrDefault(m => m.Provider == request.Provider && m.Method == request.PaymentMethod);
            if (method is null) return Refused("Método de pagamento indisponível.");
            if (method is { Provider: "MercadoPago", Method: "Checkout" } && !MailAddress.TryCreate(request.PayerEmail?.Trim(), out _))
                return Refused("Informe um e-mail válido do pagador.");
            if (PriceOf(store, request.Plan) is not { } amount) return Refused("Plano indisponível.");
            lock (store.Sync)
            {
                var current = store.CurrentSubscription(user.Id);
                if (current?.Status is "Active" or "PastDue") return Refused("Você já tem uma assinatura ativa. Altere o plano.", 409);
                if (current?.Status == "Pending") current.Status = "Canceled";
                var subscription = new Subscription
                {
                    UserId = user.Id, Provider = method.Provider, PaymentMethod = method.Method, Plan = request.Plan, Amount = amount,
                };
                store.Subscriptions.Add(subscription);
                return Results.Ok(new BillingCheckoutDto(subscription.Id, subscription.Provider, subscription.Plan, amount, "BRL",
                    subscription.Status, CheckoutUrl: null, NextDueAt: null, subscription.PaymentMethod));
            }
        });
        billing.MapPost("/subscriptions/{id:guid}/plan-change/preview", (Guid id, ChangeBillingPlanDto request, HttpContext context, Store store) =>
            PlanChange(store, context.CurrentUser(), id, request, apply: false));
        billing.MapPost("/subscriptions/{id:guid}/plan-change", (Guid id, ChangeBillingPlanDto request, HttpContext context, Store store) =>
            PlanChange(store, context.CurrentUser(), id, request, apply: true));
        billing.MapDelete("/subscriptions/{id:guid}", (Guid id, HttpContext context, Store store) =>
        {
            lock (store.Sync)
            {
                var subscription = store.Subscriptions.FirstOrDefault(s => s.Id == id && s.UserId == context.CurrentUser().Id);
                if (subscription is null) return Results.NotFound();
                subscription.Status = "Canceled";
                subscription.CanceledAt = DateTime.UtcNow;
                subscription.ScheduledPlan = null;
                return Results.NoContent();
            }
        });

        MapPricingPeriods(api.MapGroup("/v1/admin/pricing").RequireAdmin());
    }

    /// <summary>
    /// Prorates over a 30-day cycle. An upgrade is due at once (the difference would go to the
    /// provider, which cannot be reached); a downgrade waits for the next cycle.
    /// </summary>
    private static IResult PlanChange(Store store, StoredUser user, Guid id, ChangeBillingPlanDto request, bool apply)
    {
        lock (store.Sync)
        {
            var subscription = store.Subscriptions.FirstOrDefault(s => s.Id == id && s.UserId == user.Id);
            if (subscription?.Status is not ("Active" or "PastDue")) return Refused("Nenhuma assinatura ativa para alterar.", 409);
            if (PriceOf(store, request.Plan) is not { } requested || request.Plan == subscription.Plan)
                return Refused("Plano indisponível.");
            var start = subscription.PeriodStartAt ?? DateTime.UtcNow;
            var usedDays = Math.Clamp((int)(DateTime.UtcNow - start).TotalDays, 0, CycleDays);
            var consumed = Math.Round(subscription.Amount / CycleDays * usedDays, 2);
            var remainingCredit = subscription.Amount - consumed;
            var requestedRemaining = Math.Round(requested / CycleDays * (CycleDays - usedDays), 2);
            var isUpgrade = requested > subscription.Amount;
            var adjustment = isUpgrade ? Math.Max(0, requestedRemaining - remainingCredit) : 0;
            var status = "Preview";
            if (apply)
            {
                if (request.ExpectedAdjustmentAmount != adjustment || request.ExpectedUsedDays != usedDays)
                    return Refused("A conta da alteração mudou. Atualize a prévia e tente novamente.", 409);
                if (isUpgrade && adjustment > 0)
                    return Refused("O provedor de pagamento não está disponível para cobrar a diferença.", 502);
                if (isUpgrade)
                {
                    (subscription.Plan, subscription.Amount, status) = (request.Plan, requested, "Applied");
                }
                else
                {
                    (subscription.ScheduledPlan, status) = (request.Plan, "Scheduled");
                }
            }
            return Results.Ok(new BillingPlanChangeDto(Guid.NewGuid(), status, subscription.Plan, subscription.Amount, request.Plan,
                requested, CycleDays, usedDays, consumed, remainingCredit, requestedRemaining, adjustment,
                isUpgrade ? DateTime.UtcNow : subscription.PeriodEndAt ?? start.AddDays(CycleDays), CheckoutUrl: null));
        }
    }

    /// <summary>Anyone with the admin role may look; only a super-admin may change them.</summary>
    private static void MapPricingPeriods(RouteGroupBuilder pricing)
    {
        pricing.MapGet("", (Store store) =>
        {
            lock (store.Sync)
            {
                var ordered = store.PricingPeriods.OrderBy(p => p.StartDate).ToList();
                // A period ends the day before the next one starts.
                return ordered.Select((p, i) => new
                {
                    p.Id, p.StartDate, EndDate = i + 1 < ordered.Count ? ordered[i + 1].StartDate.AddDays(-1) : (DateTime?)null,
                    p.CreatedAt, p.IsPublished, Prices = p.Prices.Select(x => new PlanPrice(x.Key, x.Value)),
                }).ToList();
            }
        });
        pricing.MapPost("", (NewPeriodRequest request, HttpContext context, Store store) => SuperAdmin(context, () =>
        {
            var start = request.StartDate.Date;
            if (request.Prices is not { Count: > 0 }) return ProfileEndpoints.Refused("Informe ao menos um preço.");
            lock (store.Sync)
            {
                if (store.PricingPeriods.Count > 0 && start <= DateTime.Today) return ProfileEndpoints.Refused("A data de início deve ser futura.");
                if (store.PricingPeriods.Any(p => p.StartDate == start)) return ProfileEndpoints.Refused("Já existe uma vigência nessa data.");
                store.PricingPeriods.Add(new PricingPeriod { StartDate = start, Prices = ToPrices(request.Prices) });
            }
            return Results.NoContent();
        }));
        pricing.MapDelete("/{id:guid}", (Guid id, HttpContext context, Store store) => SuperAdmin(context, () =>
            WithPeriod(store, id, period =>
            {
                if (period.StartDate <= DateTime.Today) return ProfileEndpoints.Refused("Apenas vigências futuras podem ser canceladas.");
                store.PricingPeriods.Remove(period);
                return Results.NoContent();
            })));
        pricing.MapPost("/{id:guid}/publish", (Guid id, HttpContext context, Store store) => SuperAdmin(context, () =>
            WithPeriod(store, id, period => { period.IsPublished = true; return Results.NoContent(); })));
        pricing.MapPost("/{id:guid}/unpublish", (Guid id, HttpContext context, Store store) => SuperAdmin(context, () =>
            WithPeriod(store, id, period => { period.IsPublished = false; return Results.NoContent(); })));
        pricing.MapPut("/{id:guid}/prices", (Guid id, List<PlanPrice> prices, HttpContext context, Store store) => SuperAdmin(context, () =>
            WithPeriod(store, id, period =>
            {
                if (period.IsPublished) return ProfileEndpoints.Refused("Despublique a vigência antes de editar os preços.");
                if (prices.Count == 0) return ProfileEndpoints.Refused("Informe ao menos um preço.");
                period.Prices = ToPrices(prices);
                return Results.NoContent();
            })));
    }

    private static IResult SuperAdmin(HttpContext context, Func<IResult> action) =>
        context.CurrentUser().Roles.Contains("super-admin") ? action() : Results.StatusCode(StatusCodes.Status403Forbidden);

    private static IResult WithPeriod(Store store, Guid id, Func<PricingPeriod, IResult> action)
    {
        lock (store.Sync)
        {
            var period = store.PricingPeriods.FirstOrDefault(p => p.Id == id);
            return period is null ? Results.NotFound() : action(period);
        }
    }

    private static decimal? PriceOf(Store store, string plan) =>
        store.PublicPricing()?.Prices.TryGetValue(plan, out var price) == true ? price : null;

    private static Dictionary<string, decimal> ToPrices(IEnumerable<PlanPrice> prices) =>
        prices.Where(p => p.Price > 0).GroupBy(p => p.Plan).ToDictionary(g => g.Key, g => g.Last().Price);

    private static BillingSubscriptionDto ToDto(Subscription s) => new(
        s.Id, s.Provider, s.Plan, s.Amount, "BRL", "Monthly", s.Status, s.PeriodStartAt, s.PeriodEndAt,
        s.Status is "Active" or "PastDue" ? s.PeriodEndAt : null, s.CanceledAt, s.PaymentMethod);

    /// <summary>Billing errors carry {"message"}, which the page shows.</summary>
    private static IResult Refused(string message, int status = 400) => Results.Json(new { message }, statusCode: status);
}
