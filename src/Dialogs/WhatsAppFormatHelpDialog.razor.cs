/*
 * Builds a localized MudBlazor help dialog on WhatsApp text styles in code rather than Razor
 * markup. BuildRenderTree hands MudDialog two fragments, BuildContent for the body and
 * BuildActions for the footer. BuildContent stacks a heading, a subtitle, the cards from
 * BuildFormatCards and a closing note with an icon. BuildFormatCard draws each card from a title,
 * a description, raw example markup and an optional rendered result. The footer's single button
 * cancels the cascaded dialog instance.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using MudBlazor;
using SendMessageManagerFrontend.Resources;

namespace SendMessageManagerFrontend.Dialogs;

public class WhatsAppFormatHelpDialog : ComponentBase
{
    /// <summary>
    /// Shared by the monospace card's title and every example box; the monospace result markup
    /// repeats the same CSS inline.
    /// </summary>
    private const string MonospaceStyle = "font-family: monospace;";

    /// <summary>
    /// Raw SVG path markup, passed as the Icon parameter of MudIcon in the closing note.
    /// </summary>
    private const string InfoIcon =
        "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M12 2C6.48 2 2 6.48 2 12s4.48 10 10 10 10-4.48 10-10S17.52 2 12 2zm1 15h-2v-6h2v6zm0-8h-2V7h2v2z\"/>";

    /// <summary>
    /// Filled in by the MudBlazor dialog host when the component is shown as a dialog; Close
    /// dereferences it, so the button works only in that setting.
    /// </summary>
    [CascadingParameter]
    private IMudDialogInstance MudDialog { get; set; } = default!;

    [Inject]
    private IStringLocalizer<Strings> L { get; set; } = default!;

    /// <summary>
    /// Cancel closes the dialog with a canceled result, so whoever opened it sees a dismissal
    /// rather than a confirmation.
    /// </summary>
    private void Close() => MudDialog.Cancel();

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Sequence numbers are fixed literals so the renderer can diff consistently; each
        // fragment's builder numbers its own frames, which is why nested lambdas restart at 0.
        builder.OpenComponent<MudDialog>(0);
        builder.AddAttribute(1, "DialogContent", (RenderFragment)BuildContent);
        builder.AddAttribute(2, "DialogActions", (RenderFragment)BuildActions);
        builder.CloseComponent();
    }

    private void BuildContent(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudText>(0);
        builder.AddComponentParameter(1, "Typo", Typo.h6);
        builder.AddAttribute(2, "ChildContent", Text(L["WhatsAppTextStyles"]));
        builder.CloseComponent();

        builder.OpenComponent<MudText>(3);
        builder.AddComponentParameter(4, "Class", "mb-4");
        builder.AddComponentParameter(5, "Color", Color.Secondary);
        builder.AddAttribute(6, "ChildContent", Text(L["SupportedFormats"]));
        builder.CloseComponent();

        builder.OpenComponent<MudStack>(7);
        builder.AddComponentParameter(8, "Spacing", 3);
        builder.AddAttribute(9, "ChildContent", (RenderFragment)BuildFormatCards);
        builder.CloseComponent();

        builder.OpenComponent<MudDivider>(10);
        builder.AddComponentParameter(11, "Class", "my-3");
        builder.CloseComponent();

        builder.OpenComponent<MudText>(12);
        builder.AddComponentParameter(13, "Typo", Typo.body2);
        builder.AddComponentParameter(14, "Color", Color.Secondary);
        // Inline fragment that puts a small icon, spaced with mr-1, before the localized note
        // text.
        builder.AddAttribute(15, "ChildContent", (RenderFragment)(note =>
        {
            note.OpenComponent<MudIcon>(0);
            note.AddComponentParameter(1, "Icon", InfoIcon);
            note.AddComponentParameter(2, "Size", Size.Small);
            note.AddComponentParameter(3, "Class", "mr-1");
            note.CloseComponent();
            // The cast selects the string overload, so the note is rendered as escaped text.
            note.AddContent(4, (string)L["StyleCombineNote"]);
        }));
        builder.CloseComponent();
    }

    private void BuildFormatCards(RenderTreeBuilder builder)
    {
        // A titleElement wraps the title in that tag, so bold, italic and strikethrough titles
        // look like their effect; the monospace card uses titleStyle instead, and the last four
        // cards pass null results, so they show no Result line.
        BuildFormatCard(builder, "b", null, L["Bold"], L["BoldDesc"], "*texto*", "<b>texto</b>");
        BuildFormatCard(builder, "i", null, L["Italic"], L["ItalicDesc"], "_texto_", "<i>texto</i>");
        BuildFormatCard(builder, "s", null, L["Strikethrough"], L["StrikethroughDesc"], "~texto~", "<s>texto</s>");
        BuildFormatCard(builder, null, MonospaceStyle, L["Monospace"], L["MonospaceDesc"], "```texto```",
            "<span style=\"font-family: monospace;\">texto</span>");
        BuildFormatCard(builder, null, null, L["BulletList"], L["BulletListDesc"], "* item um<br>* item dois", null);
        BuildFormatCard(builder, null, null, L["NumberedList"], L["NumberedListDesc"], "1. item um<br>2. item dois", null);
        BuildFormatCard(builder, null, null, L["Quote"], L["QuoteDesc"], "&gt; texto citado", null);
        // A key hint shown in the example box, not WhatsApp syntax.
        BuildFormatCard(builder, null, null, L["BlankLine"], L["BlankLineDesc"], "Shift + Enter", null);
    }

    private void BuildFormatCard(RenderTreeBuilder builder, string? titleElement, string? titleStyle,
        string title, string description, string exampleMarkup, string? resultMarkup)
    {
        builder.OpenComponent<MudPaper>(0);
        builder.AddComponentParameter(1, "Class", "pa-3");
        builder.AddComponentParameter(2, "Elevation", 1);
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(card =>
        {
            card.OpenComponent<MudText>(0);
            // Style is added only when given, leaving MudText's default otherwise; the skipped
            // sequence number is allowed.
            if (titleStyle != null)
            {
                card.AddComponentParameter(1, "Style", titleStyle);
            }
            card.AddAttribute(2, "ChildContent", (RenderFragment)(text =>
            {
                // The else branch uses sequence 2 so its frame never shares a number with the
                // element branch's 0 and 1.
                if (titleElement != null)
                {
                    text.OpenElement(0, titleElement);
                    text.AddContent(1, title);
                    text.CloseElement();
                }
                else
                {
                    text.AddContent(2, title);
                }
            }));
            card.CloseComponent();

            card.OpenComponent<MudText>(3);
            card.AddComponentParameter(4, "Typo", Typo.body2);
            card.AddComponentParameter(5, "Color", Color.Secondary);
            card.AddAttribute(6, "ChildContent", Text(description));
            card.CloseComponent();

            card.OpenComponent<MudPaper>(7);
            card.AddComponentParameter(8, "Class", "px-2 py-1 mt-1");
            card.AddComponentParameter(9, "Elevation", 0);
            card.AddComponentParameter(10, "Style", MonospaceStyle);
            // The example is inserted as raw markup, so callers must pass HTML-escaped text; the
            // quote card passes "&gt;" and the list cards use <br> for line breaks.
            card.AddAttribute(11, "ChildContent", (RenderFragment)(example => example.AddMarkupContent(0, exampleMarkup)));
            card.CloseComponent();

            // Only the four inline styles have a rendered result; it is raw markup, like the
            // example.
            if (resultMarkup != null)
            {
                card.OpenComponent<MudText>(12);
                card.AddComponentParameter(13, "Typo", Typo.body2);
                card.AddComponentParameter(14, "Class", "mt-1");
                card.AddAttribute(15, "ChildContent", (RenderFragment)(result =>
                {
                    result.AddContent(0, (string)L["Result"]);
                    result.AddContent(1, " ");
                    result.AddMarkupContent(2, resultMarkup);
                }));
                card.CloseComponent();
            }
        }));
        builder.CloseComponent();
    }

    private void BuildActions(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudButton>(0);
        // Creating the callback with this as receiver makes the component re-render after the
        // click; the mouse arguments are ignored.
        builder.AddComponentParameter(1, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Close));
        builder.AddComponentParameter(2, "Variant", Variant.Filled);
        builder.AddComponentParameter(3, "Color", Color.Primary);
        builder.AddAttribute(4, "ChildContent", Text(L["GotIt"]));
        builder.CloseComponent();
    }

    /// <summary>
    /// Wraps a plain string as a fragment; AddContent escapes it, unlike the AddMarkupContent used
    /// for examples and results.
    /// </summary>
    private static RenderFragment Text(string text) => builder => builder.AddContent(0, text);
}
