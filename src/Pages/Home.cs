/*
 * Builds the statistics cards of the Home component directly into a Blazor render tree, using
 * MudBlazor grid items, papers, stacks, tooltips and text. While the field _stats is null it
 * writes four skeleton placeholders and stops. Once _stats is set it writes cards in a fixed
 * order: four that pair a sent count with a read count and a bandwidth figure for a period, four
 * single totals, one for bandwidth quota, and one for subscription renewal that appears only when
 * an expiry date is present. All nested content is passed as RenderFragment lambdas, which read
 * _stats and call helpers such as GetQuotaPercent when the child component renders them.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace SendMessageManagerFrontend.Pages;

public partial class Home : ComponentBase, IDisposable
{
    /// <summary>
    /// Writes the cards as sibling MudItem frames into the caller's builder and opens no wrapper of
    /// its own, so the enclosing markup decides the container. Each lambda receives the child's own
    /// builder (item, paper, row, column, values, tooltip, text) and runs only when that child
    /// renders. Every sequence number is a fixed literal that identifies a source position for
    /// Blazor's diff. A new frame needs its own unused literal and must not use a number computed
    /// at run time.
    /// </summary>
    private void RenderStatCards(RenderTreeBuilder __builder2)
    {
        // A null _stats means the data is not loaded yet. This branch draws placeholders and
        // returns early, so none of the data code below it reads members of a null _stats. Any new
        // code that dereferences _stats belongs after this branch.
        if (_stats == null)
        {
            // Exactly four placeholders are drawn, however many real cards follow. Every pass
            // reuses the same sequence numbers, which the diff accepts because the numbers mark
            // positions in the code, not individual items.
            for (int i = 0; i < 4; i++)
            {
                // These breakpoints match the time-window cards. xs=12 gives full width on the
                // smallest screens, sm=6 half width, and md=3 a quarter of MudBlazor's 12-column
                // grid, so the four placeholders fill one md row (4 × 3 = 12).
                __builder2.OpenComponent<MudItem>(14);
                __builder2.AddComponentParameter(15, "xs", 12);
                __builder2.AddComponentParameter(16, "sm", 6);
                __builder2.AddComponentParameter(17, "md", 3);
                // All parameters of a component must be added right after OpenComponent and before
                // any child frame. ChildContent is just another parameter holding a fragment, and
                // a matching CloseComponent has to follow or the builder's frame stack is left
                // unbalanced.
                __builder2.AddAttribute(18, "ChildContent", (RenderFragment)(item =>
                {
                    item.OpenComponent<MudPaper>(19);
                    item.AddComponentParameter(20, "Class", "pa-4");
                    // Elevation 0 with a thin border in the palette's line colour gives the
                    // placeholder a flat outline, unlike the elevation 4 shadow used by the loaded
                    // cards.
                    item.AddComponentParameter(21, "Elevation", 0);
                    item.AddComponentParameter(22, "Style", "border: 1px solid var(--mud-palette-lines-default);");
                    item.AddAttribute(23, "ChildContent", (RenderFragment)(paper =>
                    {
                        paper.OpenComponent<MudStack>(24);
                        paper.AddComponentParameter(25, "Row", true);
                        paper.AddComponentParameter(26, "Spacing", 2);
                        paper.AddComponentParameter(27, "AlignItems", AlignItems.Center);
                        paper.AddAttribute(28, "ChildContent", (RenderFragment)(row =>
                        {
                            // The 40px circle stands in for a loaded card's icon tile. The two
                            // bars below it, 40% and 80% of the stack's width, stand in for the
                            // value line and the label line.
                            row.OpenComponent<MudSkeleton>(29);
                            row.AddComponentParameter(30, "SkeletonType", SkeletonType.Circle);
                            row.AddComponentParameter(31, "Width", "40px");
                            row.AddComponentParameter(32, "Height", "40px");
                            row.CloseComponent();
                            row.OpenComponent<MudStack>(34);
                            row.AddComponentParameter(35, "Spacing", 0);
                            // width: 100% gives the stack the rest of the row, so the bars'
                            // percentage widths are measured against that space.
                            row.AddComponentParameter(36, "Style", "width: 100%");
                            row.AddAttribute(37, "ChildContent", (RenderFragment)(column =>
                            {
                                column.OpenComponent<MudSkeleton>(38);
                                column.AddComponentParameter(39, "Width", "40%");
                                column.AddComponentParameter(40, "Height", "20px");
                                column.CloseComponent();
                                column.OpenComponent<MudSkeleton>(42);
                                column.AddComponentParameter(43, "Width", "80%");
                                column.AddComponentParameter(44, "Height", "15px");
                                column.CloseComponent();
                            }));
                            row.CloseComponent();
                        }));
                        paper.CloseComponent();
                    }));
                    item.CloseComponent();
                }));
                // Each pass closes its own MudItem before the next pass opens another, so the four
                // placeholders are siblings and are not nested inside each other.
                __builder2.CloseComponent();
            }
            // Without this return the method would go on to the data cards and read members of the
            // null _stats. The return keeps the loading branch and the data branch mutually
            // exclusive.
            return;
        }

        // Today
        __builder2.OpenComponent<MudItem>(45);
        // The four period cards each take md=3, four per md row like the placeholders that precede
        // them.
        __builder2.AddComponentParameter(46, "xs", 12);
        __builder2.AddComponentParameter(47, "sm", 6);
        __builder2.AddComponentParameter(48, "md", 3);
        __builder2.AddAttribute(49, "ChildContent", (RenderFragment)(item =>
        {
            item.OpenComponent<MudPaper>(50);
            item.AddComponentParameter(51, "Class", "pa-4");
            // Every loaded card uses this frame: pa-4 padding, elevation 4, and a 6px left border
            // whose colour is a MudBlazor palette CSS variable. Between cards only the variable
            // name changes, here primary.
            item.AddComponentParameter(52, "Elevation", 4);
            item.AddComponentParameter(53, "Style", "border-left: 6px solid var(--mud-palette-primary);");
            item.AddAttribute(54, "ChildContent", (RenderFragment)(paper =>
            {
                paper.OpenComponent<MudStack>(55);
                paper.AddComponentParameter(56, "Row", true);
                paper.AddComponentParameter(57, "Spacing", 2);
                paper.AddComponentParameter(58, "AlignItems", AlignItems.Center);
                paper.AddAttribute(59, "ChildContent", (RenderFragment)(row =>
                {
                    // The icon tile is a plain div, not a component. Its background uses the
                    // -hover shade of the border's palette colour, and its color property sets the
                    // tint the icon inherits, because MudIcon gets no Color parameter here.
                    row.OpenElement(60, "div");
                    row.AddAttribute(61, "class", "pa-2 rounded-lg");
                    row.AddAttribute(62, "style", "background-color: var(--mud-palette-primary-hover); color: var(--mud-palette-primary)");
                    row.OpenComponent<MudIcon>(63);
                    // The Send icon marks the sent/read pair for the current day.
                    row.AddComponentParameter(64, "Icon", Icons.Material.Filled.Send);
                    row.AddComponentParameter(65, "Size", Size.Large);
                    row.CloseComponent();
                    row.CloseElement();
                    row.OpenComponent<MudStack>(67);
                    row.AddComponentParameter(68, "Spacing", 0);
                    row.AddAttribute(69, "ChildContent", (RenderFragment)(column =>
                    {
                        // This inner row is aligned on the text baseline so the large h5 figures
                        // and the smaller body2 slash between them sit on one line of type, for
                        // example 120 / 87.
                        column.OpenComponent<MudStack>(70);
                        column.AddComponentParameter(71, "Row", true);
                        column.AddComponentParameter(72, "Spacing", 1);
                        column.AddComponentParameter(73, "AlignItems", AlignItems.Baseline);
                        column.AddAttribute(74, "ChildContent", (RenderFragment)(values =>
                        {
                            // Each figure has its own MudTooltip, so hovering the sent count and
                            // hovering the read count show different explanations. Placement.Right
                            // opens the popup beside the number.
                            values.OpenComponent<MudTooltip>(75);
                            values.AddComponentParameter(76, "Text", "Mensagens enviadas hoje");
                            values.AddComponentParameter(77, "Color", Color.Default);
                            values.AddComponentParameter(78, "Placement", Placement.Right);
                            values.AddAttribute(79, "ChildContent", (RenderFragment)(tooltip =>
                            {
                                tooltip.OpenComponent<MudText>(80);
                                tooltip.AddComponentParameter(81, "Typo", Typo.h5);
                                tooltip.AddComponentParameter(82, "Style", "font-weight: 700");
                                // The raw value goes to AddContent, which renders it as text. The
                                // field is read when the tooltip renders this fragment, not when
                                // the fragment is created.
                                tooltip.AddAttribute(83, "ChildContent", (RenderFragment)(text => text.AddContent(84, _stats.TodaySent)));
                                tooltip.CloseComponent();
                            }));
                            values.CloseComponent();
                            values.OpenComponent<MudText>(86);
                            values.AddComponentParameter(87, "Typo", Typo.body2);
                            values.AddComponentParameter(88, "Color", Color.Secondary);
                            // The slash is a separate body2 MudText in the secondary colour, so it
                            // renders smaller and lighter than the two h5 counts on either side.
                            values.AddAttribute(89, "ChildContent", (RenderFragment)(text => text.AddContent(90, "/")));
                            values.CloseComponent();
                            values.OpenComponent<MudTooltip>(92);
                            values.AddComponentParameter(93, "Text", "Mensagens lidas hoje");
                            values.AddComponentParameter(94, "Color", Color.Default);
                            values.AddComponentParameter(95, "Placement", Placement.Right);
                            values.AddAttribute(96, "ChildContent", (RenderFragment)(tooltip =>
                            {
                                tooltip.OpenComponent<MudText>(97);
                                tooltip.AddComponentParameter(98, "Typo", Typo.h5);
                                // The read figure gets a fixed blue from a hex literal instead of
                                // a palette variable, so theme palette changes do not affect it.
                                // On this card the declaration also carries !important; the three
                                // other read figures do not.
                                tooltip.AddComponentParameter(99, "Style", "font-weight: 700; color: #1976d2 !important");
                                // A value above zero is printed with ToString(), while zero or
                                // anything below zero prints "0". For example, TodayRead = 14
                                // shows "14", and 0 or -2 shows "0".
                                tooltip.AddAttribute(100, "ChildContent", (RenderFragment)(text => text.AddContent(101, _stats.TodayRead > 0 ? _stats.TodayRead.ToString() : "0")));
                                tooltip.CloseComponent();
                            }));
                            values.CloseComponent();
                        }));
                        column.CloseComponent();
                        column.OpenComponent<MudText>(103);
                        column.AddComponentParameter(104, "Typo", Typo.body2);
                        column.AddComponentParameter(105, "Color", Color.Secondary);
                        // The period label sits under the counts. This card and the 7-day and
                        // 31-day cards pass a literal through AddContent.
                        column.AddAttribute(106, "ChildContent", (RenderFragment)(text => text.AddContent(107, "Hoje")));
                        column.CloseComponent();
                        column.OpenComponent<MudText>(109);
                        column.AddComponentParameter(110, "Typo", Typo.caption);
                        column.AddComponentParameter(111, "Color", Color.Secondary);
                        column.AddAttribute(112, "ChildContent", (RenderFragment)(text =>
                        {
                            // F2 gives exactly two decimals in the current culture, so 3.456 shows
                            // as 3.46 (3,46 under a culture that uses a comma) and 0 as 0.00. "
                            // MB" is added as a separate text frame after the number.
                            text.AddContent(113, _stats.BandwidthTodayMb.ToString("F2"));
                            text.AddContent(114, " MB");
                        }));
                        column.CloseComponent();
                    }));
                    row.CloseComponent();
                }));
                paper.CloseComponent();
            }));
            item.CloseComponent();
        }));
        __builder2.CloseComponent();

        // Last 7 days
        __builder2.OpenComponent<MudItem>(115);
        // This card follows the Today card's structure, with warning as its palette colour and the
        // 7-day counters. Keeping the frames of the four period cards parallel keeps their layout
        // identical.
        __builder2.AddComponentParameter(116, "xs", 12);
        __builder2.AddComponentParameter(117, "sm", 6);
        __builder2.AddComponentParameter(118, "md", 3);
        __builder2.AddAttribute(119, "ChildContent", (RenderFragment)(item =>
        {
            item.OpenComponent<MudPaper>(120);
            item.AddComponentParameter(121, "Class", "pa-4");
            item.AddComponentParameter(122, "Elevation", 4);
            // The warning palette colour is used here for the border and again for the icon tile,
            // so the two stay in step only if both strings are changed together.
            item.AddComponentParameter(123, "Style", "border-left: 6px solid var(--mud-palette-warning);");
            item.AddAttribute(124, "ChildContent", (RenderFragment)(paper =>
            {
                paper.OpenComponent<MudStack>(125);
                paper.AddComponentParameter(126, "Row", true);
                paper.AddComponentParameter(127, "Spacing", 2);
                paper.AddComponentParameter(128, "AlignItems", AlignItems.Center);
                paper.AddAttribute(129, "ChildContent", (RenderFragment)(row =>
                {
                    row.OpenElement(130, "div");
                    row.AddAttribute(131, "class", "pa-2 rounded-lg");
                    row.AddAttribute(132, "style", "background-color: var(--mud-palette-warning-hover); color: var(--mud-palette-warning)");
                    row.OpenComponent<MudIcon>(133);
                    // The Event icon also appears on the 31-day card. Apart from the label, only
                    // the palette colour, warning here and primary there, tells the two cards
                    // apart.
                    row.AddComponentParameter(134, "Icon", Icons.Material.Filled.Event);
                    row.AddComponentParameter(135, "Size", Size.Large);
                    row.CloseComponent();
                    row.CloseElement();
                    row.OpenComponent<MudStack>(137);
                    row.AddComponentParameter(138, "Spacing", 0);
                    row.AddAttribute(139, "ChildContent", (RenderFragment)(column =>
                    {
                        column.OpenComponent<MudStack>(140);
                        column.AddComponentParameter(141, "Row", true);
                        column.AddComponentParameter(142, "Spacing", 1);
                        column.AddComponentParameter(143, "AlignItems", AlignItems.Baseline);
                        column.AddAttribute(144, "ChildContent", (RenderFragment)(values =>
                        {
                            values.OpenComponent<MudTooltip>(145);
                            values.AddComponentParameter(146, "Text", "Mensagens enviadas nos últimos 7 dias");
                            values.AddComponentParameter(147, "Color", Color.Default);
                            values.AddComponentParameter(148, "Placement", Placement.Right);
                            values.AddAttribute(149, "ChildContent", (RenderFragment)(tooltip =>
                            {
                                tooltip.OpenComponent<MudText>(150);
                                tooltip.AddComponentParameter(151, "Typo", Typo.h5);
                                tooltip.AddComponentParameter(152, "Style", "font-weight: 700");
                                // The sent count is printed as is, with no guard. Only the read
                                // count beside it maps non-positive values to "0".
                                tooltip.AddAttribute(153, "ChildContent", (RenderFragment)(text => text.AddContent(154, _stats.SentLast7Days)));
                                tooltip.CloseComponent();
                            }));
                            values.CloseComponent();
                            values.OpenComponent<MudText>(156);
                            values.AddComponentParameter(157, "Typo", Typo.body2);
                            values.AddComponentParameter(158, "Color", Color.Secondary);
                            values.AddAttribute(159, "ChildContent", (RenderFragment)(text => text.AddContent(160, "/")));
                            values.CloseComponent();
                            values.OpenComponent<MudTooltip>(162);
                            values.AddComponentParameter(163, "Text", "Mensagens lidas nos últimos 7 dias");
                            values.AddComponentParameter(164, "Color", Color.Default);
                            values.AddComponentParameter(165, "Placement", Placement.Right);
                            values.AddAttribute(166, "ChildContent", (RenderFragment)(tooltip =>
                            {
                                tooltip.OpenComponent<MudText>(167);
                                tooltip.AddComponentParameter(168, "Typo", Typo.h5);
                                tooltip.AddComponentParameter(169, "Style", "font-weight: 700; color: #1976d2");
                                // Same rule as the daily read figure: ReadLast7Days = 9 shows "9",
                                // and 0 or a negative value shows "0".
                                tooltip.AddAttribute(170, "ChildContent", (RenderFragment)(text => text.AddContent(171, _stats.ReadLast7Days > 0 ? _stats.ReadLast7Days.ToString() : "0")));
                                tooltip.CloseComponent();
                            }));
                            values.CloseComponent();
                        }));
                        column.CloseComponent();
                        column.OpenComponent<MudText>(173);
                        column.AddComponentParameter(174, "Typo", Typo.body2);
                        column.AddComponentParameter(175, "Color", Color.Secondary);
                        column.AddAttribute(176, "ChildContent", (RenderFragment)(text => text.AddContent(177, "7 dias")));
                        column.CloseComponent();
                        column.OpenComponent<MudText>(179);
                        column.AddComponentParameter(180, "Typo", Typo.caption);
                        column.AddComponentParameter(181, "Color", Color.Secondary);
                        column.AddAttribute(182, "ChildContent", (RenderFragment)(text =>
                        {
                            // The 7-day bandwidth uses the same F2 format and " MB" suffix as the
                            // daily one, so 12.5 shows as 12.50 MB.
                            text.AddContent(183, _stats.BandwidthLast7DaysMb.ToString("F2"));
                            text.AddContent(184, " MB");
                        }));
                        column.CloseComponent();
                    }));
                    row.CloseComponent();
                }));
                paper.CloseComponent();
            }));
            item.CloseComponent();
        }));
        __builder2.CloseComponent();

        // This month
        __builder2.OpenComponent<MudItem>(185);
        // The month card uses the info palette colour and the CalendarMonth icon, and otherwise
        // has the same structure as the other period cards.
        __builder2.AddComponentParameter(186, "xs", 12);
        __builder2.AddComponentParameter(187, "sm", 6);
        __builder2.AddComponentParameter(188, "md", 3);
        __builder2.AddAttribute(189, "ChildContent", (RenderFragment)(item =>
        {
            item.OpenComponent<MudPaper>(190);
            item.AddComponentParameter(191, "Class", "pa-4");
            item.AddComponentParameter(192, "Elevation", 4);
            item.AddComponentParameter(193, "Style", "border-left: 6px solid var(--mud-palette-info);");
            item.AddAttribute(194, "ChildContent", (RenderFragment)(paper =>
            {
                paper.OpenComponent<MudStack>(195);
                paper.AddComponentParameter(196, "Row", true);
                paper.AddComponentParameter(197, "Spacing", 2);
                paper.AddComponentParameter(198, "AlignItems", AlignItems.Center);
                paper.AddAttribute(199, "ChildContent", (RenderFragment)(row =>
                {
                    row.OpenElement(200, "div");
                    row.AddAttribute(201, "class", "pa-2 rounded-lg");
                    row.AddAttribute(202, "style", "background-color: var(--mud-palette-info-hover); color: var(--mud-palette-info)");
                    row.OpenComponent<MudIcon>(203);
                    row.AddComponentParameter(204, "Icon", Icons.Material.Filled.CalendarMonth);
                    row.AddComponentParameter(205, "Size", Size.Large);
                    row.CloseComponent();
                    row.CloseElement();
                    row.OpenComponent<MudStack>(207);
                    row.AddComponentParameter(208, "Spacing", 0);
                    row.AddAttribute(209, "ChildContent", (RenderFragment)(column =>
                    {
                        column.OpenComponent<MudStack>(210);
                        column.AddComponentParameter(211, "Row", true);
                        column.AddComponentParameter(212, "Spacing", 1);
                        column.AddComponentParameter(213, "AlignItems", AlignItems.Baseline);
                        column.AddAttribute(214, "ChildContent", (RenderFragment)(values =>
                        {
                            values.OpenComponent<MudTooltip>(215);
                            values.AddComponentParameter(216, "Text", "Mensagens enviadas neste mês");
                            values.AddComponentParameter(217, "Color", Color.Default);
                            values.AddComponentParameter(218, "Placement", Placement.Right);
                            values.AddAttribute(219, "ChildContent", (RenderFragment)(tooltip =>
                            {
                                tooltip.OpenComponent<MudText>(220);
                                tooltip.AddComponentParameter(221, "Typo", Typo.h5);
                                tooltip.AddComponentParameter(222, "Style", "font-weight: 700");
                                // SentThisMonth is printed unguarded, like the other sent counts.
                                tooltip.AddAttribute(223, "ChildContent", (RenderFragment)(text => text.AddContent(224, _stats.SentThisMonth)));
                                tooltip.CloseComponent();
                            }));
                            values.CloseComponent();
                            values.OpenComponent<MudText>(226);
                            values.AddComponentParameter(227, "Typo", Typo.body2);
                            values.AddComponentParameter(228, "Color", Color.Secondary);
                            values.AddAttribute(229, "ChildContent", (RenderFragment)(text => text.AddContent(230, "/")));
                            values.CloseComponent();
                            values.OpenComponent<MudTooltip>(232);
                            values.AddComponentParameter(233, "Text", "Mensagens lidas neste mês");
                            values.AddComponentParameter(234, "Color", Color.Default);
                            values.AddComponentParameter(235, "Placement", Placement.Right);
                            values.AddAttribute(236, "ChildContent", (RenderFragment)(tooltip =>
                            {
                                tooltip.OpenComponent<MudText>(237);
                                tooltip.AddComponentParameter(238, "Typo", Typo.h5);
                                tooltip.AddComponentParameter(239, "Style", "font-weight: 700; color: #1976d2");
                                // Non-positive monthly read counts also collapse to "0". For
                                // example, ReadThisMonth = 0 shows "0".
                                tooltip.AddAttribute(240, "ChildContent", (RenderFragment)(text => text.AddContent(241, _stats.ReadThisMonth > 0 ? _stats.ReadThisMonth.ToString() : "0")));
                                tooltip.CloseComponent();
                            }));
                            values.CloseComponent();
                        }));
                        column.CloseComponent();
                        column.OpenComponent<MudText>(243);
                        column.AddComponentParameter(244, "Typo", Typo.body2);
                        column.AddComponentParameter(245, "Color", Color.Secondary);
                        // Unlike the other labels, this one goes through AddMarkupContent, which
                        // inserts the string as HTML instead of encoding it as text. For a
                        // constant with no tags the visible result is the same, but any value
                        // placed here is parsed as markup.
                        column.AddAttribute(246, "ChildContent", (RenderFragment)(text => text.AddMarkupContent(247, "Este Mês")));
                        column.CloseComponent();
                        column.OpenComponent<MudText>(249);
                        column.AddComponentParameter(250, "Typo", Typo.caption);
                        column.AddComponentParameter(251, "Color", Color.Secondary);
                        column.AddAttribute(252, "ChildContent", (RenderFragment)(text =>
                        {
                            // Monthly bandwidth is formatted like the others: two decimals
                            // followed by a separate " MB" frame.
                            text.AddContent(253, _stats.BandwidthThisMonthMb.ToString("F2"));
                            text.AddContent(254, " MB");
                        }));
                        column.CloseComponent();
                    }));
                    row.CloseComponent();
                }));
                paper.CloseComponent();
            }));
            item.CloseComponent();
        }));
        __builder2.CloseComponent();

        // Last 31 days
        __builder2.OpenComponent<MudItem>(255);
        // The 31-day card repeats the Today card's primary palette colour and has the same
        // sent/read/bandwidth structure.
        __builder2.AddComponentParameter(256, "xs", 12);
        __builder2.AddComponentParameter(257, "sm", 6);
        __builder2.AddComponentParameter(258, "md", 3);
        __builder2.AddAttribute(259, "ChildContent", (RenderFragment)(item =>
        {
            item.OpenComponent<MudPaper>(260);
            item.AddComponentParameter(261, "Class", "pa-4");
            item.AddComponentParameter(262, "Elevation", 4);
            item.AddComponentParameter(263, "Style", "border-left: 6px solid var(--mud-palette-primary);");
            item.AddAttribute(264, "ChildContent", (RenderFragment)(paper =>
            {
                paper.OpenComponent<MudStack>(265);
                paper.AddComponentParameter(266, "Row", true);
                paper.AddComponentParameter(267, "Spacing", 2);
                paper.AddComponentParameter(268, "AlignItems", AlignItems.Center);
                paper.AddAttribute(269, "ChildContent", (RenderFragment)(row =>
                {
                    row.OpenElement(270, "div");
                    row.AddAttribute(271, "class", "pa-2 rounded-lg");
                    row.AddAttribute(272, "style", "background-color: var(--mud-palette-primary-hover); color: var(--mud-palette-primary)");
                    row.OpenComponent<MudIcon>(273);
                    row.AddComponentParameter(274, "Icon", Icons.Material.Filled.Event);
                    row.AddComponentParameter(275, "Size", Size.Large);
                    row.CloseComponent();
                    row.CloseElement();
                    row.OpenComponent<MudStack>(277);
                    row.AddComponentParameter(278, "Spacing", 0);
                    row.AddAttribute(279, "ChildContent", (RenderFragment)(column =>
                    {
                        column.OpenComponent<MudStack>(280);
                        column.AddComponentParameter(281, "Row", true);
                        column.AddComponentParameter(282, "Spacing", 1);
                        column.AddComponentParameter(283, "AlignItems", AlignItems.Baseline);
                        column.AddAttribute(284, "ChildContent", (RenderFragment)(values =>
                        {
                            values.OpenComponent<MudTooltip>(285);
                            values.AddComponentParameter(286, "Text", "Mensagens enviadas nos últimos 31 dias");
                            values.AddComponentParameter(287, "Color", Color.Default);
                            values.AddComponentParameter(288, "Placement", Placement.Right);
                            values.AddAttribute(289, "ChildContent", (RenderFragment)(tooltip =>
                            {
                                tooltip.OpenComponent<MudText>(290);
                                tooltip.AddComponentParameter(291, "Typo", Typo.h5);
                                tooltip.AddComponentParameter(292, "Style", "font-weight: 700");
                                // SentLast31Days is printed unguarded, like the other sent counts.
                                tooltip.AddAttribute(293, "ChildContent", (RenderFragment)(text => text.AddContent(294, _stats.SentLast31Days)));
                                tooltip.CloseComponent();
                            }));
                            values.CloseComponent();
                            values.OpenComponent<MudText>(296);
                            values.AddComponentParameter(297, "Typo", Typo.body2);
                            values.AddComponentParameter(298, "Color", Color.Secondary);
                            values.AddAttribute(299, "ChildContent", (RenderFragment)(text => text.AddContent(300, "/")));
                            values.CloseComponent();
                            values.OpenComponent<MudTooltip>(302);
                            values.AddComponentParameter(303, "Text", "Mensagens lidas nos últimos 31 dias");
                            values.AddComponentParameter(304, "Color", Color.Default);
                            values.AddComponentParameter(305, "Placement", Placement.Right);
                            values.AddAttribute(306, "ChildContent", (RenderFragment)(tooltip =>
                            {
                                tooltip.OpenComponent<MudText>(307);
                                tooltip.AddComponentParameter(308, "Typo", Typo.h5);
                                tooltip.AddComponentParameter(309, "Style", "font-weight: 700; color: #1976d2");
                                // ReadLast31Days goes through the same zero-or-below to "0" rule
                                // as the other read figures.
                                tooltip.AddAttribute(310, "ChildContent", (RenderFragment)(text => text.AddContent(311, _stats.ReadLast31Days > 0 ? _stats.ReadLast31Days.ToString() : "0")));
                                tooltip.CloseComponent();
                            }));
                            values.CloseComponent();
                        }));
                        column.CloseComponent();
                        column.OpenComponent<MudText>(313);
                        column.AddComponentParameter(314, "Typo", Typo.body2);
                        column.AddComponentParameter(315, "Color", Color.Secondary);
                        column.AddAttribute(316, "ChildContent", (RenderFragment)(text => text.AddContent(317, "31 dias")));
                        column.CloseComponent();
                        column.OpenComponent<MudText>(319);
                        column.AddComponentParameter(320, "Typo", Typo.caption);
                        column.AddComponentParameter(321, "Color", Color.Secondary);
                        column.AddAttribute(322, "ChildContent", (RenderFragment)(text =>
                        {
                            // F2 again: a value of 1024 shows as 1024.00 MB; the number is not
                            // converted to a larger unit.
                            text.AddContent(323, _stats.BandwidthLast31DaysMb.ToString("F2"));
                            text.AddContent(324, " MB");
                        }));
                        column.CloseComponent();
                    }));
                    row.CloseComponent();
                }));
                paper.CloseComponent();
            }));
            item.CloseComponent();
        }));
        __builder2.CloseComponent();

        // Contacts
        __builder2.OpenComponent<MudItem>(325);
        // The four total cards narrow to md=2, a sixth of the grid, while keeping xs=12 and sm=6
        // like the other cards.
        __builder2.AddComponentParameter(326, "xs", 12);
        __builder2.AddComponentParameter(327, "sm", 6);
        __builder2.AddComponentParameter(328, "md", 2);
        __builder2.AddAttribute(329, "ChildContent", (RenderFragment)(item =>
        {
            item.OpenComponent<MudPaper>(330);
            item.AddComponentParameter(331, "Class", "pa-4");
            item.AddComponentParameter(332, "Elevation", 4);
            // The contacts card uses the secondary palette colour, which the groups and contact
            // groupings cards share.
            item.AddComponentParameter(333, "Style", "border-left: 6px solid var(--mud-palette-secondary);");
            item.AddAttribute(334, "ChildContent", (RenderFragment)(paper =>
            {
                paper.OpenComponent<MudStack>(335);
                paper.AddComponentParameter(336, "Row", true);
                paper.AddComponentParameter(337, "Spacing", 2);
                paper.AddComponentParameter(338, "AlignItems", AlignItems.Center);
                paper.AddAttribute(339, "ChildContent", (RenderFragment)(row =>
                {
                    row.OpenElement(340, "div");
                    row.AddAttribute(341, "class", "pa-2 rounded-lg");
                    row.AddAttribute(342, "style", "background-color: var(--mud-palette-secondary-hover); color: var(--mud-palette-secondary)");
                    row.OpenComponent<MudIcon>(343);
                    row.AddComponentParameter(344, "Icon", Icons.Material.Filled.Contacts);
                    row.AddComponentParameter(345, "Size", Size.Large);
                    row.CloseComponent();
                    row.CloseElement();
                    row.OpenComponent<MudStack>(347);
                    row.AddComponentParameter(348, "Spacing", 0);
                    // The total cards have no tooltips and no nested value row, only one h5 figure
                    // above one body2 label.
                    row.AddAttribute(349, "ChildContent", (RenderFragment)(column =>
                    {
                        column.OpenComponent<MudText>(350);
                        column.AddComponentParameter(351, "Typo", Typo.h5);
                        column.AddComponentParameter(352, "Style", "font-weight: 700");
                        // TotalContacts is printed as is, with no zero guard.
                        column.AddAttribute(353, "ChildContent", (RenderFragment)(text => text.AddContent(354, _stats.TotalContacts)));
                        column.CloseComponent();
                        column.OpenComponent<MudText>(356);
                        column.AddComponentParameter(357, "Typo", Typo.body2);
                        column.AddComponentParameter(358, "Color", Color.Secondary);
                        // Here the label comes from L["Contacts"].Value instead of a literal, so
                        // the shown text is whatever that expression yields at render time.
                        column.AddAttribute(359, "ChildContent", (RenderFragment)(text => text.AddContent(360, L["Contacts"].Value)));
                        column.CloseComponent();
                    }));
                    row.CloseComponent();
                }));
                paper.CloseComponent();
            }));
            item.CloseComponent();
        }));
        __builder2.CloseComponent();

        // Schedules
        __builder2.OpenComponent<MudItem>(361);
        __builder2.AddComponentParameter(362, "xs", 12);
        __builder2.AddComponentParameter(363, "sm", 6);
        __builder2.AddComponentParameter(364, "md", 2);
        __builder2.AddAttribute(365, "ChildContent", (RenderFragment)(item =>
        {
            item.OpenComponent<MudPaper>(366);
            item.AddComponentParameter(367, "Class", "pa-4");
            item.AddComponentParameter(368, "Elevation", 4);
            // Schedules get the tertiary palette colour and the Schedule icon.
            item.AddComponentParameter(369, "Style", "border-left: 6px solid var(--mud-palette-tertiary);");
            item.AddAttribute(370, "ChildContent", (RenderFragment)(paper =>
            {
                paper.OpenComponent<MudStack>(371);
                paper.AddComponentParameter(372, "Row", true);
                paper.AddComponentParameter(373, "Spacing", 2);
                paper.AddComponentParameter(374, "AlignItems", AlignItems.Center);
                paper.AddAttribute(375, "ChildContent", (RenderFragment)(row =>
                {
                    row.OpenElement(376, "div");
                    row.AddAttribute(377, "class", "pa-2 rounded-lg");
                    row.AddAttribute(378, "style", "background-color: var(--mud-palette-tertiary-hover); color: var(--mud-palette-tertiary)");
                    row.OpenComponent<MudIcon>(379);
                    row.AddComponentParameter(380, "Icon", Icons.Material.Filled.Schedule);
                    row.AddComponentParameter(381, "Size", Size.Large);
                    row.CloseComponent();
                    row.CloseElement();
                    row.OpenComponent<MudStack>(383);
                    row.AddComponentParameter(384, "Spacing", 0);
                    row.AddAttribute(385, "ChildContent", (RenderFragment)(column =>
                    {
                        column.OpenComponent<MudText>(386);
                        column.AddComponentParameter(387, "Typo", Typo.h5);
                        column.AddComponentParameter(388, "Style", "font-weight: 700");
                        // ActiveSchedules is printed as is, with no zero guard.
                        column.AddAttribute(389, "ChildContent", (RenderFragment)(text => text.AddContent(390, _stats.ActiveSchedules)));
                        column.CloseComponent();
                        column.OpenComponent<MudText>(392);
                        column.AddComponentParameter(393, "Typo", Typo.body2);
                        column.AddComponentParameter(394, "Color", Color.Secondary);
                        column.AddAttribute(395, "ChildContent", (RenderFragment)(text => text.AddContent(396, "Agendamentos")));
                        column.CloseComponent();
                    }));
                    row.CloseComponent();
                }));
                paper.CloseComponent();
            }));
            item.CloseComponent();
        }));
        __builder2.CloseComponent();

        // Groups
        __builder2.OpenComponent<MudItem>(397);
        __builder2.AddComponentParameter(398, "xs", 12);
        __builder2.AddComponentParameter(399, "sm", 6);
        __builder2.AddComponentParameter(400, "md", 2);
        __builder2.AddAttribute(401, "ChildContent", (RenderFragment)(item =>
        {
            item.OpenComponent<MudPaper>(402);
            item.AddComponentParameter(403, "Class", "pa-4");
            item.AddComponentParameter(404, "Elevation", 4);
            // Groups reuse the secondary colour of the contacts card. Only the Group icon and the
            // label set this card apart from the contact groupings card below.
            item.AddComponentParameter(405, "Style", "border-left: 6px solid var(--mud-palette-secondary);");
            item.AddAttribute(406, "ChildContent", (RenderFragment)(paper =>
            {
                paper.OpenComponent<MudStack>(407);
                paper.AddComponentParameter(408, "Row", true);
                paper.AddComponentParameter(409, "Spacing", 2);
                paper.AddComponentParameter(410, "AlignItems", AlignItems.Center);
                paper.AddAttribute(411, "ChildContent", (RenderFragment)(row =>
                {
                    row.OpenElement(412, "div");
                    row.AddAttribute(413, "class", "pa-2 rounded-lg");
                    row.AddAttribute(414, "style", "background-color: var(--mud-palette-secondary-hover); color: var(--mud-palette-secondary)");
                    row.OpenComponent<MudIcon>(415);
                    row.AddComponentParameter(416, "Icon", Icons.Material.Filled.Group);
                    row.AddComponentParameter(417, "Size", Size.Large);
                    row.CloseComponent();
                    row.CloseElement();
                    row.OpenComponent<MudStack>(419);
                    row.AddComponentParameter(420, "Spacing", 0);
                    row.AddAttribute(421, "ChildContent", (RenderFragment)(column =>
                    {
                        column.OpenComponent<MudText>(422);
                        column.AddComponentParameter(423, "Typo", Typo.h5);
                        column.AddComponentParameter(424, "Style", "font-weight: 700");
                        // TotalGroups is printed unguarded.
                        column.AddAttribute(425, "ChildContent", (RenderFragment)(text => text.AddContent(426, _stats.TotalGroups)));
                        column.CloseComponent();
                        column.OpenComponent<MudText>(428);
                        column.AddComponentParameter(429, "Typo", Typo.body2);
                        column.AddComponentParameter(430, "Color", Color.Secondary);
                        column.AddAttribute(431, "ChildContent", (RenderFragment)(text => text.AddContent(432, "Grupos")));
                        column.CloseComponent();
                    }));
                    row.CloseComponent();
                }));
                paper.CloseComponent();
            }));
            item.CloseComponent();
        }));
        __builder2.CloseComponent();

        // Contact groupings
        __builder2.OpenComponent<MudItem>(433);
        __builder2.AddComponentParameter(434, "xs", 12);
        __builder2.AddComponentParameter(435, "sm", 6);
        __builder2.AddComponentParameter(436, "md", 2);
        __builder2.AddAttribute(437, "ChildContent", (RenderFragment)(item =>
        {
            item.OpenComponent<MudPaper>(438);
            item.AddComponentParameter(439, "Class", "pa-4");
            item.AddComponentParameter(440, "Elevation", 4);
            item.AddComponentParameter(441, "Style", "border-left: 6px solid var(--mud-palette-secondary);");
            item.AddAttribute(442, "ChildContent", (RenderFragment)(paper =>
            {
                paper.OpenComponent<MudStack>(443);
                paper.AddComponentParameter(444, "Row", true);
                paper.AddComponentParameter(445, "Spacing", 2);
                paper.AddComponentParameter(446, "AlignItems", AlignItems.Center);
                paper.AddAttribute(447, "ChildContent", (RenderFragment)(row =>
                {
                    row.OpenElement(448, "div");
                    row.AddAttribute(449, "class", "pa-2 rounded-lg");
                    row.AddAttribute(450, "style", "background-color: var(--mud-palette-secondary-hover); color: var(--mud-palette-secondary)");
                    row.OpenComponent<MudIcon>(451);
                    // GroupAdd is the only visual difference from the groups card besides the
                    // label.
                    row.AddComponentParameter(452, "Icon", Icons.Material.Filled.GroupAdd);
                    row.AddComponentParameter(453, "Size", Size.Large);
                    row.CloseComponent();
                    row.CloseElement();
                    row.OpenComponent<MudStack>(455);
                    row.AddComponentParameter(456, "Spacing", 0);
                    row.AddAttribute(457, "ChildContent", (RenderFragment)(column =>
                    {
                        column.OpenComponent<MudText>(458);
                        column.AddComponentParameter(459, "Typo", Typo.h5);
                        column.AddComponentParameter(460, "Style", "font-weight: 700");
                        // TotalContactGroups is printed unguarded.
                        column.AddAttribute(461, "ChildContent", (RenderFragment)(text => text.AddContent(462, _stats.TotalContactGroups)));
                        column.CloseComponent();
                        column.OpenComponent<MudText>(464);
                        column.AddComponentParameter(465, "Typo", Typo.body2);
                        column.AddComponentParameter(466, "Color", Color.Secondary);
                        column.AddAttribute(467, "ChildContent", (RenderFragment)(text => text.AddContent(468, "Agrupamentos")));
                        column.CloseComponent();
                    }));
                    row.CloseComponent();
                }));
                paper.CloseComponent();
            }));
            item.CloseComponent();
        }));
        __builder2.CloseComponent();

        // Bandwidth quota
        __builder2.OpenComponent<MudItem>(469);
        __builder2.AddComponentParameter(470, "xs", 12);
        __builder2.AddComponentParameter(471, "sm", 6);
        // The quota card goes back to md=3, wider than the total cards, to make room for the
        // used/limit pair and the progress bar.
        __builder2.AddComponentParameter(472, "md", 3);
        __builder2.AddAttribute(473, "ChildContent", (RenderFragment)(item =>
        {
            item.OpenComponent<MudPaper>(474);
            item.AddComponentParameter(475, "Class", "pa-4");
            item.AddComponentParameter(476, "Elevation", 4);
            // GetQuotaColorStr() is inserted into a CSS custom property name, so its result has to
            // be a palette name such as warning or info for var(--mud-palette-...) to resolve. The
            // method is called here and twice more for the icon tile during the same render.
            item.AddComponentParameter(477, "Style", $"border-left: 6px solid var(--mud-palette-{GetQuotaColorStr()});");
            item.AddAttribute(478, "ChildContent", (RenderFragment)(paper =>
            {
                paper.OpenComponent<MudStack>(479);
                paper.AddComponentParameter(480, "Row", true);
                paper.AddComponentParameter(481, "Spacing", 2);
                paper.AddComponentParameter(482, "AlignItems", AlignItems.Center);
                paper.AddAttribute(483, "ChildContent", (RenderFragment)(row =>
                {
                    row.OpenElement(484, "div");
                    row.AddAttribute(485, "class", "pa-2 rounded-lg");
                    // The icon tile uses the -hover shade and the plain shade of the same quota
                    // colour, mirroring the fixed-colour cards but chosen at render time.
                    row.AddAttribute(486, "style", $"background-color: var(--mud-palette-{GetQuotaColorStr()}-hover); color: var(--mud-palette-{GetQuotaColorStr()})");
                    row.OpenComponent<MudIcon>(487);
                    row.AddComponentParameter(488, "Icon", Icons.Material.Filled.DataUsage);
                    row.AddComponentParameter(489, "Size", Size.Large);
                    row.CloseComponent();
                    row.CloseElement();
                    row.OpenComponent<MudStack>(491);
                    row.AddComponentParameter(492, "Spacing", 0);
                    row.AddAttribute(493, "ChildContent", (RenderFragment)(column =>
                    {
                        column.OpenComponent<MudStack>(494);
                        column.AddComponentParameter(495, "Row", true);
                        column.AddComponentParameter(496, "Spacing", 1);
                        column.AddComponentParameter(497, "AlignItems", AlignItems.Baseline);
                        column.AddAttribute(498, "ChildContent", (RenderFragment)(values =>
                        {
                            values.OpenComponent<MudTooltip>(499);
                            values.AddComponentParameter(500, "Text", "Consumo de banda do ciclo atual");
                            values.AddComponentParameter(501, "Color", Color.Default);
                            values.AddComponentParameter(502, "Placement", Placement.Right);
                            values.AddAttribute(503, "ChildContent", (RenderFragment)(tooltip =>
                            {
                                tooltip.OpenComponent<MudText>(504);
                                tooltip.AddComponentParameter(505, "Typo", Typo.h5);
                                tooltip.AddComponentParameter(506, "Style", "font-weight: 700");
                                // GetQuotaUsedMb() runs when the tooltip renders this fragment, so
                                // the used figure reflects the component's state at that moment.
                                tooltip.AddAttribute(507, "ChildContent", (RenderFragment)(text => text.AddContent(508, GetQuotaUsedMb())));
                                tooltip.CloseComponent();
                            }));
                            values.CloseComponent();
                            values.OpenComponent<MudText>(510);
                            values.AddComponentParameter(511, "Typo", Typo.body2);
                            values.AddComponentParameter(512, "Color", Color.Secondary);
                            // nowrap keeps "/ limit MB" on one line, so the unit never wraps away
                            // from the limit.
                            values.AddComponentParameter(513, "Style", "white-space: nowrap;");
                            values.AddAttribute(514, "ChildContent", (RenderFragment)(limit =>
                            {
                                // The limit text is built from four frames in order: a "/ "
                                // prefix, the value of GetQuotaLimitMb(), a space, and a nested
                                // caption MudText for the unit. For a limit of 500 it reads "/ 500
                                // MB".
                                limit.AddContent(515, "/ ");
                                limit.AddContent(516, GetQuotaLimitMb());
                                limit.AddContent(517, " ");
                                limit.OpenComponent<MudText>(518);
                                limit.AddComponentParameter(519, "Typo", Typo.caption);
                                // display:inline keeps the unit on the same line as the number,
                                // whatever element MudText renders for the caption. The 0.7rem
                                // size makes the unit read as a small suffix.
                                limit.AddComponentParameter(520, "Style", "display:inline;font-size:0.7rem;");
                                limit.AddAttribute(521, "ChildContent", (RenderFragment)(text => text.AddContent(522, "MB")));
                                limit.CloseComponent();
                            }));
                            values.CloseComponent();
                        }));
                        column.CloseComponent();
                        column.OpenComponent<MudText>(524);
                        column.AddComponentParameter(525, "Typo", Typo.caption);
                        column.AddComponentParameter(526, "Color", Color.Secondary);
                        // QuotaPlanName is printed as a caption under the figures, with no
                        // fallback text if it is empty.
                        column.AddAttribute(527, "ChildContent", (RenderFragment)(text => text.AddContent(528, _stats.QuotaPlanName)));
                        column.CloseComponent();
                        // The progress bar is added only when GetQuotaPercent() is above zero, so
                        // a percent of 0 leaves the card without a bar. The method is called again
                        // for Value, so it runs twice in the same render.
                        if (GetQuotaPercent() > 0)
                        {
                            column.OpenComponent<MudProgressLinear>(529);
                            column.AddComponentParameter(530, "Value", GetQuotaPercent());
                            // The bar takes its colour from GetQuotaColor() while the border and
                            // tile use GetQuotaColorStr(). Because these are separate methods, bar
                            // and border match only if both map to the same palette entry.
                            column.AddComponentParameter(531, "Color", GetQuotaColor());
                            column.AddComponentParameter(532, "Size", Size.Small);
                            column.AddComponentParameter(533, "Class", "mt-1");
                            column.CloseComponent();
                        }
                    }));
                    row.CloseComponent();
                }));
                paper.CloseComponent();
            }));
            item.CloseComponent();
        }));
        __builder2.CloseComponent();

        // Subscription renewal
        if (_stats?.SubscriptionExpiresAt is { } expiresAt)
        {
            // The card is reached only when SubscriptionExpiresAt holds a value. The is { }
            // pattern on the preceding line binds it to expiresAt, and when the property is null
            // the whole card is skipped, with no placeholder in its place. daysLeft is computed
            // once here and captured by the lambdas below, so the colour, number and label all use
            // the same figure.
            var daysLeft = GetSubscriptionDaysLeft(expiresAt);
            // Up to 7 days left is error, above 7 and up to 30 is warning, and above 30 is
            // success. For example, daysLeft = 3 gives error, 30 gives warning and 31 gives
            // success. Zero and negative values also fall into error.
            var renewalColor = daysLeft <= 7 ? "error" : (daysLeft <= 30 ? "warning" : "success");
            __builder2.OpenComponent<MudItem>(534);
            __builder2.AddComponentParameter(535, "xs", 12);
            __builder2.AddComponentParameter(536, "sm", 6);
            // md=2 matches the total cards, keeping the renewal card narrow beside the quota card.
            __builder2.AddComponentParameter(537, "md", 2);
            __builder2.AddAttribute(538, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<MudPaper>(539);
                item.AddComponentParameter(540, "Class", "pa-4");
                item.AddComponentParameter(541, "Elevation", 4);
                // renewalColor is one of the three literal palette names above, so the border
                // variable always names an existing MudBlazor palette colour.
                item.AddComponentParameter(542, "Style", $"border-left: 6px solid var(--mud-palette-{renewalColor});");
                item.AddAttribute(543, "ChildContent", (RenderFragment)(paper =>
                {
                    paper.OpenComponent<MudStack>(544);
                    paper.AddComponentParameter(545, "Row", true);
                    paper.AddComponentParameter(546, "Spacing", 2);
                    paper.AddComponentParameter(547, "AlignItems", AlignItems.Center);
                    paper.AddAttribute(548, "ChildContent", (RenderFragment)(row =>
                    {
                        row.OpenElement(549, "div");
                        row.AddAttribute(550, "class", "pa-2 rounded-lg");
                        // The icon tile uses the -hover and plain shades of the same renewal
                        // colour as the border, so all three change together with daysLeft.
                        row.AddAttribute(551, "style", $"background-color: var(--mud-palette-{renewalColor}-hover); color: var(--mud-palette-{renewalColor})");
                        row.OpenComponent<MudIcon>(552);
                        row.AddComponentParameter(553, "Icon", Icons.Material.Filled.Timer);
                        row.AddComponentParameter(554, "Size", Size.Large);
                        row.CloseComponent();
                        row.CloseElement();
                        row.OpenComponent<MudStack>(556);
                        row.AddComponentParameter(557, "Spacing", 0);
                        row.AddAttribute(558, "ChildContent", (RenderFragment)(column =>
                        {
                            column.OpenComponent<MudText>(559);
                            column.AddComponentParameter(560, "Typo", Typo.h5);
                            column.AddComponentParameter(561, "Style", "font-weight: 700");
                            // daysLeft is printed as GetSubscriptionDaysLeft returned it, with no
                            // clamping, so a negative result is shown as a negative number.
                            column.AddAttribute(562, "ChildContent", (RenderFragment)(text => text.AddContent(563, daysLeft)));
                            column.CloseComponent();
                            column.OpenComponent<MudText>(565);
                            column.AddComponentParameter(566, "Typo", Typo.body2);
                            column.AddComponentParameter(567, "Color", Color.Secondary);
                            // The singular label is used only when daysLeft is exactly 1. Zero,
                            // negative and larger values all use the plural form.
                            column.AddAttribute(568, "ChildContent", (RenderFragment)(text => text.AddContent(569, daysLeft == 1 ? "Dia restante" : "Dias restantes")));
                            column.CloseComponent();
                            column.OpenComponent<MudText>(571);
                            column.AddComponentParameter(572, "Typo", Typo.caption);
                            column.AddComponentParameter(573, "Color", Color.Secondary);
                            // FormatSubscriptionExpiry receives the same expiresAt that produced
                            // daysLeft, so the caption date and the day count come from one value.
                            column.AddAttribute(574, "ChildContent", (RenderFragment)(text => text.AddContent(575, FormatSubscriptionExpiry(expiresAt))));
                            column.CloseComponent();
                        }));
                        row.CloseComponent();
                    }));
                    paper.CloseComponent();
                }));
                item.CloseComponent();
            }));
            __builder2.CloseComponent();
        }
    }
}
