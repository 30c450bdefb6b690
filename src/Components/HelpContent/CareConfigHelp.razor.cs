/*
 * Renders a bilingual help panel for the care configuration settings by building the Blazor render
 * tree in code. BuildRenderTree reads the current language once. It then emits a heading, an intro
 * line, four titled sections and a closing tip alert. Each section goes through AddSection, which
 * wraps a divider, a heading and a stack in a region of its own. Each card inside a section goes
 * through AddItem, which draws a paper with an icon header and a description fragment. Text turns
 * plain strings into fragments, while descriptions with lists or bold labels are written as raw
 * markup instead.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using SendMessageManagerFrontend.Services;

namespace SendMessageManagerFrontend.Components.HelpContent
{
    /// <summary>
    /// A component with no parameters whose entire output comes from the BuildRenderTree override,
    /// so any layout change happens in the builder calls below.
    /// </summary>
    public class CareConfigHelp : ComponentBase
    {
        /// <summary>
        /// Each icon constant holds SVG inner markup that AddItem passes as a string to MudIcon's
        /// Icon parameter, so editing one changes only how that card's icon is drawn.
        /// </summary>
        private const string NotificationsIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M7.58 4.08L6.15 2.65C3.75 4.48 2.17 7.3 2.03 10.5h2c.15-2.65 1.51-4.97 3.55-6.42zm12.39 6.42h2c-.15-3.2-1.73-6.02-4.12-7.85l-1.42 1.43c2.02 1.45 3.39 3.770 3.54 6.42zM18 11c0-3.07-1.64-5.64-4.5-6.32V4c0-.83-.67-1.5-1.5-1.5s-1.5.67-1.5 1.5v.68C7.63 5.36 6 7.92 6 11v5l-2 2v1h16v-1l-2-2v-5zm-6 11c.14 0 .27-.01.4-.04.65-.14 1.18-.58 1.44-1.18.1-.24.15-.5.15-.78h-4c.01 1.1.9 2 2.01 2z\"/>";
        private const string ScheduleIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M11.99 2C6.47 2 2 6.48 2 12s4.47 10 9.99 10C17.52 22 22 17.52 22 12S17.52 2 11.99 2zM12 20c-4.42 0-8-3.58-8-8s3.58-8 8-8 8 3.58 8 8-3.58 8-8 8z\"/><path d=\"M12.5 7H11v6l5.25 3.15.75-1.23-4.5-2.67z\"/>";
        private const string MessageIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M20 2H4c-1.1 0-1.99.9-1.99 2L2 22l4-4h14c1.1 0 2-.9 2-2V4c0-1.1-.9-2-2-2zM6 9h12v2H6V9zm8 5H6v-2h8v2zm4-6H6V6h12v2z\"/>";
        private const string CheckCircleIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M12 2C6.48 2 2 6.48 2 12s4.48 10 10 10 10-4.48 10-10S17.52 2 12 2zm-2 15-5-5 1.41-1.41L10 14.17l7.59-7.59L19 8l-9 9z\"/>";
        private const string CancelIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M12 2C6.47 2 2 6.47 2 12s4.47 10 10 10 10-4.47 10-10S17.53 2 12 2zm5 13.59L15.59 17 12 13.41 8.41 17 7 15.59 10.59 12 7 8.41 8.41 7 12 10.59 15.59 7 17 8.41 13.41 12 17 15.59z\"/>";
        private const string CalendarIcon = "<g><rect fill=\"none\" height=\"24\" width=\"24\"/></g><g><path d=\"M19,4h-1V2h-2v2H8V2H6v2H5C3.89,4,3.01,4.9,3.01,6L3,20c0,1.1,0.89,2,2,2h14c1.1,0,2-0.9,2-2V6C21,4.9,20.1,4,19,4z M19,20 H5V10h14V20z M9,14H7v-2h2V14z M13,14h-2v-2h2V14z M17,14h-2v-2h2V14z M9,18H7v-2h2V18z M13,18h-2v-2h2V18z M17,18h-2v-2h2V18z\"/></g>";
        private const string VisibilityIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M12 4.5C7 4.5 2.73 7.61 1 12c1.73 4.39 6 7.5 11 7.5s9.27-3.11 11-7.5c-1.73-4.39-6-7.5-11-7.5zM12 17c-2.76 0-5-2.24-5-5s2.24-5 5-5 5 2.24 5 5-2.24 5-5 5zm0-8c-1.66 0-3 1.34-3 3s1.34 3 3 3 3-1.34 3-3-1.34-3-3-3z\"/>";

        /// <summary>
        /// Filled in by the framework's injection before the first render; the default! initializer
        /// only silences the nullable warning.
        /// </summary>
        [Inject] private LanguageService LanguageService { get; set; } = default!;

        /// <summary>
        /// Uses string ==, an ordinal, case-sensitive match, so any value other than exactly
        /// "pt-BR" (a bare "pt" or "PT-BR", for example) falls back to English text.
        /// </summary>
        private bool isPtBR => LanguageService.CurrentLanguage == "pt-BR";

        /// <summary>
        /// Maps heading keys to localized titles and returns an unknown key unchanged, so a
        /// misspelled key shows up on screen as the raw key text rather than failing.
        /// </summary>
        private string T(string key) => key switch
        {
            "Title" => isPtBR ? "Configuração de Atendimento" : "Care Configuration",
            "Overview" => isPtBR ? "Visão Geral" : "Overview",
            "Reminders" => isPtBR ? "Lembretes" : "Reminders",
            "Keywords" => isPtBR ? "Palavras-chave" : "Keywords",
            "SelfBooking" => isPtBR ? "Auto-Agendamento" : "Self-Booking",
            "Cancellations" => isPtBR ? "Cancelamentos" : "Cancellations",
            "Variables" => isPtBR ? "Variáveis" : "Variables",
            "Tip" => isPtBR ? "Dica" : "Tip",
            _ => key
        };

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Snapshot taken once per render and captured by every lambda below. The section and
            // card fragments run later, when MudStack and MudPaper render their ChildContent, and
            // the snapshot keeps them all in the same language for that render.
            bool ptBR = isPtBR;

            // Top-level sequence numbers are fixed literals from 0 to 17 so the renderer's diff
            // can match frames across renders; they must stay constant rather than being computed.
            builder.OpenComponent<MudText>(0);
            builder.AddComponentParameter(1, "Typo", Typo.h5);
            builder.AddComponentParameter(2, "Class", "mb-2");
            builder.AddComponentParameter(3, "Style", "font-weight:700");
            builder.AddAttribute(4, "ChildContent", Text(T("Title")));
            builder.CloseComponent();

            builder.OpenComponent<MudText>(5);
            builder.AddComponentParameter(6, "Color", Color.Secondary);
            builder.AddComponentParameter(7, "Class", "mb-4");
            builder.AddAttribute(8, "ChildContent", Text(ptBR
                ? "Configure lembretes automáticos, palavras-chave de confirmação/cancelamento, self-booking para clientes e preferências de exibição de cancelamentos."
                : "Configure automatic reminders, confirmation/cancellation keywords, client self-booking, and cancellation display preferences."));
            builder.CloseComponent();

            // Section sequences 9 to 12 each become one region, and numbering restarts at 0 inside
            // it. The items lambda writes into the MudStack's child builder, not into this
            // builder.
            AddSection(builder, 9, "Reminders", items =>
            {
                // Card sequences 0, 1 and 2 each open their own region in AddItem, so the numbers
                // used inside one card never clash with those of its siblings.
                AddItem(items, 0, NotificationsIcon, Color.Primary,
                    ptBR ? "Lembrete 24h Antes" : "24h Before Reminder",
                    Text(ptBR
                        ? "Ative para enviar um lembrete automático 24 horas antes de cada atendimento agendado."
                        : "Enable to send an automatic reminder 24 hours before each scheduled appointment."));
                AddItem(items, 1, ScheduleIcon, Color.Primary,
                    ptBR ? "Lembrete no Dia" : "Day-of Reminder",
                    Text(ptBR
                        ? "Envia um lembrete no dia do atendimento. Defina o horário de envio e quantos minutos antes do atendimento (mínimo 5, máximo 120)."
                        : "Sends a reminder on the day of the appointment. Set the send time and how many minutes before the appointment (minimum 5, maximum 120)."));
                // Passed as an inline fragment instead of Text because the description contains
                // HTML that must be emitted as markup.
                AddItem(items, 2, MessageIcon, Color.Primary,
                    ptBR ? "Template da Mensagem" : "Message Template",
                    template =>
                    {
                        // The two language branches use different sequence numbers (0–2 against
                        // 3–5), so if the language changes between renders the diff treats them as
                        // different frames and replaces them. The return keeps the English block
                        // from being appended after the Portuguese one.
                        if (ptBR)
                        {
                            // AddMarkupContent inserts the string as raw HTML. The braces in
                            // {nome} and the other placeholders are literal characters because the
                            // string is not interpolated.
                            template.AddMarkupContent(0, "<p>Personalize a mensagem de lembrete com variáveis. Use o seletor de emoji ao lado do campo para adicionar emojis.</p>\n                ");
                            template.AddMarkupContent(1, "<p class=\"mt-2\"><b>Variáveis disponíveis:</b></p>\n                ");
                            template.AddMarkupContent(2, "<ul><li><b>{nome}</b> &mdash; Nome do cliente</li>\n                    <li><b>{prestador}</b> &mdash; Nome do prestador de serviço</li>\n                    <li><b>{especialidade}</b> &mdash; Especialidade do prestador</li>\n                    <li><b>{data}</b> &mdash; Data do atendimento</li>\n                    <li><b>{hora}</b> &mdash; Horário do atendimento</li>\n                    <li><b>{duracao}</b> &mdash; Duração do atendimento</li></ul>");
                            return;
                        }
                        template.AddMarkupContent(3, "<p>Customize the reminder message with variables. Use the emoji picker next to the field to add emojis.</p>\n                ");
                        template.AddMarkupContent(4, "<p class=\"mt-2\"><b>Available variables:</b></p>\n                ");
                        template.AddMarkupContent(5, "<ul><li><b>{nome}</b> &mdash; Client name</li>\n                    <li><b>{prestador}</b> &mdash; Service provider name</li>\n                    <li><b>{especialidade}</b> &mdash; Provider specialty</li>\n                    <li><b>{data}</b> &mdash; Appointment date</li>\n                    <li><b>{hora}</b> &mdash; Appointment time</li>\n                    <li><b>{duracao}</b> &mdash; Appointment duration</li></ul>");
                    });
            });

            AddSection(builder, 10, "Keywords", items =>
            {
                // The confirmation card uses Color.Success and the cancellation card Color.Error,
                // so the two keyword kinds are tinted differently.
                AddItem(items, 0, CheckCircleIcon, Color.Success,
                    ptBR ? "Palavras de Confirmação" : "Confirmation Keywords",
                    Text(ptBR
                        ? "Defina palavras-chave que o cliente pode enviar via WhatsApp para confirmar um atendimento (ex: \"sim\", \"ok\", \"confirmo\"). O sistema interpreta essas palavras como confirmação e atualiza o status automaticamente."
                        : "Define keywords the client can send via WhatsApp to confirm an appointment (e.g., \"yes\", \"ok\", \"confirm\"). The system interprets these as confirmation and updates the status automatically."));
                AddItem(items, 1, CancelIcon, Color.Error,
                    ptBR ? "Palavras de Cancelamento" : "Cancellation Keywords",
                    Text(ptBR
                        ? "Defina palavras-chave que o cliente pode enviar para cancelar um atendimento (ex: \"cancelar\", \"desmarcar\", \"não vou\"). O sistema cancela o agendamento automaticamente ao detectar essas palavras."
                        : "Define keywords the client can send to cancel an appointment (e.g., \"cancel\", \"no\", \"can't go\"). The system cancels the appointment automatically when detecting these words."));
            });

            AddSection(builder, 11, "SelfBooking", items =>
            {
                AddItem(items, 0, CalendarIcon, Color.Primary,
                    ptBR ? "Agendamento pelo Cliente" : "Client Self-Booking",
                    Text(ptBR
                        ? "Ao ativar, seus clientes podem agendar atendimentos diretamente via WhatsApp. Defina o tempo máximo (em minutos) que o cliente tem para confirmar antes da vaga ser liberada novamente."
                        : "When enabled, your clients can book appointments directly via WhatsApp. Set the maximum time (in minutes) the client has to confirm before the slot is released again."));
            });

            AddSection(builder, 12, "Cancellations", items =>
            {
                AddItem(items, 0, VisibilityIcon, Color.Primary,
                    ptBR ? "Exibição de Cancelamentos" : "Cancellation Display",
                    display =>
                    {
                        // Same branching pattern as the template card, with sequence 0 for
                        // Portuguese and 1 for English.
                        if (ptBR)
                        {
                            display.AddMarkupContent(0, "<ul><li><b>Exibir cancelamentos manuais:</b> Mostra cancelamentos feitos por você na agenda.</li>\n                    <li><b>Exibir cancelamentos via WhatsApp:</b> Mostra cancelamentos feitos pelo cliente via WhatsApp.</li>\n                    <li><b>Notificar cancelamento via WhatsApp:</b> Envia automaticamente uma mensagem ao cliente quando o atendimento for cancelado.</li></ul>");
                            return;
                        }
                        display.AddMarkupContent(1, "<ul><li><b>Show manual cancellations:</b> Shows cancellations made by you on the calendar.</li>\n                    <li><b>Show WhatsApp cancellations:</b> Shows cancellations made by the client via WhatsApp.</li>\n                    <li><b>Notify cancellation via WhatsApp:</b> Automatically sends a message to the client when the appointment is cancelled.</li></ul>");
                    });
            });

            // The tip alert continues the top-level numbering after the last section region, 12.
            builder.OpenComponent<MudAlert>(13);
            builder.AddComponentParameter(14, "Severity", Severity.Info);
            builder.AddComponentParameter(15, "Variant", Variant.Filled);
            builder.AddComponentParameter(16, "Class", "mt-4");
            builder.AddAttribute(17, "ChildContent", Text(ptBR
                ? "Dica: clique em \"Salvar\" no final da página para aplicar todas as alterações. As configurações afetam todos os atendimentos futuros."
                : "Tip: click \"Save\" at the bottom of the page to apply all changes. Settings affect all future appointments."));
            builder.CloseComponent();
        }

        /// <summary>
        /// An instance method because T reads the injected language service. For example,
        /// AddSection(builder, 10, "Keywords", items) emits region 10 holding a divider at 0, a
        /// heading at 2 reading "Keywords" or "Palavras-chave", and a stack at 6 that holds the
        /// items.
        /// </summary>
        private void AddSection(RenderTreeBuilder builder, int sequence, string titleKey, RenderFragment items)
        {
            // Resolved immediately, unlike items, which runs only when the stack renders.
            string title = T(titleKey);

            // The region scopes the inner sequence numbers, which is why every section can reuse 0
            // to 9. OpenRegion must stay paired with the CloseRegion at the end, just as each
            // OpenComponent is paired with its CloseComponent.
            builder.OpenRegion(sequence);
            builder.OpenComponent<MudDivider>(0);
            builder.AddComponentParameter(1, "Class", "my-4");
            builder.CloseComponent();

            builder.OpenComponent<MudText>(2);
            builder.AddComponentParameter(3, "Typo", Typo.h6);
            builder.AddComponentParameter(4, "Style", "font-weight:600");
            builder.AddAttribute(5, "ChildContent", Text(title));
            builder.CloseComponent();

            builder.OpenComponent<MudStack>(6);
            builder.AddComponentParameter(7, "Spacing", 3);
            builder.AddComponentParameter(8, "Class", "mt-3");
            // The items fragment is stored as the stack's ChildContent rather than invoked here,
            // so the cards are built when MudStack renders.
            builder.AddAttribute(9, "ChildContent", items);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Static because it reads nothing from the instance; the icon, color, title and
        /// description all arrive as parameters and are captured by the nested lambdas.
        /// </summary>
        private static void AddItem(RenderTreeBuilder builder, int sequence, string icon, Color color, string title, RenderFragment description)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MudPaper>(0);
            builder.AddComponentParameter(1, "Class", "pa-3");
            builder.AddComponentParameter(2, "Elevation", 1);
            // The cast gives the lambda the RenderFragment delegate type expected by ChildContent;
            // without it the lambda would not be passed as a RenderFragment.
            builder.AddAttribute(3, "ChildContent", (RenderFragment)(paper =>
            {
                paper.OpenComponent<MudStack>(0);
                paper.AddComponentParameter(1, "Row", true);
                paper.AddComponentParameter(2, "Spacing", 2);
                paper.AddComponentParameter(3, "AlignItems", (AlignItems?)AlignItems.Center);
                // The header is a separate fragment with its own sequence scope, so its numbers
                // 0–5 are independent of those of the enclosing paper fragment.
                paper.AddAttribute(4, "ChildContent", (RenderFragment)(header =>
                {
                    header.OpenComponent<MudIcon>(0);
                    header.AddComponentParameter(1, "Icon", icon);
                    header.AddComponentParameter(2, "Color", color);
                    header.CloseComponent();

                    header.OpenComponent<MudText>(3);
                    header.AddComponentParameter(4, "Style", "font-weight:600");
                    header.AddAttribute(5, "ChildContent", Text(title));
                    header.CloseComponent();
                }));
                paper.CloseComponent();

                // Continues the paper fragment's numbering at 5, after the header stack used 0–4.
                // The pl-8 class indents the description.
                paper.OpenComponent<MudText>(5);
                paper.AddComponentParameter(6, "Class", "mt-1 pl-8");
                paper.AddComponentParameter(7, "Typo", Typo.body2);
                paper.AddAttribute(8, "ChildContent", description);
                paper.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// AddContent with a string writes an encoded text node, so quotes or angle brackets in the
        /// value show literally; this is why descriptions containing HTML use AddMarkupContent
        /// instead. Sequence 0 is enough because each returned fragment has its own scope.
        /// </summary>
        private static RenderFragment Text(string value) => content => content.AddContent(0, value);
    }
}
