/*
 * Renders a help panel for an appointment calendar screen in Portuguese (Brazil) or English, using
 * MudBlazor components built directly through a RenderTreeBuilder. The single render method first
 * reads the current language into a flag. A local lookup then turns section keys into heading
 * text. The rest emits a title and subtitle, then five sections (navigation, creation, editing,
 * status colors, provider filter), each made of a divider, a heading and one elevated card, and
 * ends with an info alert. Short and long texts are plain encoded content, while the bulleted
 * lists and status paragraphs go in as raw markup; nothing is stored between renders besides the
 * injected service.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using SendMessageManagerFrontend.Services;

namespace SendMessageManagerFrontend.Components.HelpContent
{
    /// <summary>
    /// Derives from ComponentBase and overrides BuildRenderTree, so everything it shows comes from
    /// the builder calls below. It declares no parameters, so a parent can place it but cannot
    /// configure it.
    /// </summary>
    public class AppointmentsHelp : ComponentBase
    {
        /// <summary>
        /// Set by dependency injection before the first render, so the null! initializer only
        /// quiets the nullable warning. If LanguageService is not registered in the container,
        /// creating the component throws instead of rendering.
        /// </summary>
        [Inject] private LanguageService LanguageService { get; set; } = null!;

        /// <summary>
        /// Runs on every render and rebuilds the whole tree, which Blazor diffs against the
        /// previous tree by sequence number. The first argument of each builder call must therefore
        /// be a literal fixed to its place in the source, never computed at runtime. Here the
        /// numbers climb from 0 to 209 and none is reused across the nested fragments.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            // Exact, case-sensitive comparison: only the string pt-BR selects Portuguese, and
            // pt-br, pt, null or any other culture falls back to English. The flag is read once
            // here and captured by LT and by every content lambda below, so one render never mixes
            // languages. A language change appears only the next time this component renders.
            var isPtBR = LanguageService.CurrentLanguage == "pt-BR";

            // Local heading lookup that captures isPtBR. Each known key returns its Portuguese or
            // English text, and any other key hits the discard arm and comes back unchanged. For
            // example, LT("Title") gives Appointment Calendar in English, while a misspelled
            // LT("Titel") shows Titel on screen rather than failing.
            string LT(string key) => key switch
            {
                "Title" => isPtBR ? "Agenda de Atendimentos" : "Appointment Calendar",
                "Overview" => isPtBR ? "Visão Geral" : "Overview",
                "Navigation" => isPtBR ? "Navegação" : "Navigation",
                "Create" => isPtBR ? "Criar Atendimento" : "Create Appointment",
                "Edit" => isPtBR ? "Editar Atendimento" : "Edit Appointment",
                "Status" => isPtBR ? "Status e Indicadores" : "Status and Indicators",
                "Providers" => isPtBR ? "Prestadores" : "Providers",
                "Tip" => isPtBR ? "Dica" : "Tip",
                _ => key
            };

            // Page title as an h5 MudText. Parameters must be added after OpenComponent and before
            // any child content or CloseComponent, because the builder rejects attributes added
            // after child frames.
            __builder.OpenComponent<MudBlazor.MudText>(0);
            // Typo, Class and Style go through AddComponentParameter as named component
            // parameters. The Class values are MudBlazor spacing utilities, for example mb-2 for a
            // small bottom margin.
            __builder.AddComponentParameter(1, "Typo", MudBlazor.Typo.h5);
            __builder.AddComponentParameter(2, "Class", "mb-2");
            __builder.AddComponentParameter(3, "Style", "font-weight:700");
            // ChildContent needs the explicit RenderFragment cast because a lambda has no type of
            // its own and cannot become the object argument without it. The lambda runs when
            // MudText renders its content and gets its own builder, but its sequence number 5
            // still shares this method's single numbering.
            __builder.AddAttribute(4, "ChildContent", (RenderFragment)(__builder2 =>
            {
                __builder2.AddContent(5, LT("Title"));
            }));
            __builder.CloseComponent();
            // A whitespace text frame between sibling components. It renders as a text node, which
            // can add visible space between inline elements.
            __builder.AddMarkupContent(6, "\n");

            __builder.OpenComponent<MudBlazor.MudText>(7);
            __builder.AddComponentParameter(8, "Color", MudBlazor.Color.Secondary);
            __builder.AddComponentParameter(9, "Class", "mb-4");
            __builder.AddAttribute(10, "ChildContent", (RenderFragment)(__builder2 =>
            {
                // The subtitle picks its sentence inline from isPtBR instead of through LT, the
                // same approach used for every longer text in this method. AddContent encodes the
                // string, so it is shown as text rather than parsed as HTML.
                __builder2.AddContent(11, isPtBR
                    ? "Visualize e gerencie atendimentos em uma agenda semanal. Crie, edite e acompanhe o status de cada atendimento em tempo real."
                    : "View and manage appointments in a weekly calendar. Create, edit, and track the status of each appointment in real time.");
            }));
            __builder.CloseComponent();
            // The spacer before the first section is three newlines, one more than the two used
            // between later sections.
            __builder.AddMarkupContent(12, "\n\n\n");

            // Navigation
            __builder.OpenComponent<MudBlazor.MudDivider>(13);
            // Each section opens with a divider using vertical margin my-4, followed by an h6
            // heading taken from LT. The Create, Edit, Status and Providers sections repeat this
            // exact shape; only the icon, label and body change.
            __builder.AddComponentParameter(14, "Class", "my-4");
            __builder.CloseComponent();
            __builder.AddMarkupContent(15, "\n");
            __builder.OpenComponent<MudBlazor.MudText>(16);
            __builder.AddComponentParameter(17, "Typo", MudBlazor.Typo.h6);
            __builder.AddComponentParameter(18, "Style", "font-weight:600");
            __builder.AddAttribute(19, "ChildContent", (RenderFragment)(__builder2 =>
            {
                __builder2.AddContent(20, LT("Navigation"));
            }));
            __builder.CloseComponent();
            __builder.AddMarkupContent(21, "\n");
            // The outer stack holds a single card, and Spacing 3 sets the gap MudStack puts
            // between its children if more cards are added here.
            __builder.OpenComponent<MudBlazor.MudStack>(22);
            __builder.AddComponentParameter(23, "Spacing", 3);
            __builder.AddComponentParameter(24, "Class", "mt-3");
            __builder.AddAttribute(25, "ChildContent", (RenderFragment)(__builder2 =>
            {
                // The card layout starts with a row stack that sets the icon and bold label side
                // by side with vertical centering. Below it, the body text is indented by the pl-8
                // left padding and uses body2 typography.
                __builder2.OpenComponent<MudBlazor.MudPaper>(26);
                __builder2.AddComponentParameter(27, "Class", "pa-3");
                __builder2.AddComponentParameter(28, "Elevation", 1);
                __builder2.AddAttribute(29, "ChildContent", (RenderFragment)(__builder3 =>
                {
                    __builder3.OpenComponent<MudBlazor.MudStack>(30);
                    __builder3.AddComponentParameter(31, "Row", true);
                    __builder3.AddComponentParameter(32, "Spacing", 2);
                    __builder3.AddComponentParameter(33, "AlignItems", (MudBlazor.AlignItems?)MudBlazor.AlignItems.Center);
                    __builder3.AddAttribute(34, "ChildContent", (RenderFragment)(__builder4 =>
                    {
                        __builder4.OpenComponent<MudBlazor.MudIcon>(35);
                        // The icon constant comes from MudBlazor's Material icon set and is passed
                        // as its Icon parameter.
                        __builder4.AddComponentParameter(36, "Icon", MudBlazor.Icons.Material.Filled.ViewWeek);
                        __builder4.AddComponentParameter(37, "Color", MudBlazor.Color.Primary);
                        __builder4.CloseComponent();
                        // The newline and spaces between icon and label render as a whitespace
                        // text node inside the row, next to the gap set by Spacing 2.
                        __builder4.AddMarkupContent(38, "\n            ");
                        __builder4.OpenComponent<MudBlazor.MudText>(39);
                        __builder4.AddComponentParameter(40, "Style", "font-weight:600");
                        __builder4.AddAttribute(41, "ChildContent", (RenderFragment)(__builder5 =>
                        {
                            __builder5.AddContent(42, isPtBR ? "Calendário Semanal" : "Weekly Calendar");
                        }));
                        __builder4.CloseComponent();
                    }));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(43, "\n        ");
                    __builder3.OpenComponent<MudBlazor.MudText>(44);
                    __builder3.AddComponentParameter(45, "Class", "mt-1 pl-8");
                    __builder3.AddComponentParameter(46, "Typo", MudBlazor.Typo.body2);
                    __builder3.AddAttribute(47, "ChildContent", (RenderFragment)(__builder4 =>
                    {
                        // The language branch sits inside the fragment, with sequence 48 for
                        // Portuguese and 49 for English. Because the numbers differ, switching
                        // language between renders makes the diff remove one markup frame and
                        // insert the other instead of patching text. Keep each branch's numbers
                        // distinct when adding lines.
                        if (isPtBR)
                        {
                            // Raw HTML: ul, li and b become real elements, so the string must stay
                            // well-formed markup. The embedded newlines and spaces become
                            // whitespace inside the list, not line breaks on screen.
                            __builder4.AddMarkupContent(48, "<ul><li><b>Setas laterais:</b> Navegue entre semanas (anterior/próxima).</li>\n                    <li><b>Botão Hoje:</b> Retorna para a semana atual.</li>\n                    <li><b>Dia atual:</b> Destacado visualmente com fundo diferente.</li>\n                    <li><b>Dia não-trabalhado:</b> Dias fora do expediente do prestador aparecem com fundo listrado (se um prestador estiver filtrado).</li></ul>");
                        }
                        else
                        {
                            __builder4.AddMarkupContent(49, "<ul><li><b>Arrow buttons:</b> Navigate between weeks (previous/next).</li>\n                    <li><b>Today button:</b> Returns to the current week.</li>\n                    <li><b>Current day:</b> Visually highlighted with a different background.</li>\n                    <li><b>Non-working day:</b> Days outside the provider's working schedule appear with a striped background (when a provider is filtered).</li></ul>");
                        }
                    }));
                    __builder3.CloseComponent();
                }));
                __builder2.CloseComponent();
            }));
            __builder.CloseComponent();
            // A double-newline spacer between sections. Numbering continues from 50 so every frame
            // in the method keeps its own position.
            __builder.AddMarkupContent(50, "\n\n");

            // Create
            __builder.OpenComponent<MudBlazor.MudDivider>(51);
            __builder.AddComponentParameter(52, "Class", "my-4");
            __builder.CloseComponent();
            __builder.AddMarkupContent(53, "\n");
            // The Create section follows the same divider, heading and card layout, with sequence
            // numbers 51 through 87.
            __builder.OpenComponent<MudBlazor.MudText>(54);
            __builder.AddComponentParameter(55, "Typo", MudBlazor.Typo.h6);
            __builder.AddComponentParameter(56, "Style", "font-weight:600");
            __builder.AddAttribute(57, "ChildContent", (RenderFragment)(__builder2 =>
            {
                __builder2.AddContent(58, LT("Create"));
            }));
            __builder.CloseComponent();
            __builder.AddMarkupContent(59, "\n");
            __builder.OpenComponent<MudBlazor.MudStack>(60);
            __builder.AddComponentParameter(61, "Spacing", 3);
            __builder.AddComponentParameter(62, "Class", "mt-3");
            __builder.AddAttribute(63, "ChildContent", (RenderFragment)(__builder2 =>
            {
                __builder2.OpenComponent<MudBlazor.MudPaper>(64);
                __builder2.AddComponentParameter(65, "Class", "pa-3");
                __builder2.AddComponentParameter(66, "Elevation", 1);
                __builder2.AddAttribute(67, "ChildContent", (RenderFragment)(__builder3 =>
                {
                    __builder3.OpenComponent<MudBlazor.MudStack>(68);
                    __builder3.AddComponentParameter(69, "Row", true);
                    __builder3.AddComponentParameter(70, "Spacing", 2);
                    __builder3.AddComponentParameter(71, "AlignItems", (MudBlazor.AlignItems?)MudBlazor.AlignItems.Center);
                    __builder3.AddAttribute(72, "ChildContent", (RenderFragment)(__builder4 =>
                    {
                        __builder4.OpenComponent<MudBlazor.MudIcon>(73);
                        // Here the icon is the Add icon, while the other cards use ViewWeek, Edit,
                        // Info and FilterList.
                        __builder4.AddComponentParameter(74, "Icon", MudBlazor.Icons.Material.Filled.Add);
                        __builder4.AddComponentParameter(75, "Color", MudBlazor.Color.Primary);
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(76, "\n            ");
                        __builder4.OpenComponent<MudBlazor.MudText>(77);
                        __builder4.AddComponentParameter(78, "Style", "font-weight:600");
                        __builder4.AddAttribute(79, "ChildContent", (RenderFragment)(__builder5 =>
                        {
                            __builder5.AddContent(80, isPtBR ? "Novo Atendimento" : "New Appointment");
                        }));
                        __builder4.CloseComponent();
                    }));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(81, "\n        ");
                    __builder3.OpenComponent<MudBlazor.MudText>(82);
                    __builder3.AddComponentParameter(83, "Class", "mt-1 pl-8");
                    __builder3.AddComponentParameter(84, "Typo", MudBlazor.Typo.body2);
                    __builder3.AddAttribute(85, "ChildContent", (RenderFragment)(__builder4 =>
                    {
                        // This text goes through AddContent, so the escaped quotes around the
                        // button name appear as literal quote characters, and any tag typed into
                        // it would be shown as text rather than rendered. Both language versions
                        // describe the same two ways to open the creation dialog.
                        __builder4.AddContent(86, isPtBR
                            ? "Clique no botão \"Novo Atendimento\" para abrir o diálogo de criação. Preencha o prestador, cliente, data, horário e duração. Também é possível dar um duplo-clique em qualquer dia vazio da agenda para criar um atendimento diretamente naquela data."
                            : "Click the \"New Appointment\" button to open the creation dialog. Fill in the provider, client, date, time, and duration. You can also double-click any empty day on the calendar to create an appointment directly on that date.");
                    }));
                    __builder3.CloseComponent();
                }));
                __builder2.CloseComponent();
            }));
            __builder.CloseComponent();
            __builder.AddMarkupContent(87, "\n\n");

            // Edit
            __builder.OpenComponent<MudBlazor.MudDivider>(88);
            __builder.AddComponentParameter(89, "Class", "my-4");
            __builder.CloseComponent();
            __builder.AddMarkupContent(90, "\n");
            // The Edit section reuses the card layout with sequence numbers 88 through 124.
            __builder.OpenComponent<MudBlazor.MudText>(91);
            __builder.AddComponentParameter(92, "Typo", MudBlazor.Typo.h6);
            __builder.AddComponentParameter(93, "Style", "font-weight:600");
            __builder.AddAttribute(94, "ChildContent", (RenderFragment)(__builder2 =>
            {
                __builder2.AddContent(95, LT("Edit"));
            }));
            __builder.CloseComponent();
            __builder.AddMarkupContent(96, "\n");
            __builder.OpenComponent<MudBlazor.MudStack>(97);
            __builder.AddComponentParameter(98, "Spacing", 3);
            __builder.AddComponentParameter(99, "Class", "mt-3");
            __builder.AddAttribute(100, "ChildContent", (RenderFragment)(__builder2 =>
            {
                __builder2.OpenComponent<MudBlazor.MudPaper>(101);
                __builder2.AddComponentParameter(102, "Class", "pa-3");
                __builder2.AddComponentParameter(103, "Elevation", 1);
                __builder2.AddAttribute(104, "ChildContent", (RenderFragment)(__builder3 =>
                {
                    __builder3.OpenComponent<MudBlazor.MudStack>(105);
                    __builder3.AddComponentParameter(106, "Row", true);
                    __builder3.AddComponentParameter(107, "Spacing", 2);
                    __builder3.AddComponentParameter(108, "AlignItems", (MudBlazor.AlignItems?)MudBlazor.AlignItems.Center);
                    __builder3.AddAttribute(109, "ChildContent", (RenderFragment)(__builder4 =>
                    {
                        __builder4.OpenComponent<MudBlazor.MudIcon>(110);
                        __builder4.AddComponentParameter(111, "Icon", MudBlazor.Icons.Material.Filled.Edit);
                        __builder4.AddComponentParameter(112, "Color", MudBlazor.Color.Primary);
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(113, "\n            ");
                        __builder4.OpenComponent<MudBlazor.MudText>(114);
                        __builder4.AddComponentParameter(115, "Style", "font-weight:600");
                        __builder4.AddAttribute(116, "ChildContent", (RenderFragment)(__builder5 =>
                        {
                            __builder5.AddContent(117, isPtBR ? "Editar ou Visualizar" : "Edit or View");
                        }));
                        __builder4.CloseComponent();
                    }));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(118, "\n        ");
                    __builder3.OpenComponent<MudBlazor.MudText>(119);
                    __builder3.AddComponentParameter(120, "Class", "mt-1 pl-8");
                    __builder3.AddComponentParameter(121, "Typo", MudBlazor.Typo.body2);
                    __builder3.AddAttribute(122, "ChildContent", (RenderFragment)(__builder4 =>
                    {
                        // Encoded plain text with a single frame number, 123, shared by both
                        // languages. Because the frame keeps its position, a language switch only
                        // updates its text.
                        __builder4.AddContent(123, isPtBR
                            ? "Clique no card de um atendimento para abrir o diálogo de edição. Lá você pode alterar dados, mudar o status ou cancelar o atendimento."
                            : "Click on an appointment card to open the edit dialog. There you can change data, update status, or cancel the appointment.");
                    }));
                    __builder3.CloseComponent();
                }));
                __builder2.CloseComponent();
            }));
            __builder.CloseComponent();
            __builder.AddMarkupContent(124, "\n\n");

            // Status colors
            __builder.OpenComponent<MudBlazor.MudDivider>(125);
            __builder.AddComponentParameter(126, "Class", "my-4");
            __builder.CloseComponent();
            __builder.AddMarkupContent(127, "\n");
            // The Status section heading comes from LT("Status"), the longest heading the lookup
            // produces.
            __builder.OpenComponent<MudBlazor.MudText>(128);
            __builder.AddComponentParameter(129, "Typo", MudBlazor.Typo.h6);
            __builder.AddComponentParameter(130, "Style", "font-weight:600");
            __builder.AddAttribute(131, "ChildContent", (RenderFragment)(__builder2 =>
            {
                __builder2.AddContent(132, LT("Status"));
            }));
            __builder.CloseComponent();
            __builder.AddMarkupContent(133, "\n");
            __builder.OpenComponent<MudBlazor.MudStack>(134);
            __builder.AddComponentParameter(135, "Spacing", 3);
            __builder.AddComponentParameter(136, "Class", "mt-3");
            __builder.AddAttribute(137, "ChildContent", (RenderFragment)(__builder2 =>
            {
                __builder2.OpenComponent<MudBlazor.MudPaper>(138);
                __builder2.AddComponentParameter(139, "Class", "pa-3");
                __builder2.AddComponentParameter(140, "Elevation", 1);
                __builder2.AddAttribute(141, "ChildContent", (RenderFragment)(__builder3 =>
                {
                    __builder3.OpenComponent<MudBlazor.MudStack>(142);
                    __builder3.AddComponentParameter(143, "Row", true);
                    __builder3.AddComponentParameter(144, "Spacing", 2);
                    __builder3.AddComponentParameter(145, "AlignItems", (MudBlazor.AlignItems?)MudBlazor.AlignItems.Center);
                    __builder3.AddAttribute(146, "ChildContent", (RenderFragment)(__builder4 =>
                    {
                        __builder4.OpenComponent<MudBlazor.MudIcon>(147);
                        __builder4.AddComponentParameter(148, "Icon", MudBlazor.Icons.Material.Filled.Info);
                        __builder4.AddComponentParameter(149, "Color", MudBlazor.Color.Primary);
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(150, "\n            ");
                        __builder4.OpenComponent<MudBlazor.MudText>(151);
                        __builder4.AddComponentParameter(152, "Style", "font-weight:600");
                        __builder4.AddAttribute(153, "ChildContent", (RenderFragment)(__builder5 =>
                        {
                            __builder5.AddContent(154, isPtBR ? "Cores de Status" : "Status Colors");
                        }));
                        __builder4.CloseComponent();
                    }));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(155, "\n        ");
                    __builder3.OpenComponent<MudBlazor.MudText>(156);
                    __builder3.AddComponentParameter(157, "Class", "mt-1 pl-8");
                    __builder3.AddComponentParameter(158, "Typo", MudBlazor.Typo.body2);
                    __builder3.AddAttribute(159, "ChildContent", (RenderFragment)(__builder4 =>
                    {
                        // Each language emits three markup frames, 160 to 162 for Portuguese and
                        // 163 to 165 for English: an intro paragraph, the five-item color list and
                        // a note paragraph. The trailing newline and spaces inside the first two
                        // strings become whitespace between those blocks.
                        if (isPtBR)
                        {
                            __builder4.AddMarkupContent(160, "<p>Cada atendimento é exibido com uma cor de fundo que indica seu status:</p>\n                ");
                            // &mdash; is an HTML entity. It only works because this is raw markup.
                            // Passed through AddContent instead, it would appear literally.
                            __builder4.AddMarkupContent(161, "<ul><li><b>Confirmado:</b> Verde &mdash; cliente confirmou presença.</li>\n                    <li><b>Pendente:</b> Amarelo &mdash; aguardando confirmação do cliente.</li>\n                    <li><b>Cancelado:</b> Cinza riscado &mdash; atendimento cancelado.</li>\n                    <li><b>Realizado:</b> Azul &mdash; atendimento concluído.</li>\n                    <li><b>Não compareceu:</b> Vermelho &mdash; cliente faltou.</li></ul>\n                ");
                            // The escaped quotes in the C# string become real attribute quotes in
                            // the HTML, so class mt-2 is applied to the paragraph as a spacing
                            // class.
                            __builder4.AddMarkupContent(162, "<p class=\"mt-2\">Cards de atendimentos fora do horário de trabalho do prestador são exibidos com fundo listrado para alerta visual.</p>");
                        }
                        else
                        {
                            // The English branch mirrors the Portuguese one item for item and in
                            // the same order, so both languages list the same five statuses with
                            // the same colors. Edit both branches together.
                            __builder4.AddMarkupContent(163, "<p>Each appointment is shown with a background color indicating its status:</p>\n                ");
                            __builder4.AddMarkupContent(164, "<ul><li><b>Confirmed:</b> Green &mdash; client confirmed attendance.</li>\n                    <li><b>Pending:</b> Yellow &mdash; awaiting client confirmation.</li>\n                    <li><b>Cancelled:</b> Gray with strikethrough &mdash; appointment cancelled.</li>\n                    <li><b>Completed:</b> Blue &mdash; appointment finished.</li>\n                    <li><b>No-show:</b> Red &mdash; client did not attend.</li></ul>\n                ");
                            __builder4.AddMarkupContent(165, "<p class=\"mt-2\">Appointment cards outside the provider's working hours are shown with a striped background as a visual alert.</p>");
                        }
                    }));
                    __builder3.CloseComponent();
                }));
                __builder2.CloseComponent();
            }));
            __builder.CloseComponent();
            __builder.AddMarkupContent(166, "\n\n");

            // Providers
            __builder.OpenComponent<MudBlazor.MudDivider>(167);
            __builder.AddComponentParameter(168, "Class", "my-4");
            __builder.CloseComponent();
            __builder.AddMarkupContent(169, "\n");
            // The Providers section follows the same layout with sequence numbers 167 through 203.
            __builder.OpenComponent<MudBlazor.MudText>(170);
            __builder.AddComponentParameter(171, "Typo", MudBlazor.Typo.h6);
            __builder.AddComponentParameter(172, "Style", "font-weight:600");
            __builder.AddAttribute(173, "ChildContent", (RenderFragment)(__builder2 =>
            {
                __builder2.AddContent(174, LT("Providers"));
            }));
            __builder.CloseComponent();
            __builder.AddMarkupContent(175, "\n");
            __builder.OpenComponent<MudBlazor.MudStack>(176);
            __builder.AddComponentParameter(177, "Spacing", 3);
            __builder.AddComponentParameter(178, "Class", "mt-3");
            __builder.AddAttribute(179, "ChildContent", (RenderFragment)(__builder2 =>
            {
                __builder2.OpenComponent<MudBlazor.MudPaper>(180);
                __builder2.AddComponentParameter(181, "Class", "pa-3");
                __builder2.AddComponentParameter(182, "Elevation", 1);
                __builder2.AddAttribute(183, "ChildContent", (RenderFragment)(__builder3 =>
                {
                    __builder3.OpenComponent<MudBlazor.MudStack>(184);
                    __builder3.AddComponentParameter(185, "Row", true);
                    __builder3.AddComponentParameter(186, "Spacing", 2);
                    __builder3.AddComponentParameter(187, "AlignItems", (MudBlazor.AlignItems?)MudBlazor.AlignItems.Center);
                    __builder3.AddAttribute(188, "ChildContent", (RenderFragment)(__builder4 =>
                    {
                        __builder4.OpenComponent<MudBlazor.MudIcon>(189);
                        // The FilterList icon marks the provider filter card.
                        __builder4.AddComponentParameter(190, "Icon", MudBlazor.Icons.Material.Filled.FilterList);
                        __builder4.AddComponentParameter(191, "Color", MudBlazor.Color.Primary);
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(192, "\n            ");
                        __builder4.OpenComponent<MudBlazor.MudText>(193);
                        __builder4.AddComponentParameter(194, "Style", "font-weight:600");
                        __builder4.AddAttribute(195, "ChildContent", (RenderFragment)(__builder5 =>
                        {
                            __builder5.AddContent(196, isPtBR ? "Filtro por Prestador" : "Provider Filter");
                        }));
                        __builder4.CloseComponent();
                    }));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(197, "\n        ");
                    __builder3.OpenComponent<MudBlazor.MudText>(198);
                    __builder3.AddComponentParameter(199, "Class", "mt-1 pl-8");
                    __builder3.AddComponentParameter(200, "Typo", MudBlazor.Typo.body2);
                    __builder3.AddAttribute(201, "ChildContent", (RenderFragment)(__builder4 =>
                    {
                        // Encoded plain text like the Create and Edit bodies, under one frame
                        // number for both languages.
                        __builder4.AddContent(202, isPtBR
                            ? "Use o campo de autocomplete no topo da página para filtrar atendimentos por prestador. Ao selecionar um prestador, dias fora do horário de trabalho dele são destacados visualmente."
                            : "Use the autocomplete field at the top of the page to filter appointments by provider. When a provider is selected, days outside their working hours are visually highlighted.");
                    }));
                    __builder3.CloseComponent();
                }));
                __builder2.CloseComponent();
            }));
            __builder.CloseComponent();
            __builder.AddMarkupContent(203, "\n\n");

            // Tip
            __builder.OpenComponent<MudBlazor.MudAlert>(204);
            __builder.AddComponentParameter(205, "Severity", MudBlazor.Severity.Info);
            __builder.AddComponentParameter(206, "Variant", MudBlazor.Variant.Filled);
            __builder.AddComponentParameter(207, "Class", "mt-4");
            __builder.AddAttribute(208, "ChildContent", (RenderFragment)(__builder2 =>
            {
                // Plain encoded text whose Dica or Tip prefix is part of each language's sentence
                // rather than coming from LT.
                __builder2.AddContent(209, isPtBR
                    ? "Dica: a agenda atualiza automaticamente via SignalR quando novos atendimentos são criados ou alterados por outros usuários ou via WhatsApp."
                    : "Tip: the calendar updates automatically via SignalR when new appointments are created or changed by other users or via WhatsApp.");
            }));
            // Closes the alert. Every OpenComponent in this method has a matching CloseComponent
            // at the same builder level, and dropping one would leave the frame tree unbalanced.
            __builder.CloseComponent();
        }
    }
}
