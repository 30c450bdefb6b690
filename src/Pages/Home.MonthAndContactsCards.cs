/*
 * Builds three summary cards for the Home component by writing Blazor render-tree frames by hand:
 * one for the current month, one for the last 31 days and one for the contact total. Each method
 * takes the caller's RenderTreeBuilder and appends one MudPaper subtree. Nested content is passed
 * as RenderFragment lambdas, and each lambda gets its own builder. Every card reads the shared
 * _stats field when its fragment runs, so the figures reflect whatever _stats holds during that
 * render. The two period cards share one layout and differ only in sequence numbers, palette
 * colour, labels and the _stats members they show.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using SendMessageManagerFrontend.Services;

namespace SendMessageManagerFrontend.Pages;

public partial class Home
{
    /// <summary>
    /// Appends the current-month card. Its sequence numbers are the literals 190 to 254. Blazor's
    /// diff matches frames by these numbers, so they must stay constant and must not be reused
    /// inside this method. Renumbering them makes the renderer treat the frames as new and rebuild
    /// them instead of updating them.
    /// </summary>
    private void RenderMonthCard(RenderTreeBuilder builder)
    {
        // The MudPaper opened here is closed at the end of the method. Every Open call below is
        // paired with a Close call on the same builder variable, and a missing pair produces a
        // malformed render tree.
        builder.OpenComponent<MudPaper>(190);
        builder.AddComponentParameter(191, "Class", "pa-4");
        builder.AddComponentParameter(192, "Elevation", 4);
        // The info palette colour on the left border sets this card apart; the 31-day card uses
        // primary and the contacts card uses secondary.
        builder.AddComponentParameter(193, "Style", "border-left: 6px solid var(--mud-palette-info);");
        // ChildContent goes in through AddAttribute with an explicit RenderFragment cast. The cast
        // turns the lambda into the delegate type the component parameter expects. The lambda's
        // builder, paper, writes frames that end up inside this MudPaper.
        builder.AddAttribute(194, "ChildContent", (RenderFragment)(paper =>
        {
            // A row stack with centre alignment places the icon box beside the block of figures
            // and centres both vertically.
            paper.OpenComponent<MudStack>(195);
            paper.AddComponentParameter(196, "Row", true);
            paper.AddComponentParameter(197, "Spacing", 2);
            paper.AddComponentParameter(198, "AlignItems", AlignItems.Center);
            paper.AddAttribute(199, "ChildContent", (RenderFragment)(card =>
            {
                // A plain div wraps the icon so the hover-tinted background and the text colour,
                // which the icon inherits, frame it. The div is closed right after MudIcon, so the
                // icon is its only child.
                card.OpenElement(200, "div");
                card.AddAttribute(201, "class", "pa-2 rounded-lg");
                card.AddAttribute(202, "style", "background-color: var(--mud-palette-info-hover); color: var(--mud-palette-info)");
                card.OpenComponent<MudIcon>(203);
                // MudIcon receives raw SVG inner markup as a string, and the string is used
                // exactly as written.
                card.AddComponentParameter(204, "Icon", "<g><rect fill=\"none\" height=\"24\" width=\"24\"/></g><g><path d=\"M19,4h-1V2h-2v2H8V2H6v2H5C3.89,4,3.01,4.9,3.01,6L3,20c0,1.1,0.89,2,2,2h14c1.1,0,2-0.9,2-2V6C21,4.9,20.1,4,19,4z M19,20 H5V10h14V20z M9,14H7v-2h2V14z M13,14h-2v-2h2V14z M17,14h-2v-2h2V14z M9,18H7v-2h2V18z M13,18h-2v-2h2V18z M17,18h-2v-2h2V18z\"/></g>");
                card.AddComponentParameter(205, "Size", Size.Large);
                card.CloseComponent();
                card.CloseElement();
                // This markup frame holds only whitespace copied from Razor-style formatting. It
                // adds a whitespace text node between the icon box and the figures stack and
                // carries no data.
                card.AddMarkupContent(206, "\n                    ");
                // With zero spacing, the count row, the period label and the bandwidth line stack
                // with no gaps between them.
                card.OpenComponent<MudStack>(207);
                card.AddComponentParameter(208, "Spacing", 0);
                card.AddAttribute(209, "ChildContent", (RenderFragment)(details =>
                {
                    // Baseline alignment lines up the two h5 counts and the body2 slash on a
                    // shared text baseline despite their different font sizes.
                    details.OpenComponent<MudStack>(210);
                    details.AddComponentParameter(211, "Row", true);
                    details.AddComponentParameter(212, "Spacing", 1);
                    details.AddComponentParameter(213, "AlignItems", AlignItems.Baseline);
                    details.AddAttribute(214, "ChildContent", (RenderFragment)(counts =>
                    {
                        // The tooltip shows its Text above the sent count. The count itself is the
                        // tooltip's child content, so hovering the number reveals the label.
                        counts.OpenComponent<MudTooltip>(215);
                        counts.AddComponentParameter(216, "Text", "Mensagens enviadas neste mês");
                        counts.AddComponentParameter(217, "Color", Color.Default);
                        counts.AddComponentParameter(218, "Placement", Placement.Top);
                        counts.AddAttribute(219, "ChildContent", (RenderFragment)(tooltip =>
                        {
                            tooltip.OpenComponent<MudText>(220);
                            tooltip.AddComponentParameter(221, "Typo", Typo.h5);
                            tooltip.AddComponentParameter(222, "Style", "font-weight: 700");
                            tooltip.AddAttribute(223, "ChildContent", (RenderFragment)(text =>
                            {
                                // SentThisMonth goes straight to AddContent and is turned into
                                // text when the frame is written, so no formatting is applied.
                                text.AddContent(224, _stats.SentThisMonth);
                            }));
                            tooltip.CloseComponent();
                        }));
                        counts.CloseComponent();
                        counts.AddMarkupContent(225, "\n                            ");
                        counts.OpenComponent<MudText>(226);
                        counts.AddComponentParameter(227, "Typo", Typo.body2);
                        counts.AddComponentParameter(228, "Color", Color.Secondary);
                        counts.AddAttribute(229, "ChildContent", (RenderFragment)(text =>
                        {
                            // The slash is a separate MudText in secondary colour and sits between
                            // the sent and read counts, giving the form sent / read.
                            text.AddContent(230, "/");
                        }));
                        counts.CloseComponent();
                        counts.AddMarkupContent(231, "\n                            ");
                        counts.OpenComponent<MudTooltip>(232);
                        counts.AddComponentParameter(233, "Text", "Mensagens lidas neste mês");
                        counts.AddComponentParameter(234, "Color", Color.Default);
                        counts.AddComponentParameter(235, "Placement", Placement.Top);
                        counts.AddAttribute(236, "ChildContent", (RenderFragment)(tooltip =>
                        {
                            tooltip.OpenComponent<MudText>(237);
                            tooltip.AddComponentParameter(238, "Typo", Typo.h5);
                            // The fixed hex colour on the read count is an inline style, so it
                            // does not change with the MudBlazor palette, unlike the card's
                            // borders and icon tint.
                            tooltip.AddComponentParameter(239, "Style", "font-weight: 700; color: #1976d2");
                            tooltip.AddAttribute(240, "ChildContent", (RenderFragment)(text =>
                            {
                                // Values greater than zero are shown as their ToString form and
                                // anything else is shown as the literal "0". For example, 7 gives
                                // "7", while 0 or a negative value such as -2 both give "0".
                                text.AddContent(241, _stats.ReadThisMonth > 0 ? _stats.ReadThisMonth.ToString() : "0");
                            }));
                            tooltip.CloseComponent();
                        }));
                        counts.CloseComponent();
                    }));
                    details.CloseComponent();
                    details.AddMarkupContent(242, "\n                        ");
                    details.OpenComponent<MudText>(243);
                    details.AddComponentParameter(244, "Typo", Typo.body2);
                    details.AddComponentParameter(245, "Color", Color.Secondary);
                    details.AddAttribute(246, "ChildContent", (RenderFragment)(text =>
                    {
                        // AddMarkupContent inserts the label as raw markup, not encoded text. That
                        // works here because the string holds no markup characters.
                        text.AddMarkupContent(247, "Este Mês");
                    }));
                    details.CloseComponent();
                    details.AddMarkupContent(248, "\n                        ");
                    details.OpenComponent<MudText>(249);
                    details.AddComponentParameter(250, "Typo", Typo.caption);
                    details.AddComponentParameter(251, "Color", Color.Secondary);
                    details.AddAttribute(252, "ChildContent", (RenderFragment)(text =>
                    {
                        // Format "F2" always gives two decimals and uses the current culture's
                        // decimal separator. For example, 12.345 becomes "12.35" under a culture
                        // that uses a period, and 0 becomes "0.00". The unit suffix goes in as a
                        // separate content frame with its own sequence number.
                        text.AddContent(253, _stats.BandwidthThisMonthMb.ToString("F2"));
                        text.AddContent(254, " MB");
                    }));
                    details.CloseComponent();
                }));
                card.CloseComponent();
            }));
            paper.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Appends the last-31-days card with the same structure as the month card. It uses sequence
    /// numbers 260 to 324, the primary palette, its own labels and icon, and reads SentLast31Days,
    /// ReadLast31Days and BandwidthLast31DaysMb from _stats. The two number ranges do not overlap,
    /// so both cards can render in one parent without clashing frames.
    /// </summary>
    private void RenderLast31DaysCard(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudPaper>(260);
        builder.AddComponentParameter(261, "Class", "pa-4");
        builder.AddComponentParameter(262, "Elevation", 4);
        // The primary palette colour here matches the icon tint set further down, so the border
        // and icon share one accent.
        builder.AddComponentParameter(263, "Style", "border-left: 6px solid var(--mud-palette-primary);");
        builder.AddAttribute(264, "ChildContent", (RenderFragment)(paper =>
        {
            paper.OpenComponent<MudStack>(265);
            paper.AddComponentParameter(266, "Row", true);
            paper.AddComponentParameter(267, "Spacing", 2);
            paper.AddComponentParameter(268, "AlignItems", AlignItems.Center);
            paper.AddAttribute(269, "ChildContent", (RenderFragment)(card =>
            {
                card.OpenElement(270, "div");
                card.AddAttribute(271, "class", "pa-2 rounded-lg");
                card.AddAttribute(272, "style", "background-color: var(--mud-palette-primary-hover); color: var(--mud-palette-primary)");
                card.OpenComponent<MudIcon>(273);
                card.AddComponentParameter(274, "Icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M17 12h-5v5h5v-5zM16 1v2H8V1H6v2H5c-1.11 0-1.99.9-1.99 2L3 19c0 1.1.89 2 2 2h14c1.1 0 2-.9 2-2V5c0-1.1-.9-2-2-2h-1V1h-2zm3 18H5V8h14v11z\"/>");
                card.AddComponentParameter(275, "Size", Size.Large);
                card.CloseComponent();
                card.CloseElement();
                card.AddMarkupContent(276, "\n                    ");
                // Like the month card, this zero-spacing column holds the count row, the period
                // label and the bandwidth line in that order.
                card.OpenComponent<MudStack>(277);
                card.AddComponentParameter(278, "Spacing", 0);
                card.AddAttribute(279, "ChildContent", (RenderFragment)(details =>
                {
                    details.OpenComponent<MudStack>(280);
                    details.AddComponentParameter(281, "Row", true);
                    details.AddComponentParameter(282, "Spacing", 1);
                    details.AddComponentParameter(283, "AlignItems", AlignItems.Baseline);
                    details.AddAttribute(284, "ChildContent", (RenderFragment)(counts =>
                    {
                        counts.OpenComponent<MudTooltip>(285);
                        counts.AddComponentParameter(286, "Text", "Mensagens enviadas nos últimos 31 dias");
                        counts.AddComponentParameter(287, "Color", Color.Default);
                        counts.AddComponentParameter(288, "Placement", Placement.Top);
                        counts.AddAttribute(289, "ChildContent", (RenderFragment)(tooltip =>
                        {
                            tooltip.OpenComponent<MudText>(290);
                            tooltip.AddComponentParameter(291, "Typo", Typo.h5);
                            tooltip.AddComponentParameter(292, "Style", "font-weight: 700");
                            tooltip.AddAttribute(293, "ChildContent", (RenderFragment)(text =>
                            {
                                // SentLast31Days is rendered with no formatting, like the month
                                // card's sent count.
                                text.AddContent(294, _stats.SentLast31Days);
                            }));
                            tooltip.CloseComponent();
                        }));
                        counts.CloseComponent();
                        counts.AddMarkupContent(295, "\n                            ");
                        counts.OpenComponent<MudText>(296);
                        counts.AddComponentParameter(297, "Typo", Typo.body2);
                        counts.AddComponentParameter(298, "Color", Color.Secondary);
                        counts.AddAttribute(299, "ChildContent", (RenderFragment)(text =>
                        {
                            text.AddContent(300, "/");
                        }));
                        counts.CloseComponent();
                        counts.AddMarkupContent(301, "\n                            ");
                        counts.OpenComponent<MudTooltip>(302);
                        counts.AddComponentParameter(303, "Text", "Mensagens lidas nos últimos 31 dias");
                        counts.AddComponentParameter(304, "Color", Color.Default);
                        counts.AddComponentParameter(305, "Placement", Placement.Top);
                        counts.AddAttribute(306, "ChildContent", (RenderFragment)(tooltip =>
                        {
                            tooltip.OpenComponent<MudText>(307);
                            tooltip.AddComponentParameter(308, "Typo", Typo.h5);
                            tooltip.AddComponentParameter(309, "Style", "font-weight: 700; color: #1976d2");
                            tooltip.AddAttribute(310, "ChildContent", (RenderFragment)(text =>
                            {
                                // The same rule as the month card applies: a positive count is
                                // printed as is, and zero or below prints "0". For example, 15
                                // gives "15" and 0 gives "0".
                                text.AddContent(311, _stats.ReadLast31Days > 0 ? _stats.ReadLast31Days.ToString() : "0");
                            }));
                            tooltip.CloseComponent();
                        }));
                        counts.CloseComponent();
                    }));
                    details.CloseComponent();
                    details.AddMarkupContent(312, "\n                        ");
                    details.OpenComponent<MudText>(313);
                    details.AddComponentParameter(314, "Typo", Typo.body2);
                    details.AddComponentParameter(315, "Color", Color.Secondary);
                    details.AddAttribute(316, "ChildContent", (RenderFragment)(text =>
                    {
                        // Unlike the month card's label, this label goes through AddContent, so it
                        // is written as encoded text, not raw markup.
                        text.AddContent(317, "31 dias");
                    }));
                    details.CloseComponent();
                    details.AddMarkupContent(318, "\n                        ");
                    details.OpenComponent<MudText>(319);
                    details.AddComponentParameter(320, "Typo", Typo.caption);
                    details.AddComponentParameter(321, "Color", Color.Secondary);
                    details.AddAttribute(322, "ChildContent", (RenderFragment)(text =>
                    {
                        // Bandwidth for the 31-day window uses the same two-decimal,
                        // culture-dependent format. For example, 1.5 becomes "1.50", followed by
                        // the separate " MB" frame.
                        text.AddContent(323, _stats.BandwidthLast31DaysMb.ToString("F2"));
                        text.AddContent(324, " MB");
                    }));
                    details.CloseComponent();
                }));
                card.CloseComponent();
            }));
            paper.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Appends the contacts card, which has one figure and one label with no tooltip, slash or
    /// bandwidth line. Its sequence numbers run from 330 to 360 and do not overlap the other two
    /// cards.
    /// </summary>
    private void RenderContactsCard(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudPaper>(330);
        builder.AddComponentParameter(331, "Class", "pa-4");
        builder.AddComponentParameter(332, "Elevation", 4);
        // The secondary palette colour is used for both this border and the icon box below,
        // matching the pairing in the other cards.
        builder.AddComponentParameter(333, "Style", "border-left: 6px solid var(--mud-palette-secondary);");
        builder.AddAttribute(334, "ChildContent", (RenderFragment)(paper =>
        {
            paper.OpenComponent<MudStack>(335);
            paper.AddComponentParameter(336, "Row", true);
            paper.AddComponentParameter(337, "Spacing", 2);
            paper.AddComponentParameter(338, "AlignItems", AlignItems.Center);
            paper.AddAttribute(339, "ChildContent", (RenderFragment)(card =>
            {
                card.OpenElement(340, "div");
                card.AddAttribute(341, "class", "pa-2 rounded-lg");
                card.AddAttribute(342, "style", "background-color: var(--mud-palette-secondary-hover); color: var(--mud-palette-secondary)");
                card.OpenComponent<MudIcon>(343);
                card.AddComponentParameter(344, "Icon", "<path d=\"M0 0h24v24H0zm0 0h24v24H0zm0 0h24v24H0z\" fill=\"none\"/><path d=\"M20 0H4v2h16V0zM4 24h16v-2H4v2zM20 4H4c-1.1 0-2 .9-2 2v12c0 1.1.9 2 2 2h16c1.1 0 2-.9 2-2V6c0-1.1-.9-2-2-2zm-8 2.75c1.24 0 2.25 1.01 2.25 2.25s-1.01 2.25-2.25 2.25S9.75 10.24 9.75 9 10.76 6.75 12 6.75zM17 17H7v-1.5c0-1.67 3.33-2.5 5-2.5s5 .83 5 2.5V17z\"/>");
                card.AddComponentParameter(345, "Size", Size.Large);
                card.CloseComponent();
                card.CloseElement();
                card.AddMarkupContent(346, "\n                    ");
                // The column holds just the total and its label with no gap between them, so the
                // card lines up with the first two lines of the period cards.
                card.OpenComponent<MudStack>(347);
                card.AddComponentParameter(348, "Spacing", 0);
                card.AddAttribute(349, "ChildContent", (RenderFragment)(details =>
                {
                    details.OpenComponent<MudText>(350);
                    details.AddComponentParameter(351, "Typo", Typo.h5);
                    details.AddComponentParameter(352, "Style", "font-weight: 700");
                    details.AddAttribute(353, "ChildContent", (RenderFragment)(text =>
                    {
                        // TotalContacts is rendered in bold h5 with no formatting and no zero
                        // check, unlike the read counts in the period cards.
                        text.AddContent(354, _stats.TotalContacts);
                    }));
                    details.CloseComponent();
                    details.AddMarkupContent(355, "\n                        ");
                    details.OpenComponent<MudText>(356);
                    details.AddComponentParameter(357, "Typo", Typo.body2);
                    details.AddComponentParameter(358, "Color", Color.Secondary);
                    details.AddAttribute(359, "ChildContent", (RenderFragment)(text =>
                    {
                        // The label text is the Value of L's "Contacts" entry. It is passed
                        // through AddContent, so it is encoded as text when rendered.
                        text.AddContent(360, L["Contacts"].Value);
                    }));
                    details.CloseComponent();
                }));
                card.CloseComponent();
            }));
            paper.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
