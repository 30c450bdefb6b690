/*
 * Renders a bilingual help panel about batch monitoring, with its render tree built in code rather
 * than from Razor markup. All of the text is chosen during rendering from
 * LanguageService.CurrentLanguage: the exact value "pt-BR" selects Portuguese, and any other value
 * selects English. BuildRenderTree emits a title, an intro line, four heading and card-stack
 * sections, and a closing alert. It hands each section to RenderHeading and RenderCardStack, which
 * wrap their output in regions so that each helper can number its own frames from zero. Text and
 * Markup turn strings into child-content fragments for the MudBlazor components.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using SendMessageManagerFrontend.Services;

namespace SendMessageManagerFrontend.Components.HelpContent
{
    public class BatchesHelp : ComponentBase
    {
        /// <summary>
        /// SVG inner markup, the same kind of string as the MudBlazor Icons.Material constants, so
        /// RenderCardStack can pass either kind unchanged to MudIcon's Icon parameter.
        /// </summary>
        private const string HourglassIcon = "<g><rect fill=\"none\" height=\"24\" width=\"24\"/></g><g><path d=\"M18,22l-0.01-6L14,12l3.99-4.01L18,2H6v6l4,4l-4,3.99V22H18z M8,7.5V4h8v3.5l-4,4L8,7.5z\"/></g>";
        private const string GridIcon = "<g fill-rule=\"evenodd\"><path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M3 3v8h8V3H3zm6 6H5V5h4v4zm-6 4v8h8v-8H3zm6 6H5v-4h4v4zm4-16v8h8V3h-8zm6 6h-4V5h4v4zm-6 4v8h8v-8h-8zm6 6h-4v-4h4v4z\"/></g>";

        /// <summary>
        /// The framework injects this before rendering. The default! only silences the nullable
        /// warning, so if the component is built without dependency injection the property stays
        /// null and the first isPtBR read throws.
        /// </summary>
        [Inject] private LanguageService LanguageService { get; set; } = default!;

        /// <summary>
        /// This is evaluated again on every access, so each render uses the language current at
        /// that moment. The comparison is ordinal and case-sensitive, so a value such as "pt-br"
        /// falls through to English.
        /// </summary>
        private bool isPtBR => LanguageService.CurrentLanguage == "pt-BR";

        /// <summary>
        /// Maps a label key to its text for the current language. An unknown key is returned as is,
        /// so T("Foo") renders "Foo" instead of throwing. "Status" is the same in both languages.
        /// </summary>
        protected string T(string key)
        {
            return key switch
            {
                "Title" => isPtBR ? "Monitor de Batches" : "Batch Monitor",
                "Overview" => isPtBR ? "Visão Geral" : "Overview",
                "ActiveBatches" => isPtBR ? "Batches Ativos" : "Active Batches",
                "BatchLifecycle" => isPtBR ? "Ciclo de Vida do Batch" : "Batch Lifecycle",
                "Status" => "Status",
                "Progress" => isPtBR ? "Progresso" : "Progress",
                "NextBatch" => isPtBR ? "Próximo Batch" : "Next Batch",
                "History" => isPtBR ? "Histórico" : "History",
                "Chunking" => isPtBR ? "Divisão em Chunks" : "Chunking",
                "Controls" => isPtBR ? "Controles" : "Controls",
                "Tip" => isPtBR ? "Dica" : "Tip",
                _ => key
            };
        }

        /// <summary>
        /// Sequence numbers are literals that rise in source order, from 0 to 21. Blazor's diff
        /// matches frames by these numbers, so they must stay fixed for each call site and must not
        /// be computed. Numbers 9 to 16 go to helper calls that open a region, so the helpers' own
        /// numbers from 0 never clash with the numbers 0 to 8 and 17 to 21 used here.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudText>(0);
            builder.AddComponentParameter(1, "Typo", Typo.h5);
            builder.AddComponentParameter(2, "Class", "mb-2");
            builder.AddComponentParameter(3, "Style", "font-weight:700");
            // ChildContent expects a RenderFragment, so the title string is wrapped by Text rather
            // than passed directly.
            builder.AddAttribute(4, "ChildContent", Text(T("Title")));
            builder.CloseComponent();

            builder.OpenComponent<MudText>(5);
            builder.AddComponentParameter(6, "Color", Color.Secondary);
            builder.AddComponentParameter(7, "Class", "mb-4");
            builder.AddAttribute(8, "ChildContent", Text(isPtBR
                ? "Acompanhe o processamento de mensagens em lote pela fila de envio e pelo monitor de batches. Visualize o progresso de cada batch, identifique falhas e dispare ações administrativas."
                : "Monitor batch message processing through the send queue and batch monitor. View the progress of each batch, identify failures, and trigger administrative actions."));
            builder.CloseComponent();

            RenderHeading(builder, 9, T("Overview"));
            // Each tuple is (icon, icon colour, title, body). Thanks to params, a section can pass
            // any number of cards: this section passes two, and the Chunking and History sections
            // pass one each.
            RenderCardStack(builder, 10,
                (Icons.Material.Filled.Send, Color.Primary, isPtBR ? "O que é um Batch?" : "What is a Batch?",
                    Text(isPtBR
                        ? "Um batch é um lote de mensagens processado em sequência, com pausas humanas entre grupos. Cada broadcast agendado gera um ou mais batches. O sistema divide grandes volumes em chunks menores para evitar bloqueios do WhatsApp."
                        : "A batch is a batch of messages processed in sequence, with human-like pauses between groups. Each scheduled broadcast generates one or more batches. The system splits large volumes into smaller chunks to avoid WhatsApp blocks.")),
                (HourglassIcon, Color.Primary, isPtBR ? "Por que monitorar?" : "Why monitor?",
                    Text(isPtBR
                        ? "O monitor mostra em tempo real quantas mensagens foram enviadas, quantas falharam e quando o próximo chunk será processado. Você pode pausar, retomar ou cancelar batches em andamento."
                        : "The monitor shows in real time how many messages were sent, how many failed, and when the next chunk will be processed. You can pause, resume, or cancel in-progress batches.")));

            RenderHeading(builder, 11, T("ActiveBatches"));
            RenderCardStack(builder, 12,
                (Icons.Material.Filled.PlayArrow, Color.Success, isPtBR ? "Status do Batch" : "Batch Status",
                    Markup(isPtBR
                        ? "<ul><li><b>Em Execução:</b> processando mensagens ativamente.</li>\n                    <li><b>Pausado:</b> interrompido manualmente ou por falha crítica.</li>\n                    <li><b>Aguardando:</b> próximo chunk agendado.</li>\n                    <li><b>Concluído:</b> todos os destinatários processados.</li>\n                    <li><b>Falhou:</b> terminou com erros definitivos.</li></ul>"
                        : "<ul><li><b>Running:</b> actively processing messages.</li>\n                    <li><b>Paused:</b> stopped manually or by critical failure.</li>\n                    <li><b>Awaiting:</b> next chunk scheduled.</li>\n                    <li><b>Completed:</b> all recipients processed.</li>\n                    <li><b>Failed:</b> finished with definitive errors.</li></ul>")),
                (Icons.Material.Filled.Timeline, Color.Primary, T("Progress"),
                    Text(isPtBR
                        ? "A barra de progresso mostra a porcentagem concluída. As colunas 'Enviadas' e 'Falhas' mostram o total absoluto. Use esses números para entender se a campanha está saudável."
                        : "The progress bar shows the percentage completed. The 'Sent' and 'Failures' columns show the absolute total. Use these numbers to understand whether the campaign is healthy.")));

            RenderHeading(builder, 13, T("Chunking"));
            RenderCardStack(builder, 14,
                (GridIcon, Color.Primary, isPtBR ? "Divisão Automática" : "Automatic Splitting",
                    Text(isPtBR
                        ? "Campanhas grandes são divididas em chunks menores automaticamente. Cada chunk respeita pausas humanas e limites de envio. O campo 'Próximo Batch' mostra quando o próximo chunk será executado."
                        : "Large campaigns are automatically split into smaller chunks. Each chunk respects human pauses and sending limits. The 'Next Batch' field shows when the next chunk will be executed.")));

            RenderHeading(builder, 15, T("History"));
            RenderCardStack(builder, 16,
                (Icons.Material.Filled.History, Color.Primary, isPtBR ? "Histórico de Batches" : "Batch History",
                    Text(isPtBR
                        ? "A aba de histórico mostra batches já concluídos. Você pode ver o resultado final, número de destinatários, taxa de sucesso e duração. Use filtros para encontrar campanhas específicas."
                        : "The history tab shows already completed batches. You can see the final result, number of recipients, success rate and duration. Use filters to find specific campaigns.")));

            // The closing alert continues the top-level numbering at 17, after the last region
            // number, 16.
            builder.OpenComponent<MudAlert>(17);
            builder.AddComponentParameter(18, "Severity", Severity.Info);
            builder.AddComponentParameter(19, "Variant", Variant.Filled);
            builder.AddComponentParameter(20, "Class", "mt-4");
            builder.AddAttribute(21, "ChildContent", Text(isPtBR
                ? "Dica: grandes campanhas com milhares de destinatários podem levar horas. Mantenha o monitor aberto para acompanhar o progresso e intervir se necessário."
                : "Tip: large campaigns with thousands of recipients can take hours. Keep the monitor open to follow progress and intervene if needed."));
            builder.CloseComponent();
        }

        /// <summary>
        /// The fragment uses sequence 0 because it builds its own frame list inside the parent's
        /// child content. AddContent HTML-encodes the string.
        /// </summary>
        private static RenderFragment Text(string text) => b => b.AddContent(0, text);

        /// <summary>
        /// AddMarkupContent inserts the string as raw HTML without encoding, so callers must pass
        /// only fixed markup like the status list above.
        /// </summary>
        private static RenderFragment Markup(string markup) => b => b.AddMarkupContent(0, markup);

        /// <summary>
        /// Draws a divider followed by an h6 title. Inside the region the divider uses 0 and 1 and
        /// the text uses 2 to 5, whichever outer sequence the caller passes (9, 11, 13 or 15).
        /// </summary>
        private static void RenderHeading(RenderTreeBuilder builder, int sequence, string title)
        {
            builder.OpenRegion(sequence);

            builder.OpenComponent<MudDivider>(0);
            builder.AddComponentParameter(1, "Class", "my-4");
            builder.CloseComponent();

            builder.OpenComponent<MudText>(2);
            builder.AddComponentParameter(3, "Typo", Typo.h6);
            builder.AddComponentParameter(4, "Style", "font-weight:600");
            builder.AddAttribute(5, "ChildContent", Text(title));
            builder.CloseComponent();

            builder.CloseRegion();
        }

        /// <summary>
        /// Builds a vertical stack with one paper card per tuple, in the order given. The lambda
        /// captures cards and loops over them only when MudStack renders its child content, not
        /// during this call. An empty array yields an empty stack.
        /// </summary>
        private static void RenderCardStack(RenderTreeBuilder builder, int sequence, params (string Icon, Color IconColor, string Title, RenderFragment Body)[] cards)
        {
            builder.OpenRegion(sequence);

            builder.OpenComponent<MudStack>(0);
            builder.AddComponentParameter(1, "Spacing", 3);
            builder.AddComponentParameter(2, "Class", "mt-3");
            builder.AddAttribute(3, "ChildContent", (RenderFragment)(stack =>
            {
                // Every loop pass emits the same sequence numbers, as a Razor foreach would, so
                // the diff matches cards by their position among siblings.
                foreach (var card in cards)
                {
                    stack.OpenComponent<MudPaper>(0);
                    stack.AddComponentParameter(1, "Class", "pa-3");
                    stack.AddComponentParameter(2, "Elevation", 1);
                    stack.AddAttribute(3, "ChildContent", (RenderFragment)(paper =>
                    {
                        paper.OpenComponent<MudStack>(0);
                        paper.AddComponentParameter(1, "Row", true);
                        paper.AddComponentParameter(2, "Spacing", 2);
                        paper.AddComponentParameter(3, "AlignItems", (AlignItems?)AlignItems.Center);
                        // Inside the row fragment, the icon takes numbers 0 to 2 and the title
                        // continues at 3 to 5.
                        paper.AddAttribute(4, "ChildContent", (RenderFragment)(row =>
                        {
                            row.OpenComponent<MudIcon>(0);
                            row.AddComponentParameter(1, "Icon", card.Icon);
                            row.AddComponentParameter(2, "Color", card.IconColor);
                            row.CloseComponent();

                            row.OpenComponent<MudText>(3);
                            row.AddComponentParameter(4, "Style", "font-weight:600");
                            row.AddAttribute(5, "ChildContent", Text(card.Title));
                            row.CloseComponent();
                        }));
                        paper.CloseComponent();

                        // The body text continues the paper fragment's numbering at 5, after the
                        // inner row stack's 0 to 4. It sits below the icon row, not inside it.
                        paper.OpenComponent<MudText>(5);
                        paper.AddComponentParameter(6, "Class", "mt-1 pl-8");
                        paper.AddComponentParameter(7, "Typo", Typo.body2);
                        // The body fragment is passed through as given, so whether its content is
                        // encoded was already decided by the caller's choice of Text or Markup.
                        paper.AddAttribute(8, "ChildContent", card.Body);
                        paper.CloseComponent();
                    }));
                    stack.CloseComponent();
                }
            }));
            builder.CloseComponent();

            builder.CloseRegion();
        }
    }
}
