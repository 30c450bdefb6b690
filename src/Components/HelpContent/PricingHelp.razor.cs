/*
 * Renders a two-language help panel about pricing management, built entirely in C# through
 * BuildRenderTree rather than Razor markup. On each render the language is read from the injected
 * LanguageService. Short headings come from L, while longer paragraphs are chosen inline with an
 * isPtBR flag. Section and Card are static helpers that return RenderFragments. Section draws a
 * divider, a heading and a stack that holds the card fragments BuildRenderTree passes in. Card
 * draws a raised paper with an icon, a bold title and body text.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using SendMessageManagerFrontend.Services;

namespace SendMessageManagerFrontend.Components.HelpContent;

public class PricingHelp : ComponentBase
{
    /// <summary>
    /// Set by dependency injection before the first render. Both L and BuildRenderTree read
    /// CurrentLanguage from it at render time, so the text shown follows whatever value it holds
    /// then.
    /// </summary>
    [Inject] private LanguageService LanguageService { get; set; } = default!;

    /// <summary>
    /// Only the exact string "pt-BR" selects Portuguese; any other value, including "pt-PT" or
    /// null, matches the not "pt-BR" arm and gives English. A key with no entry falls through to `_
    /// =&gt; key` and comes back unchanged, so L("Foo") returns "Foo" in both languages.
    /// </summary>
    private string L(string key) => LanguageService.CurrentLanguage switch
    {
        not "pt-BR" => key switch
        {
            "Title" => "Pricing Management",
            "Overview" => "Overview",
            "Periods" => "Validity Periods",
            "Plans" => "Plans",
            "Cascade" => "Cascade Effect",
            "Tip" => "Tip",
            _ => key
        },
        _ => key switch
        {
            "Title" => "Gerenciamento de Preços",
            "Overview" => "Visão Geral",
            "Periods" => "Vigências",
            "Plans" => "Planos",
            "Cascade" => "Efeito em Cascata",
            "Tip" => "Dica",
            _ => key
        }
    };

    /// <summary>
    /// Each icon constant holds SVG child elements with no outer svg tag. It is passed as MudIcon's
    /// Icon string, and MudBlazor draws that markup as the icon's content.
    /// </summary>
    private const string PricingIcon = "<g><path d=\"M0,0h24v24H0V0z\" fill=\"none\"/></g><g><path d=\"M20,4H4C2.89,4,2.01,4.89,2.01,6L2,18c0,1.11,0.89,2,2,2h16c1.11,0,2-0.89,2-2V6C22,4.89,21.11,4,20,4z M12,10H8v1h3 c0.55,0,1,0.45,1,1v3c0,0.55-0.45,1-1,1h-1v1H8v-1H6v-2h4v-1H7c-0.55,0-1-0.45-1-1V9c0-0.55,0.45-1,1-1h1V7h2v1h2V10z M16,16.25 l-2-2h4L16,16.25z M14,10l2-2l2,2H14z\"/></g>";
    private const string PlansIcon = "<rect fill=\"none\" height=\"24\" width=\"24\"/><path d=\"M9.68,13.69L12,11.93l2.31,1.76l-0.88-2.85L15.75,9h-2.84L12,6.19L11.09,9H8.25l2.31,1.84L9.68,13.69z M20,10 c0-4.42-3.58-8-8-8s-8,3.58-8,8c0,2.03,0.76,3.87,2,5.28V23l6-2l6,2v-7.72C19.24,13.87,20,12.03,20,10z M12,4c3.31,0,6,2.69,6,6 s-2.69,6-6,6s-6-2.69-6-6S8.69,4,12,4z\"/>";
    private const string CalendarIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M16.53 11.06L15.47 10l-4.88 4.88-2.12-2.12-1.06 1.06L10.59 17l5.94-5.94zM19 3h-1V1h-2v2H8V1H6v2H5c-1.11 0-1.99.9-1.99 2L3 19c0 1.1.89 2 2 2h14c1.1 0 2-.9 2-2V5c0-1.1-.9-2-2-2zm0 16H5V8h14v11z\"/>";
    private const string PublishIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M5 4v2h14V4H5zm0 10h4v6h6v-6h4l-7-7-7 7z\"/>";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Computed once per render and captured by the lambdas below. It uses the same exact
        // "pt-BR" test as L, so headings from L and the inline paragraphs always agree on the
        // language.
        var isPtBR = LanguageService.CurrentLanguage == "pt-BR";

        // Sequence numbers 0 to 16 in this method are fixed per call site, so Blazor's diffing can
        // match frames between renders. Each nested RenderFragment has its own builder and
        // restarts its numbering at 0.
        builder.OpenComponent<MudText>(0);
        builder.AddComponentParameter(1, "Typo", Typo.h5);
        builder.AddComponentParameter(2, "Class", "mb-2");
        builder.AddComponentParameter(3, "Style", "font-weight:700");
        // The RenderFragment cast gives the lambda a delegate type. AddComponentParameter takes an
        // object, and the content parameter's type could not be inferred without the cast.
        builder.AddComponentParameter(4, "ChildContent", (RenderFragment)(content => content.AddContent(0, L("Title"))));
        builder.CloseComponent();

        builder.OpenComponent<MudText>(5);
        builder.AddComponentParameter(6, "Color", Color.Secondary);
        builder.AddComponentParameter(7, "Class", "mb-4");
        builder.AddComponentParameter(8, "ChildContent", (RenderFragment)(content => content.AddContent(0, isPtBR
            ? "Gerencie os planos de assinatura, períodos de validade e preços. Crie, edite, publique e arquive planos. Controle quais planos estão visíveis para novos usuários."
            : "Manage subscription plans, validity periods, and pricing. Create, edit, publish, and archive plans. Control which plans are visible to new users.")));
        builder.CloseComponent();

        // Section returns a RenderFragment, so this single AddContent at sequence 9 inserts the
        // whole divider, heading and card stack as one region.
        builder.AddContent(9, Section(L("Overview"), stack =>
        {
            // The lambda passed to Section is the stack's ChildContent, so cards added here appear
            // inside MudStack with its spacing of 3.
            stack.AddContent(0, Card(PricingIcon,
                isPtBR ? "Vigências de Preço" : "Pricing Validity",
                isPtBR
                    ? "Cada vigência é um conjunto de preços para um período. Apenas a vigência atual (não expirada) é usada por novos usuários. Ao criar uma nova vigência com data futura, a anterior é automaticamente encerrada um dia antes."
                    : "Each validity is a set of prices for a period. Only the current (non-expired) validity is used by new users. When creating a new validity with a future date, the previous one is automatically closed one day before."));
        }));

        builder.AddContent(10, Section(L("Plans"), stack =>
        {
            stack.AddContent(0, Card(PlansIcon,
                isPtBR ? "Planos Disponíveis" : "Available Plans",
                isPtBR
                    ? "Quatro planos: Basic, Pro, Business e Enterprise, cada um com sua cota mensal de bandwidth. Defina o preço mensal em reais (BRL) para cada plano na vigência."
                    : "Four plans: Basic, Pro, Business and Enterprise, each with its own monthly bandwidth quota. Set the monthly price in BRL for each plan in the validity."));
        }));

        builder.AddContent(11, Section(L("Periods"), stack =>
        {
            stack.AddContent(0, Card(CalendarIcon,
                isPtBR ? "Criar Nova Vigência" : "Create New Validity",
                isPtBR
                    ? "Defina data de início e os preços por plano. A vigência pode ficar em rascunho (não publicada) enquanto você ajusta os valores. Publique quando estiver pronto para que os novos usuários vejam os novos preços."
                    : "Set the start date and per-plan prices. The validity can stay in draft (unpublished) while you adjust values. Publish when ready so new users see the new prices."));
            // The second card in the same stack fragment takes sequence 1, so the two cards keep
            // distinct frames when the tree is diffed.
            stack.AddContent(1, Card(PublishIcon,
                isPtBR ? "Publicar e Editar" : "Publish and Edit",
                isPtBR
                    ? "Vigências publicadas ficam read-only para preservar a integridade dos contratos em vigor. Para alterar preços ativos, crie uma nova vigência com data futura. O sistema gerencia a transição automaticamente."
                    : "Published validities become read-only to preserve the integrity of active contracts. To change active prices, create a new validity with a future date. The system manages the transition automatically."));
        }));

        // A filled info alert with top margin closes the panel. Its text, like the paragraphs
        // above, is chosen by isPtBR rather than by L.
        builder.OpenComponent<MudAlert>(12);
        builder.AddComponentParameter(13, "Severity", Severity.Info);
        builder.AddComponentParameter(14, "Variant", Variant.Filled);
        builder.AddComponentParameter(15, "Class", "mt-4");
        builder.AddComponentParameter(16, "ChildContent", (RenderFragment)(content => content.AddContent(0, isPtBR
            ? "Dica: sempre crie a nova vigência com antecedência para que usuários existentes não sejam impactados por mudanças de preço durante o ciclo de cobrança atual."
            : "Tip: always create the new validity in advance so existing users are not impacted by price changes during the current billing cycle.")));
        builder.CloseComponent();
    }

    /// <summary>
    /// Static because it reads no instance state; everything it shows arrives as arguments. The
    /// cards fragment is forwarded unchanged as MudStack's ChildContent, so Section has no say over
    /// what or how many cards appear.
    /// </summary>
    private static RenderFragment Section(string title, RenderFragment cards) => builder =>
    {
        builder.OpenComponent<MudDivider>(0);
        builder.AddComponentParameter(1, "Class", "my-4");
        builder.CloseComponent();

        builder.OpenComponent<MudText>(2);
        builder.AddComponentParameter(3, "Typo", Typo.h6);
        builder.AddComponentParameter(4, "Style", "font-weight:600");
        builder.AddComponentParameter(5, "ChildContent", (RenderFragment)(content => content.AddContent(0, title)));
        builder.CloseComponent();

        builder.OpenComponent<MudStack>(6);
        builder.AddComponentParameter(7, "Spacing", 3);
        builder.AddComponentParameter(8, "Class", "mt-3");
        // The stack renders the caller's fragment as its children. A fragment that adds nothing
        // leaves only the divider and heading visible.
        builder.AddComponentParameter(9, "ChildContent", cards);
        builder.CloseComponent();
    };

    /// <summary>
    /// Builds one card as nested fragments: a MudPaper whose content is a horizontal MudStack
    /// holding the icon and title, followed by a body text block. The icon, title and text are
    /// captured by the closures and rendered as given.
    /// </summary>
    private static RenderFragment Card(string icon, string title, string text) => builder =>
    {
        builder.OpenComponent<MudPaper>(0);
        builder.AddComponentParameter(1, "Class", "pa-3");
        builder.AddComponentParameter(2, "Elevation", 1);
        builder.AddComponentParameter(3, "ChildContent", (RenderFragment)(paper =>
        {
            paper.OpenComponent<MudStack>(0);
            paper.AddComponentParameter(1, "Row", true);
            paper.AddComponentParameter(2, "Spacing", 2);
            // Centers the icon and title vertically within the row.
            paper.AddComponentParameter(3, "AlignItems", (AlignItems?)AlignItems.Center);
            paper.AddComponentParameter(4, "ChildContent", (RenderFragment)(row =>
            {
                row.OpenComponent<MudIcon>(0);
                // The icon argument is the raw SVG markup string from the constants above, shown
                // in the primary color.
                row.AddComponentParameter(1, "Icon", icon);
                row.AddComponentParameter(2, "Color", Color.Primary);
                row.CloseComponent();

                row.OpenComponent<MudText>(3);
                row.AddComponentParameter(4, "Style", "font-weight:600");
                row.AddComponentParameter(5, "ChildContent", (RenderFragment)(content => content.AddContent(0, title)));
                row.CloseComponent();
            }));
            paper.CloseComponent();

            // Numbering continues at 5 after the row stack's 0 to 4, because both components sit
            // in the same paper fragment, where sequence numbers must be unique and increasing.
            paper.OpenComponent<MudText>(5);
            // pl-8 indents the body text, and mt-1 adds a small gap below the icon and title row.
            paper.AddComponentParameter(6, "Class", "mt-1 pl-8");
            paper.AddComponentParameter(7, "Typo", Typo.body2);
            paper.AddComponentParameter(8, "ChildContent", (RenderFragment)(content => content.AddContent(0, text)));
            paper.CloseComponent();
        }));
        builder.CloseComponent();
    };
}
