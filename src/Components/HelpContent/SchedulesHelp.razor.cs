/*
 * Renders the in-app help panel for the message-schedule pages as a tree of MudBlazor components,
 * in Brazilian Portuguese or English depending on the injected language service. The render method
 * reads the language once, stores the answer in a local flag, and every nested content fragment
 * uses that captured flag to pick between two hard-coded text variants. The sections are: page
 * organization, five numbered creation steps, actions on existing schedules, the Push tab, and a
 * closing tip, with dividers between them. There are no parameters, events or mutable fields, so
 * the output depends only on the language value read at render time.
 */
using Microsoft.AspNetCore.Components;
using SendMessageManagerFrontend.Services;

namespace SendMessageManagerFrontend.Components.HelpContent;

/// <summary>
/// A parameterless component whose whole output comes from the BuildRenderTree override below. It
/// keeps no state of its own and does not subscribe to language changes. A new language shows up
/// only when something else causes this component to render again.
/// </summary>
public class SchedulesHelp : ComponentBase
{
    /// <summary>
    /// Blazor sets [Inject] properties after construction and before the first render, so
    /// BuildRenderTree can read it without a null check; the null! initializer only silences the
    /// nullable warning. If no LanguageService is registered in the container, the component cannot
    /// be created at all. Only CurrentLanguage is read from it.
    /// </summary>
    [Inject] private LanguageService LanguageService { get; set; } = null!;

    /// <summary>
    /// Called by the framework on every render to emit frames in order. Each OpenComponent or
    /// OpenElement must be matched by a Close in the same fragment, and attributes must follow an
    /// Open directly, before any child content. The diff matches frames between renders by their
    /// sequence numbers, so these stay fixed literals that rise in source order, from 0 up to 426.
    /// Renumbering, or computing them, makes the diff pair the wrong frames.
    /// </summary>
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        // This is an ordinal, case-sensitive string comparison, so only the exact value "pt-BR"
        // selects Portuguese. "pt-br", "pt", "en-US", an empty string or null all fall through to
        // English. Every fragment lambda below captures this local, and those lambdas may run
        // after this method has returned, when child components render. Capturing one value keeps
        // all sections in the same language within a single render.
        var isPtBR = LanguageService.CurrentLanguage == "pt-BR";

        // Top-level h5 title. AddContent with a string writes an encoded text frame, so the title
        // is shown exactly as written, with no HTML interpretation.
        __builder.OpenComponent<MudBlazor.MudText>(0);
        __builder.AddAttribute(1, "Typo", MudBlazor.Typo.h5);
        __builder.AddAttribute(2, "Class", "mb-2");
        __builder.AddAttribute(3, "Style", "font-weight:700");
        // ChildContent is passed as a RenderFragment lambda. MudText invokes it with its own
        // builder, here __builder2, so child frames must be written to that parameter and not to
        // the outer __builder. The sequence number 5 inside the lambda still continues the outer
        // numbering.
        __builder.AddAttribute(4, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => { __builder2.AddContent(5, isPtBR ? "Agendamentos de Mensagens" : "Message Schedules"); }));
        __builder.CloseComponent();
        // Text frames that hold only line breaks reproduce the whitespace between components. They
        // add no elements of their own, but they do use sequence numbers.
        __builder.AddMarkupContent(6, "\n");
        // Subtitle line under the title, drawn with the theme's Secondary color and a bottom
        // margin before the first divider.
        __builder.OpenComponent<MudBlazor.MudText>(7);
        __builder.AddAttribute(8, "Color", MudBlazor.Color.Secondary);
        __builder.AddAttribute(9, "Class", "mb-4");
        // Both ternary results share sequence 11, so switching language updates the same text
        // frame in place instead of replacing it.
        __builder.AddAttribute(10, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => { __builder2.AddContent(11, isPtBR
                ? "Configure envios automáticos de mensagens para seus contatos, grupos e agrupamentos em horários programados."
                : "Configure automatic message sends to your contacts, groups, and groupings on scheduled times."); }));
        __builder.CloseComponent();
        __builder.AddMarkupContent(12, "\n\n\n");
        // Horizontal separator with vertical margin. The same divider appears before each of the
        // following section headings and before the closing alert, five times in total.
        __builder.OpenComponent<MudBlazor.MudDivider>(13);
        __builder.AddAttribute(14, "Class", "my-4");
        __builder.CloseComponent();
        __builder.AddMarkupContent(15, "\n");
        // Section heading pattern used by every section below: an h6 MudText at font-weight 600,
        // filled through a one-line fragment with the localized title.
        __builder.OpenComponent<MudBlazor.MudText>(16);
        __builder.AddAttribute(17, "Typo", MudBlazor.Typo.h6);
        __builder.AddAttribute(18, "Style", "font-weight:600");
        __builder.AddAttribute(19, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => { __builder2.AddContent(20, isPtBR ? "Organização das Páginas" : "Page Organization"); }));
        __builder.CloseComponent();
        __builder.AddMarkupContent(21, "\n");
        // Vertical stack with Spacing 3. Here it wraps a single paper card, so the spacing only
        // matters if more cards are added beside it.
        __builder.OpenComponent<MudBlazor.MudStack>(22);
        __builder.AddAttribute(23, "Spacing", 3);
        __builder.AddAttribute(24, "Class", "mt-3");
        __builder.AddAttribute(25, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
        {
            // Card styling repeated for every boxed block in this help: padding pa-3 and elevation
            // 1.
            __builder2.OpenComponent<MudBlazor.MudPaper>(26);
            __builder2.AddAttribute(27, "Class", "pa-3");
            __builder2.AddAttribute(28, "Elevation", 1);
            __builder2.AddAttribute(29, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
            {
                __builder3.OpenComponent<MudBlazor.MudText>(30);
                __builder3.AddAttribute(31, "Typo", MudBlazor.Typo.body2);
                __builder3.AddAttribute(32, "Class", "pl-2");
                // The Portuguese branch uses sequences 34–36 and the English branch uses 37–39.
                // Because the numbers differ, a language switch is seen by the diff as removing
                // one set of frames and inserting the other.
                __builder3.AddAttribute(33, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                {
                    if (isPtBR)
                    {
                        // AddMarkupContent inserts the string as raw HTML without encoding, so the
                        // <p>, <ul>, <li> and <b> tags become real elements. The count "4" and the
                        // four list items are plain literals, so a change to the page list must be
                        // made by hand in both branches so they stay in agreement.
                        __builder4.AddMarkupContent(34, "<p>O módulo de agendamentos está organizado em 4 páginas:</p>\n                ");
                        // The newline-and-spaces runs inside these strings are whitespace inside
                        // the markup and come from the source layout, not from content.
                        __builder4.AddMarkupContent(35, "<ul><li><b>Meus Agendamentos (esta página):</b> Crie e gerencie agendamentos de mensagens com as abas \"Meus Agendamentos\" e \"Push\".</li>\n                    <li><b>Configuração de Atendimento:</b> Lembretes, palavras-chave de confirmação/cancelamento, self-booking e preferências de exibição.</li>\n                    <li><b>Agenda:</b> Calendário semanal de atendimentos com status, prestadores e criação rápida.</li>\n                    <li><b>Prestadores de Serviço:</b> Cadastro de profissionais com horários de trabalho e especialidades.</li></ul>\n                ");
                        __builder4.AddMarkupContent(36, "<p class=\"mt-2\">Cada página tem seu próprio botão de ajuda (<b>?</b>) com informações detalhadas.</p>");
                    }
                    else
                    {
                        // English counterpart of the three Portuguese frames above, in the same
                        // order: intro paragraph, four-item list, and closing note about the
                        // per-page help button.
                        __builder4.AddMarkupContent(37, "<p>The scheduling module is organized across 4 pages:</p>\n                ");
                        __builder4.AddMarkupContent(38, "<ul><li><b>My Schedules (this page):</b> Create and manage message schedules with \"My Schedules\" and \"Push\" tabs.</li>\n                    <li><b>Care Configuration:</b> Reminders, confirmation/cancellation keywords, self-booking, and display preferences.</li>\n                    <li><b>Appointments:</b> Weekly appointment calendar with status, providers, and quick creation.</li>\n                    <li><b>Service Providers:</b> Professional registration with working hours and specialties.</li></ul>\n                ");
                        __builder4.AddMarkupContent(39, "<p class=\"mt-2\">Each page has its own help button (<b>?</b>) with detailed information.</p>");
                    }
                }));
                __builder3.CloseComponent();
            }));
            __builder2.CloseComponent();
        }));
        __builder.CloseComponent();
        __builder.AddMarkupContent(40, "\n\n");
        // Divider that closes the page-organization section.
        __builder.OpenComponent<MudBlazor.MudDivider>(41);
        __builder.AddAttribute(42, "Class", "my-4");
        __builder.CloseComponent();
        __builder.AddMarkupContent(43, "\n");
        // Heading for the creation walkthrough. The stack that follows holds five numbered cards,
        // each built the same way: a row with a numbered avatar and a bold title, then an indented
        // description.
        __builder.OpenComponent<MudBlazor.MudText>(44);
        __builder.AddAttribute(45, "Typo", MudBlazor.Typo.h6);
        __builder.AddAttribute(46, "Style", "font-weight:600");
        __builder.AddAttribute(47, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => { __builder2.AddContent(48, isPtBR ? "Criar um Agendamento" : "Create a Schedule"); }));
        __builder.CloseComponent();
        __builder.AddMarkupContent(49, "\n\n");
        // Holds the five step cards with Spacing 3. The cards appear in the order they are
        // emitted, so moving a card means moving its whole Open and Close block along with its
        // sequence range.
        __builder.OpenComponent<MudBlazor.MudStack>(50);
        __builder.AddAttribute(51, "Spacing", 3);
        __builder.AddAttribute(52, "Class", "mt-3");
        __builder.AddAttribute(53, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
        {
            __builder2.OpenComponent<MudBlazor.MudPaper>(54);
            __builder2.AddAttribute(55, "Class", "pa-3");
            __builder2.AddAttribute(56, "Elevation", 1);
            __builder2.AddAttribute(57, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
            {
                // A horizontal row, centered on the cross axis, so the round number badge and the
                // step title line up vertically.
                __builder3.OpenComponent<MudBlazor.MudStack>(58);
                __builder3.AddAttribute(59, "Row", true);
                __builder3.AddAttribute(60, "Spacing", 2);
                __builder3.AddAttribute(61, "AlignItems", MudBlazor.AlignItems.Center);
                __builder3.AddAttribute(62, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                {
                    // Small filled avatar in the Primary color, used as the step badge. The digit
                    // is a literal string, so inserting or removing a step means renumbering the
                    // later badges "2" through "5" by hand.
                    __builder4.OpenComponent<MudBlazor.MudAvatar>(63);
                    __builder4.AddAttribute(64, "Color", MudBlazor.Color.Primary);
                    __builder4.AddAttribute(65, "Variant", MudBlazor.Variant.Filled);
                    __builder4.AddAttribute(66, "Size", MudBlazor.Size.Small);
                    __builder4.AddAttribute(67, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => { __builder5.AddContent(68, "1"); }));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(69, "\n            ");
                    __builder4.OpenComponent<MudBlazor.MudText>(70);
                    __builder4.AddAttribute(71, "Style", "font-weight:600");
                    // Escaped quotes put the button label inside literal double quotes in the
                    // rendered text. The label has to match the button on the page, which is
                    // defined elsewhere.
                    __builder4.AddAttribute(72, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => { __builder5.AddContent(73, isPtBR ? "Clique em \"Novo Agendamento\"" : "Click \"New Schedule\""); }));
                    __builder4.CloseComponent();
                }));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(74, "\n        ");
                __builder3.OpenComponent<MudBlazor.MudText>(75);
                // The description sits below the badge row. The left padding pl-10 indents it so
                // it lines up under the title rather than under the badge.
                __builder3.AddAttribute(76, "Class", "mt-1 pl-10");
                __builder3.AddAttribute(77, "Typo", MudBlazor.Typo.body2);
                __builder3.AddAttribute(78, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => { __builder4.AddContent(79, isPtBR ? "Uma janela de configuração será aberta com todas as opções." : "A configuration dialog will open with all options."); }));
                __builder3.CloseComponent();
            }));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(80, "\n\n    ");
            // Step 2 card, the same structure as step 1, with sequences 81 through 107.
            __builder2.OpenComponent<MudBlazor.MudPaper>(81);
            __builder2.AddAttribute(82, "Class", "pa-3");
            __builder2.AddAttribute(83, "Elevation", 1);
            __builder2.AddAttribute(84, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
            {
                __builder3.OpenComponent<MudBlazor.MudStack>(85);
                __builder3.AddAttribute(86, "Row", true);
                __builder3.AddAttribute(87, "Spacing", 2);
                __builder3.AddAttribute(88, "AlignItems", MudBlazor.AlignItems.Center);
                __builder3.AddAttribute(89, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                {
                    __builder4.OpenComponent<MudBlazor.MudAvatar>(90);
                    __builder4.AddAttribute(91, "Color", MudBlazor.Color.Primary);
                    __builder4.AddAttribute(92, "Variant", MudBlazor.Variant.Filled);
                    __builder4.AddAttribute(93, "Size", MudBlazor.Size.Small);
                    __builder4.AddAttribute(94, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => { __builder5.AddContent(95, "2"); }));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(96, "\n            ");
                    __builder4.OpenComponent<MudBlazor.MudText>(97);
                    __builder4.AddAttribute(98, "Style", "font-weight:600");
                    __builder4.AddAttribute(99, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => { __builder5.AddContent(100, isPtBR ? "Escolha o Tipo de Agendamento" : "Choose Schedule Type"); }));
                    __builder4.CloseComponent();
                }));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(101, "\n        ");
                __builder3.OpenComponent<MudBlazor.MudText>(102);
                __builder3.AddAttribute(103, "Class", "mt-1 pl-10");
                __builder3.AddAttribute(104, "Typo", MudBlazor.Typo.body2);
                // The description here is a bulleted list, so it uses a markup branch instead of a
                // ternary text. Each language is a single raw HTML frame holding the three
                // schedule types.
                __builder3.AddAttribute(105, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                {
                    if (isPtBR)
                    {
                        // The three types (fixed time, interval, push) are listed in the same
                        // order in both languages. Keep the order matched if one of them changes.
                        __builder4.AddMarkupContent(106, "<ul><li><b>Horário Fixo:</b> Envia a mensagem em um horário específico todos os dias.</li>\n                    <li><b>Intervalo:</b> Envia a cada X minutos/horas.</li>\n                    <li><b>Push (Disparo Manual):</b> Envia quando você disparar manualmente ou por palavra-chave.</li></ul>");
                    }
                    else
                    {
                        __builder4.AddMarkupContent(107, "<ul><li><b>Fixed Time:</b> Sends the message at a specific time every day.</li>\n                    <li><b>Interval:</b> Sends every X minutes/hours.</li>\n                    <li><b>Push (Manual Trigger):</b> Sends when you manually trigger or by keyword.</li></ul>");
                    }
                }));
                __builder3.CloseComponent();
            }));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(108, "\n\n    ");
            // Step 3 card, covering message content, with sequences 109 through 159.
            __builder2.OpenComponent<MudBlazor.MudPaper>(109);
            __builder2.AddAttribute(110, "Class", "pa-3");
            __builder2.AddAttribute(111, "Elevation", 1);
            __builder2.AddAttribute(112, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
            {
                __builder3.OpenComponent<MudBlazor.MudStack>(113);
                __builder3.AddAttribute(114, "Row", true);
                __builder3.AddAttribute(115, "Spacing", 2);
                __builder3.AddAttribute(116, "AlignItems", MudBlazor.AlignItems.Center);
                __builder3.AddAttribute(117, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                {
                    __builder4.OpenComponent<MudBlazor.MudAvatar>(118);
                    __builder4.AddAttribute(119, "Color", MudBlazor.Color.Primary);
                    __builder4.AddAttribute(120, "Variant", MudBlazor.Variant.Filled);
                    __builder4.AddAttribute(121, "Size", MudBlazor.Size.Small);
                    __builder4.AddAttribute(122, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => { __builder5.AddContent(123, "3"); }));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(124, "\n            ");
                    __builder4.OpenComponent<MudBlazor.MudText>(125);
                    __builder4.AddAttribute(126, "Style", "font-weight:600");
                    __builder4.AddAttribute(127, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => { __builder5.AddContent(128, isPtBR ? "Configure o Conteúdo da Mensagem" : "Configure Message Content"); }));
                    __builder4.CloseComponent();
                }));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(129, "\n        ");
                __builder3.OpenComponent<MudBlazor.MudText>(130);
                __builder3.AddAttribute(131, "Class", "mt-1 pl-10");
                __builder3.AddAttribute(132, "Typo", MudBlazor.Typo.body2);
                // Unlike the other descriptions, this one builds its list with OpenElement and
                // CloseElement. That lets the placeholder names be written as separate encoded
                // text frames between raw markup pieces.
                __builder3.AddAttribute(133, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                {
                    if (isPtBR)
                    {
                        // The ul opens at 134 and the first li at 135. CloseElement at 206 closes
                        // that li, and the one at 211 closes the ul. The three later li items are
                        // raw markup written while the ul is still open, so they land inside it.
                        // Dropping either CloseElement would leave the tree unbalanced.
                        __builder4.OpenElement(134, "ul");
                        __builder4.OpenElement(135, "li");
                        __builder4.AddMarkupContent(136, "<b>Texto:</b> Escreva a mensagem. Use variáveis como ");
                        // These are ordinary C# literals, not interpolated strings, so the braces
                        // reach the page unchanged. AddContent encodes them as text.
                        __builder4.AddContent(137, "{nome}");
                        __builder4.AddContent(138, ", ");
                        __builder4.AddContent(139, "{telefone}");
                        __builder4.AddContent(140, ", ");
                        __builder4.AddContent(141, "{data}");
                        // In the Portuguese branch this sentence tail goes through
                        // AddMarkupContent, so it is parsed as HTML. The English tail at 223 uses
                        // AddContent, so any tag added there would appear as literal characters
                        // instead.
                        __builder4.AddMarkupContent(142, " para personalizar cada envio. Clique no ícone de ajuda ao lado do campo para ver todas as variáveis disponíveis.");
                        __builder4.CloseElement();
                        __builder4.AddMarkupContent(143, "\n                    ");
                        __builder4.AddMarkupContent(144, "<li><b>Mídia:</b> Você pode enviar imagem, vídeo ou arquivo como anexo.</li>\n                    ");
                        __builder4.AddMarkupContent(145, "<li><b>Link:</b> Envie um link com preview.</li>\n                    ");
                        // The asterisks, underscores and tildes carry no meaning in HTML, so they
                        // show up on the page as the typed characters that illustrate the
                        // messaging app's syntax.
                        __builder4.AddMarkupContent(146, "<li><b>WhatsApp Format Help:</b> Use o ícone <b>W</b> para ver opções de formatação: *negrito*, _itálico_, ~rasurado~, etc.</li>");
                        __builder4.CloseElement();
                    }
                    else
                    {
                        // English branch with the same element structure, using sequences 147–159.
                        // The ul and li open and close at the same points as in the Portuguese
                        // branch above.
                        __builder4.OpenElement(147, "ul");
                        __builder4.OpenElement(148, "li");
                        __builder4.AddMarkupContent(149, "<b>Text:</b> Write the message. Use variables like ");
                        __builder4.AddContent(150, "{nome}");
                        __builder4.AddContent(151, ", ");
                        __builder4.AddContent(152, "{telefone}");
                        __builder4.AddContent(153, ", ");
                        __builder4.AddContent(154, "{data}");
                        __builder4.AddContent(155, " to personalize each send. Click the help icon next to the field to see all available variables.");
                        __builder4.CloseElement();
                        __builder4.AddMarkupContent(156, "\n                    ");
                        __builder4.AddMarkupContent(157, "<li><b>Media:</b> You can send image, video, or file as an attachment.</li>\n                    ");
                        __builder4.AddMarkupContent(158, "<li><b>Link:</b> Send a link with preview.</li>\n                    ");
                        __builder4.AddMarkupContent(159, "<li><b>WhatsApp Format Help:</b> Use the <b>W</b> icon to see formatting options: *bold*, _italic_, ~strikethrough~, etc.</li>");
                        __builder4.CloseElement();
                    }
                }));
                __builder3.CloseComponent();
            }));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(160, "\n\n    ");
            // Step 4 card, covering recipients, with sequences 161 through 191.
            __builder2.OpenComponent<MudBlazor.MudPaper>(161);
            __builder2.AddAttribute(162, "Class", "pa-3");
            __builder2.AddAttribute(163, "Elevation", 1);
            __builder2.AddAttribute(164, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
            {
                __builder3.OpenComponent<MudBlazor.MudStack>(165);
                __builder3.AddAttribute(166, "Row", true);
                __builder3.AddAttribute(167, "Spacing", 2);
                __builder3.AddAttribute(168, "AlignItems", MudBlazor.AlignItems.Center);
                __builder3.AddAttribute(169, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                {
                    __builder4.OpenComponent<MudBlazor.MudAvatar>(170);
                    __builder4.AddAttribute(171, "Color", MudBlazor.Color.Primary);
                    __builder4.AddAttribute(172, "Variant", MudBlazor.Variant.Filled);
                    __builder4.AddAttribute(173, "Size", MudBlazor.Size.Small);
                    __builder4.AddAttribute(174, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => { __builder5.AddContent(175, "4"); }));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(176, "\n            ");
                    __builder4.OpenComponent<MudBlazor.MudText>(177);
                    __builder4.AddAttribute(178, "Style", "font-weight:600");
                    __builder4.AddAttribute(179, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => { __builder5.AddContent(180, isPtBR ? "Selecione os Destinatários" : "Select Recipients"); }));
                    __builder4.CloseComponent();
                }));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(181, "\n        ");
                __builder3.OpenComponent<MudBlazor.MudText>(182);
                __builder3.AddAttribute(183, "Class", "mt-1 pl-10");
                __builder3.AddAttribute(184, "Typo", MudBlazor.Typo.body2);
                __builder3.AddAttribute(185, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                {
                    if (isPtBR)
                    {
                        // Paragraph, list, paragraph, in the same order as the English branch.
                        // Each part is its own raw markup frame, so the two branches hold three
                        // frames each.
                        __builder4.AddMarkupContent(186, "<p>Você pode enviar para:</p>\n                ");
                        __builder4.AddMarkupContent(187, "<ul><li><b>Contatos individuais:</b> Escolha da sua lista de contatos</li>\n                    <li><b>Grupos do WhatsApp:</b> Grupos sincronizados do seu WhatsApp</li>\n                    <li><b>Agrupamentos:</b> Agrupamentos de contatos que você criou</li></ul>\n                ");
                        __builder4.AddMarkupContent(188, "<p>É possível combinar múltiplos tipos de destinatários no mesmo agendamento.</p>");
                    }
                    else
                    {
                        __builder4.AddMarkupContent(189, "<p>You can send to:</p>\n                ");
                        __builder4.AddMarkupContent(190, "<ul><li><b>Individual contacts:</b> Choose from your contact list</li>\n                    <li><b>WhatsApp groups:</b> Synced groups from your WhatsApp</li>\n                    <li><b>Contact groupings:</b> Contact groups you created</li></ul>\n                ");
                        __builder4.AddMarkupContent(191, "<p>You can combine multiple recipient types in the same schedule.</p>");
                    }
                }));
                __builder3.CloseComponent();
            }));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(192, "\n\n    ");
            // Step 5 card, covering advanced options, with sequences 193 through 219. It is the
            // last card in the creation stack.
            __builder2.OpenComponent<MudBlazor.MudPaper>(193);
            __builder2.AddAttribute(194, "Class", "pa-3");
            __builder2.AddAttribute(195, "Elevation", 1);
            __builder2.AddAttribute(196, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
            {
                __builder3.OpenComponent<MudBlazor.MudStack>(197);
                __builder3.AddAttribute(198, "Row", true);
                __builder3.AddAttribute(199, "Spacing", 2);
                __builder3.AddAttribute(200, "AlignItems", MudBlazor.AlignItems.Center);
                __builder3.AddAttribute(201, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                {
                    __builder4.OpenComponent<MudBlazor.MudAvatar>(202);
                    __builder4.AddAttribute(203, "Color", MudBlazor.Color.Primary);
                    __builder4.AddAttribute(204, "Variant", MudBlazor.Variant.Filled);
                    __builder4.AddAttribute(205, "Size", MudBlazor.Size.Small);
                    __builder4.AddAttribute(206, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => { __builder5.AddContent(207, "5"); }));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(208, "\n            ");
                    __builder4.OpenComponent<MudBlazor.MudText>(209);
                    __builder4.AddAttribute(210, "Style", "font-weight:600");
                    __builder4.AddAttribute(211, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => { __builder5.AddContent(212, isPtBR ? "Opções Avançadas" : "Advanced Options"); }));
                    __builder4.CloseComponent();
                }));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(213, "\n        ");
                __builder3.OpenComponent<MudBlazor.MudText>(214);
                __builder3.AddAttribute(215, "Class", "mt-1 pl-10");
                __builder3.AddAttribute(216, "Typo", MudBlazor.Typo.body2);
                __builder3.AddAttribute(217, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                {
                    if (isPtBR)
                    {
                        // The example keywords sit inside escaped double quotes within the raw
                        // markup. They are sample text only, and nothing here checks them against
                        // any keyword setting.
                        __builder4.AddMarkupContent(218, "<ul><li><b>Opt-out:</b> Defina uma palavra-chave para o destinatário cancelar o recebimento (ex: \"SAIR\").</li>\n                    <li><b>Assinatura:</b> Defina uma palavra-chave para o destinatário se inscrever (ex: \"PARTICIPAR\").</li>\n                    <li><b>Período:</b> Defina data de início e fim para o agendamento.</li>\n                    <li><b>Comportamento em Lote (Batch):</b> Controle quantas mensagens enviar por vez e o intervalo entre lotes para evitar bloqueios.</li></ul>");
                    }
                    else
                    {
                        // The English examples use different words from the Portuguese ones
                        // ("STOP"/"JOIN" against "SAIR"/"PARTICIPAR"). Each branch is independent
                        // text, not a translation produced by code.
                        __builder4.AddMarkupContent(219, "<ul><li><b>Opt-out:</b> Set a keyword for recipients to unsubscribe (e.g., \"STOP\").</li>\n                    <li><b>Subscription:</b> Set a keyword for recipients to subscribe (e.g., \"JOIN\").</li>\n                    <li><b>Period:</b> Set start and end dates for the schedule.</li>\n                    <li><b>Batch Behavior:</b> Control how many messages to send at once and the interval between batches to avoid blocks.</li></ul>");
                    }
                }));
                __builder3.CloseComponent();
            }));
            __builder2.CloseComponent();
        }));
        __builder.CloseComponent();

        __builder.AddMarkupContent(220, "\n\n");
        // Divider that closes the creation section.
        __builder.OpenComponent<MudBlazor.MudDivider>(221);
        __builder.AddAttribute(222, "Class", "my-4");
        __builder.CloseComponent();
        __builder.AddMarkupContent(223, "\n");
        // Heading for the management section, which describes the per-card actions on the schedule
        // list.
        __builder.OpenComponent<MudBlazor.MudText>(224);
        __builder.AddAttribute(225, "Typo", MudBlazor.Typo.h6);
        __builder.AddAttribute(226, "Style", "font-weight:600");
        __builder.AddAttribute(227, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => { __builder2.AddContent(228, isPtBR ? "Gerenciar Agendamentos Existentes" : "Manage Existing Schedules"); }));
        __builder.CloseComponent();
        __builder.AddMarkupContent(229, "\n");
        // This stack uses Spacing 2 and mt-2, tighter than the step stacks, and holds plain text
        // lines instead of paper cards.
        __builder.OpenComponent<MudBlazor.MudStack>(230);
        __builder.AddAttribute(231, "Spacing", 2);
        __builder.AddAttribute(232, "Class", "mt-2");
        __builder.AddAttribute(233, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
        {
            // Intro sentence for the action list, as a ternary text frame at sequence 237.
            __builder2.OpenComponent<MudBlazor.MudText>(234);
            __builder2.AddAttribute(235, "Typo", MudBlazor.Typo.body2);
            __builder2.AddAttribute(236, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => { __builder3.AddContent(237, isPtBR ? "Cada agendamento aparece como um card com todas as informações. Ações disponíveis:" : "Each schedule appears as a card with all information. Available actions:"); }));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(238, "\n    ");
            // Each action line is a body2 MudText whose fragment emits an inline icon followed by
            // a localized description. The icon frames sit outside the language branch, so both
            // languages share them.
            __builder2.OpenComponent<MudBlazor.MudText>(239);
            __builder2.AddAttribute(240, "Typo", MudBlazor.Typo.body2);
            __builder2.AddAttribute(241, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
            {
                // The Icon parameter receives an inline SVG markup string, which MudIcon draws.
                // Size Small and the mr-1 margin keep the icon inline with the text and slightly
                // apart from it.
                __builder3.OpenComponent<MudBlazor.MudIcon>(242);
                __builder3.AddAttribute(243, "Icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M17 7H7c-2.76 0-5 2.24-5 5s2.24 5 5 5h10c2.76 0 5-2.24 5-5s-2.24-5-5-5zm0 8c-1.66 0-3-1.34-3-3s1.34-3 3-3 3 1.34 3 3-1.34 3-3 3z\"/>");
                __builder3.AddAttribute(244, "Color", MudBlazor.Color.Success);
                __builder3.AddAttribute(245, "Size", MudBlazor.Size.Small);
                __builder3.AddAttribute(246, "Class", "mr-1");
                __builder3.CloseComponent();
                // The branch comes after the icon closes, inside the same fragment. Only sequences
                // 247 and 248 change with the language, and the icon frames keep their numbers.
                if (isPtBR)
                {
                    __builder3.AddMarkupContent(247, "<b>Ativar/Desativar:</b> Use o switch no canto superior do card para pausar ou retomar um agendamento sem excluí-lo.");
                }
                else
                {
                    __builder3.AddMarkupContent(248, "<b>Activate/Deactivate:</b> Use the switch on the card's top corner to pause or resume a schedule without deleting it.");
                }
            }));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(249, "\n    ");
            // Third action line, same layout as the two above: its own SVG string, Color.Primary,
            // and a one-sentence description per language.
            __builder2.OpenComponent<MudBlazor.MudText>(250);
            __builder2.AddAttribute(251, "Typo", MudBlazor.Typo.body2);
            __builder2.AddAttribute(252, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
            {
                __builder3.OpenComponent<MudBlazor.MudIcon>(253);
                __builder3.AddAttribute(254, "Icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M16 1H4c-1.1 0-2 .9-2 2v14h2V3h12V1zm3 4H8c-1.1 0-2 .9-2 2v14c0 1.1.9 2 2 2h11c1.1 0 2-.9 2-2V7c0-1.1-.9-2-2-2zm0 16H8V7h11v14z\"/>");
                __builder3.AddAttribute(255, "Color", MudBlazor.Color.Info);
                __builder3.AddAttribute(256, "Size", MudBlazor.Size.Small);
                __builder3.AddAttribute(257, "Class", "mr-1");
                __builder3.CloseComponent();
                if (isPtBR)
                {
                    // The em dash is typed directly as a character here, unlike the &mdash;
                    // entities used later. Both forms render the same inside raw markup.
                    __builder3.AddMarkupContent(258, "<b>Duplicar:</b> Cria uma cópia exata do agendamento — útil para criar variações de uma campanha.");
                }
                else
                {
                    __builder3.AddMarkupContent(259, "<b>Duplicate:</b> Creates an exact copy of the schedule — useful for creating campaign variations.");
                }
            }));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(260, "\n    ");
            // Fourth action line, with Color.Error on its icon and the description of permanent
            // removal.
            __builder2.OpenComponent<MudBlazor.MudText>(261);
            __builder2.AddAttribute(262, "Typo", MudBlazor.Typo.body2);
            __builder2.AddAttribute(263, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
            {
                __builder3.OpenComponent<MudBlazor.MudIcon>(264);
                __builder3.AddAttribute(265, "Icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M3 17.25V21h3.75L17.81 9.94l-3.75-3.75L3 17.25zM20.71 7.04c.39-.39.39-1.02 0-1.41l-2.34-2.34c-.39-.39-1.02-.39-1.41 0l-1.83 1.83 3.75 3.75 1.83-1.83z\"/>");
                __builder3.AddAttribute(266, "Color", MudBlazor.Color.Primary);
                __builder3.AddAttribute(267, "Size", MudBlazor.Size.Small);
                __builder3.AddAttribute(268, "Class", "mr-1");
                __builder3.CloseComponent();
                if (isPtBR)
                {
                    __builder3.AddMarkupContent(269, "<b>Editar:</b> Altere qualquer configuração do agendamento.");
                }
                else
                {
                    __builder3.AddMarkupContent(270, "<b>Edit:</b> Change any schedule setting.");
                }
            }));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(271, "\n    ");
            __builder2.OpenComponent<MudBlazor.MudText>(272);
            __builder2.AddAttribute(273, "Typo", MudBlazor.Typo.body2);
            __builder2.AddAttribute(274, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
            {
                __builder3.OpenComponent<MudBlazor.MudIcon>(275);
                __builder3.AddAttribute(276, "Icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M6 19c0 1.1.9 2 2 2h8c1.1 0 2-.9 2-2V7H6v12zM19 4h-3.5l-1-1h-5l-1 1H5v2h14V4z\"/>");
                __builder3.AddAttribute(277, "Color", MudBlazor.Color.Error);
                __builder3.AddAttribute(278, "Size", MudBlazor.Size.Small);
                __builder3.AddAttribute(279, "Class", "mr-1");
                __builder3.CloseComponent();
                if (isPtBR)
                {
                    __builder3.AddMarkupContent(280, "<b>Excluir:</b> Remove o agendamento permanentemente.");
                }
                else
                {
                    __builder3.AddMarkupContent(281, "<b>Delete:</b> Permanently remove the schedule.");
                }
            }));
            __builder2.CloseComponent();
        }));
        __builder.CloseComponent();

        __builder.AddMarkupContent(282, "\n\n");
        // Divider that closes the management section.
        __builder.OpenComponent<MudBlazor.MudDivider>(283);
        __builder.AddAttribute(284, "Class", "my-4");
        __builder.CloseComponent();
        __builder.AddMarkupContent(285, "\n");
        // Heading for the Push tab section, which combines an intro paragraph with four
        // icon-titled cards.
        __builder.OpenComponent<MudBlazor.MudText>(286);
        __builder.AddAttribute(287, "Typo", MudBlazor.Typo.h6);
        __builder.AddAttribute(288, "Style", "font-weight:600");
        __builder.AddAttribute(289, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => { __builder2.AddContent(290, isPtBR ? "Aba Push (Disparos Manuais)" : "Push Tab (Manual Triggers)"); }));
        __builder.CloseComponent();
        __builder.AddMarkupContent(291, "\n");
        __builder.OpenComponent<MudBlazor.MudStack>(292);
        __builder.AddAttribute(293, "Spacing", 3);
        __builder.AddAttribute(294, "Class", "mt-3");
        __builder.AddAttribute(295, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
        {
            __builder2.OpenComponent<MudBlazor.MudText>(296);
            __builder2.AddAttribute(297, "Typo", MudBlazor.Typo.body2);
            __builder2.AddAttribute(298, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
            {
                // The Portuguese branch leads with an encoded text frame, "Agendamentos do tipo ",
                // before the bold markup, while the English branch starts straight with markup.
                // The word order differs, so the branches hold different numbers of frames, which
                // is fine because their sequence numbers do not overlap.
                if (isPtBR)
                {
                    __builder3.AddContent(299, "Agendamentos do tipo ");
                    __builder3.AddMarkupContent(300, "<b>Push</b> não disparam automaticamente. Em vez disso, eles ficam à espera de um comando manual seu ou de uma interação do contato via WhatsApp.");
                }
                else
                {
                    __builder3.AddMarkupContent(301, "<b>Push</b> type schedules do not fire automatically. Instead, they wait for a manual command from you or an interaction from the contact via WhatsApp.");
                }
            }));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(302, "\n\n    ");
            // Push cards follow the step-card layout, but with an icon in place of a numbered
            // avatar, and with pl-8 instead of pl-10 as the description indent.
            __builder2.OpenComponent<MudBlazor.MudPaper>(303);
            __builder2.AddAttribute(304, "Class", "pa-3");
            __builder2.AddAttribute(305, "Elevation", 1);
            __builder2.AddAttribute(306, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
            {
                __builder3.OpenComponent<MudBlazor.MudStack>(307);
                __builder3.AddAttribute(308, "Row", true);
                __builder3.AddAttribute(309, "Spacing", 2);
                __builder3.AddAttribute(310, "AlignItems", MudBlazor.AlignItems.Center);
                __builder3.AddAttribute(311, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                {
                    // These icons set no Size, so MudIcon uses its default size, unlike the Small
                    // icons in the action list above.
                    __builder4.OpenComponent<MudBlazor.MudIcon>(312);
                    __builder4.AddAttribute(313, "Icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M7 2v11h3v9l7-12h-4l4-8z\"/>");
                    __builder4.AddAttribute(314, "Color", MudBlazor.Color.Primary);
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(315, "\n            ");
                    __builder4.OpenComponent<MudBlazor.MudText>(316);
                    __builder4.AddAttribute(317, "Style", "font-weight:600");
                    __builder4.AddAttribute(318, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => { __builder5.AddContent(319, isPtBR ? "Disparo Manual" : "Manual Trigger"); }));
                    __builder4.CloseComponent();
                }));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(320, "\n        ");
                __builder3.OpenComponent<MudBlazor.MudText>(321);
                __builder3.AddAttribute(322, "Class", "mt-1 pl-8");
                __builder3.AddAttribute(323, "Typo", MudBlazor.Typo.body2);
                __builder3.AddAttribute(324, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                {
                    if (isPtBR)
                    {
                        __builder4.AddContent(325, "Na aba ");
                        __builder4.AddMarkupContent(326, "<b>Push</b>, você vê os agendamentos ativos com um botão de disparar. Ao clicar, o sistema processa a mensagem e envia para todos os destinatários do agendamento (contatos, grupos e agrupamentos) de uma só vez. Ideal para campanhas pontuais, comunicados urgentes ou mensagens que dependem de um evento externo.");
                    }
                    else
                    {
                        // The English lead-in is encoded text and the rest is raw markup, so the
                        // <b> tag in the second frame becomes a real bold element.
                        __builder4.AddContent(327, "In the ");
                        __builder4.AddMarkupContent(328, "<b>Push</b> tab, active schedules are shown with a trigger button. When clicked, the system processes the message and sends it to all recipients (contacts, groups, and groupings) at once. Ideal for one-off campaigns, urgent announcements, or messages that depend on an external event.");
                    }
                }));
                __builder3.CloseComponent();
            }));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(329, "\n\n    ");
            __builder2.OpenComponent<MudBlazor.MudPaper>(330);
            __builder2.AddAttribute(331, "Class", "pa-3");
            __builder2.AddAttribute(332, "Elevation", 1);
            __builder2.AddAttribute(333, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
            {
                __builder3.OpenComponent<MudBlazor.MudStack>(334);
                __builder3.AddAttribute(335, "Row", true);
                __builder3.AddAttribute(336, "Spacing", 2);
                __builder3.AddAttribute(337, "AlignItems", MudBlazor.AlignItems.Center);
                __builder3.AddAttribute(338, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                {
                    __builder4.OpenComponent<MudBlazor.MudIcon>(339);
                    // Inline SVG markup wrapped in a <g> group. It goes to MudIcon unchanged, like
                    // the other icon strings.
                    __builder4.AddAttribute(340, "Icon", "<g><rect fill=\"none\" height=\"24\" width=\"24\"/><path d=\"M22,9v6c0,1.1-0.9,2-2,2h-1l0-2h1V9H4v6h6v2H4c-1.1,0-2-0.9-2-2V9c0-1.1,0.9-2,2-2h16C21.1,7,22,7.9,22,9z M14.5,19 l1.09-2.41L18,15.5l-2.41-1.09L14.5,12l-1.09,2.41L11,15.5l2.41,1.09L14.5,19z M17,14l0.62-1.38L19,12l-1.38-0.62L17,10l-0.62,1.38 L15,12l1.38,0.62L17,14z M14.5,19l1.09-2.41L18,15.5l-2.41-1.09L14.5,12l-1.09,2.41L11,15.5l2.41,1.09L14.5,19z M17,14l0.62-1.38 L19,12l-1.38-0.62L17,10l-0.62,1.38L15,12l1.38,0.62L17,14z\"/></g>");
                    __builder4.AddAttribute(341, "Color", MudBlazor.Color.Primary);
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(342, "\n            ");
                    __builder4.OpenComponent<MudBlazor.MudText>(343);
                    __builder4.AddAttribute(344, "Style", "font-weight:600");
                    __builder4.AddAttribute(345, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => { __builder5.AddContent(346, isPtBR ? "Palavra-chave (Gatilho Automático por Contato)" : "Keyword (Auto-Trigger by Contact)"); }));
                    __builder4.CloseComponent();
                }));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(347, "\n        ");
                __builder3.OpenComponent<MudBlazor.MudText>(348);
                __builder3.AddAttribute(349, "Class", "mt-1 pl-8");
                __builder3.AddAttribute(350, "Typo", MudBlazor.Typo.body2);
                __builder3.AddAttribute(351, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                {
                    if (isPtBR)
                    {
                        // This Portuguese lead-in has no tags or entities, so AddMarkupContent
                        // renders it the same as the AddContent used by the English branch at 546.
                        __builder4.AddMarkupContent(352, "Você pode configurar uma ");
                        __builder4.AddMarkupContent(353, "<b>palavra-chave</b> no agendamento Push. Quando um contato envia exatamente essa palavra pelo WhatsApp, o agendamento é disparado automaticamente ");
                        __builder4.AddMarkupContent(354, "<b>apenas para aquele contato</b>. Exemplos de uso:");
                    }
                    else
                    {
                        __builder4.AddContent(355, "You can configure a ");
                        __builder4.AddMarkupContent(356, "<b>keyword</b> in the Push schedule. When a contact sends exactly that word via WhatsApp, the schedule fires automatically ");
                        __builder4.AddMarkupContent(357, "<b>only for that contact</b>. Examples:");
                    }
                    // The ul is opened outside the language branch, so both languages share the
                    // list element and its class. The class attribute must follow OpenElement
                    // directly; adding it after any li content would make the builder throw. Only
                    // the li items are chosen by language.
                    __builder4.OpenElement(358, "ul");
                    __builder4.AddAttribute(359, "class", "mt-1 pl-4");
                    if (isPtBR)
                    {
                        // &mdash; is an HTML entity. It turns into a dash only because
                        // AddMarkupContent writes raw HTML. Through AddContent it would show up as
                        // the literal entity text.
                        __builder4.AddMarkupContent(360, "<li><b>Palavra-chave: \"CATALOGO\"</b> &mdash; O contato envia \"CATALOGO\" e recebe automaticamente seu catálogo de produtos.</li>\n                    ");
                        __builder4.AddMarkupContent(361, "<li><b>Palavra-chave: \"PRECO\"</b> &mdash; Envia a tabela de preços atualizada na hora.</li>\n                    ");
                        __builder4.AddMarkupContent(362, "<li><b>Palavra-chave: \"END\"</b> &mdash; Envia o endereço da loja.</li>");
                    }
                    else
                    {
                        __builder4.AddMarkupContent(363, "<li><b>Keyword: \"CATALOG\"</b> &mdash; The contact sends \"CATALOG\" and automatically receives your product catalog.</li>\n                    ");
                        __builder4.AddMarkupContent(364, "<li><b>Keyword: \"PRICE\"</b> &mdash; Sends the current price table instantly.</li>\n                    ");
                        __builder4.AddMarkupContent(365, "<li><b>Keyword: \"ADDRESS\"</b> &mdash; Sends your store address.</li>");
                    }
                    // Closes the shared ul after whichever branch ran, keeping the element pairing
                    // balanced in both languages.
                    __builder4.CloseElement();
                }));
                __builder3.CloseComponent();
            }));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(366, "\n\n    ");
            // Card about cancelling a running trigger. Its structure matches the two previous
            // cards, with sequences 367 through 392.
            __builder2.OpenComponent<MudBlazor.MudPaper>(367);
            __builder2.AddAttribute(368, "Class", "pa-3");
            __builder2.AddAttribute(369, "Elevation", 1);
            __builder2.AddAttribute(370, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
            {
                __builder3.OpenComponent<MudBlazor.MudStack>(371);
                __builder3.AddAttribute(372, "Row", true);
                __builder3.AddAttribute(373, "Spacing", 2);
                __builder3.AddAttribute(374, "AlignItems", MudBlazor.AlignItems.Center);
                __builder3.AddAttribute(375, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                {
                    // This icon uses Color.Error, while the other Push cards use Color.Primary.
                    __builder4.OpenComponent<MudBlazor.MudIcon>(376);
                    __builder4.AddAttribute(377, "Icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M12 2C6.47 2 2 6.47 2 12s4.47 10 10 10 10-4.47 10-10S17.53 2 12 2zm5 13.59L15.59 17 12 13.41 8.41 17 7 15.59 10.59 12 7 8.41 8.41 7 12 10.59 15.59 7 17 8.41 13.41 12 17 15.59z\"/>");
                    __builder4.AddAttribute(378, "Color", MudBlazor.Color.Error);
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(379, "\n            ");
                    __builder4.OpenComponent<MudBlazor.MudText>(380);
                    __builder4.AddAttribute(381, "Style", "font-weight:600");
                    __builder4.AddAttribute(382, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => { __builder5.AddContent(383, isPtBR ? "Cancelar Disparo" : "Cancel Trigger"); }));
                    __builder4.CloseComponent();
                }));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(384, "\n        ");
                __builder3.OpenComponent<MudBlazor.MudText>(385);
                __builder3.AddAttribute(386, "Class", "mt-1 pl-8");
                __builder3.AddAttribute(387, "Typo", MudBlazor.Typo.body2);
                __builder3.AddAttribute(388, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                {
                    if (isPtBR)
                    {
                        __builder4.AddMarkupContent(389, "Após iniciar um disparo manual, você pode ");
                        __builder4.AddMarkupContent(390, "<b>cancelar</b> o processamento a qualquer momento. O sistema interrompe o envio das mensagens restantes e marca o progresso como cancelado. Útil se você perceber um erro no conteúdo ou nos destinatários logo após o disparo.");
                    }
                    else
                    {
                        __builder4.AddContent(391, "After starting a manual trigger, you can ");
                        __builder4.AddMarkupContent(392, "<b>cancel</b> the processing at any time. The system stops sending the remaining messages and marks the progress as cancelled. Useful if you notice an error in the content or recipients right after triggering.");
                    }
                }));
                __builder3.CloseComponent();
            }));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(393, "\n\n    ");
            // Last Push card, about live progress, with sequences 394 through 417.
            __builder2.OpenComponent<MudBlazor.MudPaper>(394);
            __builder2.AddAttribute(395, "Class", "pa-3");
            __builder2.AddAttribute(396, "Elevation", 1);
            __builder2.AddAttribute(397, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
            {
                __builder3.OpenComponent<MudBlazor.MudStack>(398);
                __builder3.AddAttribute(399, "Row", true);
                __builder3.AddAttribute(400, "Spacing", 2);
                __builder3.AddAttribute(401, "AlignItems", MudBlazor.AlignItems.Center);
                __builder3.AddAttribute(402, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                {
                    __builder4.OpenComponent<MudBlazor.MudIcon>(403);
                    // Icon built from three <rect> elements in a <g> group rather than a single
                    // path. MudIcon draws it the same way as the path-based icons.
                    __builder4.AddAttribute(404, "Icon", "<g><rect fill=\"none\" height=\"24\" width=\"24\"/></g><g><g><rect height=\"11\" width=\"4\" x=\"4\" y=\"9\"/><rect height=\"7\" width=\"4\" x=\"16\" y=\"13\"/><rect height=\"16\" width=\"4\" x=\"10\" y=\"4\"/></g></g>");
                    __builder4.AddAttribute(405, "Color", MudBlazor.Color.Primary);
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(406, "\n            ");
                    __builder4.OpenComponent<MudBlazor.MudText>(407);
                    __builder4.AddAttribute(408, "Style", "font-weight:600");
                    __builder4.AddAttribute(409, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => { __builder5.AddContent(410, isPtBR ? "Acompanhamento em Tempo Real" : "Real-Time Tracking"); }));
                    __builder4.CloseComponent();
                }));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(411, "\n        ");
                __builder3.OpenComponent<MudBlazor.MudText>(412);
                __builder3.AddAttribute(413, "Class", "mt-1 pl-8");
                __builder3.AddAttribute(414, "Typo", MudBlazor.Typo.body2);
                __builder3.AddAttribute(415, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                {
                    if (isPtBR)
                    {
                        // The SignalR and WebSocket mention is help text describing other pages.
                        // Nothing in this component opens a connection or shows progress.
                        __builder4.AddMarkupContent(416, "Durante o disparo, uma barra de progresso mostra quantas mensagens já foram processadas, quantas estão pendentes e quantas falharam. Os dados são atualizados via WebSocket (SignalR) em tempo real, sem necessidade de recarregar a página.");
                    }
                    else
                    {
                        __builder4.AddContent(417, "During the trigger, a progress bar shows how many messages have been processed, how many are pending, and how many failed. Data is updated via WebSocket (SignalR) in real time, with no need to reload the page.");
                    }
                }));
                __builder3.CloseComponent();
            }));
            __builder2.CloseComponent();
        }));
        __builder.CloseComponent();

        __builder.AddMarkupContent(418, "\n\n");
        // Divider before the closing tip. The tip is the last element of the panel.
        __builder.OpenComponent<MudBlazor.MudDivider>(419);
        __builder.AddAttribute(420, "Class", "my-4");
        __builder.CloseComponent();
        __builder.AddMarkupContent(421, "\n");
        // An informational alert in the Filled variant, holding a one-sentence tip per language.
        __builder.OpenComponent<MudBlazor.MudAlert>(422);
        __builder.AddAttribute(423, "Severity", MudBlazor.Severity.Info);
        __builder.AddAttribute(424, "Variant", MudBlazor.Variant.Filled);
        // {nome} sits in a plain literal passed to AddContent, so it is shown with its braces as
        // encoded text. The component itself replaces nothing.
        __builder.AddAttribute(425, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => { __builder2.AddContent(426, isPtBR
                ? "Dica: Use variáveis como {nome} no texto da mensagem para personalizar cada envio automaticamente. O sistema substitui {nome} pelo nome do contato no momento do envio."
                : "Tip: Use variables like {nome} in the message text to personalize each send automatically. The system replaces {nome} with the contact's name at send time."); }));
        __builder.CloseComponent();
    }
}
