/*
 * Builds the Home dashboard's summary cards by writing MudBlazor components directly into a
 * RenderTreeBuilder instead of markup. Three count cards (active schedules, groups, contact
 * groups) share RenderStatCard. Each passes its own base sequence number, palette name, icon
 * markup, a value from _stats and a label. The quota card and the subscription-expiry text are
 * written out separately with fixed sequence numbers. Everything shown comes from the shared
 * _stats object and the quota helper methods, so whatever fills those before a render decides what
 * these cards display.
 */
using System;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using SendMessageManagerFrontend.Services;

namespace SendMessageManagerFrontend.Pages;

public partial class Home : ComponentBase, IDisposable
{
    /// <summary>
    /// SVG element markup for the schedules card, passed verbatim as MudIcon's Icon parameter
    /// rather than referring to a named icon.
    /// </summary>
    private const string ScheduleIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M11.99 2C6.47 2 2 6.48 2 12s4.47 10 9.99 10C17.52 22 22 17.52 22 12S17.52 2 11.99 2zM12 20c-4.42 0-8-3.58-8-8s3.58-8 8-8 8 3.58 8 8-3.58 8-8 8z\"/><path d=\"M12.5 7H11v6l5.25 3.15.75-1.23-4.5-2.67z\"/>";

    /// <summary>
    /// Icon markup for the groups card, used the same way.
    /// </summary>
    private const string GroupsIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M16 11c1.66 0 2.99-1.34 2.99-3S17.66 5 16 5c-1.66 0-3 1.34-3 3s1.34 3 3 3zm-8 0c1.66 0 2.99-1.34 2.99-3S9.66 5 8 5C6.34 5 5 6.34 5 8s1.34 3 3 3zm0 2c-2.33 0-7 1.17-7 3.5V19h14v-2.5c0-2.33-4.67-3.5-7-3.5zm8 0c-.29 0-.62.02-.97.05 1.16.84 1.97 1.97 1.97 3.45V19h6v-2.5c0-2.33-4.67-3.5-7-3.5z\"/>";

    /// <summary>
    /// Icon markup for the contact-groups card; unlike the others it groups its shapes in g
    /// elements and includes a polygon.
    /// </summary>
    private const string ContactGroupsIcon = "<g><rect fill=\"none\" height=\"24\" width=\"24\"/><rect fill=\"none\" height=\"24\" width=\"24\"/></g><g><g><polygon points=\"22,9 22,7 20,7 20,9 18,9 18,11 20,11 20,13 22,13 22,11 24,11 24,9\"/><path d=\"M8,12c2.21,0,4-1.79,4-4s-1.79-4-4-4S4,5.79,4,8S5.79,12,8,12z\"/><path d=\"M8,13c-2.67,0-8,1.34-8,4v3h16v-3C16,14.34,10.67,13,8,13z\"/><path d=\"M12.51,4.05C13.43,5.11,14,6.49,14,8s-0.57,2.89-1.49,3.95C14.47,11.7,16,10.04,16,8S14.47,4.3,12.51,4.05z\"/><path d=\"M16.53,13.83C17.42,14.66,18,15.7,18,17v3h2v-3C20,15.55,18.41,14.49,16.53,13.83z\"/></g></g>";

    /// <summary>
    /// Icon markup used only by the quota card.
    /// </summary>
    private const string DataUsageIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M13 2.05v3.03c3.39.49 6 3.39 6 6.92 0 .9-.18 1.75-.48 2.54l2.6 1.53c.56-1.24.88-2.62.88-4.07 0-5.18-3.95-9.45-9-9.95zM12 19c-3.87 0-7-3.13-7-7 0-3.53 2.61-6.43 6-6.92V2.05c-5.06.5-9 4.76-9 9.95 0 5.52 4.47 10 9.99 10 3.31 0 6.24-1.61 8.06-4.09l-2.6-1.53C16.17 17.98 14.21 19 12 19z\"/>";

    // ── Stats cards ──
    private void RenderSchedulesCard(RenderTreeBuilder builder)
    {
        // Base 366 reserves sequence numbers 366–396, because RenderStatCard adds offsets 0
        // through 30; the next card starts at 402, so the ranges never overlap.
        RenderStatCard(builder, 366, "tertiary", ScheduleIcon, _stats.ActiveSchedules, "Agendamentos");
    }

    private void RenderGroupsCard(RenderTreeBuilder builder)
    {
        // Uses 402–432 and shares the secondary palette with the contact-groups card.
        RenderStatCard(builder, 402, "secondary", GroupsIcon, _stats.TotalGroups, "Grupos");
    }

    private void RenderContactGroupsCard(RenderTreeBuilder builder)
    {
        // Uses 438–468, ending before the quota card's fixed range that starts at 474.
        RenderStatCard(builder, 438, "secondary", ContactGroupsIcon, _stats.TotalContactGroups, "Agrupamentos");
    }

    /// <summary>
    /// Shared layout for a count card: a paper with a coloured left border, a tinted icon box, and
    /// a stack of the value above its label. Every sequence number is seq plus a fixed offset, so
    /// one method yields a stable, distinct range for each caller, which Blazor's diffing needs to
    /// match frames across renders. The palette argument must name a MudBlazor palette entry, since
    /// it is spliced into --mud-palette-{palette} and its -hover variant.
    /// </summary>
    private static void RenderStatCard(RenderTreeBuilder builder, int seq, string palette, string icon, object value, string label)
    {
        builder.OpenComponent<MudPaper>(seq);
        builder.AddComponentParameter(seq + 1, "Class", "pa-4");
        builder.AddComponentParameter(seq + 2, "Elevation", 4);
        builder.AddComponentParameter(seq + 3, "Style", $"border-left: 6px solid var(--mud-palette-{palette});");
        // ChildContent is a RenderFragment lambda that runs later with its own builder; it
        // captures seq, palette, icon, value and label from this call.
        builder.AddAttribute(seq + 4, "ChildContent", new RenderFragment(card =>
        {
            card.OpenComponent<MudStack>(seq + 5);
            card.AddComponentParameter(seq + 6, "Row", true);
            card.AddComponentParameter(seq + 7, "Spacing", 2);
            card.AddComponentParameter(seq + 8, "AlignItems", AlignItems.Center);
            card.AddAttribute(seq + 9, "ChildContent", new RenderFragment(row =>
            {
                row.OpenElement(seq + 10, "div");
                row.AddAttribute(seq + 11, "class", "pa-2 rounded-lg");
                // The hover shade of the palette becomes the background and the full shade the
                // icon colour; for example, 'tertiary' gives var(--mud-palette-tertiary-hover) and
                // var(--mud-palette-tertiary).
                row.AddAttribute(seq + 12, "style", $"background-color: var(--mud-palette-{palette}-hover); color: var(--mud-palette-{palette})");
                row.OpenComponent<MudIcon>(seq + 13);
                row.AddComponentParameter(seq + 14, "Icon", icon);
                row.AddComponentParameter(seq + 15, "Size", Size.Large);
                row.CloseComponent();
                row.CloseElement();
                // Whitespace-only text node placed between the icon box and the text stack.
                row.AddMarkupContent(seq + 16, "\n                    ");
                row.OpenComponent<MudStack>(seq + 17);
                row.AddComponentParameter(seq + 18, "Spacing", 0);
                row.AddAttribute(seq + 19, "ChildContent", new RenderFragment(texts =>
                {
                    texts.OpenComponent<MudText>(seq + 20);
                    texts.AddComponentParameter(seq + 21, "Typo", Typo.h5);
                    texts.AddComponentParameter(seq + 22, "Style", "font-weight: 700");
                    // The value parameter is typed object, so AddContent renders its string form
                    // and the count fields appear unformatted.
                    texts.AddAttribute(seq + 23, "ChildContent", new RenderFragment(content => content.AddContent(seq + 24, value)));
                    texts.CloseComponent();
                    texts.AddMarkupContent(seq + 25, "\n                        ");
                    texts.OpenComponent<MudText>(seq + 26);
                    texts.AddComponentParameter(seq + 27, "Typo", Typo.body2);
                    texts.AddComponentParameter(seq + 28, "Color", Color.Secondary);
                    texts.AddAttribute(seq + 29, "ChildContent", new RenderFragment(content => content.AddContent(seq + 30, label)));
                    texts.CloseComponent();
                }));
                row.CloseComponent();
            }));
            card.CloseComponent();
        }));
        builder.CloseComponent();
    }

    private void RenderQuotaCard(RenderTreeBuilder builder)
    {
        // Same visual layout as RenderStatCard, but with hard-coded sequence numbers 474–533,
        // because its content adds a tooltip, a limit line, a plan name and an optional progress
        // bar.
        builder.OpenComponent<MudPaper>(474);
        builder.AddComponentParameter(475, "Class", "pa-4");
        builder.AddComponentParameter(476, "Elevation", 4);
        // The border colour follows GetQuotaColorStr, so the card's accent changes with whatever
        // quota state that method reads.
        builder.AddComponentParameter(477, "Style", "border-left: 6px solid var(--mud-palette-" + GetQuotaColorStr() + ");");
        builder.AddAttribute(478, "ChildContent", new RenderFragment(card =>
        {
            card.OpenComponent<MudStack>(479);
            card.AddComponentParameter(480, "Row", true);
            card.AddComponentParameter(481, "Spacing", 2);
            card.AddComponentParameter(482, "AlignItems", AlignItems.Center);
            card.AddAttribute(483, "ChildContent", new RenderFragment(row =>
            {
                row.OpenElement(484, "div");
                row.AddAttribute(485, "class", "pa-2 rounded-lg");
                // GetQuotaColorStr is called twice more here; all three calls have to return the
                // same string within a render for the border, background and icon colours to
                // match.
                row.AddAttribute(486, "style", $"background-color: var(--mud-palette-{GetQuotaColorStr()}-hover); color: var(--mud-palette-{GetQuotaColorStr()})");
                row.OpenComponent<MudIcon>(487);
                row.AddComponentParameter(488, "Icon", DataUsageIcon);
                row.AddComponentParameter(489, "Size", Size.Large);
                row.CloseComponent();
                row.CloseElement();
                row.AddMarkupContent(490, "\n                    ");
                row.OpenComponent<MudStack>(491);
                row.AddComponentParameter(492, "Spacing", 0);
                row.AddAttribute(493, "ChildContent", new RenderFragment(details =>
                {
                    details.OpenComponent<MudStack>(494);
                    details.AddComponentParameter(495, "Row", true);
                    details.AddComponentParameter(496, "Spacing", 1);
                    details.AddComponentParameter(497, "AlignItems", AlignItems.Baseline);
                    details.AddAttribute(498, "ChildContent", new RenderFragment(usage =>
                    {
                        // The tooltip wraps only the used-amount number, not the limit text beside
                        // it.
                        usage.OpenComponent<MudTooltip>(499);
                        usage.AddComponentParameter(500, "Text", "Consumo de banda do ciclo atual");
                        usage.AddComponentParameter(501, "Color", Color.Default);
                        usage.AddComponentParameter(502, "Placement", Placement.Start);
                        usage.AddAttribute(503, "ChildContent", new RenderFragment(tip =>
                        {
                            tip.OpenComponent<MudText>(504);
                            tip.AddComponentParameter(505, "Typo", Typo.h5);
                            tip.AddComponentParameter(506, "Style", "font-weight: 700");
                            // The used amount comes from GetQuotaUsedMb and is shown large and
                            // bold.
                            tip.AddAttribute(507, "ChildContent", new RenderFragment(content => content.AddContent(508, GetQuotaUsedMb())));
                            tip.CloseComponent();
                        }));
                        usage.CloseComponent();
                        usage.AddMarkupContent(509, "\n                            ");
                        usage.OpenComponent<MudText>(510);
                        usage.AddComponentParameter(511, "Typo", Typo.body2);
                        usage.AddComponentParameter(512, "Color", Color.Secondary);
                        usage.AddComponentParameter(513, "Style", "white-space: nowrap;");
                        usage.AddAttribute(514, "ChildContent", new RenderFragment(limit =>
                        {
                            // Builds the line '/ <limit> MB'; for example, a limit of 500 renders
                            // '/ 500 ' followed by a small inline MB caption, and nowrap on the
                            // parent keeps it on one line.
                            limit.AddContent(515, "/ ");
                            limit.AddContent(516, GetQuotaLimitMb());
                            limit.AddContent(517, " ");
                            limit.OpenComponent<MudText>(518);
                            limit.AddComponentParameter(519, "Typo", Typo.caption);
                            limit.AddComponentParameter(520, "Style", "display:inline;font-size:0.7rem;");
                            limit.AddAttribute(521, "ChildContent", new RenderFragment(unit => unit.AddContent(522, "MB")));
                            limit.CloseComponent();
                        }));
                        usage.CloseComponent();
                    }));
                    details.CloseComponent();
                    details.AddMarkupContent(523, "\n                        ");
                    details.OpenComponent<MudText>(524);
                    details.AddComponentParameter(525, "Typo", Typo.caption);
                    details.AddComponentParameter(526, "Color", Color.Secondary);
                    // The plan name from _stats appears as a caption under the used/limit row.
                    details.AddAttribute(527, "ChildContent", new RenderFragment(content => content.AddContent(528, _stats.QuotaPlanName)));
                    details.CloseComponent();
                    // The progress bar is added only when the percent is above zero, so a zero,
                    // negative or NaN percent (NaN comparisons are false) hides it. Sequence
                    // numbers 529–533 then simply don't appear, which diffing handles because they
                    // are fixed to this branch.
                    if (GetQuotaPercent() > 0d)
                    {
                        details.OpenComponent<MudProgressLinear>(529);
                        details.AddComponentParameter(530, "Value", GetQuotaPercent());
                        // The bar colour comes from GetQuotaColor, which is separate from the
                        // GetQuotaColorStr string used for the CSS variables above.
                        details.AddComponentParameter(531, "Color", GetQuotaColor());
                        details.AddComponentParameter(532, "Size", Size.Small);
                        details.AddComponentParameter(533, "Class", "mt-1");
                        details.CloseComponent();
                    }
                }));
                row.CloseComponent();
            }));
            card.CloseComponent();
        }));
        builder.CloseComponent();
    }

    private void RenderSubscriptionExpiry(RenderTreeBuilder builder)
    {
        // Reads SubscriptionExpiresAt.Value, so this should only run when an expiry is set;
        // FormatSubscriptionExpiry decides the displayed text, and sequence 575 lies outside every
        // card range above.
        builder.AddContent(575, FormatSubscriptionExpiry(_stats.SubscriptionExpiresAt.Value));
    }
}
