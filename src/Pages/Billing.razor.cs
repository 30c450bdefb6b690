/*
 * Renders the authenticated /billing page, where a user picks a published monthly plan and an
 * enabled payment method, then starts a hosted checkout, changes plan or cancels the current
 * subscription. OnInitializedAsync loads prices, payment methods, the current subscription and the
 * user's e-mail in parallel into the fields that BuildRenderTree reads. The render tree is built
 * by hand, and small static helpers wrap each piece in its own sequence region. Clicking a choice
 * card only updates the selected plan or method. The main button goes to StartCheckoutAsync or
 * ChangePlanAsync depending on whether an active subscription on a different plan exists. Each
 * action holds _busy while it runs, and a successful one reloads the subscription shown in the
 * summary card.
 */
using System.Net.Http.Json;
using System.Text.Json;
using MudBlazor;
using SendMessageManagerFrontend.Dialogs;
using SendMessageManagerFrontend.DTOs;
using SendMessageManagerFrontend.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Authorization;
using Color = MudBlazor.Color;

namespace SendMessageManagerFrontend.Pages;

/// <summary>
/// The route makes this component a page; the attribute requires an authenticated user before it
/// renders.
/// </summary>
[Route("/billing")]
[Authorize]
public class Billing : ComponentBase
{
    [Inject] private IDialogService DialogService { get; set; } = null!;
    [Inject] private ISnackbar Snackbar { get; set; } = null!;
    /// <summary>
    /// The raw HttpClient is used only for the public pricing endpoint; every subscription and
    /// payment-method call goes through BillingApi.
    /// </summary>
    [Inject] private HttpClient Http { get; set; } = null!;
    [Inject] private IAuthService AuthService { get; set; } = null!;
    [Inject] private IBillingApi BillingApi { get; set; } = null!;

    /// <summary>
    /// Filled once in OnInitializedAsync and rendered as one choice card per entry; an empty list
    /// shows the "prices not published" alert instead.
    /// </summary>
    private readonly List<PublicPriceDto> _prices = [];
    private readonly List<BillingPaymentMethodDto> _methods = [];
    /// <summary>
    /// Null means no subscription was returned, either because none exists or because the load or a
    /// reload did not succeed; the summary card then shows the "no subscription" state.
    /// </summary>
    private BillingSubscriptionDto? _current;
    /// <summary>
    /// Plan key sent to the API; it is compared case-insensitively both for card highlighting and
    /// when deciding whether a selection is a plan change.
    /// </summary>
    private string? _selectedPlan;
    /// <summary>
    /// Holds one of the instances in _methods; the Provider and Method pair decides the request
    /// fields and whether the e-mail field appears.
    /// </summary>
    private BillingPaymentMethodDto? _selectedMethod;
    /// <summary>
    /// Prefilled from the signed-in user's e-mail and bound to the Mercado Pago e-mail field; it is
    /// trimmed only when sent.
    /// </summary>
    private string _payerEmail = string.Empty;
    /// <summary>
    /// Starts true so the first render shows skeletons; OnInitializedAsync clears it in finally, so
    /// the page leaves the loading state even when the load fails.
    /// </summary>
    private bool _loading = true;
    /// <summary>
    /// Disables the checkout and cancel buttons while a request is in flight; each action clears it
    /// in finally.
    /// </summary>
    private bool _busy;

    /// <summary>
    /// Emitted as raw markup on every render. The "selected" class gives the highlighted border for
    /// choice cards, and the summary card stops being sticky below 960px.
    /// </summary>
    private const string PageStyles = """
        <style>
            .billing-page {
                max-width: 1280px;
                margin: 0 auto;
            }

            .billing-page-heading {
                display: flex;
                align-items: center;
                gap: 16px;
            }

            .billing-section-card {
                height: 100%;
                border: 1px solid var(--mud-palette-divider) !important;
                background-color: var(--mud-palette-surface) !important;
            }

            .billing-section-heading {
                display: flex;
                align-items: flex-start;
                gap: 12px;
            }

            .billing-choice {
                cursor: pointer;
                height: 100%;
                min-height: 132px;
                border: 1px solid var(--mud-palette-divider) !important;
                background-color: var(--mud-palette-background) !important;
                transition: border-color .18s ease, box-shadow .18s ease, transform .18s ease;
            }

            .billing-choice:hover {
                border-color: var(--mud-palette-primary) !important;
                transform: translateY(-2px);
            }

            .billing-choice.selected {
                border-color: var(--mud-palette-primary) !important;
                box-shadow: 0 0 0 1px var(--mud-palette-primary), 0 4px 12px rgba(0, 0, 0, .12);
            }

            .billing-price {
                display: flex;
                align-items: baseline;
                gap: 6px;
                margin-top: 20px;
            }

            .billing-selected-summary {
                display: flex;
                align-items: center;
                gap: 10px;
                padding: 12px 14px;
                border-radius: 8px;
                border: 1px solid var(--mud-palette-divider);
                background: rgba(37, 211, 102, .06);
            }

            .billing-summary-card {
                position: sticky;
                top: 16px;
            }

            .billing-current-plan {
                padding: 16px;
                border-radius: 8px;
                border-left: 3px solid var(--mud-palette-primary);
                background: rgba(37, 211, 102, .07);
            }

            .billing-details {
                display: grid;
                gap: 12px;
            }

            .billing-detail {
                display: flex;
                align-items: baseline;
                justify-content: space-between;
                gap: 16px;
            }

            .billing-detail > :last-child {
                text-align: right;
            }

            @media (max-width: 960px) {
                .billing-summary-card {
                    position: static;
                }
            }

            @media (max-width: 600px) {
                .billing-page-heading {
                    align-items: flex-start;
                }

                .billing-detail {
                    align-items: flex-start;
                    flex-direction: column;
                    gap: 2px;
                }

                .billing-detail > :last-child {
                    text-align: left;
                }
            }
        </style>
        """;

    /// <summary>
    /// SVG inner markup passed as the Icon value of MudIcon and as alert and button icons.
    /// </summary>
    private const string CreditCardIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M20 4H4c-1.11 0-1.99.89-1.99 2L2 18c0 1.11.89 2 2 2h16c1.11 0 2-.89 2-2V6c0-1.11-.89-2-2-2zm0 14H4v-6h16v6zm0-10H4V6h16v2z\"/>";
    private const string LockIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M18 8h-1V6c0-2.76-2.24-5-5-5S7 3.24 7 6v2H6c-1.1 0-2 .9-2 2v10c0 1.1.9 2 2 2h12c1.1 0 2-.9 2-2V10c0-1.1-.9-2-2-2zm-6 9c-1.1 0-2-.9-2-2s.9-2 2-2 2 .9 2 2-.9 2-2 2zm3.1-9H8.9V6c0-1.71 1.39-3.1 3.1-3.1 1.71 0 3.1 1.39 3.1 3.1v2z\"/>";
    private const string PlanIcon = "<rect fill=\"none\" height=\"24\" width=\"24\"/><path d=\"M9.68,13.69L12,11.93l2.31,1.76l-0.88-2.85L15.75,9h-2.84L12,6.19L11.09,9H8.25l2.31,1.84L9.68,13.69z M20,10 c0-4.42-3.58-8-8-8s-8,3.58-8,8c0,2.03,0.76,3.87,2,5.28V23l6-2l6,2v-7.72C19.24,13.87,20,12.03,20,10z M12,4c3.31,0,6,2.69,6,6 s-2.69,6-6,6s-6-2.69-6-6S8.69,4,12,4z\"/>";
    private const string CheckedIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M12 2C6.48 2 2 6.48 2 12s4.48 10 10 10 10-4.48 10-10S17.52 2 12 2zm-2 15-5-5 1.41-1.41L10 14.17l7.59-7.59L19 8l-9 9z\"/>";
    private const string UncheckedIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M12 2C6.48 2 2 6.48 2 12s4.48 10 10 10 10-4.48 10-10S17.52 2 12 2zm0 18c-4.42 0-8-3.58-8-8s3.58-8 8-8 8 3.58 8 8-3.58 8-8 8z\"/>";
    private const string PaymentsIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 14V6c0-1.1-.9-2-2-2H3c-1.1 0-2 .9-2 2v8c0 1.1.9 2 2 2h14c1.1 0 2-.9 2-2zm-9-1c-1.66 0-3-1.34-3-3s1.34-3 3-3 3 1.34 3 3-1.34 3-3 3zm13-6v11c0 1.1-.9 2-2 2H4v-2h17V7h2z\"/>";
    private const string ReceiptIcon = "<path d=\"M0,0h24v24H0V0z\" fill=\"none\"/><g><path d=\"M19.5,3.5L18,2l-1.5,1.5L15,2l-1.5,1.5L12,2l-1.5,1.5L9,2L7.5,3.5L6,2v14H3v3c0,1.66,1.34,3,3,3h12c1.66,0,3-1.34,3-3V2 L19.5,3.5z M19,19c0,0.55-0.45,1-1,1s-1-0.45-1-1v-3H8V5h11V19z\"/><rect height=\"2\" width=\"6\" x=\"9\" y=\"7\"/><rect height=\"2\" width=\"2\" x=\"16\" y=\"7\"/><rect height=\"2\" width=\"6\" x=\"9\" y=\"10\"/><rect height=\"2\" width=\"2\" x=\"16\" y=\"10\"/></g>";
    private const string CancelIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M12 2C6.47 2 2 6.47 2 12s4.47 10 10 10 10-4.47 10-10S17.53 2 12 2zm5 13.59L15.59 17 12 13.41 8.41 17 7 15.59 10.59 12 7 8.41 8.41 7 12 10.59 15.59 7 17 8.41 13.41 12 17 15.59z\"/>";

    /// <summary>
    /// The layout switches between a loading skeleton and the full page on _loading. The two
    /// branches use distinct sequence numbers (3–11 and 12–27), so the diff does not confuse their
    /// elements when the state flips.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Style block sits outside the page div at sequence 0, so it is present in both the
        // loading and the loaded tree.
        builder.AddMarkupContent(0, PageStyles);
        builder.OpenElement(1, "div");
        builder.AddAttribute(2, "class", "billing-page");
        // While loading, only a progress bar and two skeleton blocks are shown.
        if (_loading)
        {
            builder.OpenComponent<MudProgressLinear>(3);
            builder.AddComponentParameter(4, "Color", Color.Primary);
            builder.AddComponentParameter(5, "Indeterminate", true);
            builder.AddComponentParameter(6, "Class", "mb-4");
            builder.CloseComponent();
            builder.OpenComponent<MudSkeleton>(7);
            builder.AddComponentParameter(8, "Height", "72px");
            builder.AddComponentParameter(9, "Class", "mb-5");
            builder.CloseComponent();
            builder.OpenComponent<MudSkeleton>(10);
            builder.AddComponentParameter(11, "Height", "420px");
            builder.CloseComponent();
        }
        else
        {
            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", "billing-page-heading mb-3");
            AddAvatarIcon(builder, 14, CreditCardIcon, Color.Primary, Size.Large);
            builder.OpenElement(15, "div");
            AddText(builder, 16, "Cobrança e assinatura", Typo.h4, style: "font-weight: 800;");
            AddText(builder, 17, "Escolha um plano e conclua o pagamento com o provedor de sua preferência.", Typo.body2, Color.Secondary);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenComponent<MudAlert>(18);
            builder.AddComponentParameter(19, "Severity", Severity.Info);
            builder.AddComponentParameter(20, "Variant", Variant.Outlined);
            builder.AddComponentParameter(21, "Dense", true);
            builder.AddComponentParameter(22, "Icon", LockIcon);
            builder.AddComponentParameter(23, "Class", "mb-5");
            builder.AddAttribute(24, "ChildContent", (RenderFragment)(alert =>
                alert.AddContent(0, "Você será direcionado ao ambiente seguro do provedor. A ativação acontece após a confirmação do pagamento.")));
            builder.CloseComponent();

            // Checkout content takes 8 of 12 columns and the summary 4 on medium screens and up;
            // both take the full width on extra-small screens.
            builder.OpenComponent<MudGrid>(25);
            builder.AddComponentParameter(26, "Spacing", 4);
            builder.AddAttribute(27, "ChildContent", (RenderFragment)(grid =>
            {
                // Sequence numbers inside a RenderFragment lambda belong to that fragment's own
                // builder, so they restart at 0 independently of the outer numbering.
                grid.OpenComponent<MudItem>(0);
                grid.AddComponentParameter(1, "xs", 12);
                grid.AddComponentParameter(2, "md", 8);
                grid.AddAttribute(3, "ChildContent", (RenderFragment)(item =>
                    AddCard(item, 0, "billing-section-card pa-5", 4, BuildCheckoutContent)));
                grid.CloseComponent();

                grid.OpenComponent<MudItem>(4);
                grid.AddComponentParameter(5, "xs", 12);
                grid.AddComponentParameter(6, "md", 4);
                grid.AddAttribute(7, "ChildContent", (RenderFragment)(item =>
                    AddCard(item, 0, "billing-section-card billing-summary-card pa-5", 3, BuildSummaryContent)));
                grid.CloseComponent();
            }));
            builder.CloseComponent();
        }
        builder.CloseElement();
    }

    /// <summary>
    /// The checkout column is built in order: plan choices, divider, method choices, an optional
    /// payer e-mail field, an optional selection summary, the action button and a caption. Each
    /// empty source list is replaced by an alert rather than an empty grid.
    /// </summary>
    private void BuildCheckoutContent(RenderTreeBuilder builder)
    {
        AddSectionHeading(builder, 0, PlanIcon, "Escolha seu plano", "O valor é capturado no momento em que a assinatura é criada.");

        if (_prices.Count == 0)
        {
            builder.OpenComponent<MudAlert>(1);
            builder.AddComponentParameter(2, "Severity", Severity.Warning);
            builder.AddComponentParameter(3, "Variant", Variant.Outlined);
            builder.AddAttribute(4, "ChildContent", (RenderFragment)(alert =>
                alert.AddContent(0, "Os preços ainda não foram publicados. A contratação ficará disponível assim que a tabela de preços estiver ativa.")));
            builder.CloseComponent();
        }
        else
        {
            builder.OpenComponent<MudGrid>(5);
            builder.AddComponentParameter(6, "Spacing", 2);
            builder.AddAttribute(7, "ChildContent", (RenderFragment)(grid =>
            {
                // Each price gets its own MudItem at the same sequence number. That is how Blazor
                // expects loops to be written; items are matched by position, since no keys are
                // set.
                foreach (var price in _prices)
                {
                    grid.OpenComponent<MudItem>(0);
                    grid.AddComponentParameter(1, "xs", 12);
                    grid.AddComponentParameter(2, "sm", 6);
                    // The lambda captures the loop variable price, which is a fresh variable per
                    // iteration in a C# foreach, so each card selects its own plan.
                    grid.AddAttribute(3, "ChildContent", (RenderFragment)(item => BuildPriceChoice(item, price)));
                    grid.CloseComponent();
                }
            }));
            builder.CloseComponent();
        }

        builder.OpenComponent<MudDivider>(8);
        builder.CloseComponent();

        AddSectionHeading(builder, 9, PaymentsIcon, "Método de pagamento", "As opções disponíveis são definidas pelo administrador para este ambiente.");

        // No enabled methods leaves _selectedMethod null, which keeps the checkout button disabled
        // through _canCheckout.
        if (_methods.Count == 0)
        {
            builder.OpenComponent<MudAlert>(10);
            builder.AddComponentParameter(11, "Severity", Severity.Info);
            builder.AddComponentParameter(12, "Variant", Variant.Outlined);
            builder.AddComponentParameter(13, "Icon", PaymentsIcon);
            builder.AddAttribute(14, "ChildContent", (RenderFragment)(alert =>
                alert.AddContent(0, "Nenhum método de pagamento foi liberado neste ambiente. Fale com o administrador para habilitar o checkout.")));
            builder.CloseComponent();
        }
        else
        {
            builder.OpenComponent<MudGrid>(15);
            builder.AddComponentParameter(16, "Spacing", 2);
            builder.AddAttribute(17, "ChildContent", (RenderFragment)(grid =>
            {
                foreach (var method in _methods)
                {
                    grid.OpenComponent<MudItem>(0);
                    grid.AddComponentParameter(1, "xs", 12);
                    grid.AddComponentParameter(2, "sm", 6);
                    grid.AddAttribute(3, "ChildContent", (RenderFragment)(item => BuildMethodChoice(item, method)));
                    grid.CloseComponent();
                }
            }));
            builder.CloseComponent();
        }

        // The e-mail field appears only when the selected method is the Mercado Pago checkout, and
        // _canCheckout then also requires a parseable address.
        if (IsMercadoPagoCheckout)
        {
            builder.OpenComponent<MudTextField<string>>(18);
            builder.AddComponentParameter(19, "Label", "E-mail da conta do Mercado Pago");
            builder.AddComponentParameter(20, "HelperText", "Informe o e-mail da conta que fará o pagamento no Mercado Pago.");
            builder.AddComponentParameter(21, "InputType", InputType.Email);
            builder.AddComponentParameter(22, "Variant", Variant.Outlined);
            builder.AddComponentParameter(23, "Required", true);
            // Immediate makes the value update on each keystroke, so the button's enabled state
            // follows the e-mail as it is typed instead of only on blur.
            builder.AddComponentParameter(24, "Immediate", true);
            builder.AddComponentParameter(25, "Value", _payerEmail);
            builder.AddComponentParameter(26, "ValueChanged", EventCallback.Factory.Create<string>(this, value => _payerEmail = value));
            builder.CloseComponent();
        }

        // The summary appears only when both a method and a non-blank plan are selected, the same
        // first two conditions as _canCheckout.
        if (_selectedMethod is not null && !string.IsNullOrWhiteSpace(_selectedPlan))
        {
            // These locals keep the values checked above for the child fragment, which can run
            // after this method returns and would otherwise read the fields again.
            var selectedPlan = _selectedPlan;
            var selectedMethod = _selectedMethod;
            builder.OpenElement(27, "div");
            builder.AddAttribute(28, "class", "billing-selected-summary");
            AddIcon(builder, 29, CheckedIcon, Color.Success);
            builder.OpenComponent<MudText>(30);
            builder.AddComponentParameter(31, "Typo", Typo.body2);
            builder.AddAttribute(32, "ChildContent", (RenderFragment)(text =>
            {
                text.AddContent(0, "Você selecionou ");
                text.OpenElement(1, "b");
                text.AddContent(2, FormatPlan(selectedPlan));
                text.CloseElement();
                text.AddContent(3, " com ");
                text.OpenElement(4, "b");
                text.AddContent(5, selectedMethod.DisplayName);
                text.CloseElement();
                text.AddContent(6, ".");
            }));
            builder.CloseComponent();
            builder.CloseElement();
        }

        builder.OpenComponent<MudButton>(33);
        builder.AddComponentParameter(34, "Variant", Variant.Filled);
        builder.AddComponentParameter(35, "Color", Color.Primary);
        builder.AddComponentParameter(36, "Size", Size.Large);
        builder.AddComponentParameter(37, "FullWidth", true);
        builder.AddComponentParameter(38, "StartIcon", LockIcon);
        // The button is off unless _canCheckout holds and no request is running. For example, an
        // Active subscription on the selected plan makes _canCheckout false, so the button stays
        // disabled.
        builder.AddComponentParameter(39, "Disabled", !_canCheckout || _busy);
        // Creating the callback with this as receiver makes the component re-render around the
        // awaited handler, so the _busy changes show up.
        builder.AddComponentParameter(40, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleCheckoutAsync));
        builder.AddAttribute(41, "ChildContent", (RenderFragment)(button =>
            button.AddContent(0, _busy ? "Preparando checkout..." : _isPlanChange ? "Alterar plano" : "Ir para pagamento seguro")));
        builder.CloseComponent();

        // The caption text follows the same plan-change test as the button label.
        AddText(builder, 42,
            _isPlanChange ? "Antes de confirmar, você verá a conta exata da alteração." : "O plano é ativado somente depois da confirmação do pagamento pelo provedor.",
            Typo.caption, Color.Secondary, align: Align.Center);
    }

    /// <summary>
    /// Builds one clickable plan card: name, a checked or unchecked icon, and the monthly price in
    /// Brazilian reais.
    /// </summary>
    private void BuildPriceChoice(RenderTreeBuilder builder, PublicPriceDto price)
    {
        var selected = IsSelectedPlan(price.Plan);
        builder.OpenComponent<MudPaper>(0);
        // The trailing space is left in when not selected, so the class string is "billing-choice
        // pa-4 " in that case.
        builder.AddComponentParameter(1, "Class", "billing-choice pa-4 " + (selected ? "selected" : string.Empty));
        builder.AddComponentParameter(2, "Elevation", 0);
        // The click only records the plan; nothing is sent to the API until the main button is
        // pressed.
        builder.AddComponentParameter(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SelectPlan(price.Plan)));
        builder.AddAttribute(4, "ChildContent", (RenderFragment)(paper =>
        {
            paper.OpenComponent<MudStack>(0);
            paper.AddComponentParameter(1, "Row", true);
            paper.AddComponentParameter(2, "Justify", Justify.SpaceBetween);
            paper.AddComponentParameter(3, "AlignItems", AlignItems.Start);
            paper.AddAttribute(4, "ChildContent", (RenderFragment)(row =>
            {
                row.OpenComponent<MudStack>(0);
                row.AddComponentParameter(1, "Spacing", 0);
                row.AddAttribute(2, "ChildContent", (RenderFragment)(stack =>
                {
                    AddText(stack, 0, "PLANO", Typo.caption, Color.Secondary);
                    AddText(stack, 1, FormatPlan(price.Plan), Typo.h6, style: "font-weight: 750;");
                }));
                row.CloseComponent();
                AddIcon(row, 3, selected ? CheckedIcon : UncheckedIcon, selected ? Color.Primary : Color.Secondary);
            }));
            paper.CloseComponent();

            paper.OpenElement(5, "div");
            paper.AddAttribute(6, "class", "billing-price");
            // Formats with pt-BR currency rules regardless of the browser culture; for example
            // 49.9 renders as "R$ 49,90".
            AddText(paper, 7, price.Price.ToString("C", System.Globalization.CultureInfo.GetCultureInfo("pt-BR")), Typo.h5, style: "font-weight: 800;");
            AddText(paper, 8, "por mês", Typo.caption, Color.Secondary);
            paper.CloseElement();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Builds one clickable method card with an icon chosen by Method, the display name and
    /// description, and a selection marker.
    /// </summary>
    private void BuildMethodChoice(RenderTreeBuilder builder, BillingPaymentMethodDto method)
    {
        // Selection is decided by Provider and Method values, not by reference, through
        // IsSelectedMethod.
        var selected = IsSelectedMethod(method);
        builder.OpenComponent<MudPaper>(0);
        builder.AddComponentParameter(1, "Class", "billing-choice pa-4 " + (selected ? "selected" : string.Empty));
        builder.AddComponentParameter(2, "Elevation", 0);
        builder.AddComponentParameter(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SelectMethod(method)));
        builder.AddAttribute(4, "ChildContent", (RenderFragment)(paper =>
        {
            paper.OpenComponent<MudStack>(0);
            paper.AddComponentParameter(1, "Row", true);
            paper.AddComponentParameter(2, "Spacing", 2);
            paper.AddComponentParameter(3, "AlignItems", AlignItems.Center);
            paper.AddAttribute(4, "ChildContent", (RenderFragment)(row =>
            {
                AddAvatarIcon(row, 0, GetMethodIcon(method.Method), selected ? Color.Primary : Color.Default, Size.Medium);

                row.OpenComponent<MudStack>(1);
                row.AddComponentParameter(2, "Spacing", 0);
                row.AddComponentParameter(3, "Style", "flex: 1; min-width: 0;");
                row.AddAttribute(4, "ChildContent", (RenderFragment)(stack =>
                {
                    AddText(stack, 0, method.DisplayName, style: "font-weight: 700;");
                    AddText(stack, 1, method.Description, Typo.caption, Color.Secondary);
                }));
                row.CloseComponent();

                AddIcon(row, 5, selected ? CheckedIcon : UncheckedIcon, selected ? Color.Primary : Color.Secondary);
            }));
            paper.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Shows the current subscription: a status chip, plan and amount, provider and method details,
    /// optional validity and due dates, a pending-payment warning and, for statuses that are still
    /// live, a cancel button. A null subscription renders the "next step" prompt and returns early.
    /// </summary>
    private void BuildSummaryContent(RenderTreeBuilder builder)
    {
        // The snapshot keeps one non-null check valid for every fragment built below, since those
        // lambdas run later during rendering.
        var current = _current;

        builder.OpenComponent<MudStack>(0);
        builder.AddComponentParameter(1, "Row", true);
        builder.AddComponentParameter(2, "Justify", Justify.SpaceBetween);
        builder.AddComponentParameter(3, "AlignItems", AlignItems.Center);
        builder.AddAttribute(4, "ChildContent", (RenderFragment)(header =>
        {
            header.OpenComponent<MudStack>(0);
            header.AddComponentParameter(1, "Row", true);
            header.AddComponentParameter(2, "Spacing", 1);
            header.AddComponentParameter(3, "AlignItems", AlignItems.Center);
            header.AddAttribute(4, "ChildContent", (RenderFragment)(title =>
            {
                AddIcon(title, 0, ReceiptIcon, Color.Primary);
                AddText(title, 1, "Sua assinatura", Typo.h6, style: "font-weight: 750;");
            }));
            header.CloseComponent();

            // The chip colour and text come from the status mappings; an unknown status falls back
            // to Info colour and the raw status text.
            if (current is not null)
            {
                header.OpenComponent<MudChip<string>>(5);
                header.AddComponentParameter(6, "Size", Size.Small);
                header.AddComponentParameter(7, "Color", GetStatusColor(current.Status));
                header.AddAttribute(8, "ChildContent", (RenderFragment)(chip => chip.AddContent(0, FormatStatus(current.Status))));
                header.CloseComponent();
            }
            else
            {
                header.OpenComponent<MudChip<string>>(9);
                header.AddComponentParameter(10, "Size", Size.Small);
                header.AddComponentParameter(11, "Color", Color.Default);
                header.AddComponentParameter(12, "Variant", Variant.Outlined);
                header.AddAttribute(13, "ChildContent", (RenderFragment)(chip => chip.AddContent(0, "Sem assinatura")));
                header.CloseComponent();
            }
        }));
        builder.CloseComponent();

        if (current is null)
        {
            builder.OpenComponent<MudAlert>(5);
            builder.AddComponentParameter(6, "Severity", Severity.Info);
            builder.AddComponentParameter(7, "Variant", Variant.Outlined);
            builder.AddComponentParameter(8, "Dense", true);
            builder.AddAttribute(9, "ChildContent", (RenderFragment)(alert =>
                alert.AddContent(0, "Nenhuma assinatura registrada. O primeiro pagamento ficará pendente até a confirmação.")));
            builder.CloseComponent();

            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "billing-current-plan");
            AddText(builder, 12, "PRÓXIMO PASSO", Typo.caption, Color.Secondary);
            AddText(builder, 13, "Escolha um plano para continuar", Typo.h6, style: "font-weight: 750;");
            builder.CloseElement();
            // Return early so none of the detail rows below try to read a null subscription.
            return;
        }

        builder.OpenElement(14, "div");
        builder.AddAttribute(15, "class", "billing-current-plan");
        AddText(builder, 16, "PLANO ATUAL", Typo.caption, Color.Secondary);
        builder.OpenComponent<MudStack>(17);
        builder.AddComponentParameter(18, "Row", true);
        builder.AddComponentParameter(19, "Justify", Justify.SpaceBetween);
        builder.AddComponentParameter(20, "AlignItems", AlignItems.End);
        builder.AddAttribute(21, "ChildContent", (RenderFragment)(row =>
        {
            AddText(row, 0, FormatPlan(current.Plan), Typo.h5, style: "font-weight: 800;");
            AddText(row, 1, current.Amount.ToString("C", System.Globalization.CultureInfo.GetCultureInfo("pt-BR")), Typo.body2, style: "font-weight: 700;");
        }));
        builder.CloseComponent();
        builder.CloseElement();

        builder.OpenElement(22, "div");
        builder.AddAttribute(23, "class", "billing-details");
        AddDetail(builder, 24, "Provedor", FormatProvider(current.Provider));
        AddDetail(builder, 25, "Método", FormatMethod(current.PaymentMethod));
        // Each date row is added only when the API supplied a value; both are converted to local
        // time first.
        if (current.PeriodEndAt.HasValue)
        {
            AddDetail(builder, 26, "Válido até", ToLocal(current.PeriodEndAt.Value).ToString("dd/MM/yyyy HH:mm"));
        }
        if (current.NextDueAt.HasValue)
        {
            AddDetail(builder, 27, "Próxima cobrança", ToLocal(current.NextDueAt.Value).ToString("dd/MM/yyyy"));
        }
        builder.CloseElement();

        // Pending and PastDue both show the unconfirmed-payment warning; PastDue also counts as an
        // active plan for plan changes.
        if (current.Status is "Pending" or "PastDue")
        {
            builder.OpenComponent<MudAlert>(28);
            builder.AddComponentParameter(29, "Severity", Severity.Warning);
            builder.AddComponentParameter(30, "Dense", true);
            builder.AddAttribute(31, "ChildContent", (RenderFragment)(alert =>
                alert.AddContent(0, "O pagamento ainda não foi confirmado. Aguarde a confirmação do provedor antes de usar recursos pagos.")));
            builder.CloseComponent();
        }

        // The cancel button is offered for any status other than Canceled, Expired or Refunded,
        // including unknown statuses.
        if (current.Status is not ("Canceled" or "Expired" or "Refunded"))
        {
            builder.OpenComponent<MudButton>(32);
            builder.AddComponentParameter(33, "Variant", Variant.Outlined);
            builder.AddComponentParameter(34, "Color", Color.Error);
            builder.AddComponentParameter(35, "StartIcon", CancelIcon);
            builder.AddComponentParameter(36, "FullWidth", true);
            builder.AddComponentParameter(37, "Disabled", _busy);
            builder.AddComponentParameter(38, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, CancelSubscriptionAsync));
            builder.AddAttribute(39, "ChildContent", (RenderFragment)(button => button.AddContent(0, "Cancelar assinatura")));
            builder.CloseComponent();
        }
    }

    /// <summary>
    /// Wraps content in an elevated MudPaper with a MudStack of the given spacing. The region lets
    /// callers pass any sequence number without clashing with the numbers used inside.
    /// </summary>
    private static void AddCard(RenderTreeBuilder builder, int sequence, string cssClass, int spacing, RenderFragment content)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudPaper>(0);
        builder.AddComponentParameter(1, "Class", cssClass);
        builder.AddComponentParameter(2, "Elevation", 2);
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(paper =>
        {
            paper.OpenComponent<MudStack>(0);
            paper.AddComponentParameter(1, "Spacing", spacing);
            paper.AddAttribute(2, "ChildContent", content);
            paper.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Heading block of an avatar icon beside a title and a description, inside its own sequence
    /// region.
    /// </summary>
    private static void AddSectionHeading(RenderTreeBuilder builder, int sequence, string icon, string title, string description)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "billing-section-heading");
        AddAvatarIcon(builder, 2, icon, Color.Primary, Size.Medium);
        builder.OpenElement(3, "div");
        AddText(builder, 4, title, Typo.h5, style: "font-weight: 750;");
        AddText(builder, 5, description, Typo.body2, Color.Secondary);
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseRegion();
    }

    /// <summary>
    /// One label and value row; the CSS right-aligns the value and stacks the two below 600px.
    /// </summary>
    private static void AddDetail(RenderTreeBuilder builder, int sequence, string label, string value)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "billing-detail");
        AddText(builder, 2, label, Typo.body2, Color.Secondary);
        AddText(builder, 3, value, Typo.body2);
        builder.CloseElement();
        builder.CloseRegion();
    }

    /// <summary>
    /// Outlined avatar holding an icon without its own colour, so the avatar's colour applies.
    /// </summary>
    private static void AddAvatarIcon(RenderTreeBuilder builder, int sequence, string icon, Color color, Size size)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudAvatar>(0);
        builder.AddComponentParameter(1, "Color", color);
        builder.AddComponentParameter(2, "Variant", Variant.Outlined);
        builder.AddComponentParameter(3, "Size", size);
        builder.AddAttribute(4, "ChildContent", (RenderFragment)(avatar => AddIcon(avatar, 0, icon)));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// A null color leaves MudIcon's default colour in place rather than setting one.
    /// </summary>
    private static void AddIcon(RenderTreeBuilder builder, int sequence, string icon, Color? color = null)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudIcon>(0);
        builder.AddComponentParameter(1, "Icon", icon);
        if (color is not null)
            builder.AddComponentParameter(2, "Color", color.Value);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Renders text in a MudText and sets only the parameters that are non-null, so MudText
    /// defaults apply to the rest. The fixed sequence numbers 1–4 stay valid when some are skipped,
    /// because sequence numbers only have to increase.
    /// </summary>
    private static void AddText(RenderTreeBuilder builder, int sequence, string? text, Typo? typo = null, Color? color = null, string? style = null, Align? align = null)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudText>(0);
        if (typo is not null)
            builder.AddComponentParameter(1, "Typo", typo.Value);
        if (color is not null)
            builder.AddComponentParameter(2, "Color", color.Value);
        if (style is not null)
            builder.AddComponentParameter(3, "Style", style);
        if (align is not null)
            builder.AddComponentParameter(4, "Align", align.Value);
        // A null text renders as empty content.
        builder.AddAttribute(5, "ChildContent", (RenderFragment)(content => content.AddContent(0, text)));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Starts all four requests before awaiting any of them, so they run concurrently. Fields are
    /// filled only after every task has finished.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        try
        {
            // GetFromJsonAsync throws on a non-success status code. That makes Task.WhenAll throw,
            // and the catch then skips every assignment below, leaving prices, methods and
            // subscription all empty.
            var pricingTask = Http.GetFromJsonAsync<PublicPricingResponseDto>("/api/v1/public/pricing");
            var methodsTask = BillingApi.GetPaymentMethodsAsync();
            var subscriptionTask = BillingApi.GetCurrentSubscriptionAsync();
            var userTask = AuthService.GetCurrentUserAsync(false);
            await Task.WhenAll(pricingTask, methodsTask, subscriptionTask, userTask);
            // Awaiting an already completed task just returns its result; a null user leaves the
            // e-mail blank.
            var user = await userTask;
            _payerEmail = user?.Email ?? string.Empty;

            var pricing = await pricingTask;
            // Prices are shown only when the table is flagged as published. The first plan in the
            // order given by BillingPlanOrdering becomes the default selection.
            if (pricing?.Published == true && pricing.Prices is not null)
            {
                _prices.AddRange(BillingPlanOrdering.OrderByMonthlyPrice(pricing.Prices));
                _selectedPlan = _prices.FirstOrDefault()?.Plan;
            }

            var methods = await methodsTask;
            // A failed methods response leaves the list empty and no method selected, which
            // disables checkout.
            if (methods.IsSuccessStatusCode && methods.Content is not null)
            {
                _methods.AddRange(methods.Content);
                _selectedMethod = _methods.FirstOrDefault();
            }

            var subscription = await subscriptionTask;
            // On a non-success response _current stays null, and the page treats the user as
            // having no subscription.
            if (subscription.IsSuccessStatusCode)
            {
                _current = subscription.Content;
            }
        }
        catch (Exception)
        {
            Snackbar.Add("Não foi possível carregar a central financeira.", Severity.Error);
        }
        finally
        {
            // Runs after success or failure, so the page always leaves the skeleton state.
            _loading = false;
        }
    }

    /// <summary>
    /// Routes the main button: a different plan on an Active or PastDue subscription goes to the
    /// plan-change flow, and everything else starts a new subscription.
    /// </summary>
    private async Task HandleCheckoutAsync()
    {
        if (_isPlanChange)
        {
            await ChangePlanAsync();
            return;
        }

        await StartCheckoutAsync();
    }

    /// <summary>
    /// Creates a subscription for the selected plan and method. When the response holds a usable
    /// checkout URL it opens the provider page in a dialog, and after the dialog closes or the URL
    /// is not usable it reloads the subscription.
    /// </summary>
    private async Task StartCheckoutAsync()
    {
        // Repeats the button's enable rule, since the handler can be reached while state has
        // changed since the last render.
        if (!_canCheckout || _selectedMethod is null || string.IsNullOrWhiteSpace(_selectedPlan))
            return;

        // Set before the first await, so the render that happens when the handler yields shows the
        // button as disabled.
        _busy = true;
        try
        {
            // The payer e-mail is sent, trimmed, only for the Mercado Pago checkout method; other
            // methods send null.
            var result = await BillingApi.StartSubscriptionAsync(new StartBillingSubscriptionDto(
                _selectedPlan,
                _selectedMethod.Provider,
                _selectedMethod.Method,
                IsMercadoPagoCheckout ? _payerEmail.Trim() : null));

            // An error shows the "message" from the response body if one is present, otherwise the
            // generic text, and returns without reloading.
            if (!result.IsSuccessStatusCode || result.Content is null)
            {
                Snackbar.Add(ExtractBillingError(result.Error.GetResponseContent(), "Não foi possível iniciar o checkout. Tente novamente em alguns instantes."), Severity.Error);
                return;
            }

            // The dialog opens only when HostedCheckoutUrlPolicy accepts the URL and yields a URI;
            // the dialog receives that URI's absolute form.
            if (HostedCheckoutUrlPolicy.TryCreate(result.Content.CheckoutUrl, out var checkoutUri) && checkoutUri is not null)
            {
                var arguments = new DialogParameters<HostedCheckoutDialog>
                {
                    { dialog => dialog.CheckoutUrl, checkoutUri.AbsoluteUri },
                    { dialog => dialog.ProviderName, FormatProvider(result.Content.Provider) }
                };

                // The inner await opens the dialog and the outer await waits on its Result, which
                // completes only when the dialog closes; only then is the subscription reloaded.
                await (await DialogService.ShowAsync<HostedCheckoutDialog>(
                    "Concluir pagamento",
                    arguments,
                    new DialogOptions { MaxWidth = MaxWidth.ExtraLarge, FullWidth = true, CloseButton = true }))
                    .Result;
                await ReloadSubscriptionAsync();
            }
            else
            {
                // Without an accepted URL the subscription is still treated as created and
                // pending, and the summary is refreshed to show it.
                Snackbar.Add("A assinatura foi criada e aguarda a confirmação do pagamento.", Severity.Info);
                await ReloadSubscriptionAsync();
            }
        }
        catch (Exception)
        {
            Snackbar.Add("O provedor não aceitou o checkout neste momento.", Severity.Error);
        }
        finally
        {
            _busy = false;
        }
    }

    /// <summary>
    /// Runs a three-step change: fetch a preview of the prorated amounts, ask the user to confirm
    /// them, then apply the change with the previewed figures. The outcome message depends on what
    /// the apply call returns.
    /// </summary>
    private async Task ChangePlanAsync()
    {
        // _isPlanChange already implies a non-null _current; the explicit check also lets the
        // compiler treat _current as non-null below.
        if (!_isPlanChange || _current is null || string.IsNullOrWhiteSpace(_selectedPlan))
            return;

        _busy = true;
        try
        {
            // The preview uses the current subscription's id; nothing is changed until the user
            // confirms.
            var preview = await BillingApi.PreviewPlanChangeAsync(_current.SubscriptionId, new ChangeBillingPlanDto(_selectedPlan));
            if (!preview.IsSuccessStatusCode || preview.Content is null)
            {
                Snackbar.Add(ExtractBillingError(preview.Error.GetResponseContent(), "Não foi possível calcular a alteração de plano."), Severity.Error);
                return;
            }

            var change = preview.Content;
            // Only a strictly higher requested amount counts as an upgrade; an equal amount takes
            // the downgrade wording and branch.
            var isUpgrade = change.RequestedAmount > change.CurrentAmount;
            // ShowMessageBoxAsync yields true for yes and false or null for cancel or dismissal.
            var approved = await DialogService.ShowMessageBoxAsync(
                isUpgrade ? "Confirmar upgrade" : "Confirmar downgrade",
                BuildPlanChangeConfirmation(change),
                yesText: isUpgrade ? "Entendi e confirmar upgrade" : "Entendi e confirmar downgrade",
                cancelText: "Voltar");

            // Anything but an explicit yes, including closing the box, aborts without any change
            // or reload.
            if (approved != true)
                return;

            // The previewed adjustment and used-day count are sent back with the plan. When the
            // call fails, the fallback text tells the user the figures changed and asks them to
            // refresh the preview.
            var result = await BillingApi.ChangePlanAsync(_current.SubscriptionId, new ChangeBillingPlanDto(
                _selectedPlan,
                change.AdjustmentAmount,
                change.UsedDays));

            // An error shows the server's message when present and skips the reload.
            if (!result.IsSuccessStatusCode || result.Content is null)
            {
                Snackbar.Add(ExtractBillingError(result.Error.GetResponseContent(), "A conta da alteração mudou. Atualize a prévia e tente novamente."), Severity.Error);
                return;
            }

            var applied = result.Content;
            // Three outcomes: applied with no extra charge; an accepted checkout URL for paying
            // the difference; otherwise the change is reported as a downgrade scheduled for the
            // next cycle.
            if (applied.Status == "Applied" && applied.AdjustmentAmount == decimal.Zero)
            {
                Snackbar.Add("Upgrade aplicado imediatamente, sem cobrança adicional. A nova cobrança recorrente será usada no próximo ciclo.", Severity.Success);
            }
            else if (HostedCheckoutUrlPolicy.TryCreate(applied.CheckoutUrl, out var checkoutUri) && checkoutUri is not null)
            {
                // The provider name comes from the existing subscription, since the difference is
                // paid to the same provider.
                var arguments = new DialogParameters<HostedCheckoutDialog>
                {
                    { dialog => dialog.CheckoutUrl, checkoutUri.AbsoluteUri },
                    { dialog => dialog.ProviderName, FormatProvider(_current.Provider) }
                };

                await (await DialogService.ShowAsync<HostedCheckoutDialog>(
                        "Pagar diferença do upgrade",
                        arguments,
                        new DialogOptions { MaxWidth = MaxWidth.ExtraLarge, FullWidth = true, CloseButton = true }))
                    .Result;
                // Shown after the dialog closes, whether or not the payment was completed in it.
                Snackbar.Add("A alteração será aplicada após a confirmação do pagamento pelo provedor.", Severity.Info);
            }
            else
            {
                Snackbar.Add("Downgrade agendado para o próximo ciclo. Seu plano atual continua válido até lá.", Severity.Success);
            }

            // Every successful outcome refreshes the summary, since the status or pending change
            // may have moved.
            await ReloadSubscriptionAsync();
        }
        catch (Exception)
        {
            Snackbar.Add("Não foi possível concluir a alteração de plano.", Severity.Error);
        }
        finally
        {
            _busy = false;
        }
    }

    /// <summary>
    /// Builds the confirmation text from the preview. Only the daily price is computed here;
    /// consumed amount, remaining credit, new-plan cost and adjustment are shown as the DTO gives
    /// them. Example: 90 over 30 days with 10 used gives a daily price of 3 and the line "R$ 90,00
    /// ÷ 30 × 10 = " followed by the DTO's consumed amount.
    /// </summary>
    private static string BuildPlanChangeConfirmation(BillingPlanChangeDto change)
    {
        var culture = System.Globalization.CultureInfo.GetCultureInfo("pt-BR");
        // The daily price feeds only the display lines.
        var dailyCurrentPrice = change.CurrentAmount / change.CycleDays;
        var isUpgrade = change.RequestedAmount > change.CurrentAmount;
        var effectiveAtLocal = change.EffectiveAt.ToLocalTime().ToString("dd/MM/yyyy HH:mm", culture);
        // All amounts use pt-BR currency formatting; the first ten lines are the same for upgrades
        // and downgrades.
        var lines = new List<string>
        {
            $"Plano atual: {FormatPlan(change.CurrentPlan)} — {change.CurrentAmount.ToString("C", culture)}",
            $"Ciclo atual: {change.CycleDays} dias",
            $"Dias já usados: {change.UsedDays}",
            $"Valor diário do plano atual: {dailyCurrentPrice.ToString("C", culture)}",
            $"Cálculo do consumo: {change.CurrentAmount.ToString("C", culture)} ÷ {change.CycleDays} × {change.UsedDays} = {change.ConsumedAmount.ToString("C", culture)}",
            $"Valor já consumido (não reembolsável): {change.ConsumedAmount.ToString("C", culture)}",
            $"Crédito restante do plano atual: {change.RemainingCredit.ToString("C", culture)}",
            $"Novo plano: {FormatPlan(change.RequestedPlan)} — {change.RequestedAmount.ToString("C", culture)}",
            $"Custo do novo plano pelos dias restantes: {change.RequestedRemainingAmount.ToString("C", culture)}",
            $"Valor a pagar agora: {change.AdjustmentAmount.ToString("C", culture)}"
        };

        // Upgrades show the difference formula, for example new-plan remaining cost 100 minus
        // remaining credit 60 equals 40 to pay now. When that adjustment is 0 the text says the
        // upgrade takes effect immediately.
        if (isUpgrade)
        {
            lines.Add($"Fórmula: {change.RequestedRemainingAmount.ToString("C", culture)} − {change.RemainingCredit.ToString("C", culture)} = {change.AdjustmentAmount.ToString("C", culture)}");
            lines.Add(change.AdjustmentAmount == 0
                ? $"O upgrade entra em vigor imediatamente, sem cobrança adicional. Próxima cobrança: {change.RequestedAmount.ToString("C", culture)}."
                : $"O upgrade entra em vigor após a confirmação do pagamento. Próxima cobrança: {change.RequestedAmount.ToString("C", culture)}.");
        }
        else
        {
            // Downgrades show the local effective date instead of a formula; effectiveAtLocal is
            // used only here.
            lines.Add("Não haverá cobrança nem reembolso agora; o downgrade será aplicado no próximo ciclo.");
            lines.Add($"Aplicação prevista para: {effectiveAtLocal}.");
        }

        // The blank entry becomes an empty line before the closing question when lines are joined.
        lines.Add(string.Empty);
        lines.Add("Você confirma que entendeu esses valores e deseja continuar?");
        return string.Join(Environment.NewLine, lines);
    }

    /// <summary>
    /// Returns the "message" string property of a JSON error body. An empty body, non-JSON text, a
    /// JSON string or array, a missing or non-string property, or a blank message all yield the
    /// fallback.
    /// </summary>
    private static string ExtractBillingError(string? content, string fallback)
    {
        if (string.IsNullOrWhiteSpace(content))
        {
            return fallback;
        }

        try
        {
            // JsonDocument is disposed at the end of the block, which returns its pooled buffers.
            using var document = JsonDocument.Parse(content);
            return document.RootElement.ValueKind == JsonValueKind.Object
                && document.RootElement.TryGetProperty("message", out var message)
                && message.ValueKind == JsonValueKind.String
                && !string.IsNullOrWhiteSpace(message.GetString())
                    ? message.GetString()!
                    : fallback;
        }
        catch (JsonException)
        {
            return fallback;
        }
    }

    /// <summary>
    /// Asks for confirmation first, then calls the cancel endpoint for the current subscription id.
    /// The summary is reloaded only on success.
    /// </summary>
    private async Task CancelSubscriptionAsync()
    {
        // With no subscription there is nothing to cancel; the cancel button is not rendered in
        // that state either.
        if (_current is null) return;
        var confirmation = await DialogService.ShowMessageBoxAsync(
            "Cancelar assinatura",
            "A cobrança recorrente será cancelada no provedor. Deseja continuar?",
            yesText: "Cancelar assinatura",
            cancelText: "Voltar");
        // _busy is set only after the user confirms, so dismissing the prompt never disables the
        // buttons.
        if (confirmation != true) return;

        _busy = true;
        try
        {
            // A non-success response and a thrown exception produce the same error message.
            var response = await BillingApi.CancelSubscriptionAsync(_current.SubscriptionId);
            if (response.IsSuccessStatusCode)
            {
                Snackbar.Add("Assinatura cancelada com sucesso.", Severity.Success);
                await ReloadSubscriptionAsync();
            }
            else
            {
                Snackbar.Add("Não foi possível cancelar a assinatura.", Severity.Error);
            }
        }
        catch (Exception)
        {
            Snackbar.Add("Não foi possível cancelar a assinatura.", Severity.Error);
        }
        finally
        {
            _busy = false;
        }
    }

    /// <summary>
    /// Replaces _current with the latest subscription. A non-success response clears it to null, so
    /// the summary falls back to the "no subscription" view. Exceptions propagate to the caller's
    /// catch.
    /// </summary>
    private async Task ReloadSubscriptionAsync()
    {
        var response = await BillingApi.GetCurrentSubscriptionAsync();
        _current = response.IsSuccessStatusCode ? response.Content : null;
    }

    /// <summary>
    /// Selection changes only update state; the receiver-bound callbacks re-render the cards with
    /// the new highlight.
    /// </summary>
    private void SelectPlan(string plan) => _selectedPlan = plan;
    private void SelectMethod(BillingPaymentMethodDto method) => _selectedMethod = method;

    /// <summary>
    /// Checkout needs a method, a non-blank plan, a valid e-mail for the Mercado Pago checkout, and
    /// either no active plan or a different plan. For example, an Active "Pro" subscription with
    /// "pro" selected fails the last condition, while a Pending one passes it.
    /// </summary>
    private bool _canCheckout =>
        _selectedMethod is not null
        && !string.IsNullOrWhiteSpace(_selectedPlan)
        && (!IsMercadoPagoCheckout || IsValidEmail(_payerEmail))
        && (!_currentIsActivePlan || _isPlanChange);

    /// <summary>
    /// The comparison ignores case, so "pro" against "Pro" is not a change. The null-forgiving
    /// operator relies on _currentIsActivePlan having checked _current first.
    /// </summary>
    private bool _isPlanChange =>
        _currentIsActivePlan
        && !string.Equals(_selectedPlan, _current!.Plan, StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// The or-pattern applies to Status alone, so this reads as non-null and status Active or
    /// PastDue. Pending, Canceled and other statuses allow a fresh checkout instead.
    /// </summary>
    private bool _currentIsActivePlan =>
        _current is not null
        && _current.Status is "Active" or "PastDue";

    /// <summary>
    /// Matches only when Provider is exactly "MercadoPago" and Method is exactly "Checkout"; the
    /// comparison is case-sensitive.
    /// </summary>
    private bool IsMercadoPagoCheckout =>
        _selectedMethod is { Provider: "MercadoPago", Method: "Checkout" };

    /// <summary>
    /// The address is valid when MailAddress accepts the trimmed text; a blank string fails early
    /// and a parse failure throws FormatException, which becomes false.
    /// </summary>
    private static bool IsValidEmail(string email)
    {
        if (string.IsNullOrWhiteSpace(email)) return false;
        try { _ = new System.Net.Mail.MailAddress(email.Trim()); return true; }
        catch (FormatException) { return false; }
    }

    private bool IsSelectedPlan(string plan) => string.Equals(_selectedPlan, plan, StringComparison.OrdinalIgnoreCase);
    /// <summary>
    /// Matches by provider and method values, so a card stays highlighted even if a different but
    /// equal method instance is selected.
    /// </summary>
    private bool IsSelectedMethod(BillingPaymentMethodDto method) => _selectedMethod?.Provider == method.Provider && _selectedMethod.Method == method.Method;

    /// <summary>
    /// Every branch returns the input unchanged; unknown plans pass through as well.
    /// </summary>
    private static string FormatPlan(string plan) => plan switch
    {
        "Basic" => "Basic",
        "Pro" => "Pro",
        "Business" => "Business",
        "Enterprise" => "Enterprise",
        _ => plan
    };

    /// <summary>
    /// Known provider keys get display names; anything else is shown as received.
    /// </summary>
    private static string FormatProvider(string provider) => provider switch
    {
        "Asaas" => "ASAAS",
        "MercadoPago" => "Mercado Pago",
        _ => provider
    };

    /// <summary>
    /// Known method keys get Portuguese labels; unknown keys are shown raw.
    /// </summary>
    private static string FormatMethod(string method) => method switch
    {
        "Pix" => "Pix",
        "CreditCard" => "Cartão de crédito",
        "Boleto" => "Boleto",
        "Checkout" => "Checkout hospedado",
        _ => method
    };

    /// <summary>
    /// Pix, CreditCard and Boleto get dedicated icons; every other method, including Checkout, gets
    /// the generic fallback icon.
    /// </summary>
    private static string GetMethodIcon(string method) => method switch
    {
        "Pix" => "<g><rect fill=\"none\" height=\"24\" width=\"24\"/></g><path d=\"M15,21h-2v-2h2V21z M13,14h-2v5h2V14z M21,12h-2v4h2V12z M19,10h-2v2h2V10z M7,12H5v2h2V12z M5,10H3v2h2V10z M12,5h2V3h-2V5 z M4.5,4.5v3h3v-3H4.5z M9,9H3V3h6V9z M4.5,16.5v3h3v-3H4.5z M9,21H3v-6h6V21z M16.5,4.5v3h3v-3H16.5z M21,9h-6V3h6V9z M19,19v-3 l-4,0v2h2v3h4v-2H19z M17,12l-4,0v2h4V12z M13,10H7v2h2v2h2v-2h2V10z M14,9V7h-2V5h-2v4L14,9z M6.75,5.25h-1.5v1.5h1.5V5.25z M6.75,17.25h-1.5v1.5h1.5V17.25z M18.75,5.25h-1.5v1.5h1.5V5.25z\"/>",
        "CreditCard" => CreditCardIcon,
        "Boleto" => ReceiptIcon,
        _ => "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 19H5V5h7V3H5c-1.11 0-2 .9-2 2v14c0 1.1.89 2 2 2h14c1.1 0 2-.9 2-2v-7h-2v7zM14 3v2h3.59l-9.83 9.83 1.41 1.41L19 6.41V10h2V3h-7z\"/>"
    };

    /// <summary>
    /// Closed statuses share the Secondary colour; any unlisted status gets Info.
    /// </summary>
    private static Color GetStatusColor(string status) => status switch
    {
        "Active" => Color.Success,
        "Pending" => Color.Warning,
        "PastDue" => Color.Error,
        "Canceled" or "Expired" or "Refunded" => Color.Secondary,
        _ => Color.Info
    };

    /// <summary>
    /// Portuguese labels for the known statuses; unknown statuses are shown as received.
    /// </summary>
    private static string FormatStatus(string status) => status switch
    {
        "Active" => "Ativa",
        "Pending" => "Pendente",
        "PastDue" => "Em atraso",
        "Canceled" => "Cancelada",
        "Expired" => "Expirada",
        "Refunded" => "Reembolsada",
        _ => status
    };

    /// <summary>
    /// ToLocalTime treats Unspecified kinds as UTC and leaves Local values unchanged.
    /// </summary>
    private static DateTime ToLocal(DateTime value) => value.ToLocalTime();
}
