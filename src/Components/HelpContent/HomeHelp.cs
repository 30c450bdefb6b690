/*
 * Renders the help panel for the home dashboard as a hand-built Blazor render tree of MudBlazor
 * components. The text is Portuguese when the injected LanguageService reports "pt-BR" and English
 * otherwise. BuildRenderTree reads the language once, then lays out a title, a subtitle, a
 * divider-separated list of sections and a list of tips. Sections go through AddSection, which
 * wraps an SVG icon, a title and an HTML body in a MudPaper; tips go through AddTip. Both helpers
 * open a region so their inner sequence numbers can restart at zero. Plain strings become child
 * content through TextContent as encoded text, while section bodies are inserted as raw markup.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using SendMessageManagerFrontend.Services;

namespace SendMessageManagerFrontend.Components.HelpContent;

/// <summary>
/// Takes no parameters; its whole output depends on the current language and the fixed strings
/// below.
/// </summary>
public class HomeHelp : ComponentBase
{
    /// <summary>
    /// SVG inner markup passed unchanged as the Icon value of a MudIcon in AddSection; the three
    /// icon constants are never parsed or altered in this class.
    /// </summary>
    private const string StatisticsIcon = "<g><rect fill=\"none\" height=\"24\" width=\"24\"/></g><g><g><rect height=\"11\" width=\"4\" x=\"4\" y=\"9\"/><rect height=\"7\" width=\"4\" x=\"16\" y=\"13\"/><rect height=\"16\" width=\"4\" x=\"10\" y=\"4\"/></g></g>";
    private const string QuickActionsIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M7 2v11h3v9l7-12h-4l4-8z\"/>";
    private const string ChartIcon = "<g><rect fill=\"none\" height=\"24\" width=\"24\"/></g><g><g><g><path d=\"M11,5.08V2C6,2.5,2,6.81,2,12s4,9.5,9,10v-3.08c-3-0.48-6-3.4-6-6.92S8,5.56,11,5.08z M18.97,11H22c-0.47-5-4-8.53-9-9 v3.08C16,5.51,18.54,8,18.97,11z M13,18.92V22c5-0.47,8.53-4,9-9h-3.03C18.54,16,16,18.49,13,18.92z\"/></g></g></g>";

    /// <summary>
    /// Set by the framework's dependency injection before rendering. The null! initializer only
    /// silences the nullable warning, so using the component outside the Blazor renderer would
    /// leave it null and BuildRenderTree would throw.
    /// </summary>
    [Inject] private LanguageService LanguageService { get; set; } = null!;

    /// <summary>
    /// Sequence numbers are fixed literals rather than counters because the renderer matches frames
    /// by sequence when diffing. Within one builder they must stay unique and increasing; reusing
    /// or reordering them makes updates match the wrong frames.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        // Exact, case-sensitive comparison: "pt-BR" selects Portuguese, and any other value, such
        // as "pt" or "en-US", falls back to English. It is computed once so every lambda below
        // captures the same choice for this render.
        bool isPtBR = LanguageService.CurrentLanguage == "pt-BR";

        __builder.OpenComponent<MudText>(0);
        __builder.AddComponentParameter(1, "Typo", Typo.h5);
        __builder.AddComponentParameter(2, "Class", "mb-2");
        __builder.AddComponentParameter(3, "Style", "font-weight:700");
        // TextContent wraps the title in a fragment that adds it as encoded text, so markup
        // characters would appear literally.
        __builder.AddComponentParameter(4, "ChildContent", TextContent(isPtBR ? "Painel Principal (Home)" : "Home Dashboard"));
        __builder.CloseComponent();
        // A whitespace-only markup frame between siblings; it renders as spacing text between the
        // elements.
        __builder.AddMarkupContent(5, "\n");

        __builder.OpenComponent<MudText>(6);
        __builder.AddComponentParameter(7, "Color", Color.Secondary);
        __builder.AddComponentParameter(8, "Class", "mb-4");
        __builder.AddComponentParameter(9, "ChildContent", TextContent(isPtBR
            ? "Visão geral completa dos seus envios de mensagens via WhatsApp, estatísticas de consumo e acessos rápidos."
            : "Complete overview of your WhatsApp message sends, usage statistics, and quick access shortcuts."));
        __builder.CloseComponent();
        __builder.AddMarkupContent(10, "\n\n\n");

        // Dividers take only a spacing class and have no child content.
        __builder.OpenComponent<MudDivider>(11);
        __builder.AddComponentParameter(12, "Class", "my-4");
        __builder.CloseComponent();
        __builder.AddMarkupContent(13, "\n");

        __builder.OpenComponent<MudText>(14);
        __builder.AddComponentParameter(15, "Typo", Typo.h6);
        __builder.AddComponentParameter(16, "Style", "font-weight:600");
        __builder.AddComponentParameter(17, "ChildContent", TextContent(isPtBR ? "Seções do Painel" : "Dashboard Sections"));
        __builder.CloseComponent();
        __builder.AddMarkupContent(18, "\n\n");

        __builder.OpenComponent<MudStack>(19);
        __builder.AddComponentParameter(20, "Spacing", 3);
        __builder.AddComponentParameter(21, "Class", "mt-3");
        // This fragment runs when MudStack renders its content and gets its own builder, so
        // numbering restarts at 0. Even numbers go to the sections and odd numbers to the
        // whitespace between them.
        __builder.AddComponentParameter(22, "ChildContent", (RenderFragment)(sections =>
        {
            // Stat Cards
            AddSection(sections, 0, StatisticsIcon,
                isPtBR ? "Cartões de Estatísticas (KPIs)" : "Statistics Cards (KPIs)",
                isPtBR
                    ? "<p><b>Hoje:</b> Mensagens enviadas e lidas no dia atual, com volume de dados (bandwidth).</p>\n" +
                      "<p><b>7 dias:</b> Enviadas e lidas nos últimos 7 dias.</p>\n" +
                      "<p><b>Este Mês:</b> Total de envios e leituras no mês corrente.</p>\n" +
                      "<p><b>31 dias:</b> Enviadas e lidas nos últimos 31 dias.</p>\n" +
                      "<p><b>Contatos Totais:</b> Número de contatos cadastrados.</p>\n" +
                      "<p><b>Agendamentos Ativos:</b> Quantidade de agendamentos em execução.</p>\n" +
                      "<p><b>Grupos Totais:</b> Total de grupos do WhatsApp sincronizados.</p>\n" +
                      "<p><b>Agrupamentos:</b> Número de agrupamentos de contatos criados.</p>\n" +
                      "<p><b>Cota:</b> Barra de progresso mostrando o uso da sua franquia de mensagens. Inclui o nome do plano e muda de cor: verde (abaixo de 70%), amarelo (70-90%), vermelho (acima de 90%).</p>\n" +
                      "<p><b>Assinatura:</b> Dias restantes até o vencimento da assinatura. Verde: mais de 15 dias, Amarelo: 5-15 dias, Vermelho: menos de 5 dias.</p>"
                    : "<p><b>Today:</b> Messages sent and read for the current day, with bandwidth volume.</p>\n" +
                      "<p><b>7 Days:</b> Sent and read in the last 7 days.</p>\n" +
                      "<p><b>This Month:</b> Total sends and reads in the current month.</p>\n" +
                      "<p><b>31 Days:</b> Sent and read in the last 31 days.</p>\n" +
                      "<p><b>Total Contacts:</b> Number of registered contacts.</p>\n" +
                      "<p><b>Active Schedules:</b> Number of currently running schedules.</p>\n" +
                      "<p><b>Total Groups:</b> Total synced WhatsApp groups.</p>\n" +
                      "<p><b>Groupings:</b> Number of created contact groupings.</p>\n" +
                      "<p><b>Quota:</b> Progress bar showing your messaging plan usage. Includes plan name and color-coded: green (under 70%), yellow (70-90%), red (over 90%).</p>\n" +
                      "<p><b>Subscription:</b> Remaining days until subscription expires. Green: more than 15 days, Yellow: 5-15 days, Red: less than 5 days.</p>");
            sections.AddMarkupContent(1, "\n\n    ");

            // Quick Actions
            AddSection(sections, 2, QuickActionsIcon,
                isPtBR ? "Ações Rápidas" : "Quick Actions",
                isPtBR
                    ? "<p>4 botões grandes de atalho para as páginas principais:</p>\n" +
                      "<ul><li><b>WhatsApp</b> – conectar seu WhatsApp</li>\n" +
                      "<li><b>Contatos</b> – gerenciar lista de contatos</li>\n" +
                      "<li><b>Agendamentos</b> – configurar envios automáticos</li>\n" +
                      "<li><b>Mensagens</b> – histórico de mensagens enviadas</li></ul>"
                    : "<p>4 large shortcut buttons to main pages:</p>\n" +
                      "<ul><li><b>WhatsApp</b> – connect your WhatsApp</li>\n" +
                      "<li><b>Contacts</b> – manage contact list</li>\n" +
                      "<li><b>Schedules</b> – configure automatic sends</li>\n" +
                      "<li><b>Messages</b> – sent messages history</li></ul>");
            sections.AddMarkupContent(3, "\n\n    ");

            // Donut Chart
            AddSection(sections, 4, ChartIcon,
                isPtBR ? "Gráfico de Status das Mensagens" : "Message Status Chart",
                isPtBR
                    ? "<p>Gráfico de rosca (donut) exibindo a distribuição percentual das suas mensagens por status:</p>\n" +
                      "<ul><li><b>Pendente</b> – aguardando envio</li>\n" +
                      "<li><b>Enviada</b> – entregue ao WhatsApp</li>\n" +
                      "<li><b>Entregue</b> – chegou ao destinatário</li>\n" +
                      "<li><b>Lida</b> – visualizada pelo destinatário</li>\n" +
                      "<li><b>Falha</b> – não foi possível entregar</li></ul>\n" +
                      "<p>Passe o mouse sobre o gráfico para ver os percentuais exatos.</p>"
                    : "<p>Donut chart showing the percentage distribution of your messages by status:</p>\n" +
                      "<ul><li><b>Pending</b> – awaiting send</li>\n" +
                      "<li><b>Sent</b> – delivered to WhatsApp</li>\n" +
                      "<li><b>Delivered</b> – reached recipient</li>\n" +
                      "<li><b>Read</b> – viewed by recipient</li>\n" +
                      "<li><b>Failed</b> – could not deliver</li></ul>\n" +
                      "<p>Hover over the chart to see exact percentages.</p>");
        }));
        // Closes the sections stack. The outer sequence then resumes at 23, continuing past the 22
        // used for its ChildContent.
        __builder.CloseComponent();
        __builder.AddMarkupContent(23, "\n\n");

        __builder.OpenComponent<MudDivider>(24);
        __builder.AddComponentParameter(25, "Class", "my-4");
        __builder.CloseComponent();
        __builder.AddMarkupContent(26, "\n");

        __builder.OpenComponent<MudText>(27);
        __builder.AddComponentParameter(28, "Typo", Typo.h6);
        __builder.AddComponentParameter(29, "Style", "font-weight:600");
        __builder.AddComponentParameter(30, "ChildContent", TextContent(isPtBR ? "Dicas" : "Tips"));
        __builder.CloseComponent();
        __builder.AddMarkupContent(31, "\n");

        // A second stack with tighter spacing holds the tips. Its fragment numbers tips as 0, 2
        // and 4, and uses odd numbers for the whitespace.
        __builder.OpenComponent<MudStack>(32);
        __builder.AddComponentParameter(33, "Spacing", 1);
        __builder.AddComponentParameter(34, "Class", "mt-2");
        __builder.AddComponentParameter(35, "ChildContent", (RenderFragment)(tips =>
        {
            // AddTip routes the text through TextContent, so unlike section bodies these strings
            // are encoded and any tags would show literally.
            AddTip(tips, 0, isPtBR ? "Os números dos cartões são atualizados automaticamente via WebSocket (SignalR)." : "Card numbers update automatically via WebSocket (SignalR).");
            tips.AddMarkupContent(1, "\n    ");
            AddTip(tips, 2, isPtBR ? "Passe o mouse sobre qualquer número para ver uma descrição detalhada." : "Hover over any number to see a detailed description.");
            tips.AddMarkupContent(3, "\n    ");
            AddTip(tips, 4, isPtBR ? "Se a barra de cota estiver vermelha, considere fazer upgrade do seu plano para evitar bloqueios." : "If the quota bar is red, consider upgrading your plan to avoid blocks.");
        }));
        __builder.CloseComponent();
    }

    /// <summary>
    /// Returns a fragment that writes the string with AddContent, which encodes it as text.
    /// Sequence 0 is enough because each fragment renders into its own builder scope.
    /// </summary>
    private static RenderFragment TextContent(string text) => content => content.AddContent(0, text);

    /// <summary>
    /// Renders one tip as body2 MudText. The caller's sequence is spent on OpenRegion, and
    /// numbering inside the region restarts at 0. The helper can therefore be called several times
    /// on one builder with distinct outer numbers without clashing.
    /// </summary>
    private static void AddTip(RenderTreeBuilder builder, int sequence, string text)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudText>(0);
        builder.AddComponentParameter(1, "Typo", Typo.body2);
        builder.AddComponentParameter(2, "ChildContent", TextContent(text));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Builds a MudPaper card with a header row, holding the icon and a bold title, followed by a
    /// body2 text block with the body markup. The icon, title and bodyMarkup values are captured by
    /// the nested lambdas and read only when MudPaper and its children render. It uses one outer
    /// sequence through a region, so callers must pass distinct numbers, as the sections fragment
    /// does with 0, 2 and 4.
    /// </summary>
    private static void AddSection(RenderTreeBuilder builder, int sequence, string icon, string title, string bodyMarkup)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudPaper>(0);
        builder.AddComponentParameter(1, "Class", "pa-3");
        builder.AddComponentParameter(2, "Elevation", 1);
        builder.AddComponentParameter(3, "ChildContent", (RenderFragment)(paper =>
        {
            // The header is a horizontal MudStack with its items centred, so the icon and title
            // sit side by side.
            paper.OpenComponent<MudStack>(0);
            paper.AddComponentParameter(1, "Row", true);
            paper.AddComponentParameter(2, "Spacing", 2);
            paper.AddComponentParameter(3, "AlignItems", (AlignItems?)AlignItems.Center);
            paper.AddComponentParameter(4, "ChildContent", (RenderFragment)(header =>
            {
                header.OpenComponent<MudIcon>(0);
                // icon is SVG inner markup from the class constants, handed to MudIcon as-is.
                header.AddComponentParameter(1, "Icon", icon);
                header.AddComponentParameter(2, "Color", Color.Primary);
                header.CloseComponent();
                header.AddMarkupContent(3, "\n            ");
                header.OpenComponent<MudText>(4);
                header.AddComponentParameter(5, "Style", "font-weight:600");
                header.AddComponentParameter(6, "ChildContent", TextContent(title));
                header.CloseComponent();
            }));
            paper.CloseComponent();
            paper.AddMarkupContent(5, "\n        ");

            // The body text block is a sibling of the header stack inside the paper and continues
            // that fragment's numbering at 6.
            paper.OpenComponent<MudText>(6);
            paper.AddComponentParameter(7, "Class", "mt-1");
            paper.AddComponentParameter(8, "Typo", Typo.body2);
            paper.AddComponentParameter(9, "ChildContent", (RenderFragment)(body =>
            {
                // The div carries the pl-8 padding class, which indents the body relative to the
                // header row.
                body.OpenElement(0, "div");
                body.AddAttribute(1, "class", "pl-8");
                // AddMarkupContent inserts bodyMarkup as raw HTML without encoding, so the tags in
                // the section strings render as elements. It is the only place in the class where
                // text is not encoded.
                body.AddMarkupContent(2, bodyMarkup);
                body.CloseElement();
            }));
            paper.CloseComponent();
        }));
        // Closes the paper before the region; the closes must mirror the order of the opens for
        // the tree to nest correctly.
        builder.CloseComponent();
        builder.CloseRegion();
    }
}
