/*
 * Builds a row of proxy-pool statistic cards as a MudBlazor grid, written directly against
 * RenderTreeBuilder. BuildRenderTree places the cards in order: total, active and inactive counts,
 * then a sync-status card, then a full-width data-usage card. The count cards share
 * RenderCountCard and the usage columns share RenderUsageColumn. Each of these two helpers takes a
 * base sequence number and uses a fixed block of offsets above it, so the bases chosen in the
 * callers keep every sequence number in the grid distinct. Null Pool, SyncStatus or Status values
 * are shown as zero, "Never" or a dash rather than failing.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using MudBlazor;
using SendMessageManagerFrontend.Resources;
using SendMessageManagerFrontend.Services;

namespace SendMessageManagerFrontend.Components.ProxyAdmin;

public class ProxyStatsCards : ComponentBase
{
    /// <summary>
    /// EditorRequired only produces a tooling warning and does not stop a null from arriving at
    /// runtime, which is why the rendering code still null-checks Pool, SyncStatus and Status.
    /// </summary>
    [Parameter, EditorRequired] public ProxyPoolDto Pool { get; set; } = null!;
    [Parameter, EditorRequired] public ProxySyncStatusDto SyncStatus { get; set; } = null!;
    [Parameter, EditorRequired] public ProxyAdminStatusDto Status { get; set; } = null!;
    [Parameter, EditorRequired] public IStringLocalizer<Strings> L { get; set; } = null!;
    /// <summary>
    /// Used only to convert the last sync timestamp before it is formatted for display.
    /// </summary>
    [Parameter, EditorRequired] public Func<DateTime, DateTime> ToUserTime { get; set; } = null!;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Nothing renders only when both Pool and SyncStatus are null. If just one of them is
        // missing, the cards still render with their fallbacks, and Status is not part of this
        // check.
        if (Pool == null && SyncStatus == null)
            return;

        builder.OpenComponent<MudGrid>(0);
        builder.AddComponentParameter(1, "Class", "mb-4");
        builder.AddComponentParameter(2, "Spacing", 3);
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(grid =>
        {
            // Base 4 makes this card use sequence numbers 4 to 24. The 25 that follows is the
            // separator, and each later count card starts 22 higher.
            RenderCountCard(grid, 4, "var(--mud-palette-info)", Color.Secondary,
                L["TotalProxies"].Value, Pool?.TotalCount ?? 0, "font-weight: 700;");
            grid.AddMarkupContent(25, "\n        ");

            int activeCount = Pool?.ActiveCount ?? 0;
            int totalCount = Pool?.TotalCount ?? 0;
            // With a total of 100, an active count of 89 is below 90 and shows Error, 95 shows
            // Warning, and 100 shows Success. A total of 0 with 0 active fails both comparisons
            // and shows Success, as does any active count above the total.
            Color activeColor = activeCount < totalCount * 0.9
                ? Color.Error
                : activeCount < totalCount ? Color.Warning : Color.Success;
            RenderCountCard(grid, 26, PaletteVariable(activeColor), activeColor,
                "Ativos", activeCount, "font-weight: 700; color: " + PaletteVariable(activeColor) + ";");
            grid.AddMarkupContent(47, "\n        ");

            int inactiveCount = Pool?.InactiveCount ?? 0;
            // Any inactive proxy at all turns this card red.
            Color inactiveColor = inactiveCount > 0 ? Color.Error : Color.Success;
            RenderCountCard(grid, 48, PaletteVariable(inactiveColor), inactiveColor,
                "Inativos", inactiveCount, "font-weight: 700; color: " + PaletteVariable(inactiveColor) + ";");
            grid.AddMarkupContent(69, "\n        ");

            RenderSyncCard(grid);
            grid.AddMarkupContent(105, "\n        ");

            RenderUsageCard(grid);
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Every color other than Warning and Error, Success included, maps to the success palette
    /// variable.
    /// </summary>
    private static string PaletteVariable(Color color) => color switch
    {
        Color.Warning => "var(--mud-palette-warning)",
        Color.Error => "var(--mud-palette-error)",
        _ => "var(--mud-palette-success)"
    };

    /// <summary>
    /// Uses offsets seq through seq+20, so a caller must leave 21 numbers free after the base. Each
    /// call site passes a fixed base, so the numbers stay the same between renders and Blazor's
    /// diff can match the frames.
    /// </summary>
    private static void RenderCountCard(RenderTreeBuilder builder, int seq, string borderColor,
        Color labelColor, string label, int count, string numberStyle)
    {
        builder.OpenComponent<MudItem>(seq);
        builder.AddComponentParameter(seq + 1, "xs", 12);
        builder.AddComponentParameter(seq + 2, "sm", 6);
        builder.AddComponentParameter(seq + 3, "lg", 3);
        builder.AddAttribute(seq + 4, "ChildContent", (RenderFragment)(item =>
        {
            item.OpenComponent<MudPaper>(seq + 5);
            item.AddComponentParameter(seq + 6, "Class", "pa-4 fill-height");
            item.AddComponentParameter(seq + 7, "Elevation", 2);
            item.AddComponentParameter(seq + 8, "Style", "border-left: 6px solid " + borderColor + ";");
            item.AddAttribute(seq + 9, "ChildContent", (RenderFragment)(paper =>
            {
                paper.OpenComponent<MudText>(seq + 10);
                paper.AddComponentParameter(seq + 11, "Typo", Typo.caption);
                paper.AddComponentParameter(seq + 12, "Color", labelColor);
                // The label and count are captured by the nested lambdas and read when each
                // fragment runs.
                paper.AddAttribute(seq + 13, "ChildContent", (RenderFragment)(text => text.AddContent(seq + 14, label)));
                paper.CloseComponent();
                paper.AddMarkupContent(seq + 15, "\n                ");
                paper.OpenComponent<MudText>(seq + 16);
                paper.AddComponentParameter(seq + 17, "Typo", Typo.h4);
                paper.AddComponentParameter(seq + 18, "Style", numberStyle);
                paper.AddAttribute(seq + 19, "ChildContent", (RenderFragment)(text => text.AddContent(seq + 20, count)));
                paper.CloseComponent();
            }));
            item.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Sequence numbers 70 to 88 continue directly after the third count card's block.
    /// </summary>
    private void RenderSyncCard(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudItem>(70);
        builder.AddComponentParameter(71, "xs", 12);
        builder.AddComponentParameter(72, "sm", 6);
        builder.AddComponentParameter(73, "lg", 3);
        builder.AddAttribute(74, "ChildContent", (RenderFragment)(item =>
        {
            item.OpenComponent<MudPaper>(75);
            item.AddComponentParameter(76, "Class", "pa-4 fill-height");
            item.AddComponentParameter(77, "Elevation", 2);
            item.AddComponentParameter(78, "Style", "border-left: 6px solid var(--mud-palette-warning);");
            item.AddAttribute(79, "ChildContent", (RenderFragment)(paper =>
            {
                paper.OpenComponent<MudText>(80);
                paper.AddComponentParameter(81, "Typo", Typo.caption);
                paper.AddComponentParameter(82, "Color", Color.Secondary);
                paper.AddAttribute(83, "ChildContent", (RenderFragment)(text => text.AddContent(84, L["SyncStatus"].Value)));
                paper.CloseComponent();
                paper.AddMarkupContent(85, "\n                ");
                paper.OpenComponent<MudStack>(86);
                paper.AddComponentParameter(87, "Spacing", 1);
                // The method group becomes the stack's content, and SyncStatus is read when the
                // MudStack renders it.
                paper.AddAttribute(88, "ChildContent", (RenderFragment)RenderSyncDetails);
                paper.CloseComponent();
            }));
            item.CloseComponent();
        }));
        builder.CloseComponent();
    }

    private void RenderSyncDetails(RenderTreeBuilder builder)
    {
        // When SyncStatus is null, the null-conditional yields null, the comparison with true
        // fails, and the "Never" text is shown.
        if (SyncStatus?.LastSyncAt.HasValue == true)
        {
            builder.OpenComponent<MudChip<string>>(89);
            builder.AddComponentParameter(90, "Size", (Size?)Size.Small);
            // A sync record with a timestamp always shows a chip, green "OK" or red "FAIL", taken
            // from LastSyncSuccess.
            builder.AddComponentParameter(91, "Color", (Color?)(SyncStatus.LastSyncSuccess ? Color.Success : Color.Error));
            builder.AddAttribute(92, "ChildContent", (RenderFragment)(chip =>
                chip.AddContent(93, SyncStatus.LastSyncSuccess ? "OK" : "FAIL")));
            builder.CloseComponent();
            builder.AddMarkupContent(94, "\n                        ");
            builder.OpenComponent<MudText>(95);
            builder.AddComponentParameter(96, "Typo", Typo.body2);
            builder.AddComponentParameter(97, "Style", "font-weight: 600;");
            builder.AddAttribute(98, "ChildContent", (RenderFragment)(text =>
                text.AddContent(99, ToUserTime(SyncStatus.LastSyncAt.Value).ToString("dd/MM/yyyy HH:mm:ss"))));
            builder.CloseComponent();
            // Returning here stops the "Never" text from also being rendered below the timestamp.
            return;
        }

        builder.OpenComponent<MudText>(100);
        builder.AddComponentParameter(101, "Typo", Typo.body2);
        builder.AddComponentParameter(102, "Color", Color.Secondary);
        builder.AddAttribute(103, "ChildContent", (RenderFragment)(text => text.AddContent(104, L["Never"].Value)));
        builder.CloseComponent();
    }

    /// <summary>
    /// Only xs is set to 12, so this card always takes a full row, unlike the count and sync cards
    /// that share a row on larger screens.
    /// </summary>
    private void RenderUsageCard(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudItem>(106);
        builder.AddComponentParameter(107, "xs", 12);
        builder.AddAttribute(108, "ChildContent", (RenderFragment)(item =>
        {
            item.OpenComponent<MudPaper>(109);
            item.AddComponentParameter(110, "Class", "pa-4");
            item.AddComponentParameter(111, "Elevation", 2);
            item.AddComponentParameter(112, "Style", "border-left: 6px solid var(--mud-palette-info);");
            item.AddAttribute(113, "ChildContent", (RenderFragment)(paper =>
            {
                paper.OpenComponent<MudText>(114);
                paper.AddComponentParameter(115, "Typo", Typo.caption);
                paper.AddComponentParameter(116, "Color", Color.Secondary);
                paper.AddComponentParameter(117, "Class", "mb-3");
                paper.AddAttribute(118, "ChildContent", (RenderFragment)(text => text.AddContent(119, "Uso de Dados (app)")));
                paper.CloseComponent();
                paper.AddMarkupContent(120, "\n                ");
                paper.OpenComponent<MudGrid>(121);
                paper.AddComponentParameter(122, "Spacing", 3);
                paper.AddAttribute(123, "ChildContent", (RenderFragment)(grid =>
                {
                    // A null Status shows an em dash instead of a bandwidth figure.
                    string bytesToday = Status != null
                        ? ProxyAdminHelpers.FormatBandwidth(Status.TotalBytesSentToday)
                        : "—";
                    // Base 124 uses sequence numbers 124 to 138, and 139 is the separator before
                    // the next column at 140.
                    RenderUsageColumn(grid, 124, Typo.h4, bytesToday, "Hoje");
                    grid.AddMarkupContent(139, "\n                    ");

                    string bytesTotal = Status != null
                        ? ProxyAdminHelpers.FormatBandwidth(Status.TotalBytesSent)
                        : "—";
                    RenderUsageColumn(grid, 140, Typo.h5, bytesTotal, "Total acumulado");
                    grid.AddMarkupContent(155, "\n                    ");

                    // The null-conditional cuts off the whole ToString call when Status is null,
                    // so either both sides show a dash or both show numbers. "N0" adds culture
                    // group separators and drops decimals, so 12345 becomes "12,345" under an
                    // English culture.
                    string messages = (Status?.TotalMessagesToday.ToString("N0") ?? "—")
                        + " / "
                        + (Status?.TotalMessages.ToString("N0") ?? "—");
                    RenderUsageColumn(grid, 156, Typo.h5, messages, "Mensagens hoje / total");
                }));
                paper.CloseComponent();
            }));
            item.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Uses offsets seq through seq+14, which is why the callers' bases are 16 apart (15 numbers
    /// plus one separator). The column fills the width on extra-small screens and takes one third
    /// of the row from md up.
    /// </summary>
    private static void RenderUsageColumn(RenderTreeBuilder builder, int seq, Typo valueTypo, string value, string caption)
    {
        builder.OpenComponent<MudItem>(seq);
        builder.AddComponentParameter(seq + 1, "xs", 12);
        builder.AddComponentParameter(seq + 2, "md", 4);
        builder.AddAttribute(seq + 3, "ChildContent", (RenderFragment)(item =>
        {
            item.OpenComponent<MudText>(seq + 4);
            item.AddComponentParameter(seq + 5, "Typo", valueTypo);
            item.AddComponentParameter(seq + 6, "Style", "font-weight: 700;");
            item.AddAttribute(seq + 7, "ChildContent", (RenderFragment)(text => text.AddContent(seq + 8, value)));
            item.CloseComponent();
            item.AddMarkupContent(seq + 9, "\n                        ");
            item.OpenComponent<MudText>(seq + 10);
            item.AddComponentParameter(seq + 11, "Typo", Typo.body2);
            item.AddComponentParameter(seq + 12, "Color", Color.Secondary);
            item.AddAttribute(seq + 13, "ChildContent", (RenderFragment)(text => text.AddContent(seq + 14, caption)));
            item.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
