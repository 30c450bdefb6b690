/*
 * Draws the dashboard's two summary cards, one for today and one for the last seven days, from the
 * shared _stats field, and redraws them when new statistics arrive. OnStatsUpdated replaces _stats
 * and asks the component to re-render. On that render, RenderTodayCard and RenderLast7DaysCard
 * rebuild the card markup by hand with RenderTreeBuilder, reading _stats inside nested render
 * fragments. Both cards share one layout: a colored left border, an icon badge, a sent/read pair
 * with tooltips, a label and a bandwidth line in megabytes. The methods use separate
 * sequence-number ranges, 50–114 and 120–184, so every frame keeps its own fixed number.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Net.Http.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using SendMessageManagerFrontend.Services;

namespace SendMessageManagerFrontend.Pages;

public partial class Home : IDisposable
{
    /// <summary>
    /// Stores a new stats snapshot and schedules a re-render. InvokeAsync runs StateHasChanged on
    /// the component's dispatcher, so this may be called from a thread that is not the renderer's.
    /// The returned task is not awaited, so the method returns before the render has happened.
    /// </summary>
    private void OnStatsUpdated(MessageStats stats)
    {
        // Assigned before the render is queued, so the render lambdas, which read _stats only when
        // they run, pick up the new values.
        _stats = stats;
        InvokeAsync(StateHasChanged);
    }

    /// <summary>
    /// Builds the today card as MudPaper &gt; row MudStack &gt; (icon badge, column MudStack &gt;
    /// (sent/read counts, "Hoje" label, bandwidth)). Every Open call has a matching Close in
    /// reverse order, and the nested parts are passed as ChildContent fragments rather than written
    /// inline.
    /// </summary>
    private void RenderTodayCard(RenderTreeBuilder builder)
    {
        // Sequence numbers are literal constants because Blazor's diff uses them to match frames
        // between renders. Computing them or reusing one for a different frame at the same spot
        // would make the diff pair the wrong frames.
        builder.OpenComponent<MudPaper>(50);
        builder.AddComponentParameter(51, "Class", "pa-4");
        builder.AddComponentParameter(52, "Elevation", 4);
        builder.AddComponentParameter(53, "Style", "border-left: 6px solid var(--mud-palette-primary);");
        // This lambda runs when MudPaper renders its child content, not at this point, so _stats
        // is read at that later time.
        builder.AddAttribute(54, "ChildContent", (RenderFragment)(card =>
        {
            card.OpenComponent<MudStack>(55);
            card.AddComponentParameter(56, "Row", true);
            card.AddComponentParameter(57, "Spacing", 2);
            card.AddComponentParameter(58, "AlignItems", AlignItems.Center);
            card.AddAttribute(59, "ChildContent", (RenderFragment)(row =>
            {
                // A plain div with a tinted background and rounded corners frames the icon; the
                // icon is opened inside it.
                row.OpenElement(60, "div");
                row.AddAttribute(61, "class", "pa-2 rounded-lg");
                row.AddAttribute(62, "style", "background-color: var(--mud-palette-primary-hover); color: var(--mud-palette-primary)");
                row.OpenComponent<MudIcon>(63);
                // Icon takes raw SVG path markup, which MudIcon draws inside its own svg element,
                // instead of a named icon constant.
                row.AddComponentParameter(64, "Icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M2.01 21L23 12 2.01 3 2 10l15 2-15 2z\"/>");
                row.AddComponentParameter(65, "Size", Size.Large);
                // The MudIcon component must be closed before the enclosing div element; closing
                // in any other order breaks the builder's frame nesting.
                row.CloseComponent();
                row.CloseElement();
                // Literal whitespace between the icon and the text column, the same whitespace a
                // Razor template would emit between the two tags.
                row.AddMarkupContent(66, "\n                    ");
                row.OpenComponent<MudStack>(67);
                row.AddComponentParameter(68, "Spacing", 0);
                row.AddAttribute(69, "ChildContent", (RenderFragment)(column =>
                {
                    column.OpenComponent<MudStack>(70);
                    column.AddComponentParameter(71, "Row", true);
                    column.AddComponentParameter(72, "Spacing", 1);
                    column.AddComponentParameter(73, "AlignItems", AlignItems.Baseline);
                    // Sent count, a "/" separator and read count sit in one row aligned on the
                    // text baseline, so the larger h5 numbers and the smaller slash share a
                    // baseline.
                    column.AddAttribute(74, "ChildContent", (RenderFragment)(counts =>
                    {
                        counts.OpenComponent<MudTooltip>(75);
                        counts.AddComponentParameter(76, "Text", "Mensagens enviadas hoje");
                        counts.AddComponentParameter(77, "Color", Color.Default);
                        counts.AddComponentParameter(78, "Placement", Placement.Top);
                        counts.AddAttribute(79, "ChildContent", (RenderFragment)(tip =>
                        {
                            tip.OpenComponent<MudText>(80);
                            tip.AddComponentParameter(81, "Typo", Typo.h5);
                            tip.AddComponentParameter(82, "Style", "font-weight: 700");
                            // The sent count is written as-is, with no mapping for zero or
                            // negative values, unlike the read count below.
                            tip.AddAttribute(83, "ChildContent", (RenderFragment)(text => text.AddContent(84, _stats.TodaySent)));
                            tip.CloseComponent();
                        }));
                        counts.CloseComponent();
                        counts.AddMarkupContent(85, "\n                            ");
                        counts.OpenComponent<MudText>(86);
                        counts.AddComponentParameter(87, "Typo", Typo.body2);
                        counts.AddComponentParameter(88, "Color", Color.Secondary);
                        counts.AddAttribute(89, "ChildContent", (RenderFragment)(text => text.AddContent(90, "/")));
                        counts.CloseComponent();
                        counts.AddMarkupContent(91, "\n                            ");
                        counts.OpenComponent<MudTooltip>(92);
                        counts.AddComponentParameter(93, "Text", "Mensagens lidas hoje");
                        counts.AddComponentParameter(94, "Color", Color.Default);
                        counts.AddComponentParameter(95, "Placement", Placement.Top);
                        counts.AddAttribute(96, "ChildContent", (RenderFragment)(tip =>
                        {
                            tip.OpenComponent<MudText>(97);
                            tip.AddComponentParameter(98, "Typo", Typo.h5);
                            // The !important lets this inline blue win over any other color rule
                            // applied to the text.
                            tip.AddComponentParameter(99, "Style", "font-weight: 700; color: #1976d2 !important");
                            // Any value of zero or below is shown as "0": 5 gives "5", 0 gives
                            // "0", -2 gives "0".
                            tip.AddAttribute(100, "ChildContent", (RenderFragment)(text =>
                                text.AddContent(101, _stats.TodayRead > 0 ? _stats.TodayRead.ToString() : "0")));
                            tip.CloseComponent();
                        }));
                        counts.CloseComponent();
                    }));
                    column.CloseComponent();
                    column.AddMarkupContent(102, "\n                        ");
                    column.OpenComponent<MudText>(103);
                    column.AddComponentParameter(104, "Typo", Typo.body2);
                    column.AddComponentParameter(105, "Color", Color.Secondary);
                    // Fixed label that tells this card apart from the seven-day card, which has
                    // the same layout.
                    column.AddAttribute(106, "ChildContent", (RenderFragment)(text => text.AddContent(107, "Hoje")));
                    column.CloseComponent();
                    column.AddMarkupContent(108, "\n                        ");
                    column.OpenComponent<MudText>(109);
                    column.AddComponentParameter(110, "Typo", Typo.caption);
                    column.AddComponentParameter(111, "Color", Color.Secondary);
                    column.AddAttribute(112, "ChildContent", (RenderFragment)(text =>
                    {
                        // "F2" always prints two decimals with the current culture's separator:
                        // 1.5 gives "1.50" and 0 gives "0.00". The " MB" suffix is added as a
                        // separate content frame.
                        text.AddContent(113, _stats.BandwidthTodayMb.ToString("F2"));
                        text.AddContent(114, " MB");
                    }));
                    column.CloseComponent();
                }));
                row.CloseComponent();
            }));
            card.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Same structure as RenderTodayCard but uses the warning palette, a calendar-style path icon,
    /// the seven-day fields and the label "7 dias". Any layout change made to one card has to be
    /// repeated in the other to keep them matching.
    /// </summary>
    private void RenderLast7DaysCard(RenderTreeBuilder builder)
    {
        // Numbering starts at 120, above the today card's highest number, 114, so the two cards
        // never share a sequence number.
        builder.OpenComponent<MudPaper>(120);
        builder.AddComponentParameter(121, "Class", "pa-4");
        builder.AddComponentParameter(122, "Elevation", 4);
        builder.AddComponentParameter(123, "Style", "border-left: 6px solid var(--mud-palette-warning);");
        builder.AddAttribute(124, "ChildContent", (RenderFragment)(card =>
        {
            card.OpenComponent<MudStack>(125);
            card.AddComponentParameter(126, "Row", true);
            card.AddComponentParameter(127, "Spacing", 2);
            card.AddComponentParameter(128, "AlignItems", AlignItems.Center);
            card.AddAttribute(129, "ChildContent", (RenderFragment)(row =>
            {
                row.OpenElement(130, "div");
                row.AddAttribute(131, "class", "pa-2 rounded-lg");
                // Warning-palette hover tint and text color, where the today card uses the primary
                // palette.
                row.AddAttribute(132, "style", "background-color: var(--mud-palette-warning-hover); color: var(--mud-palette-warning)");
                row.OpenComponent<MudIcon>(133);
                row.AddComponentParameter(134, "Icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M17 12h-5v5h5v-5zM16 1v2H8V1H6v2H5c-1.11 0-1.99.9-1.99 2L3 19c0 1.1.89 2 2 2h14c1.1 0 2-.9 2-2V5c0-1.1-.9-2-2-2h-1V1h-2zm3 18H5V8h14v11z\"/>");
                row.AddComponentParameter(135, "Size", Size.Large);
                row.CloseComponent();
                // Closes the icon component, then the wrapping div, in reverse order of opening.
                row.CloseElement();
                row.AddMarkupContent(136, "\n                    ");
                row.OpenComponent<MudStack>(137);
                row.AddComponentParameter(138, "Spacing", 0);
                row.AddAttribute(139, "ChildContent", (RenderFragment)(column =>
                {
                    column.OpenComponent<MudStack>(140);
                    column.AddComponentParameter(141, "Row", true);
                    column.AddComponentParameter(142, "Spacing", 1);
                    column.AddComponentParameter(143, "AlignItems", AlignItems.Baseline);
                    // Same baseline-aligned sent / read row as the today card, fed from
                    // SentLast7Days and ReadLast7Days.
                    column.AddAttribute(144, "ChildContent", (RenderFragment)(counts =>
                    {
                        counts.OpenComponent<MudTooltip>(145);
                        counts.AddComponentParameter(146, "Text", "Mensagens enviadas nos últimos 7 dias");
                        counts.AddComponentParameter(147, "Color", Color.Default);
                        counts.AddComponentParameter(148, "Placement", Placement.Top);
                        counts.AddAttribute(149, "ChildContent", (RenderFragment)(tip =>
                        {
                            tip.OpenComponent<MudText>(150);
                            tip.AddComponentParameter(151, "Typo", Typo.h5);
                            tip.AddComponentParameter(152, "Style", "font-weight: 700");
                            tip.AddAttribute(153, "ChildContent", (RenderFragment)(text => text.AddContent(154, _stats.SentLast7Days)));
                            tip.CloseComponent();
                        }));
                        counts.CloseComponent();
                        counts.AddMarkupContent(155, "\n                            ");
                        counts.OpenComponent<MudText>(156);
                        counts.AddComponentParameter(157, "Typo", Typo.body2);
                        counts.AddComponentParameter(158, "Color", Color.Secondary);
                        counts.AddAttribute(159, "ChildContent", (RenderFragment)(text => text.AddContent(160, "/")));
                        counts.CloseComponent();
                        counts.AddMarkupContent(161, "\n                            ");
                        counts.OpenComponent<MudTooltip>(162);
                        counts.AddComponentParameter(163, "Text", "Mensagens lidas nos últimos 7 dias");
                        counts.AddComponentParameter(164, "Color", Color.Default);
                        counts.AddComponentParameter(165, "Placement", Placement.Top);
                        counts.AddAttribute(166, "ChildContent", (RenderFragment)(tip =>
                        {
                            tip.OpenComponent<MudText>(167);
                            tip.AddComponentParameter(168, "Typo", Typo.h5);
                            tip.AddComponentParameter(169, "Style", "font-weight: 700; color: #1976d2");
                            tip.AddAttribute(170, "ChildContent", (RenderFragment)(text =>
                                text.AddContent(171, _stats.ReadLast7Days > 0 ? _stats.ReadLast7Days.ToString() : "0")));
                            tip.CloseComponent();
                        }));
                        counts.CloseComponent();
                    }));
                    column.CloseComponent();
                    column.AddMarkupContent(172, "\n                        ");
                    column.OpenComponent<MudText>(173);
                    column.AddComponentParameter(174, "Typo", Typo.body2);
                    column.AddComponentParameter(175, "Color", Color.Secondary);
                    column.AddAttribute(176, "ChildContent", (RenderFragment)(text => text.AddContent(177, "7 dias")));
                    column.CloseComponent();
                    column.AddMarkupContent(178, "\n                        ");
                    column.OpenComponent<MudText>(179);
                    column.AddComponentParameter(180, "Typo", Typo.caption);
                    column.AddComponentParameter(181, "Color", Color.Secondary);
                    column.AddAttribute(182, "ChildContent", (RenderFragment)(text =>
                    {
                        // Two-decimal formatting as on the today card; for example 12.345 gives
                        // "12.35" in a culture whose decimal separator is a period.
                        text.AddContent(183, _stats.BandwidthLast7DaysMb.ToString("F2"));
                        text.AddContent(184, " MB");
                    }));
                    column.CloseComponent();
                }));
                row.CloseComponent();
            }));
            card.CloseComponent();
        }));
        // Closes the MudPaper opened at the top of this method, the last of the method's matched
        // Open/Close pairs.
        builder.CloseComponent();
    }
}
