/*
 * Shows a read-only help dialog that lists the placeholder tokens users can type into message
 * text, each beside a localized description, and closes when its single button is clicked.
 * BuildRenderTree writes a MudDialog with two fragments: a content area (title, intro line, a
 * vertical stack of eight cards, a divider and a note) and an action area holding one button.
 * Every visible sentence comes from the injected localizer L, while the tokens themselves are
 * fixed literals. The button's handler reaches back to the cascading dialog instance, so the
 * component only works when opened through MudBlazor's dialog service.
 */
using Microsoft.AspNetCore.Components;
using MudBlazor;
using SendMessageManagerFrontend.Resources;
using Microsoft.Extensions.Localization;

namespace SendMessageManagerFrontend.Dialogs;

/// <summary>
/// Has no parameters of its own and keeps no state, so each render produces the same tree. Only the
/// current culture of the localizer changes what text appears.
/// </summary>
public class VariablesHelpDialog : ComponentBase
{
    /// <summary>
    /// The integer passed first to each builder call is a sequence number that Blazor's diffing
    /// uses to match frames between renders. The numbers must be unique literals that grow in
    /// source order, so any inserted element needs fresh numbers rather than reused or computed
    /// ones.
    /// </summary>
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder) {
        // Opened here and closed at the very end of the method. Every Open call must be balanced
        // by a Close call, or the frame tree the renderer receives is malformed.
        __builder.OpenComponent<MudBlazor.MudDialog>(0);
        // MudDialog takes its body as the DialogContent render fragment, so the whole body is
        // built inside this lambda against a nested builder.
        __builder.AddAttribute(1, "DialogContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
{
    __builder2.OpenComponent<MudBlazor.MudText>(2);
    // TypeCheck only fixes the parameter's static type and hands the value through unchanged; it
    // does no check at run time.
    __builder2.AddComponentParameter(3, "Typo", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Typo>(MudBlazor.Typo.h6));
    __builder2.AddAttribute(4, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
    {
        // AddContent writes the localized value as encoded text, so any markup inside a resource
        // string would appear literally rather than as HTML.
        __builder3.AddContent(5, L["AvailableVariables"]);
    }
    ));
    __builder2.CloseComponent();
    // Whitespace between elements is kept as text frames. It has no visual effect here beyond
    // normal HTML whitespace collapsing.
    __builder2.AddMarkupContent(6, "\n        ");
    __builder2.OpenComponent<MudBlazor.MudText>(7);
    __builder2.AddComponentParameter(8, "Class", "mb-4");
    __builder2.AddComponentParameter(9, "Color", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Color>(MudBlazor.Color.Secondary));
    __builder2.AddAttribute(10, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
    {
        __builder3.AddContent(11, L["VariablesDesc"]);
    }
    ));
    __builder2.CloseComponent();
    __builder2.AddMarkupContent(12, "\n\n        ");
    // Vertical stack with spacing 2 that holds the eight token cards in the order shown.
    __builder2.OpenComponent<MudBlazor.MudStack>(13);
    __builder2.AddComponentParameter(14, "Spacing", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(2));
    __builder2.AddAttribute(15, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
    {
        // Each card has the same shape: a padded paper with elevation 1, a horizontal stack with
        // spacing 3, a bold monospace token and then its description. Each card, together with the
        // whitespace after it, uses 17 sequence numbers, so card n starts at 16 + 17 × (n − 1).
        // For the eighth card that gives 16 + 119 = 135, the number used further down.
        __builder3.OpenComponent<MudBlazor.MudPaper>(16);
        __builder3.AddComponentParameter(17, "Class", "pa-3");
        __builder3.AddComponentParameter(18, "Elevation", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(1));
        __builder3.AddAttribute(19, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
        {
            __builder4.OpenComponent<MudBlazor.MudStack>(20);
            __builder4.AddComponentParameter(21, "Row", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
            __builder4.AddComponentParameter(22, "Spacing", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(3));
            __builder4.AddAttribute(23, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) =>
            {
                __builder5.OpenComponent<MudBlazor.MudText>(24);
                // The monospace font and the 120px minimum width let the description column line
                // up across cards, even though the tokens range in length from {ano} to
                // {dia_semana}.
                __builder5.AddComponentParameter(25, "Style", "font-family: monospace; min-width: 120px;");
                __builder5.AddAttribute(26, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) =>
                {
                    // AddMarkupContent inserts the string as raw HTML, which is why the b tags
                    // render as bold. The braces are ordinary characters in a plain literal, so
                    // the token appears exactly as written.
                    __builder6.AddMarkupContent(27, "<b>{nome}</b>");
                }
                ));
                __builder5.CloseComponent();
                __builder5.AddMarkupContent(28, "\n                    ");
                // The description text sets no Typo or Color, so it uses MudText's defaults. This
                // makes it look different from the bold monospace token beside it.
                __builder5.OpenComponent<MudBlazor.MudText>(29);
                __builder5.AddAttribute(30, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) =>
                {
                    // The key is looked up on every render. Adding a token card therefore needs
                    // both a new literal and a matching resource entry.
                    __builder6.AddContent(31, L["VarContactName"]);
                }
                ));
                __builder5.CloseComponent();
            }
            ));
            __builder4.CloseComponent();
        }
        ));
        __builder3.CloseComponent();
        __builder3.AddMarkupContent(32, "\n\n            ");
        // The second card repeats the first card's layout. Only the token literal, the resource
        // key and the sequence numbers differ.
        __builder3.OpenComponent<MudBlazor.MudPaper>(33);
        __builder3.AddComponentParameter(34, "Class", "pa-3");
        __builder3.AddComponentParameter(35, "Elevation", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(1));
        __builder3.AddAttribute(36, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
        {
            __builder4.OpenComponent<MudBlazor.MudStack>(37);
            __builder4.AddComponentParameter(38, "Row", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
            __builder4.AddComponentParameter(39, "Spacing", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(3));
            __builder4.AddAttribute(40, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) =>
            {
                __builder5.OpenComponent<MudBlazor.MudText>(41);
                __builder5.AddComponentParameter(42, "Style", "font-family: monospace; min-width: 120px;");
                __builder5.AddAttribute(43, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) =>
                {
                    // Token text is fixed here; nothing in this component checks it against the
                    // placeholders that message processing actually replaces.
                    __builder6.AddMarkupContent(44, "<b>{telefone}</b>");
                }
                ));
                __builder5.CloseComponent();
                __builder5.AddMarkupContent(45, "\n                    ");
                __builder5.OpenComponent<MudBlazor.MudText>(46);
                __builder5.AddAttribute(47, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) =>
                {
                    __builder6.AddContent(48, L["VarContactPhone"]);
                }
                ));
                __builder5.CloseComponent();
            }
            ));
            __builder4.CloseComponent();
        }
        ));
        __builder3.CloseComponent();
        __builder3.AddMarkupContent(49, "\n\n            ");
        // Third card. Its numbers start at 50, which is 16 + 17 × 2, in line with the per-card
        // stride.
        __builder3.OpenComponent<MudBlazor.MudPaper>(50);
        __builder3.AddComponentParameter(51, "Class", "pa-3");
        __builder3.AddComponentParameter(52, "Elevation", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(1));
        __builder3.AddAttribute(53, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
        {
            __builder4.OpenComponent<MudBlazor.MudStack>(54);
            __builder4.AddComponentParameter(55, "Row", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
            __builder4.AddComponentParameter(56, "Spacing", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(3));
            __builder4.AddAttribute(57, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) =>
            {
                __builder5.OpenComponent<MudBlazor.MudText>(58);
                __builder5.AddComponentParameter(59, "Style", "font-family: monospace; min-width: 120px;");
                __builder5.AddAttribute(60, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) =>
                {
                    __builder6.AddMarkupContent(61, "<b>{data}</b>");
                }
                ));
                __builder5.CloseComponent();
                __builder5.AddMarkupContent(62, "\n                    ");
                __builder5.OpenComponent<MudBlazor.MudText>(63);
                __builder5.AddAttribute(64, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) =>
                {
                    __builder6.AddContent(65, L["VarCurrentDate"]);
                }
                ));
                __builder5.CloseComponent();
            }
            ));
            __builder4.CloseComponent();
        }
        ));
        __builder3.CloseComponent();
        __builder3.AddMarkupContent(66, "\n\n            ");
        __builder3.OpenComponent<MudBlazor.MudPaper>(67);
        __builder3.AddComponentParameter(68, "Class", "pa-3");
        __builder3.AddComponentParameter(69, "Elevation", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(1));
        __builder3.AddAttribute(70, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
        {
            __builder4.OpenComponent<MudBlazor.MudStack>(71);
            __builder4.AddComponentParameter(72, "Row", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
            __builder4.AddComponentParameter(73, "Spacing", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(3));
            __builder4.AddAttribute(74, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) =>
            {
                __builder5.OpenComponent<MudBlazor.MudText>(75);
                __builder5.AddComponentParameter(76, "Style", "font-family: monospace; min-width: 120px;");
                __builder5.AddAttribute(77, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) =>
                {
                    // The token is shown verbatim and is not translated with the culture; only the
                    // description beside it comes from the localizer.
                    __builder6.AddMarkupContent(78, "<b>{dia}</b>");
                }
                ));
                __builder5.CloseComponent();
                __builder5.AddMarkupContent(79, "\n                    ");
                __builder5.OpenComponent<MudBlazor.MudText>(80);
                __builder5.AddAttribute(81, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) =>
                {
                    __builder6.AddContent(82, L["VarDayOfMonth"]);
                }
                ));
                __builder5.CloseComponent();
            }
            ));
            __builder4.CloseComponent();
        }
        ));
        __builder3.CloseComponent();
        __builder3.AddMarkupContent(83, "\n\n            ");
        __builder3.OpenComponent<MudBlazor.MudPaper>(84);
        __builder3.AddComponentParameter(85, "Class", "pa-3");
        __builder3.AddComponentParameter(86, "Elevation", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(1));
        __builder3.AddAttribute(87, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
        {
            __builder4.OpenComponent<MudBlazor.MudStack>(88);
            __builder4.AddComponentParameter(89, "Row", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
            __builder4.AddComponentParameter(90, "Spacing", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(3));
            __builder4.AddAttribute(91, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) =>
            {
                __builder5.OpenComponent<MudBlazor.MudText>(92);
                __builder5.AddComponentParameter(93, "Style", "font-family: monospace; min-width: 120px;");
                __builder5.AddAttribute(94, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) =>
                {
                    // This is the longest token in the list. The 120px minimum width is a floor,
                    // so a wider token would push its description to the right instead of
                    // wrapping.
                    __builder6.AddMarkupContent(95, "<b>{dia_semana}</b>");
                }
                ));
                __builder5.CloseComponent();
                __builder5.AddMarkupContent(96, "\n                    ");
                __builder5.OpenComponent<MudBlazor.MudText>(97);
                __builder5.AddAttribute(98, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) =>
                {
                    __builder6.AddContent(99, L["VarDayOfWeek"]);
                }
                ));
                __builder5.CloseComponent();
            }
            ));
            __builder4.CloseComponent();
        }
        ));
        __builder3.CloseComponent();
        __builder3.AddMarkupContent(100, "\n\n            ");
        __builder3.OpenComponent<MudBlazor.MudPaper>(101);
        __builder3.AddComponentParameter(102, "Class", "pa-3");
        __builder3.AddComponentParameter(103, "Elevation", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(1));
        __builder3.AddAttribute(104, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
        {
            __builder4.OpenComponent<MudBlazor.MudStack>(105);
            __builder4.AddComponentParameter(106, "Row", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
            __builder4.AddComponentParameter(107, "Spacing", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(3));
            __builder4.AddAttribute(108, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) =>
            {
                __builder5.OpenComponent<MudBlazor.MudText>(109);
                __builder5.AddComponentParameter(110, "Style", "font-family: monospace; min-width: 120px;");
                __builder5.AddAttribute(111, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) =>
                {
                    // Sixth card. It follows the same token-then-description layout and leaves the
                    // shared stack settings unchanged.
                    __builder6.AddMarkupContent(112, "<b>{hora}</b>");
                }
                ));
                __builder5.CloseComponent();
                __builder5.AddMarkupContent(113, "\n                    ");
                __builder5.OpenComponent<MudBlazor.MudText>(114);
                __builder5.AddAttribute(115, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) =>
                {
                    __builder6.AddContent(116, L["VarCurrentTime"]);
                }
                ));
                __builder5.CloseComponent();
            }
            ));
            __builder4.CloseComponent();
        }
        ));
        __builder3.CloseComponent();
        __builder3.AddMarkupContent(117, "\n\n            ");
        __builder3.OpenComponent<MudBlazor.MudPaper>(118);
        __builder3.AddComponentParameter(119, "Class", "pa-3");
        __builder3.AddComponentParameter(120, "Elevation", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(1));
        __builder3.AddAttribute(121, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
        {
            __builder4.OpenComponent<MudBlazor.MudStack>(122);
            __builder4.AddComponentParameter(123, "Row", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
            __builder4.AddComponentParameter(124, "Spacing", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(3));
            __builder4.AddAttribute(125, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) =>
            {
                __builder5.OpenComponent<MudBlazor.MudText>(126);
                __builder5.AddComponentParameter(127, "Style", "font-family: monospace; min-width: 120px;");
                __builder5.AddAttribute(128, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) =>
                {
                    __builder6.AddMarkupContent(129, "<b>{mes}</b>");
                }
                ));
                __builder5.CloseComponent();
                __builder5.AddMarkupContent(130, "\n                    ");
                __builder5.OpenComponent<MudBlazor.MudText>(131);
                __builder5.AddAttribute(132, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) =>
                {
                    __builder6.AddContent(133, L["VarCurrentMonth"]);
                }
                ));
                __builder5.CloseComponent();
            }
            ));
            __builder4.CloseComponent();
        }
        ));
        __builder3.CloseComponent();
        __builder3.AddMarkupContent(134, "\n\n            ");
        // Last card, starting at sequence 135 as the stride predicts. The next free number after
        // this card's block is 151.
        __builder3.OpenComponent<MudBlazor.MudPaper>(135);
        __builder3.AddComponentParameter(136, "Class", "pa-3");
        __builder3.AddComponentParameter(137, "Elevation", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(1));
        __builder3.AddAttribute(138, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
        {
            __builder4.OpenComponent<MudBlazor.MudStack>(139);
            __builder4.AddComponentParameter(140, "Row", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
            __builder4.AddComponentParameter(141, "Spacing", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(3));
            __builder4.AddAttribute(142, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) =>
            {
                __builder5.OpenComponent<MudBlazor.MudText>(143);
                __builder5.AddComponentParameter(144, "Style", "font-family: monospace; min-width: 120px;");
                __builder5.AddAttribute(145, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) =>
                {
                    __builder6.AddMarkupContent(146, "<b>{ano}</b>");
                }
                ));
                __builder5.CloseComponent();
                __builder5.AddMarkupContent(147, "\n                    ");
                __builder5.OpenComponent<MudBlazor.MudText>(148);
                __builder5.AddAttribute(149, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) =>
                {
                    __builder6.AddContent(150, L["VarCurrentYear"]);
                }
                ));
                __builder5.CloseComponent();
            }
            ));
            __builder4.CloseComponent();
        }
        ));
        // Closes the vertical stack opened at sequence 13; the remaining body content follows it
        // rather than being nested inside it.
        __builder3.CloseComponent();
    }
    ));
    __builder2.CloseComponent();
    __builder2.AddMarkupContent(151, "\n\n        ");
    // The divider's my-3 class adds vertical margin that separates the token list from the note
    // below it.
    __builder2.OpenComponent<MudBlazor.MudDivider>(152);
    __builder2.AddComponentParameter(153, "Class", "my-3");
    __builder2.CloseComponent();
    __builder2.AddMarkupContent(154, "\n        ");
    // body2 with the Secondary color marks the note as secondary information. The icon and the
    // text below sit inside this one MudText, so they render on the same line.
    __builder2.OpenComponent<MudBlazor.MudText>(155);
    __builder2.AddComponentParameter(156, "Typo", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Typo>(MudBlazor.Typo.body2));
    __builder2.AddComponentParameter(157, "Color", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Color>(MudBlazor.Color.Secondary));
    __builder2.AddAttribute(158, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
    {
        __builder3.OpenComponent<MudBlazor.MudIcon>(159);
        // MudIcon's Icon parameter takes SVG inner markup as a string and renders it inside its
        // own svg element. Size Small and the mr-1 margin keep it beside the note text.
        __builder3.AddComponentParameter(160, "Icon", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(@"<path d=""M0 0h24v24H0z"" fill=""none""/><path d=""M12 2C6.48 2 2 6.48 2 12s4.48 10 10 10 10-4.48 10-10S17.52 2 12 2zm1 15h-2v-6h2v6zm0-8h-2V7h2v2z""/>"));
        __builder3.AddComponentParameter(161, "Size", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Size>(MudBlazor.Size.Small));
        __builder3.AddComponentParameter(162, "Class", "mr-1");
        __builder3.CloseComponent();
        __builder3.AddMarkupContent(163, "\n            ");
        // Added after the icon within the same child content, so the localized note follows the
        // icon inline.
        __builder3.AddContent(164, L["VariablesNote"]);
    }
    ));
    __builder2.CloseComponent();
}
));
        // The second fragment MudDialog exposes; its content is placed in the dialog's action bar
        // below the body.
        __builder.AddAttribute(165, "DialogActions", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
{
    __builder2.OpenComponent<MudBlazor.MudButton>(166);
    // EventCallback.Factory.Create with this as the receiver makes Blazor re-render this component
    // after the handler runs. Close takes no event arguments, so the MouseEventArgs are dropped.
    __builder2.AddComponentParameter(167, "OnClick", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, Close)));
    // A filled button in the Primary color marks the dialog's one way out.
    __builder2.AddComponentParameter(168, "Variant", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Variant>(MudBlazor.Variant.Filled));
    __builder2.AddComponentParameter(169, "Color", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Color>(MudBlazor.Color.Primary));
    __builder2.AddAttribute(170, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
    {
        // The button label also comes from the localizer, so the whole dialog changes language
        // together.
        __builder3.AddContent(171, L["GotIt"]);
    }
    ));
    __builder2.CloseComponent();
}
));
        // Balances the OpenComponent for MudDialog at sequence 0; after this, the tree holds the
        // dialog with both fragments attached as attributes.
        __builder.CloseComponent();
    }

    /// <summary>
    /// Supplied as a cascading value by MudBlazor when the dialog is shown through its dialog
    /// service. The null! initializer only silences nullable warnings, so Close depends on that
    /// cascade being present.
    /// </summary>
    [CascadingParameter] IMudDialogInstance MudDialog { get; set; } = null!;
    /// <summary>
    /// Cancel closes the dialog with a canceled result, so a caller awaiting the dialog's result
    /// sees a cancellation rather than data. Since the dialog only informs, no value is returned.
    /// </summary>
    void Close() => MudDialog.Cancel();

    /// <summary>
    /// Injected after construction and before the first render, so BuildRenderTree can use it on
    /// every pass. Each L[...] call above goes through this localizer for the Strings resource
    /// type.
    /// </summary>
    [Inject] private IStringLocalizer<Strings> L { get; set; } = null!;
}
