/*
 * Renders a static, bilingual help page about contact groups, built by hand with RenderTreeBuilder
 * calls instead of Razor markup. BuildRenderTree reads the current language once per render and
 * picks Portuguese text when it is "pt-BR" and English otherwise. It lays out a heading, a
 * features list and a comparison list, delegating repeated blocks to static helpers. Each helper
 * wraps its output in a region, and nested content is passed as RenderFragment lambdas, so every
 * block numbers its own frames from zero. Text fragments are HTML-encoded, while Markup fragments
 * inject raw HTML for the bold and list tags.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using SendMessageManagerFrontend.Services;

namespace SendMessageManagerFrontend.Components.HelpContent
{
    /// <summary>
    /// Has no parameters or state of its own; everything shown depends only on the injected
    /// language value at render time.
    /// </summary>
    public class ContactGroupsHelp : ComponentBase
    {
        /// <summary>
        /// Icon constants hold inner SVG markup, the form MudIcon's Icon parameter takes as a
        /// string; they are passed unchanged to RenderFeature and RenderComparison.
        /// </summary>
        private const string AddIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 13h-6v6h-2v-6H5v-2h6V5h2v6h6v2z\"/>";
        private const string GroupAddIcon = "<g><rect fill=\"none\" height=\"24\" width=\"24\"/><rect fill=\"none\" height=\"24\" width=\"24\"/></g><g><g><polygon points=\"22,9 22,7 20,7 20,9 18,9 18,11 20,11 20,13 22,13 22,11 24,11 24,9\"/><path d=\"M8,12c2.21,0,4-1.79,4-4s-1.79-4-4-4S4,5.79,4,8S5.79,12,8,12z\"/><path d=\"M8,13c-2.67,0-8,1.34-8,4v3h16v-3C16,14.34,10.67,13,8,13z\"/><path d=\"M12.51,4.05C13.43,5.11,14,6.49,14,8s-0.57,2.89-1.49,3.95C14.47,11.7,16,10.04,16,8S14.47,4.3,12.51,4.05z\"/><path d=\"M16.53,13.83C17.42,14.66,18,15.7,18,17v3h2v-3C20,15.55,18.41,14.49,16.53,13.83z\"/></g></g>";
        private const string WhatsAppIcon = "<path d=\"M16.75 13.96c.25.13.41.2.46.3.06.11.04.61-.21 1.18-.2.56-1.24 1.1-1.7 1.12-.46.02-.47.36-2.96-.73-2.49-1.09-3.99-3.75-4.11-3.92-.12-.17-.96-1.38-.92-2.61.05-1.22.69-1.8.95-2.04.24-.26.51-.29.68-.26h.47c.15 0 .36-.06.55.45l.69 1.87c.06.13.1.28.01.44l-.27.41-.39.42c-.12.12-.26.25-.12.5.12.26.62 1.09 1.32 1.78.91.88 1.71 1.17 1.95 1.3.24.14.39.12.54-.04l.81-.94c.19-.25.35-.19.58-.11l1.67.88M12 2a10 10 0 0 1 10 10 10 10 0 0 1-10 10c-1.97 0-3.8-.57-5.35-1.55L2 22l1.55-4.65A9.969 9.969 0 0 1 2 12 10 10 0 0 1 12 2m0 2a8 8 0 0 0-8 8c0 1.72.54 3.31 1.46 4.61L4.5 19.5l2.89-.96A7.95 7.95 0 0 0 12 20a8 8 0 0 0 8-8 8 8 0 0 0-8-8z\"/>";
        private const string CloudDownloadIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19.35 10.04C18.67 6.59 15.64 4 12 4 9.11 4 6.6 5.64 5.35 8.04 2.34 8.36 0 10.91 0 14c0 3.31 2.69 6 6 6h13c2.76 0 5-2.24 5-5 0-2.64-2.05-4.78-4.65-4.96zM17 13l-5 5-5-5h3V9h4v4h3z\"/>";
        /// <summary>
        /// Declared static readonly rather than const because its value comes from a method call,
        /// which C# only allows in a field initialized at type initialization, not in a
        /// compile-time constant.
        /// </summary>
        private static readonly string PeopleIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M16 11c1.66 0 2.99-1.34 2.99-3S17.66 5 16 5c-1.66 0-3 1.34-3 3s1.34 3 3 3zm-8 0c1.66 0 2.99-1.34 2.99-3S9.66 5 8 5C6.34 5 5 6.34 5 8s1.34 3 3 3zm0 2c-2.33 0-7 1.17-7 3.5V19h14v-2.5c0-2.33-4.67-3.5-7-3.5zm8 0c-.29 0-.62.02-.97.05 1.16.84 1.970 1.97 1.97 3.45V19h6v-2.5c0-2.33-4.67-3.5-7-3.5z\"/>".Replace("1.970 ", "1.97 ");
        private const string SyncIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M12 4V1L8 5l4 4V6c3.31 0 6 2.69 6 6 0 1.01-.25 1.97-.7 2.8l1.46 1.46C19.54 15.03 20 13.57 20 12c0-4.42-3.58-8-8-8zm0 14c-3.31 0-6-2.69-6-6 0-1.010.25-1.97.7-2.8L5.24 7.74C4.46 8.970 4 10.43 4 12c0 4.42 3.58 8 8 8v3l4-4-4-4v3z\"/>";

        /// <summary>
        /// Filled by Blazor dependency injection before the first render; the default! only
        /// silences the nullable warning until then.
        /// </summary>
        [Inject] private LanguageService LanguageService { get; set; } = default!;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Exact, case-sensitive comparison: "pt-BR" gives Portuguese, while "pt-PT", "pt-br"
            // or "en-US" all fall through to English.
            bool isPtBR = LanguageService.CurrentLanguage == "pt-BR";

            // Top-level sequence numbers 0 to 27 are fixed literals and strictly increase in
            // source order, which Blazor's diffing relies on to match frames between renders.
            builder.OpenComponent<MudText>(0);
            builder.AddComponentParameter(1, "Typo", Typo.h5);
            builder.AddComponentParameter(2, "Class", "mb-2");
            builder.AddComponentParameter(3, "Style", "font-weight:700");
            builder.AddAttribute(4, "ChildContent", Text(isPtBR ? "Agrupamentos de Contatos" : "Contact Groups"));
            builder.CloseComponent();
            // These newline markup frames only add whitespace text nodes between sibling
            // components; removing them changes spacing in the HTML, not the layout logic.
            builder.AddMarkupContent(5, "\n");

            builder.OpenComponent<MudText>(6);
            builder.AddComponentParameter(7, "Color", Color.Secondary);
            builder.AddComponentParameter(8, "Class", "mb-4");
            builder.AddAttribute(9, "ChildContent", Text(isPtBR
                ? "Crie agrupamentos personalizados de contatos — diferente dos grupos do WhatsApp, são grupos que você define manualmente dentro do SendMessageManager para organizar seus envios."
                : "Create custom contact groupings — unlike WhatsApp groups, these are groups you manually define within SendMessageManager to organize your sends."));
            builder.CloseComponent();
            builder.AddMarkupContent(10, "\n\n\n");

            // Passing 11 here and 20 later is safe even though both calls emit the same inner
            // frames, because OpenRegion gives each call its own numbering scope.
            RenderDivider(builder, 11);
            builder.AddMarkupContent(12, "\n");
            RenderSectionTitle(builder, 13, isPtBR ? "Funcionalidades" : "Features");
            builder.AddMarkupContent(14, "\n\n");

            builder.OpenComponent<MudStack>(15);
            builder.AddComponentParameter(16, "Spacing", 3);
            builder.AddComponentParameter(17, "Class", "mt-3");
            // The cast gives the lambda a delegate type so it can be passed as the ChildContent
            // attribute; the lambda receives its own builder whose sequence numbers restart at 0.
            builder.AddAttribute(18, "ChildContent", (RenderFragment)(features =>
            {
                // Inside this fragment the three features take sequences 0, 2 and 4, with
                // whitespace at 1 and 3, so each feature keeps a stable identity whichever
                // language is chosen.
                RenderFeature(features, 0, AddIcon, Color.Primary,
                    isPtBR ? "Criar Agrupamento" : "Create Group",
                    isPtBR
                        ? Markup(
                            "<p>Clique em <b>Novo Agrupamento</b> e defina:</p>\n                ",
                            "<ul><li><b>Nome</b> do agrupamento</li>\n                    <li><b>Descrição</b> opcional</li>\n                    <li><b>Cor</b> para identificação visual</li></ul>")
                        : Markup(
                            "<p>Click <b>New Contact Group</b> and define:</p>\n                ",
                            "<ul><li><b>Name</b> of the group</li>\n                    <li><b>Description</b> (optional)</li>\n                    <li><b>Color</b> for visual identification</li></ul>"));
                features.AddMarkupContent(1, "\n\n    ");
                RenderFeature(features, 2, GroupAddIcon, Color.Primary,
                    isPtBR ? "Adicionar Contatos ao Agrupamento" : "Add Contacts to Group",
                    isPtBR
                        ? Markup(
                            "<p>Selecione um ou mais agrupamentos (checkbox) e clique em <b>Adicionar Contatos</b>.</p>\n                ",
                            "<p>Uma janela de busca permitirá selecionar contatos da sua lista e adicioná-los aos agrupamentos selecionados.</p>\n                ",
                            "<p>Alternativamente, clique no número da coluna <b>Contatos</b> para gerenciar membros diretamente.</p>")
                        : Markup(
                            "<p>Select one or more groups (checkbox) and click <b>Add Contacts</b>.</p>\n                ",
                            "<p>A search dialog will let you select contacts from your list and add them to the selected groups.</p>\n                ",
                            "<p>Alternatively, click the number in the <b>Contacts</b> column to manage members directly.</p>"));
                features.AddMarkupContent(3, "\n\n    ");
                RenderFeature(features, 4, WhatsAppIcon, Color.Success,
                    isPtBR ? "Converter para Grupo do WhatsApp" : "Convert to WhatsApp Group",
                    Text(isPtBR
                        ? "Clique no ícone do WhatsApp na linha do agrupamento para criar um grupo real no WhatsApp com os contatos do agrupamento (desde que seu WhatsApp esteja conectado)."
                        : "Click the WhatsApp icon on the group row to create a real WhatsApp group with the contacts from the grouping (requires WhatsApp to be connected)."));
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(19, "\n\n");

            RenderDivider(builder, 20);
            builder.AddMarkupContent(21, "\n");
            RenderSectionTitle(builder, 22, isPtBR ? "Diferença entre Grupos do WhatsApp e Agrupamentos" : "WhatsApp Groups vs. Contact Groups");
            builder.AddMarkupContent(23, "\n\n");

            builder.OpenComponent<MudStack>(24);
            builder.AddComponentParameter(25, "Spacing", 2);
            builder.AddComponentParameter(26, "Class", "mt-3");
            builder.AddAttribute(27, "ChildContent", (RenderFragment)(rows =>
            {
                // The " | " in each comparison string is just visible text; nothing splits it into
                // separate cells.
                RenderComparison(rows, 0, CloudDownloadIcon,
                    isPtBR ? "Origem" : "Source",
                    isPtBR ? "Grupos WhatsApp: importados automaticamente | Agrupamentos: criados manualmente no SMM" : "WhatsApp Groups: auto-imported | Contact Groups: manually created in SMM");
                rows.AddMarkupContent(1, "\n    ");
                RenderComparison(rows, 2, PeopleIcon,
                    isPtBR ? "Membros" : "Members",
                    isPtBR ? "Grupos WhatsApp: participantes reais | Agrupamentos: contatos da sua lista" : "WhatsApp Groups: real participants | Contact Groups: contacts from your list");
                rows.AddMarkupContent(3, "\n    ");
                // Sequences 0 to 4 in this fragment follow the same alternating pattern as the
                // features stack above.
                RenderComparison(rows, 4, SyncIcon,
                    isPtBR ? "Sincronização" : "Sync",
                    isPtBR ? "Grupos WhatsApp: automática | Agrupamentos: manual, você controla" : "WhatsApp Groups: automatic | Contact Groups: manual, fully controlled by you");
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Each helper opens a region at the caller's sequence and numbers its inner frames from 0,
        /// so it can be called any number of times from one builder without sequence clashes.
        /// </summary>
        private static void RenderDivider(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MudDivider>(0);
            builder.AddComponentParameter(1, "Class", "my-4");
            builder.CloseComponent();
            builder.CloseRegion();
        }

        private static void RenderSectionTitle(RenderTreeBuilder builder, int sequence, string title)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MudText>(0);
            builder.AddComponentParameter(1, "Typo", Typo.h6);
            builder.AddComponentParameter(2, "Style", "font-weight:600");
            builder.AddAttribute(3, "ChildContent", Text(title));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Builds a card whose header row holds the icon and bold title and whose body shows the
        /// description fragment; description is rendered as given, so the caller decides between
        /// encoded text and raw markup.
        /// </summary>
        private static void RenderFeature(RenderTreeBuilder builder, int sequence, string icon, Color iconColor, string title, RenderFragment description)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MudPaper>(0);
            builder.AddComponentParameter(1, "Class", "pa-3");
            builder.AddComponentParameter(2, "Elevation", 1);
            builder.AddAttribute(3, "ChildContent", (RenderFragment)(paper =>
            {
                paper.OpenComponent<MudStack>(0);
                paper.AddComponentParameter(1, "Row", true);
                paper.AddComponentParameter(2, "Spacing", 2);
                // Vertically centers the icon against the title text within the header row.
                paper.AddComponentParameter(3, "AlignItems", (AlignItems?)AlignItems.Center);
                paper.AddAttribute(4, "ChildContent", (RenderFragment)(header =>
                {
                    header.OpenComponent<MudIcon>(0);
                    header.AddComponentParameter(1, "Icon", icon);
                    header.AddComponentParameter(2, "Color", iconColor);
                    header.CloseComponent();
                    header.AddMarkupContent(3, "\n            ");
                    header.OpenComponent<MudText>(4);
                    header.AddComponentParameter(5, "Style", "font-weight:600");
                    header.AddAttribute(6, "ChildContent", Text(title));
                    header.CloseComponent();
                }));
                paper.CloseComponent();
                paper.AddMarkupContent(5, "\n        ");
                paper.OpenComponent<MudText>(6);
                // pl-8 is MudBlazor spacing in 4px units, so 32px of left padding, matching a
                // default 24px icon plus the 8px gap from Spacing 2; the body text thus starts
                // under the title, not under the icon.
                paper.AddComponentParameter(7, "Class", "mt-1 pl-8");
                paper.AddComponentParameter(8, "Typo", Typo.body2);
                paper.AddAttribute(9, "ChildContent", description);
                paper.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Same card layout as RenderFeature but as a single row: a small icon, a bold fixed-width
        /// label and the comparison text side by side.
        /// </summary>
        private static void RenderComparison(RenderTreeBuilder builder, int sequence, string icon, string label, string text)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MudPaper>(0);
            builder.AddComponentParameter(1, "Class", "pa-3");
            builder.AddComponentParameter(2, "Elevation", 1);
            builder.AddAttribute(3, "ChildContent", (RenderFragment)(paper =>
            {
                paper.OpenComponent<MudStack>(0);
                paper.AddComponentParameter(1, "Row", true);
                paper.AddComponentParameter(2, "Spacing", 2);
                paper.AddAttribute(3, "ChildContent", (RenderFragment)(row =>
                {
                    row.OpenComponent<MudIcon>(0);
                    row.AddComponentParameter(1, "Icon", icon);
                    row.AddComponentParameter(2, "Size", Size.Small);
                    row.AddComponentParameter(3, "Color", Color.Primary);
                    row.CloseComponent();
                    row.AddMarkupContent(4, "\n            ");
                    row.OpenComponent<MudText>(5);
                    row.AddComponentParameter(6, "Typo", Typo.body2);
                    // The minimum width keeps labels like "Source" and "Sync" from shrinking, so
                    // the texts after them start at the same offset in every row.
                    row.AddComponentParameter(7, "Style", "min-width:100px");
                    row.AddAttribute(8, "ChildContent", (RenderFragment)(labelText =>
                    {
                        // Bold is built with OpenElement instead of markup, so the label stays
                        // HTML-encoded like the other Text content.
                        labelText.OpenElement(0, "b");
                        labelText.AddContent(1, label);
                        labelText.CloseElement();
                    }));
                    row.CloseComponent();
                    row.AddMarkupContent(9, "\n            ");
                    row.OpenComponent<MudText>(10);
                    row.AddComponentParameter(11, "Typo", Typo.body2);
                    row.AddAttribute(12, "ChildContent", Text(text));
                    row.CloseComponent();
                }));
                paper.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// AddContent HTML-encodes the string, so a title such as "A &lt; B" displays literally;
        /// every use in this class has a single frame, so sequence 0 is enough.
        /// </summary>
        private static RenderFragment Text(string text) => builder => builder.AddContent(0, text);

        /// <summary>
        /// Each part becomes one raw-HTML frame numbered by its position, so three parts get
        /// sequences 0, 1 and 2; changing the number or order of parts at a call site shifts those
        /// numbers.
        /// </summary>
        private static RenderFragment Markup(params string[] parts) => builder =>
        {
            for (int i = 0; i < parts.Length; i++)
            {
                // AddMarkupContent inserts the string as HTML without encoding, which is why tags
                // like <b> and <ul> in the parts become real elements.
                builder.AddMarkupContent(i, parts[i]);
            }
        };
    }
}
