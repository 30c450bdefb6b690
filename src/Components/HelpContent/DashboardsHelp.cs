/*
 * Renders a fixed, two-language help page about custom dashboards as a Blazor component, built
 * directly with RenderTreeBuilder calls over MudBlazor components. The language is read once per
 * render from the injected LanguageService, and every visible string then chooses Portuguese or
 * English from that one flag. The page runs top to bottom: a title and intro, a three-card section
 * on creating dashboards, adding widgets and refining them, a metric catalog split into five
 * colored category cards, and a closing tip alert. Nothing here queries data or computes metrics;
 * each metric description is fixed text shown to the reader.
 */
using Microsoft.AspNetCore.Components;
using MudBlazor;
using SendMessageManagerFrontend.Services;

namespace SendMessageManagerFrontend.Components.HelpContent;

/// <summary>
/// It declares no parameters, fields or event handlers, so the only input to its output is the
/// current language value. Since nothing in the component subscribes to language changes or calls
/// StateHasChanged, a new language appears only when some later render of this component runs
/// again.
/// </summary>
public class DashboardsHelp : ComponentBase
{
    /// <summary>
    /// Filled in by dependency injection after construction and before the first render. The
    /// default! initializer only silences the nullable warning, so reading the property from a
    /// constructor would see null; it is safe to use inside BuildRenderTree, where the framework
    /// has already set it.
    /// </summary>
    [Inject] private LanguageService LanguageService { get; set; } = default!;

    /// <summary>
    /// Builds the whole page as one flat sequence of frames. Each OpenComponent or OpenElement must
    /// be matched by a CloseComponent or CloseElement in strict nesting order, and each parameter
    /// or attribute must be added right after its Open call, before any child content. The integer
    /// passed to every call is a sequence number that Blazor's diff uses to match frames between
    /// renders. Each one is a constant tied to its call site and rises in source order, so new
    /// calls need fresh unused numbers rather than computed or reused ones.
    /// </summary>
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        // Uses an exact, case-sensitive string comparison, so only the value "pt-BR" selects
        // Portuguese. Values such as "pt-br", "pt" or null all fall through to English. It is
        // computed once and captured by every nested ChildContent lambda, so all text in a single
        // render uses the same language even if the service value changes mid-render.
        var isPtBR = LanguageService.CurrentLanguage == "pt-BR";
        // Page title. MudText receives its settings as named parameters; the string names ("Typo",
        // "Class", "Style") must match MudText's parameter names exactly, or the value never
        // reaches the intended parameter.
        __builder.OpenComponent<MudText>(0);
        __builder.AddComponentParameter(1, "Typo", Typo.h5);
        __builder.AddComponentParameter(2, "Class", "mb-2");
        __builder.AddComponentParameter(3, "Style", "font-weight:700");
        // ChildContent is passed as a RenderFragment delegate. The cast turns the lambda into that
        // delegate type. MudText invokes it later with its own builder (here __builder2), which is
        // why nested content writes to a different builder variable than the outer calls.
        __builder.AddAttribute(4, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(__builder2 =>
        {
            __builder2.AddContent(5, isPtBR ? "Dashboards Personalizados" : "Custom Dashboards");
        }));
        __builder.CloseComponent();
        // Adds a whitespace-only text node between the title and subtitle. It has no visible
        // effect beyond normal inline spacing, but it still takes a sequence number and a frame of
        // its own.
        __builder.AddMarkupContent(6, "\n");
        // Subtitle in the theme's secondary color. The "mb-4" class adds a larger bottom margin
        // than the title's "mb-2", which sets it apart from the divider below.
        __builder.OpenComponent<MudText>(7);
        __builder.AddComponentParameter(8, "Color", Color.Secondary);
        __builder.AddComponentParameter(9, "Class", "mb-4");
        __builder.AddAttribute(10, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(__builder2 =>
        {
            __builder2.AddContent(11, isPtBR ? "Crie painéis personalizados com gráficos, contadores e tabelas para monitorar métricas importantes para você." : "Create custom dashboards with charts, counters, and tables to monitor the metrics that matter to you.");
        }));
        __builder.CloseComponent();
        // Whitespace node, like the single newline above. The number of newlines does not change
        // the rendered layout, because the browser collapses runs of whitespace between elements.
        __builder.AddMarkupContent(12, "\n\n\n");
        // Horizontal rule with vertical margin on both sides ("my-4"), separating the intro from
        // the how-to section. It has no child content, so it is closed immediately after its one
        // parameter.
        __builder.OpenComponent<MudDivider>(13);
        __builder.AddComponentParameter(14, "Class", "my-4");
        __builder.CloseComponent();
        __builder.AddMarkupContent(15, "\n");
        // Section heading one level below the page title (h6 versus h5) and slightly lighter
        // (weight 600 versus 700). The metric catalog heading further down repeats this pattern so
        // the two sections look alike.
        __builder.OpenComponent<MudText>(16);
        __builder.AddComponentParameter(17, "Typo", Typo.h6);
        __builder.AddComponentParameter(18, "Style", "font-weight:600");
        __builder.AddAttribute(19, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(__builder2 =>
        {
            __builder2.AddContent(20, isPtBR ? "Criar e Gerenciar Dashboards" : "Create and Manage Dashboards");
        }));
        __builder.CloseComponent();
        __builder.AddMarkupContent(21, "\n\n");
        // Vertical stack that spaces out the three how-to cards (create, widgets, filters) with
        // spacing 3. The "mt-3" class separates them from the heading above. The cards render in
        // the order they are opened inside this lambda.
        __builder.OpenComponent<MudStack>(22);
        __builder.AddComponentParameter(23, "Spacing", 3);
        __builder.AddComponentParameter(24, "Class", "mt-3");
        __builder.AddAttribute(25, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(__builder2 =>
        {
            // First how-to card. Each card in this section uses the same padding ("pa-3") and
            // light shadow (Elevation 1), so adding a card means copying this
            // open/parameters/ChildContent/close block with new sequence numbers.
            __builder2.OpenComponent<MudPaper>(26);
            __builder2.AddComponentParameter(27, "Class", "pa-3");
            __builder2.AddComponentParameter(28, "Elevation", 1);
            __builder2.AddAttribute(29, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(__builder3 =>
            {
                // Horizontal row that places an icon next to the card title. AlignItems.Center
                // vertically centers the icon against the text, and spacing 2 sets the gap between
                // them.
                __builder3.OpenComponent<MudStack>(30);
                __builder3.AddComponentParameter(31, "Row", true);
                __builder3.AddComponentParameter(32, "Spacing", 2);
                __builder3.AddComponentParameter(33, "AlignItems", AlignItems.Center);
                __builder3.AddAttribute(34, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(__builder4 =>
                {
                    __builder4.OpenComponent<MudIcon>(35);
                    // The Icon parameter takes raw SVG path markup as a string, which MudIcon
                    // draws inside its own svg element. Each card passes a different path string;
                    // replacing one changes only that card's glyph.
                    __builder4.AddComponentParameter(36, "Icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M13 7h-2v4H7v2h4v4h2v-4h4v-2h-4V7zm-1-5C6.48 2 2 6.48 2 12s4.48 10 10 10 10-4.48 10-10S17.52 2 12 2zm0 18c-4.41 0-8-3.59-8-8s3.59-8 8-8 8 3.59 8 8-3.59 8-8 8z\"/>");
                    __builder4.AddComponentParameter(37, "Color", Color.Primary);
                    __builder4.CloseComponent();
                    // Whitespace node between the icon-and-title row and the description. It sits
                    // between two block-level children, so it adds no visible space.
                    __builder4.AddMarkupContent(38, "\n            ");
                    __builder4.OpenComponent<MudText>(39);
                    __builder4.AddComponentParameter(40, "Style", "font-weight:600");
                    __builder4.AddAttribute(41, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(__builder5 =>
                    {
                        __builder5.AddContent(42, isPtBR ? "Criar Dashboard" : "Create Dashboard");
                    }));
                    __builder4.CloseComponent();
                }));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(43, "\n        ");
                // Card description. "mt-1" adds a small gap below the title row, and "pl-8"
                // indents the text so it starts roughly under the title rather than under the
                // icon. Body2 typography makes it smaller than the bold title.
                __builder3.OpenComponent<MudText>(44);
                __builder3.AddComponentParameter(45, "Class", "mt-1 pl-8");
                __builder3.AddComponentParameter(46, "Typo", Typo.body2);
                __builder3.AddAttribute(47, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(__builder4 =>
                {
                    // The inner quotes are escaped in the C# literal and passed through
                    // AddContent, which HTML-encodes text. They therefore appear as plain
                    // quotation marks around the button label in both languages.
                    __builder4.AddContent(48, isPtBR ? "Clique em \"Novo Dashboard\" para criar um painel. Dê um nome e uma descrição para identificá-lo facilmente." : "Click \"New Dashboard\" to create a panel. Give it a name and description for easy identification.");
                }));
                __builder3.CloseComponent();
            }));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(49, "\n\n    ");
            // Second how-to card, with the same frame structure as the first but its own icon and
            // a description that branches into HTML markup instead of a plain string.
            __builder2.OpenComponent<MudPaper>(50);
            __builder2.AddComponentParameter(51, "Class", "pa-3");
            __builder2.AddComponentParameter(52, "Elevation", 1);
            __builder2.AddAttribute(53, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(__builder3 =>
            {
                __builder3.OpenComponent<MudStack>(54);
                __builder3.AddComponentParameter(55, "Row", true);
                __builder3.AddComponentParameter(56, "Spacing", 2);
                __builder3.AddComponentParameter(57, "AlignItems", AlignItems.Center);
                __builder3.AddAttribute(58, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(__builder4 =>
                {
                    __builder4.OpenComponent<MudIcon>(59);
                    // A different SVG path from the first card's, passed the same way. Only the
                    // Icon string and the sequence numbers differ between the card headers in this
                    // section.
                    __builder4.AddComponentParameter(60, "Icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M13 13v8h8v-8h-8zM3 21h8v-8H3v8zM3 3v8h8V3H3zm13.66-1.31L11 7.34 16.66 13l5.66-5.66-5.66-5.65z\"/>");
                    __builder4.AddComponentParameter(61, "Color", Color.Primary);
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(62, "\n            ");
                    __builder4.OpenComponent<MudText>(63);
                    __builder4.AddComponentParameter(64, "Style", "font-weight:600");
                    __builder4.AddAttribute(65, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(__builder5 =>
                    {
                        __builder5.AddContent(66, isPtBR ? "Adicionar Widgets" : "Add Widgets");
                    }));
                    __builder4.CloseComponent();
                }));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(67, "\n        ");
                __builder3.OpenComponent<MudText>(68);
                __builder3.AddComponentParameter(69, "Class", "mt-1 pl-8");
                __builder3.AddComponentParameter(70, "Typo", Typo.body2);
                __builder3.AddAttribute(71, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(__builder4 =>
                {
                    // The two branches emit different sequence numbers (72 and 73 versus 74 and
                    // 75). When the language flips between renders, the diff therefore sees the
                    // old frames removed and new ones inserted rather than patched in place. This
                    // is harmless for static text, and keeping distinct numbers per branch is what
                    // lets the diff tell the branches apart.
                    if (isPtBR)
                    {
                        // AddMarkupContent inserts its string as raw HTML, so the p, ul, li and b
                        // tags become real elements. Any text edited here must stay well-formed
                        // HTML, and any literal angle brackets or ampersands would have to be
                        // written as entities.
                        __builder4.AddMarkupContent(72, "<p>Os widgets são os blocos que compõem seu dashboard. Tipos de visualização disponíveis:</p>\n                ");
                        // A single markup block holds the whole list of four widget kinds. Adding
                        // a widget type means adding an li inside this string and the matching one
                        // in the English branch, since the two lists are kept separately.
                        __builder4.AddMarkupContent(73, "<ul><li><b>Contador (Counter):</b> Exibe um número grande, ideal para totais e taxas.</li>\n                    <li><b>Gráfico (Chart):</b> Barras, linhas, pizza ou rosca com dados.</li>\n                    <li><b>Tabela (Table):</b> Dados organizados em linhas e colunas.</li>\n                    <li><b>Lista (List):</b> Itens com ícones, ideal para rankings.</li></ul>");
                    }
                    else
                    {
                        // English branch of the widget list, with the same four items in the same
                        // order as the Portuguese one. The intro sentence is shorter and omits the
                        // "types available" clause.
                        __builder4.AddMarkupContent(74, "<p>Widgets are the building blocks of your dashboard:</p>\n                ");
                        __builder4.AddMarkupContent(75, "<ul><li><b>Counter:</b> Shows a large number, ideal for totals and rates.</li>\n                    <li><b>Chart:</b> Bar, line, pie, or donut chart with data.</li>\n                    <li><b>Table:</b> Data organized in rows and columns.</li>\n                    <li><b>List:</b> Items with icons, ideal for rankings.</li></ul>");
                    }
                }));
                __builder3.CloseComponent();
            }));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(76, "\n\n    ");
            // Third how-to card, explaining period, filter and group-by options. Its header and
            // description follow the same structure as the two cards above.
            __builder2.OpenComponent<MudPaper>(77);
            __builder2.AddComponentParameter(78, "Class", "pa-3");
            __builder2.AddComponentParameter(79, "Elevation", 1);
            __builder2.AddAttribute(80, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(__builder3 =>
            {
                __builder3.OpenComponent<MudStack>(81);
                __builder3.AddComponentParameter(82, "Row", true);
                __builder3.AddComponentParameter(83, "Spacing", 2);
                __builder3.AddComponentParameter(84, "AlignItems", AlignItems.Center);
                __builder3.AddAttribute(85, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(__builder4 =>
                {
                    __builder4.OpenComponent<MudIcon>(86);
                    // SVG path markup for this card's icon, handled exactly like the other two
                    // icon strings.
                    __builder4.AddComponentParameter(87, "Icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M10 18h4v-2h-4v2zM3 6v2h18V6H3zm3 7h12v-2H6v2z\"/>");
                    __builder4.AddComponentParameter(88, "Color", Color.Primary);
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(89, "\n            ");
                    __builder4.OpenComponent<MudText>(90);
                    __builder4.AddComponentParameter(91, "Style", "font-weight:600");
                    __builder4.AddAttribute(92, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(__builder5 =>
                    {
                        __builder5.AddContent(93, isPtBR ? "Filtros e Agrupamentos" : "Filters and Grouping");
                    }));
                    __builder4.CloseComponent();
                }));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(94, "\n        ");
                __builder3.OpenComponent<MudText>(95);
                __builder3.AddComponentParameter(96, "Class", "mt-1 pl-8");
                __builder3.AddComponentParameter(97, "Typo", Typo.body2);
                __builder3.AddAttribute(98, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(__builder4 =>
                {
                    // Same language branching and raw-markup approach as the widget card. Each
                    // branch carries its own pair of sequence numbers, so the two stay
                    // distinguishable to the diff.
                    if (isPtBR)
                    {
                        __builder4.AddMarkupContent(99, "<p>Cada widget pode ser refinado com:</p>\n                ");
                        // Lists the six period choices, the three filter fields and the six
                        // group-by dimensions as text only. Nothing in this component enforces or
                        // reads these options, so the text must be updated by hand if the
                        // dashboard editor's choices change.
                        __builder4.AddMarkupContent(100, "<ul><li><b>Período:</b> Filtrar dados por Últimos 7 dias, 30 dias, 90 dias, Este Mês, Este Ano, ou Tudo.</li>\n                    <li><b>Filtros:</b> Refinar por Orientação Sexual, Tags ou Faixa Etária (disponível nas métricas de Novos Inscritos e Mensagens por Agendamento).</li>\n                    <li><b>Agrupar por:</b> Quebrar os dados por Tags, Orientação Sexual, Faixa Etária, Palavra-chave, Grupo de Contato ou Agendamento.</li></ul>");
                    }
                    else
                    {
                        __builder4.AddMarkupContent(101, "<p>Each widget can be refined with:</p>\n                ");
                        __builder4.AddMarkupContent(102, "<ul><li><b>Period:</b> Filter by Last 7 days, 30 days, 90 days, This Month, This Year, or All Time.</li>\n                    <li><b>Filters:</b> Narrow by Sexual Orientation, Tags, or Age Range (available for New Subscribers and Messages by Schedule metrics).</li>\n                    <li><b>Group By:</b> Break down data by Tags, Sexual Orientation, Age Range, Keyword, Contact Group, or Schedule.</li></ul>");
                    }
                }));
                __builder3.CloseComponent();
            }));
            __builder2.CloseComponent();
        }));
        // Closes the three-card stack opened for this section. Every card's Open and Close calls
        // inside its lambda are balanced, so this Close pairs with the MudStack opened before the
        // first card.
        __builder.CloseComponent();
        __builder.AddMarkupContent(103, "\n\n");
        // Second divider, separating the how-to section from the metric catalog. It uses the same
        // "my-4" margin as the first one so both section breaks look identical.
        __builder.OpenComponent<MudDivider>(104);
        __builder.AddComponentParameter(105, "Class", "my-4");
        __builder.CloseComponent();
        __builder.AddMarkupContent(106, "\n");
        // Catalog heading, styled like the how-to heading so the two sections read as parallel.
        __builder.OpenComponent<MudText>(107);
        __builder.AddComponentParameter(108, "Typo", Typo.h6);
        __builder.AddComponentParameter(109, "Style", "font-weight:600");
        __builder.AddAttribute(110, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(__builder2 =>
        {
            __builder2.AddContent(111, isPtBR ? "Métricas Disponíveis" : "Available Metrics");
        }));
        __builder.CloseComponent();
        __builder.AddMarkupContent(112, "\n");
        // Explanatory caption under the heading. It is both body2 and the secondary color, and its
        // "mt-2 mb-2" margins keep it close to the heading and the card list.
        __builder.OpenComponent<MudText>(113);
        __builder.AddComponentParameter(114, "Typo", Typo.body2);
        __builder.AddComponentParameter(115, "Class", "mt-2 mb-2");
        __builder.AddComponentParameter(116, "Color", Color.Secondary);
        __builder.AddAttribute(117, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(__builder2 =>
        {
            __builder2.AddContent(118, isPtBR ? "Escolha a métrica no dropdown ao criar/editar um widget. Cada métrica consulta o banco de dados e retorna os dados no formato escolhido." : "Choose the metric in the dropdown when creating/editing a widget. Each metric queries the database and returns data in the chosen format.");
        }));
        __builder.CloseComponent();
        __builder.AddMarkupContent(119, "\n\n");
        // Stack holding the five category cards (Contacts, Messages, Contact Segmentation,
        // Subscriptions, Engagement) with spacing 3. Unlike the how-to stack it has no "mt-3"
        // class, so the caption's bottom margin alone separates them.
        __builder.OpenComponent<MudStack>(120);
        __builder.AddComponentParameter(121, "Spacing", 3);
        __builder.AddAttribute(122, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(__builder2 =>
        {
            // Contacts category card. Each catalog card has a 4px colored left border and a title
            // in the same color, and each of the five uses a different palette color.
            __builder2.OpenComponent<MudPaper>(123);
            __builder2.AddComponentParameter(124, "Class", "pa-3");
            __builder2.AddComponentParameter(125, "Elevation", 1);
            // The border color comes from a MudBlazor palette CSS variable rather than a fixed
            // color, so it follows the active theme, including a dark palette. The title on the
            // following lines reads the same variable, which keeps the two matched.
            __builder2.AddComponentParameter(126, "Style", "border-left: 4px solid var(--mud-palette-primary);");
            __builder2.AddAttribute(127, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(__builder3 =>
            {
                __builder3.OpenComponent<MudText>(128);
                // Title color matches the card's left border. If the border variable is changed,
                // this Style string needs the same variable, or the title and border will no
                // longer match.
                __builder3.AddComponentParameter(129, "Style", "font-weight:600; color: var(--mud-palette-primary);");
                __builder3.AddComponentParameter(130, "Class", "mb-2");
                __builder3.AddAttribute(131, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(__builder4 =>
                {
                    __builder4.AddContent(132, isPtBR ? "Contatos" : "Contacts");
                }));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(133, "\n        ");
                // Inner stack spacing the metric entries with spacing 2, tighter than the spacing
                // 3 between category cards, so entries group visually within their card.
                __builder3.OpenComponent<MudStack>(134);
                __builder3.AddComponentParameter(135, "Spacing", 2);
                __builder3.AddAttribute(136, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(__builder4 =>
                {
                    // Each metric entry is a plain div with the "pl-2" class, opened with
                    // OpenElement. The class attribute must be added immediately after OpenElement
                    // and before the MudText child, because Blazor rejects attributes added after
                    // child content.
                    __builder4.OpenElement(137, "div");
                    __builder4.AddAttribute(138, "class", "pl-2");
                    __builder4.OpenComponent<MudText>(139);
                    __builder4.AddComponentParameter(140, "Typo", Typo.body2);
                    __builder4.AddAttribute(141, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(__builder5 =>
                    {
                        // Raw b element nested inside the MudText content, making the metric name
                        // bold. It is opened and closed around a single AddContent, so the name
                        // text is encoded rather than treated as markup.
                        __builder5.OpenElement(142, "b");
                        __builder5.AddContent(143, isPtBR ? "Total de Contatos" : "Total Contacts");
                        __builder5.CloseElement();
                    }));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(144, "\n                ");
                    // Caption line under the metric name, in the smaller caption typography and
                    // secondary color. Every metric entry in every category uses this same
                    // name-plus-caption pair.
                    __builder4.OpenComponent<MudText>(145);
                    __builder4.AddComponentParameter(146, "Typo", Typo.caption);
                    __builder4.AddComponentParameter(147, "Color", Color.Secondary);
                    __builder4.AddAttribute(148, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(__builder5 =>
                    {
                        __builder5.AddContent(149, isPtBR ? "Contagem total de contatos cadastrados. Aceita Agrupar por (Tags, Orientação, Faixa Etária, Grupo de Contato)." : "Total count of registered contacts. Supports Group By (Tags, Orientation, Age Range, Contact Group).");
                    }));
                    __builder4.CloseComponent();
                    // Closes the entry's div. It must come after the caption's CloseComponent.
                    // Swapping the two would close the div while the caption component is still
                    // open, which leaves the frame tree unbalanced.
                    __builder4.CloseElement();
                    // Whitespace between entry divs, added inside the inner stack's lambda rather
                    // than inside the divs themselves.
                    __builder4.AddMarkupContent(150, "\n            ");
                    __builder4.OpenElement(151, "div");
                    __builder4.AddAttribute(152, "class", "pl-2");
                    __builder4.OpenComponent<MudText>(153);
                    __builder4.AddComponentParameter(154, "Typo", Typo.body2);
                    __builder4.AddAttribute(155, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(__builder5 =>
                    {
                        __builder5.OpenElement(156, "b");
                        __builder5.AddContent(157, isPtBR ? "Contatos Ativos" : "Active Contacts");
                        __builder5.CloseElement();
                    }));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(158, "\n                ");
                    __builder4.OpenComponent<MudText>(159);
                    __builder4.AddComponentParameter(160, "Typo", Typo.caption);
                    __builder4.AddComponentParameter(161, "Color", Color.Secondary);
                    __builder4.AddAttribute(162, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(__builder5 =>
                    {
                        __builder5.AddContent(163, isPtBR ? "Contatos que não fizeram opt-out. Aceita Agrupar por." : "Contacts that haven't opted out. Supports Group By.");
                    }));
                    __builder4.CloseComponent();
                    __builder4.CloseElement();
                    __builder4.AddMarkupContent(164, "\n            ");
                    // Third and last Contacts entry. Its caption states that this metric is shown
                    // as a donut chart, which is the visual form the help text promises for
                    // rate-type metrics.
                    __builder4.OpenElement(165, "div");
                    __builder4.AddAttribute(166, "class", "pl-2");
                    __builder4.OpenComponent<MudText>(167);
                    __builder4.AddComponentParameter(168, "Typo", Typo.body2);
                    __builder4.AddAttribute(169, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(__builder5 =>
                    {
                        __builder5.OpenElement(170, "b");
                        __builder5.AddContent(171, isPtBR ? "Taxa de Opt-out" : "Opt-out Rate");
                        __builder5.CloseElement();
                    }));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(172, "\n                ");
                    __builder4.OpenComponent<MudText>(173);
                    __builder4.AddComponentParameter(174, "Typo", Typo.caption);
                    __builder4.AddComponentParameter(175, "Color", Color.Secondary);
                    __builder4.AddAttribute(176, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(__builder5 =>
                    {
                        __builder5.AddContent(177, isPtBR ? "Percentual de contatos que cancelaram o recebimento. Exibido como gráfico de rosca (donut)." : "Percentage of contacts that unsubscribed. Displayed as donut chart.");
                    }));
                    __builder4.CloseComponent();
                    __builder4.CloseElement();
                }));
                __builder3.CloseComponent();
            }));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(178, "\n\n    ");
            // Messages category card, in the success palette color. It holds six entries, more
            // than any other card, all built with the same div/name/caption pattern.
            __builder2.OpenComponent<MudPaper>(179);
            __builder2.AddComponentParameter(180, "Class", "pa-3");
            __builder2.AddComponentParameter(181, "Elevation", 1);
            __builder2.AddComponentParameter(182, "Style", "border-left: 4px solid var(--mud-palette-success);");
            __builder2.AddAttribute(183, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(__builder3 =>
            {
                __builder3.OpenComponent<MudText>(184);
                __builder3.AddComponentParameter(185, "Style", "font-weight:600; color: var(--mud-palette-success);");
                __builder3.AddComponentParameter(186, "Class", "mb-2");
                __builder3.AddAttribute(187, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(__builder4 =>
                {
                    __builder4.AddContent(188, isPtBR ? "Mensagens" : "Messages");
                }));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(189, "\n        ");
                __builder3.OpenComponent<MudStack>(190);
                __builder3.AddComponentParameter(191, "Spacing", 2);
                __builder3.AddAttribute(192, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(__builder4 =>
                {
                    // First message entry. Its caption tells readers that only non-failed messages
                    // are counted; that rule is stated here as text and is not applied anywhere in
                    // this component.
                    __builder4.OpenElement(193, "div");
                    __builder4.AddAttribute(194, "class", "pl-2");
                    __builder4.OpenComponent<MudText>(195);
                    __builder4.AddComponentParameter(196, "Typo", Typo.body2);
                    __builder4.AddAttribute(197, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(__builder5 =>
                    {
                        __builder5.OpenElement(198, "b");
                        __builder5.AddContent(199, isPtBR ? "Mensagens Enviadas" : "Messages Sent");
                        __builder5.CloseElement();
                    }));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(200, "\n                ");
                    __builder4.OpenComponent<MudText>(201);
                    __builder4.AddComponentParameter(202, "Typo", Typo.caption);
                    __builder4.AddComponentParameter(203, "Color", Color.Secondary);
                    __builder4.AddAttribute(204, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(__builder5 =>
                    {
                        __builder5.AddContent(205, isPtBR ? "Total de mensagens enviadas no período. Conta apenas mensagens que não falharam." : "Total messages sent in the period. Only counts non-failed messages.");
                    }));
                    __builder4.CloseComponent();
                    __builder4.CloseElement();
                    __builder4.AddMarkupContent(206, "\n            ");
                    __builder4.OpenElement(207, "div");
                    __builder4.AddAttribute(208, "class", "pl-2");
                    __builder4.OpenComponent<MudText>(209);
                    __builder4.AddComponentParameter(210, "Typo", Typo.body2);
                    __builder4.AddAttribute(211, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(__builder5 =>
                    {
                        __builder5.OpenElement(212, "b");
                        __builder5.AddContent(213, isPtBR ? "Mensagens Entregues" : "Messages Delivered");
                        __builder5.CloseElement();
                    }));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(214, "\n                ");
                    __builder4.OpenComponent<MudText>(215);
                    __builder4.AddComponentParameter(216, "Typo", Typo.caption);
                    __builder4.AddComponentParameter(217, "Color", Color.Secondary);
                    __builder4.AddAttribute(218, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(__builder5 =>
                    {
                        __builder5.AddContent(219, isPtBR ? "Mensagens que chegaram ao dispositivo do destinatário (status Entregue ou Lida)." : "Messages that reached the recipient's device (status Delivered or Read).");
                    }));
                    __builder4.CloseComponent();
                    __builder4.CloseElement();
                    __builder4.AddMarkupContent(220, "\n            ");
                    __builder4.OpenElement(221, "div");
                    __builder4.AddAttribute(222, "class", "pl-2");
                    __builder4.OpenComponent<MudText>(223);
                    __builder4.AddComponentParameter(224, "Typo", Typo.body2);
                    __builder4.AddAttribute(225, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(__builder5 =>
                    {
                        __builder5.OpenElement(226, "b");
                        __builder5.AddContent(227, isPtBR ? "Mensagens Lidas" : "Messages Read");
                        __builder5.CloseElement();
                    }));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(228, "\n                ");
                    __builder4.OpenComponent<MudText>(229);
                    __builder4.AddComponentParameter(230, "Typo", Typo.caption);
                    __builder4.AddComponentParameter(231, "Color", Color.Secondary);
                    __builder4.AddAttribute(232, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(__builder5 =>
                    {
                        __builder5.AddContent(233, isPtBR ? "Mensagens visualizadas pelo destinatário (duplo check azul)." : "Messages viewed by the recipient (double blue check).");
                    }));
                    __builder4.CloseComponent();
                    __builder4.CloseElement();
                    __builder4.AddMarkupContent(234, "\n            ");
                    // Fourth message entry, Read Rate. Its caption describes read versus sent as a
                    // percentage. For example, 30 read out of 120 sent would show as 25%.
                    __builder4.OpenElement(235, "div");
                    __builder4.AddAttribute(236, "class", "pl-2");
                    __builder4.OpenComponent<MudText>(237);
                    __builder4.AddComponentParameter(238, "Typo", Typo.body2);
                    __builder4.AddAttribute(239, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(__builder5 =>
                    {
                        __builder5.OpenElement(240, "b");
                        __builder5.AddContent(241, isPtBR ? "Taxa de Leitura" : "Read Rate");
                        __builder5.CloseElement();
                    }));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(242, "\n                ");
                    __builder4.OpenComponent<MudText>(243);
                    __builder4.AddComponentParameter(244, "Typo", Typo.caption);
                    __builder4.AddComponentParameter(245, "Color", Color.Secondary);
                    __builder4.AddAttribute(246, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(__builder5 =>
                    {
                        __builder5.AddContent(247, isPtBR ? "Percentual de mensagens lidas em relação às enviadas. Exibido como rosca (donut)." : "Percentage of messages read vs. sent. Displayed as donut chart.");
                    }));
                    __builder4.CloseComponent();
                    __builder4.CloseElement();
                    __builder4.AddMarkupContent(248, "\n            ");
                    __builder4.OpenElement(249, "div");
                    __builder4.AddAttribute(250, "class", "pl-2");
                    __builder4.OpenComponent<MudText>(251);
                    __builder4.AddComponentParameter(252, "Typo", Typo.body2);
                    __builder4.AddAttribute(253, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(__builder5 =>
                    {
                        __builder5.OpenElement(254, "b");
                        __builder5.AddContent(255, isPtBR ? "Mensagens por Agendamento" : "Messages by Schedule");
                        __builder5.CloseElement();
                    }));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(256, "\n                ");
                    __builder4.OpenComponent<MudText>(257);
                    __builder4.AddComponentParameter(258, "Typo", Typo.caption);
                    __builder4.AddComponentParameter(259, "Color", Color.Secondary);
                    __builder4.AddAttribute(260, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(__builder5 =>
                    {
                        __builder5.AddContent(261, isPtBR ? "Total de mensagens enviadas por cada agendamento no período. Mostra quais campanhas geraram mais envios. Use com Gráfico de Barras para comparar desempenho entre agendamentos." : "Total messages sent by each schedule in the period. Shows which campaigns generated the most sends. Use with Bar Chart to compare performance across schedules.");
                    }));
                    __builder4.CloseComponent();
                    __builder4.CloseElement();
                    __builder4.AddMarkupContent(262, "\n            ");
                    // Last Messages entry. Each added entry needs its own block of fresh sequence
                    // numbers placed after the preceding ones, followed by its whitespace node,
                    // before the stack's lambda ends.
                    __builder4.OpenElement(263, "div");
                    __builder4.AddAttribute(264, "class", "pl-2");
                    __builder4.OpenComponent<MudText>(265);
                    __builder4.AddComponentParameter(266, "Typo", Typo.body2);
                    __builder4.AddAttribute(267, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(__builder5 =>
                    {
                        __builder5.OpenElement(268, "b");
                        __builder5.AddContent(269, isPtBR ? "Mensagens ao Longo do Tempo" : "Messages Over Time");
                        __builder5.CloseElement();
                    }));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(270, "\n                ");
                    __builder4.OpenComponent<MudText>(271);
                    __builder4.AddComponentParameter(272, "Typo", Typo.caption);
                    __builder4.AddComponentParameter(273, "Color", Color.Secondary);
                    __builder4.AddAttribute(274, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(__builder5 =>
                    {
                        __builder5.AddContent(275, isPtBR ? "Evolução diária de mensagens enviadas. Exibido como gráfico de linhas. Ideal para identificar tendências e picos de envio." : "Daily evolution of sent messages. Displayed as line chart. Ideal for identifying trends and send peaks.");
                    }));
                    __builder4.CloseComponent();
                    __builder4.CloseElement();
                }));
                __builder3.CloseComponent();
            }));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(276, "\n\n    ");
            // Contact Segmentation card, in the warning palette color. It contains three
            // distribution metrics described as pie or count breakdowns.
            __builder2.OpenComponent<MudPaper>(277);
            __builder2.AddComponentParameter(278, "Class", "pa-3");
            __builder2.AddComponentParameter(279, "Elevation", 1);
            __builder2.AddComponentParameter(280, "Style", "border-left: 4px solid var(--mud-palette-warning);");
            __builder2.AddAttribute(281, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(__builder3 =>
            {
                __builder3.OpenComponent<MudText>(282);
                __builder3.AddComponentParameter(283, "Style", "font-weight:600; color: var(--mud-palette-warning);");
                __builder3.AddComponentParameter(284, "Class", "mb-2");
                __builder3.AddAttribute(285, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(__builder4 =>
                {
                    __builder4.AddContent(286, isPtBR ? "Segmentação de Contatos" : "Contact Segmentation");
                }));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(287, "\n        ");
                __builder3.OpenComponent<MudStack>(288);
                __builder3.AddComponentParameter(289, "Spacing", 2);
                __builder3.AddAttribute(290, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(__builder4 =>
                {
                    __builder4.OpenElement(291, "div");
                    __builder4.AddAttribute(292, "class", "pl-2");
                    __builder4.OpenComponent<MudText>(293);
                    __builder4.AddComponentParameter(294, "Typo", Typo.body2);
                    __builder4.AddAttribute(295, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(__builder5 =>
                    {
                        __builder5.OpenElement(296, "b");
                        __builder5.AddContent(297, isPtBR ? "Contatos por Orientação" : "Contacts by Orientation");
                        __builder5.CloseElement();
                    }));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(298, "\n                ");
                    __builder4.OpenComponent<MudText>(299);
                    __builder4.AddComponentParameter(300, "Typo", Typo.caption);
                    __builder4.AddComponentParameter(301, "Color", Color.Secondary);
                    __builder4.AddAttribute(302, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(__builder5 =>
                    {
                        __builder5.AddContent(303, isPtBR ? "Distribuição dos contatos por orientação sexual. Exibido como gráfico de pizza." : "Contact distribution by sexual orientation. Displayed as pie chart.");
                    }));
                    __builder4.CloseComponent();
                    __builder4.CloseElement();
                    __builder4.AddMarkupContent(304, "\n            ");
                    __builder4.OpenElement(305, "div");
                    __builder4.AddAttribute(306, "class", "pl-2");
                    __builder4.OpenComponent<MudText>(307);
                    __builder4.AddComponentParameter(308, "Typo", Typo.body2);
                    __builder4.AddAttribute(309, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(__builder5 =>
                    {
                        __builder5.OpenElement(310, "b");
                        __builder5.AddContent(311, isPtBR ? "Contatos por Idade" : "Contacts by Age");
                        __builder5.CloseElement();
                    }));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(312, "\n                ");
                    __builder4.OpenComponent<MudText>(313);
                    __builder4.AddComponentParameter(314, "Typo", Typo.caption);
                    __builder4.AddComponentParameter(315, "Color", Color.Secondary);
                    __builder4.AddAttribute(316, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(__builder5 =>
                    {
                        // The six age bands named here (0-17 up to 55+) are fixed text. If the
                        // metric's real bands differ, only this string changes what users read.
                        __builder5.AddContent(317, isPtBR ? "Distribuição por faixas etárias (0-17, 18-24, 25-34, 35-44, 45-54, 55+). Baseado na data de nascimento do contato." : "Distribution by age ranges (0-17, 18-24, 25-34, 35-44, 45-54, 55+). Based on contact's date of birth.");
                    }));
                    __builder4.CloseComponent();
                    __builder4.CloseElement();
                    __builder4.AddMarkupContent(318, "\n            ");
                    __builder4.OpenElement(319, "div");
                    __builder4.AddAttribute(320, "class", "pl-2");
                    __builder4.OpenComponent<MudText>(321);
                    __builder4.AddComponentParameter(322, "Typo", Typo.body2);
                    __builder4.AddAttribute(323, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(__builder5 =>
                    {
                        __builder5.OpenElement(324, "b");
                        __builder5.AddContent(325, isPtBR ? "Contatos por Tag" : "Contacts by Tag");
                        __builder5.CloseElement();
                    }));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(326, "\n                ");
                    __builder4.OpenComponent<MudText>(327);
                    __builder4.AddComponentParameter(328, "Typo", Typo.caption);
                    __builder4.AddComponentParameter(329, "Color", Color.Secondary);
                    __builder4.AddAttribute(330, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(__builder5 =>
                    {
                        // Tells readers that tag counts can overlap and that only the 15 largest
                        // tags are shown. For example, a contact tagged both A and B is counted
                        // once under each, so the tag totals can exceed the contact total.
                        __builder5.AddContent(331, isPtBR ? "Contagem de contatos por cada tag. Um contato pode aparecer em múltiplas tags. Exibe as 15 tags com mais contatos." : "Contact count per tag. A contact may appear in multiple tags. Shows the top 15 tags with the most contacts.");
                    }));
                    __builder4.CloseComponent();
                    __builder4.CloseElement();
                }));
                __builder3.CloseComponent();
            }));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(332, "\n\n    ");
            // Subscriptions card, in the info palette color. It has two entries built with the
            // same pattern as the other categories.
            __builder2.OpenComponent<MudPaper>(333);
            __builder2.AddComponentParameter(334, "Class", "pa-3");
            __builder2.AddComponentParameter(335, "Elevation", 1);
            __builder2.AddComponentParameter(336, "Style", "border-left: 4px solid var(--mud-palette-info);");
            __builder2.AddAttribute(337, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(__builder3 =>
            {
                __builder3.OpenComponent<MudText>(338);
                __builder3.AddComponentParameter(339, "Style", "font-weight:600; color: var(--mud-palette-info);");
                __builder3.AddComponentParameter(340, "Class", "mb-2");
                __builder3.AddAttribute(341, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(__builder4 =>
                {
                    __builder4.AddContent(342, isPtBR ? "Inscrições" : "Subscriptions");
                }));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(343, "\n        ");
                __builder3.OpenComponent<MudStack>(344);
                __builder3.AddComponentParameter(345, "Spacing", 2);
                __builder3.AddAttribute(346, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(__builder4 =>
                {
                    __builder4.OpenElement(347, "div");
                    __builder4.AddAttribute(348, "class", "pl-2");
                    __builder4.OpenComponent<MudText>(349);
                    __builder4.AddComponentParameter(350, "Typo", Typo.body2);
                    __builder4.AddAttribute(351, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(__builder5 =>
                    {
                        __builder5.OpenElement(352, "b");
                        __builder5.AddContent(353, isPtBR ? "Novos Inscritos" : "New Subscribers");
                        __builder5.CloseElement();
                    }));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(354, "\n                ");
                    __builder4.OpenComponent<MudText>(355);
                    __builder4.AddComponentParameter(356, "Typo", Typo.caption);
                    __builder4.AddComponentParameter(357, "Color", Color.Secondary);
                    __builder4.AddAttribute(358, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(__builder5 =>
                    {
                        // The caption names the filter fields accepted by New Subscribers. Like
                        // every caption here, it is descriptive text and is not tied to any filter
                        // logic in this component.
                        __builder5.AddContent(359, isPtBR ? "Contatos que fizeram opt-in no período. Única métrica que aceita filtros (Tags, Orientação, Faixa Etária)." : "Contacts that opted in during the period. The only metric that accepts filters (Tags, Orientation, Age Range).");
                    }));
                    __builder4.CloseComponent();
                    __builder4.CloseElement();
                    __builder4.AddMarkupContent(360, "\n            ");
                    __builder4.OpenElement(361, "div");
                    __builder4.AddAttribute(362, "class", "pl-2");
                    __builder4.OpenComponent<MudText>(363);
                    __builder4.AddComponentParameter(364, "Typo", Typo.body2);
                    __builder4.AddAttribute(365, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(__builder5 =>
                    {
                        __builder5.OpenElement(366, "b");
                        __builder5.AddContent(367, isPtBR ? "Inscritos por Palavra-chave" : "Subscribers by Keyword");
                        __builder5.CloseElement();
                    }));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(368, "\n                ");
                    __builder4.OpenComponent<MudText>(369);
                    __builder4.AddComponentParameter(370, "Typo", Typo.caption);
                    __builder4.AddComponentParameter(371, "Color", Color.Secondary);
                    __builder4.AddAttribute(372, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(__builder5 =>
                    {
                        __builder5.AddContent(373, isPtBR ? "Distribuição de inscritos por palavra-chave de assinatura. Mostra quais canais de aquisição são mais eficazes." : "Subscriber distribution by subscription keyword. Shows which acquisition channels are most effective.");
                    }));
                    __builder4.CloseComponent();
                    __builder4.CloseElement();
                }));
                __builder3.CloseComponent();
            }));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(374, "\n\n    ");
            // Engagement card, in the tertiary palette color. It has a single entry whose caption,
            // unlike the others, branches by language inside the caption itself.
            __builder2.OpenComponent<MudPaper>(375);
            __builder2.AddComponentParameter(376, "Class", "pa-3");
            __builder2.AddComponentParameter(377, "Elevation", 1);
            __builder2.AddComponentParameter(378, "Style", "border-left: 4px solid var(--mud-palette-tertiary);");
            __builder2.AddAttribute(379, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(__builder3 =>
            {
                __builder3.OpenComponent<MudText>(380);
                __builder3.AddComponentParameter(381, "Style", "font-weight:600; color: var(--mud-palette-tertiary);");
                __builder3.AddComponentParameter(382, "Class", "mb-2");
                __builder3.AddAttribute(383, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(__builder4 =>
                {
                    __builder4.AddContent(384, isPtBR ? "Engajamento" : "Engagement");
                }));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(385, "\n        ");
                __builder3.OpenComponent<MudStack>(386);
                __builder3.AddComponentParameter(387, "Spacing", 2);
                __builder3.AddAttribute(388, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(__builder4 =>
                {
                    __builder4.OpenElement(389, "div");
                    __builder4.AddAttribute(390, "class", "pl-2");
                    __builder4.OpenComponent<MudText>(391);
                    __builder4.AddComponentParameter(392, "Typo", Typo.body2);
                    __builder4.AddAttribute(393, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(__builder5 =>
                    {
                        __builder5.OpenElement(394, "b");
                        __builder5.AddContent(395, isPtBR ? "Engajamento por Grupo" : "Engagement by Group");
                        __builder5.CloseElement();
                    }));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(396, "\n                ");
                    __builder4.OpenComponent<MudText>(397);
                    __builder4.AddComponentParameter(398, "Typo", Typo.caption);
                    __builder4.AddComponentParameter(399, "Color", Color.Secondary);
                    __builder4.AddAttribute(400, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(__builder5 =>
                    {
                        // Here the language choice sits inside the caption's content instead of a
                        // single conditional expression, because each language emits two pieces: a
                        // plain lead-in sentence and a bold formula block. Each branch again uses
                        // its own sequence numbers.
                        if (isPtBR)
                        {
                            // The Portuguese lead-in is added as markup, while the English one
                            // below uses AddContent. Since neither contains tags, both display the
                            // same, but the English string is HTML-encoded and this one is
                            // inserted as raw HTML.
                            __builder5.AddMarkupContent(401, "Taxa de leitura por Agrupamento de Contatos. Para cada grupo (ex: \"VIP\", \"Família\"), calcula: ");
                            // The b tag makes the formula bold, so this must stay markup. The text
                            // tells readers how the rate is read. For example, 45 read out of 60
                            // sent is 45 ÷ 60 × 100% = 75%, which falls between the 40% low mark
                            // and the 80% high mark the caption names.
                            __builder5.AddMarkupContent(402, "<b>mensagens lidas ÷ mensagens enviadas × 100%</b>. Mostra quais grupos realmente abrem e leem suas mensagens. Valores acima de 80% indicam alto engajamento; abaixo de 40% indicam baixo engajamento e necessidade de revisar a estratégia.");
                        }
                        else
                        {
                            // AddContent encodes the text, so the escaped quotes around the
                            // example group names appear literally. Adding any tag to this string
                            // would display the tag as text rather than render it.
                            __builder5.AddContent(403, "Read rate per Contact Group. For each group (e.g., \"VIP\", \"Family\"), calculates: ");
                            // English counterpart of the bold formula block, inserted as raw HTML
                            // so the b tag takes effect. The 80% and 40% marks match the
                            // Portuguese text.
                            __builder5.AddMarkupContent(404, "<b>read messages ÷ sent messages × 100%</b>. Shows which groups actually open and read your messages. Values above 80% indicate high engagement; below 40% indicate low engagement and need to review strategy.");
                        }
                    }));
                    __builder4.CloseComponent();
                    __builder4.CloseElement();
                }));
                __builder3.CloseComponent();
            }));
            __builder2.CloseComponent();
        }));
        // Closes the five-card catalog stack. After this, only the final divider and the tip alert
        // remain, both at the top level of the page.
        __builder.CloseComponent();
        __builder.AddMarkupContent(405, "\n\n");
        // Third divider, separating the metric catalog from the closing tip, with the same margin
        // as the earlier two.
        __builder.OpenComponent<MudDivider>(406);
        __builder.AddComponentParameter(407, "Class", "my-4");
        __builder.CloseComponent();
        __builder.AddMarkupContent(408, "\n");
        // Filled info alert used as a visually prominent tip box. Severity sets its color and
        // default icon, and Variant.Filled gives it a solid background instead of an outlined one.
        __builder.OpenComponent<MudAlert>(409);
        __builder.AddComponentParameter(410, "Severity", Severity.Info);
        __builder.AddComponentParameter(411, "Variant", Variant.Filled);
        __builder.AddAttribute(412, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(__builder2 =>
        {
            // The tip groups metrics named in the catalog into three themed dashboards. If a
            // metric in the catalog is renamed, this text and the catalog entry need the same
            // change, since nothing links them.
            __builder2.AddContent(413, isPtBR ? "Dica: Crie dashboards temáticos. Um para monitorar entregabilidade (Enviadas, Entregues, Lidas, Taxa de Leitura), outro para analisar seu público (Contatos por Tag, Idade, Orientação), e outro para acompanhar campanhas (Mensagens por Agendamento, Engajamento por Grupo)." : "Tip: Create themed dashboards. One to monitor deliverability (Sent, Delivered, Read, Read Rate), another to analyze your audience (Contacts by Tag, Age, Orientation), and another to track campaigns (Messages by Schedule, Engagement by Group).");
        }));
        // Final close, pairing with the MudAlert opened above. With it, every Open call in the
        // method has a matching Close, and the top-level sequence ends at the alert's content.
        __builder.CloseComponent();
    }
}
