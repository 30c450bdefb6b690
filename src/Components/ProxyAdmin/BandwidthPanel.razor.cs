/*
 * Renders a bandwidth and request summary card for the proxy admin page from a ProxyAdminStatusDto
 * supplied by the parent. BuildRenderTree first checks that a status exists and has a positive
 * bandwidth limit. It then works out the projected usage percentage and the projected remaining
 * bandwidth once, and builds a MudBlazor paper holding two grids separated by a divider. The first
 * grid pairs a percentage headline and progress bar with four bandwidth cards, each formatted by
 * ProxyAdminHelpers.FormatBandwidth; the second shows total, successful and failed requests and
 * proxies used. Nested ChildContent fragments carry those derived values into each MudBlazor
 * child, and the component holds no state beyond its two parameters.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using SendMessageManagerFrontend.Resources;
using SendMessageManagerFrontend.Services;

namespace SendMessageManagerFrontend.Components.ProxyAdmin;

/// <summary>
/// The markup is built by overriding BuildRenderTree, so every element, parameter and nesting level
/// below is an explicit builder call. The framework calls that method on each render, typically
/// after the parent passes new parameter values.
/// </summary>
public class BandwidthPanel : ComponentBase
{
    /// <summary>
    /// Source of every number shown. EditorRequired only makes tooling warn when a parent leaves it
    /// out, so at runtime it can still be null; that is why the render method checks it before
    /// reading any field.
    /// </summary>
    [Parameter, EditorRequired]
    public ProxyAdminStatusDto? Status { get; set; }

    /// <summary>
    /// Localizer for the labels looked up by key: ActualUsage, ProjectedUsage, TotalRequests and
    /// ProxiesUsed. The default! initializer assumes the parent always passes it; if it is left
    /// unset, the first indexer call during rendering throws a NullReferenceException.
    /// </summary>
    [Parameter, EditorRequired]
    public IStringLocalizer<Strings> L { get; set; } = default!;

    /// <summary>
    /// Each Open or Add call takes a literal sequence number that the renderer uses to match frames
    /// between one render and the next. Those numbers must stay constant literals and keep
    /// increasing in source order. When inserting an element, give it fresh literal numbers rather
    /// than computing them, or the diff may treat unchanged frames as new and rebuild them.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        // Renders nothing at all when there is no status or the limit is zero or negative. The
        // limit > 0 check also guards the division below, so pct is never computed from a zero
        // denominator.
        if (Status != null && Status.WebshareBandwidthLimit > 0)
        {
            // Projected usage as a percentage of the limit: projected 750 with limit 1000 gives
            // 750 * 100.0 / 1000 = 75.0. The double cast makes the division floating point.
            // Projected usage is not capped, so the result can exceed 100; for example, 1300 over
            // 1000 gives 130.0.
            var pct = (double)Status.WebshareBandwidthProjected * 100.0 / Status.WebshareBandwidthLimit;
            // Bandwidth left if the projection holds, clamped at zero. Limit 1000 with projected
            // 750 leaves 250, while projected 1300 would give -300 and becomes 0 instead.
            var projectedRemaining = Math.Max(0, Status.WebshareBandwidthLimit - Status.WebshareBandwidthProjected);

            // Outer card framing the whole panel. Each OpenComponent here is followed first by its
            // parameters and then by a matching CloseComponent on the same builder. Parameters
            // must be added before any child frame, and an unbalanced open or close corrupts the
            // tree.
            __builder.OpenComponent<MudBlazor.MudPaper>(0);
            __builder.AddComponentParameter(1, "Class", "pa-4 mb-6");
            __builder.AddComponentParameter(2, "Elevation", 2);
            __builder.AddComponentParameter(3, "Style", "border-left: 6px solid var(--mud-palette-primary);");
            // ChildContent is a RenderFragment that MudPaper invokes with its own builder when it
            // renders, which is why each nesting level uses a new builder variable. The lambdas
            // capture pct, projectedRemaining and Status from this render.
            __builder.AddAttribute(4, "ChildContent", (RenderFragment)((__builder2) =>
            {
                // Top grid, with the percentage block on the left and the four bandwidth cards on
                // the right.
                __builder2.OpenComponent<MudBlazor.MudGrid>(5);
                __builder2.AddComponentParameter(6, "Spacing", 3);
                __builder2.AddComponentParameter(7, "Class", "mb-2");
                __builder2.AddAttribute(8, "ChildContent", (RenderFragment)((__builder3) =>
                {
                    // Progress bar area
                    __builder3.OpenComponent<MudBlazor.MudItem>(9);
                    // MudBlazor grids split a row into 12 columns. This item takes the full width
                    // on extra-small screens and 3 of 12 columns from md up, beside the md 9 stats
                    // item, so the two fill one row.
                    __builder3.AddComponentParameter(10, "xs", 12);
                    __builder3.AddComponentParameter(11, "md", 3);
                    __builder3.AddAttribute(12, "ChildContent", (RenderFragment)((__builder4) =>
                    {
                        __builder4.OpenComponent<MudBlazor.MudPaper>(13);
                        __builder4.AddComponentParameter(14, "Class", "pa-4 fill-height");
                        __builder4.AddComponentParameter(15, "Elevation", 0);
                        __builder4.AddComponentParameter(16, "Style", "background: rgba(37, 211, 102, 0.04);");
                        __builder4.AddAttribute(17, "ChildContent", (RenderFragment)((__builder5) =>
                        {
                            __builder5.OpenComponent<MudBlazor.MudText>(18);
                            __builder5.AddComponentParameter(19, "Typo", MudBlazor.Typo.caption);
                            __builder5.AddComponentParameter(20, "Color", MudBlazor.Color.Primary);
                            __builder5.AddAttribute(21, "ChildContent", (RenderFragment)((__builder6) => {
                                // Fixed text passed straight to AddContent rather than looked up
                                // through L, so this caption reads the same in every culture.
                                __builder6.AddContent(22, "Uso de Banda");
                            }));
                            __builder5.CloseComponent();
                            // Whitespace text between sibling components; it only affects spacing
                            // in the produced markup and carries no data.
                            __builder5.AddMarkupContent(23, "\n                    ");
                            __builder5.OpenComponent<MudBlazor.MudText>(24);
                            // Large headline for the percentage, the most prominent figure in the
                            // panel.
                            __builder5.AddComponentParameter(25, "Typo", MudBlazor.Typo.h3);
                            __builder5.AddComponentParameter(26, "Style", "font-weight: 700;");
                            __builder5.AddAttribute(27, "ChildContent", (RenderFragment)((__builder6) => {
                                // Two decimal places in the current culture, so 75.0 is written as
                                // 75.00, and the percent sign follows as a separate text frame.
                                // Values above 100 are shown as they are, for example 130.00.
                                __builder6.AddContent(28, pct.ToString("F2"));
                                __builder6.AddContent(29, "%");
                            }));
                            __builder5.CloseComponent();
                            __builder5.AddMarkupContent(30, "\n                    ");
                            __builder5.OpenComponent<MudBlazor.MudProgressLinear>(31);
                            // Bar value: pct is capped at 100 and then cast to int, which
                            // truncates. So 99.87 becomes 99 and 130.0 becomes 100, and the bar
                            // stays full even while the headline shows more than 100 percent.
                            __builder5.AddComponentParameter(32, "Value", (double)(int)Math.Min(pct, 100));
                            __builder5.AddComponentParameter(33, "Color", MudBlazor.Color.Primary);
                            __builder5.AddComponentParameter(34, "Class", "mt-4");
                            __builder5.CloseComponent();
                        }));
                        __builder4.CloseComponent();
                    }));
                    // Closes the left MudItem; the stats item that follows is its sibling in the
                    // same grid.
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(35, "\n            ");
                    // Stats area
                    __builder3.OpenComponent<MudBlazor.MudItem>(36);
                    __builder3.AddComponentParameter(37, "xs", 12);
                    // Takes the remaining 9 of 12 columns beside the percentage block on md and
                    // wider screens, and stacks below it on extra-small screens.
                    __builder3.AddComponentParameter(38, "md", 9);
                    __builder3.AddAttribute(39, "ChildContent", (RenderFragment)((__builder4) =>
                    {
                        __builder4.OpenComponent<MudBlazor.MudGrid>(40);
                        __builder4.AddComponentParameter(41, "Spacing", 3);
                        // Inner grid of four cards in a fixed order: actual usage, projected
                        // usage, projected remaining and total limit.
                        __builder4.AddAttribute(42, "ChildContent", (RenderFragment)((__builder5) =>
                        {
                            // 1. Actual Used
                            __builder5.OpenComponent<MudBlazor.MudItem>(43);
                            __builder5.AddComponentParameter(44, "xs", 12);
                            // One card per row on xs, two per row from sm (6 of 12 columns) and
                            // four per row from lg (3 of 12). The same breakpoints repeat for
                            // every card in both grids.
                            __builder5.AddComponentParameter(45, "sm", 6);
                            __builder5.AddComponentParameter(46, "lg", 3);
                            __builder5.AddAttribute(47, "ChildContent", (RenderFragment)((__builder6) =>
                            {
                                __builder6.OpenComponent<MudBlazor.MudPaper>(48);
                                __builder6.AddComponentParameter(49, "Class", "pa-4 fill-height");
                                __builder6.AddComponentParameter(50, "Elevation", 0);
                                __builder6.AddComponentParameter(51, "Style", "background: rgba(255,255,255,0.02);");
                                __builder6.AddAttribute(52, "ChildContent", (RenderFragment)((__builder7) =>
                                {
                                    __builder7.OpenComponent<MudBlazor.MudText>(53);
                                    __builder7.AddComponentParameter(54, "Typo", MudBlazor.Typo.caption);
                                    __builder7.AddComponentParameter(55, "Color", MudBlazor.Color.Secondary);
                                    __builder7.AddAttribute(56, "ChildContent", (RenderFragment)((__builder8) => {
                                        // Label looked up by key in the localizer for the current
                                        // UI culture; the resulting LocalizedString is rendered as
                                        // text.
                                        __builder8.AddContent(57, L["ActualUsage"]);
                                    }));
                                    __builder7.CloseComponent();
                                    __builder7.AddMarkupContent(58, "\n                            ");
                                    __builder7.OpenComponent<MudBlazor.MudText>(59);
                                    __builder7.AddComponentParameter(60, "Typo", MudBlazor.Typo.h6);
                                    __builder7.AddComponentParameter(61, "Style", "font-weight: 600;");
                                    __builder7.AddAttribute(62, "ChildContent", (RenderFragment)((__builder8) => {
                                        // The raw used amount goes through the same
                                        // FormatBandwidth helper as the projected, remaining and
                                        // limit cards, so all four share one display format. This
                                        // card shows actual usage, while pct is derived from the
                                        // projected value, so the headline percentage and this
                                        // figure describe different amounts.
                                        __builder8.AddContent(63, ProxyAdminHelpers.FormatBandwidth(Status.WebshareBandwidthUsed));
                                    }));
                                    __builder7.CloseComponent();
                                }));
                                __builder6.CloseComponent();
                            }));
                            __builder5.CloseComponent();
                            __builder5.AddMarkupContent(64, "\n                    ");
                            // 2. Projected Usage
                            __builder5.OpenComponent<MudBlazor.MudItem>(65);
                            __builder5.AddComponentParameter(66, "xs", 12);
                            __builder5.AddComponentParameter(67, "sm", 6);
                            __builder5.AddComponentParameter(68, "lg", 3);
                            __builder5.AddAttribute(69, "ChildContent", (RenderFragment)((__builder6) =>
                            {
                                __builder6.OpenComponent<MudBlazor.MudPaper>(70);
                                __builder6.AddComponentParameter(71, "Class", "pa-4 fill-height");
                                __builder6.AddComponentParameter(72, "Elevation", 0);
                                __builder6.AddComponentParameter(73, "Style", "background: rgba(255,255,255,0.02);");
                                __builder6.AddAttribute(74, "ChildContent", (RenderFragment)((__builder7) =>
                                {
                                    __builder7.OpenComponent<MudBlazor.MudText>(75);
                                    __builder7.AddComponentParameter(76, "Typo", MudBlazor.Typo.caption);
                                    __builder7.AddComponentParameter(77, "Color", MudBlazor.Color.Secondary);
                                    __builder7.AddAttribute(78, "ChildContent", (RenderFragment)((__builder8) => {
                                        __builder8.AddContent(79, L["ProjectedUsage"]);
                                    }));
                                    __builder7.CloseComponent();
                                    __builder7.AddMarkupContent(80, "\n                            ");
                                    __builder7.OpenComponent<MudBlazor.MudText>(81);
                                    __builder7.AddComponentParameter(82, "Typo", MudBlazor.Typo.h6);
                                    __builder7.AddComponentParameter(83, "Style", "font-weight: 600;");
                                    __builder7.AddAttribute(84, "ChildContent", (RenderFragment)((__builder8) => {
                                        // Projected amount, the same value that drives pct. It is
                                        // shown unclamped, so it can be larger than the total
                                        // limit card.
                                        __builder8.AddContent(85, ProxyAdminHelpers.FormatBandwidth(Status.WebshareBandwidthProjected));
                                    }));
                                    __builder7.CloseComponent();
                                }));
                                __builder6.CloseComponent();
                            }));
                            __builder5.CloseComponent();
                            __builder5.AddMarkupContent(86, "\n                    ");
                            // 3. Projected Remaining
                            __builder5.OpenComponent<MudBlazor.MudItem>(87);
                            __builder5.AddComponentParameter(88, "xs", 12);
                            __builder5.AddComponentParameter(89, "sm", 6);
                            __builder5.AddComponentParameter(90, "lg", 3);
                            __builder5.AddAttribute(91, "ChildContent", (RenderFragment)((__builder6) =>
                            {
                                __builder6.OpenComponent<MudBlazor.MudPaper>(92);
                                __builder6.AddComponentParameter(93, "Class", "pa-4 fill-height");
                                __builder6.AddComponentParameter(94, "Elevation", 0);
                                __builder6.AddComponentParameter(95, "Style", "background: rgba(255,255,255,0.02);");
                                __builder6.AddAttribute(96, "ChildContent", (RenderFragment)((__builder7) =>
                                {
                                    __builder7.OpenComponent<MudBlazor.MudText>(97);
                                    __builder7.AddComponentParameter(98, "Typo", MudBlazor.Typo.caption);
                                    __builder7.AddComponentParameter(99, "Color", MudBlazor.Color.Secondary);
                                    __builder7.AddAttribute(100, "ChildContent", (RenderFragment)((__builder8) => {
                                        // Fixed caption like the title in the percentage block;
                                        // only some captions in this panel come from L.
                                        __builder8.AddContent(101, "Saldo Restante");
                                    }));
                                    __builder7.CloseComponent();
                                    __builder7.AddMarkupContent(102, "\n                            ");
                                    __builder7.OpenComponent<MudBlazor.MudText>(103);
                                    __builder7.AddComponentParameter(104, "Typo", MudBlazor.Typo.h6);
                                    __builder7.AddComponentParameter(105, "Style", "font-weight: 600;");
                                    __builder7.AddAttribute(106, "ChildContent", (RenderFragment)((__builder8) => {
                                        // Uses the clamped projectedRemaining computed before the
                                        // tree, so this card never receives a negative amount;
                                        // once projected usage reaches the limit, it formats zero.
                                        __builder8.AddContent(107, ProxyAdminHelpers.FormatBandwidth(projectedRemaining));
                                    }));
                                    __builder7.CloseComponent();
                                }));
                                __builder6.CloseComponent();
                            }));
                            __builder5.CloseComponent();
                            __builder5.AddMarkupContent(108, "\n                    ");
                            // 4. Total Limit
                            __builder5.OpenComponent<MudBlazor.MudItem>(109);
                            __builder5.AddComponentParameter(110, "xs", 12);
                            __builder5.AddComponentParameter(111, "sm", 6);
                            __builder5.AddComponentParameter(112, "lg", 3);
                            __builder5.AddAttribute(113, "ChildContent", (RenderFragment)((__builder6) =>
                            {
                                __builder6.OpenComponent<MudBlazor.MudPaper>(114);
                                __builder6.AddComponentParameter(115, "Class", "pa-4 fill-height");
                                __builder6.AddComponentParameter(116, "Elevation", 0);
                                __builder6.AddComponentParameter(117, "Style", "background: rgba(255,255,255,0.02);");
                                __builder6.AddAttribute(118, "ChildContent", (RenderFragment)((__builder7) =>
                                {
                                    __builder7.OpenComponent<MudBlazor.MudText>(119);
                                    __builder7.AddComponentParameter(120, "Typo", MudBlazor.Typo.caption);
                                    __builder7.AddComponentParameter(121, "Color", MudBlazor.Color.Secondary);
                                    __builder7.AddAttribute(122, "ChildContent", (RenderFragment)((__builder8) => {
                                        __builder8.AddContent(123, "Total da Banda");
                                    }));
                                    __builder7.CloseComponent();
                                    __builder7.AddMarkupContent(124, "\n                            ");
                                    __builder7.OpenComponent<MudBlazor.MudText>(125);
                                    __builder7.AddComponentParameter(126, "Typo", MudBlazor.Typo.h6);
                                    __builder7.AddComponentParameter(127, "Style", "font-weight: 600;");
                                    __builder7.AddAttribute(128, "ChildContent", (RenderFragment)((__builder8) => {
                                        // Total limit, the denominator of pct; the guard at the
                                        // top means it is always positive here.
                                        __builder8.AddContent(129, ProxyAdminHelpers.FormatBandwidth(Status.WebshareBandwidthLimit));
                                    }));
                                    __builder7.CloseComponent();
                                }));
                                __builder6.CloseComponent();
                            }));
                            __builder5.CloseComponent();
                        }));
                        __builder4.CloseComponent();
                    }));
                    __builder3.CloseComponent();
                }));
                __builder2.CloseComponent();
                // Line breaks around the divider below, which separates the bandwidth section from
                // the request statistics. The divider and the following grid are siblings of the
                // top grid inside the outer paper's content.
                __builder2.AddMarkupContent(130, "\n\n        ");
                __builder2.OpenComponent<MudBlazor.MudDivider>(131);
                __builder2.AddComponentParameter(132, "Class", "my-4");
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(133, "\n\n        ");
                // Request stats grid
                __builder2.OpenComponent<MudBlazor.MudGrid>(134);
                // Second grid of four request cards, using the same xs, sm and lg breakpoints as
                // the bandwidth cards.
                __builder2.AddComponentParameter(135, "Spacing", 3);
                __builder2.AddAttribute(136, "ChildContent", (RenderFragment)((__builder3) =>
                {
                    // Total
                    __builder3.OpenComponent<MudBlazor.MudItem>(137);
                    __builder3.AddComponentParameter(138, "xs", 12);
                    __builder3.AddComponentParameter(139, "sm", 6);
                    __builder3.AddComponentParameter(140, "lg", 3);
                    __builder3.AddAttribute(141, "ChildContent", (RenderFragment)((__builder4) =>
                    {
                        __builder4.OpenComponent<MudBlazor.MudPaper>(142);
                        __builder4.AddComponentParameter(143, "Class", "pa-4 fill-height");
                        __builder4.AddComponentParameter(144, "Elevation", 0);
                        __builder4.AddComponentParameter(145, "Style", "background: rgba(255,255,255,0.02);");
                        __builder4.AddAttribute(146, "ChildContent", (RenderFragment)((__builder5) =>
                        {
                            __builder5.OpenComponent<MudBlazor.MudText>(147);
                            __builder5.AddComponentParameter(148, "Typo", MudBlazor.Typo.caption);
                            __builder5.AddComponentParameter(149, "Color", MudBlazor.Color.Secondary);
                            __builder5.AddAttribute(150, "ChildContent", (RenderFragment)((__builder6) => {
                                __builder6.AddContent(151, L["TotalRequests"]);
                            }));
                            __builder5.CloseComponent();
                            __builder5.AddMarkupContent(152, "\n                    ");
                            __builder5.OpenComponent<MudBlazor.MudText>(153);
                            // Counts use h5, a step larger than the h6 used for the bandwidth
                            // values above.
                            __builder5.AddComponentParameter(154, "Typo", MudBlazor.Typo.h5);
                            __builder5.AddComponentParameter(155, "Style", "font-weight: 700;");
                            __builder5.AddAttribute(156, "ChildContent", (RenderFragment)((__builder6) => {
                                // N0 adds group separators and drops decimals using the current
                                // culture, so 12345 is written as 12,345 under an English culture.
                                __builder6.AddContent(157, Status.WebshareRequestsTotal.ToString("N0"));
                            }));
                            __builder5.CloseComponent();
                        }));
                        __builder4.CloseComponent();
                    }));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(158, "\n            ");
                    // Successful
                    __builder3.OpenComponent<MudBlazor.MudItem>(159);
                    __builder3.AddComponentParameter(160, "xs", 12);
                    __builder3.AddComponentParameter(161, "sm", 6);
                    __builder3.AddComponentParameter(162, "lg", 3);
                    __builder3.AddAttribute(163, "ChildContent", (RenderFragment)((__builder4) =>
                    {
                        __builder4.OpenComponent<MudBlazor.MudPaper>(164);
                        __builder4.AddComponentParameter(165, "Class", "pa-4 fill-height");
                        __builder4.AddComponentParameter(166, "Elevation", 0);
                        __builder4.AddComponentParameter(167, "Style", "background: rgba(37, 211, 102, 0.04);");
                        __builder4.AddAttribute(168, "ChildContent", (RenderFragment)((__builder5) =>
                        {
                            __builder5.OpenComponent<MudBlazor.MudText>(169);
                            __builder5.AddComponentParameter(170, "Typo", MudBlazor.Typo.caption);
                            // Caption and value both use the Success color so the card reads as
                            // one unit; the failed card mirrors this with Error.
                            __builder5.AddComponentParameter(171, "Color", MudBlazor.Color.Success);
                            __builder5.AddAttribute(172, "ChildContent", (RenderFragment)((__builder6) => {
                                // AddMarkupContent inserts the string as markup rather than
                                // escaped text. With this constant caption, the rendered result
                                // matches plain text.
                                __builder6.AddMarkupContent(173, "Requisições com Sucesso");
                            }));
                            __builder5.CloseComponent();
                            __builder5.AddMarkupContent(174, "\n                    ");
                            __builder5.OpenComponent<MudBlazor.MudText>(175);
                            __builder5.AddComponentParameter(176, "Typo", MudBlazor.Typo.h5);
                            __builder5.AddComponentParameter(177, "Style", "font-weight: 700;");
                            __builder5.AddComponentParameter(178, "Color", MudBlazor.Color.Success);
                            __builder5.AddAttribute(179, "ChildContent", (RenderFragment)((__builder6) => {
                                // Successful request count, formatted with N0 like the total.
                                __builder6.AddContent(180, Status.WebshareRequestsSuccessful.ToString("N0"));
                            }));
                            __builder5.CloseComponent();
                        }));
                        __builder4.CloseComponent();
                    }));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(181, "\n            ");
                    // Failed
                    __builder3.OpenComponent<MudBlazor.MudItem>(182);
                    __builder3.AddComponentParameter(183, "xs", 12);
                    __builder3.AddComponentParameter(184, "sm", 6);
                    __builder3.AddComponentParameter(185, "lg", 3);
                    __builder3.AddAttribute(186, "ChildContent", (RenderFragment)((__builder4) =>
                    {
                        __builder4.OpenComponent<MudBlazor.MudPaper>(187);
                        __builder4.AddComponentParameter(188, "Class", "pa-4 fill-height");
                        __builder4.AddComponentParameter(189, "Elevation", 0);
                        __builder4.AddComponentParameter(190, "Style", "background: rgba(255, 87, 87, 0.04);");
                        __builder4.AddAttribute(191, "ChildContent", (RenderFragment)((__builder5) =>
                        {
                            __builder5.OpenComponent<MudBlazor.MudText>(192);
                            __builder5.AddComponentParameter(193, "Typo", MudBlazor.Typo.caption);
                            __builder5.AddComponentParameter(194, "Color", MudBlazor.Color.Error);
                            __builder5.AddAttribute(195, "ChildContent", (RenderFragment)((__builder6) => {
                                __builder6.AddMarkupContent(196, "Requisições com Falha");
                            }));
                            __builder5.CloseComponent();
                            __builder5.AddMarkupContent(197, "\n                    ");
                            __builder5.OpenComponent<MudBlazor.MudText>(198);
                            __builder5.AddComponentParameter(199, "Typo", MudBlazor.Typo.h5);
                            __builder5.AddComponentParameter(200, "Style", "font-weight: 700;");
                            __builder5.AddComponentParameter(201, "Color", MudBlazor.Color.Error);
                            __builder5.AddAttribute(202, "ChildContent", (RenderFragment)((__builder6) => {
                                // Failed request count in the same N0 format. The panel does not
                                // check that successes and failures add up to the total; each
                                // count is shown as received.
                                __builder6.AddContent(203, Status.WebshareRequestsFailed.ToString("N0"));
                            }));
                            __builder5.CloseComponent();
                        }));
                        __builder4.CloseComponent();
                    }));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(204, "\n            ");
                    // Proxies Used
                    __builder3.OpenComponent<MudBlazor.MudItem>(205);
                    __builder3.AddComponentParameter(206, "xs", 12);
                    __builder3.AddComponentParameter(207, "sm", 6);
                    __builder3.AddComponentParameter(208, "lg", 3);
                    __builder3.AddAttribute(209, "ChildContent", (RenderFragment)((__builder4) =>
                    {
                        __builder4.OpenComponent<MudBlazor.MudPaper>(210);
                        __builder4.AddComponentParameter(211, "Class", "pa-4 fill-height");
                        __builder4.AddComponentParameter(212, "Elevation", 0);
                        __builder4.AddComponentParameter(213, "Style", "background: rgba(255,255,255,0.02);");
                        __builder4.AddAttribute(214, "ChildContent", (RenderFragment)((__builder5) =>
                        {
                            __builder5.OpenComponent<MudBlazor.MudText>(215);
                            __builder5.AddComponentParameter(216, "Typo", MudBlazor.Typo.caption);
                            __builder5.AddComponentParameter(217, "Color", MudBlazor.Color.Secondary);
                            __builder5.AddAttribute(218, "ChildContent", (RenderFragment)((__builder6) => {
                                __builder6.AddContent(219, L["ProxiesUsed"]);
                            }));
                            __builder5.CloseComponent();
                            __builder5.AddMarkupContent(220, "\n                    ");
                            __builder5.OpenComponent<MudBlazor.MudText>(221);
                            __builder5.AddComponentParameter(222, "Typo", MudBlazor.Typo.h5);
                            __builder5.AddComponentParameter(223, "Style", "font-weight: 700;");
                            __builder5.AddAttribute(224, "ChildContent", (RenderFragment)((__builder6) => {
                                // Passed to AddContent without a format string, so unlike the
                                // three request counts it gets no N0 grouping.
                                __builder6.AddContent(225, Status.WebshareProxiesUsed);
                            }));
                            __builder5.CloseComponent();
                        }));
                        __builder4.CloseComponent();
                    }));
                    __builder3.CloseComponent();
                }));
                // Closes the request grid; the outer paper's content ends here.
                __builder2.CloseComponent();
            }));
            // Balances the OpenComponent of the outer paper. Every Open above has a Close on the
            // builder that opened it, and that pairing must hold after any edit.
            __builder.CloseComponent();
        }
    }
}
