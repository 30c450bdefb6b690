/*
 * Renders a read-only view of proxy errors from values a parent passes in. When Status holds
 * failure reasons, a paper with a sortable table of reasons and their counts comes first. A second
 * paper, rendered on every pass, holds a sortable table of the activity rows from Activity that
 * carry an error reason. The component keeps no state of its own, so each render rebuilds both
 * tables from the current parameter values, and a parent that re-renders with new Status or
 * Activity objects refreshes the view. ToUserTime converts each row's timestamp before it is
 * formatted, and L localizes only the timestamp column header.
 */
namespace SendMessageManagerFrontend.Components.ProxyAdmin;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using MudBlazor;

using SendMessageManagerFrontend.Resources;
using SendMessageManagerFrontend.Services;

using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Builds its markup directly in BuildRenderTree and declares no lifecycle overrides or event
/// handlers, so what it shows depends only on the four parameters below.
/// </summary>
public class ErrorLogsPanel : ComponentBase
{
#pragma warning disable CS8618  // non-nullable field must contain a value
#pragma warning disable CA1051  // do not declare visible instance fields
    /// <summary>
    /// Source of the summary table. [EditorRequired] only makes the Razor compiler warn a parent
    /// that omits it, so the value can still arrive null; the null-conditional guard in
    /// BuildRenderTree then skips the whole summary paper.
    /// </summary>
    [Parameter]
    [EditorRequired]
    public ProxyAdminStatusDto Status { get; set; }

    /// <summary>
    /// Source of the log table. A null Activity or a null Results list falls back to an empty list,
    /// so the log paper and its table still render.
    /// </summary>
    [Parameter]
    [EditorRequired]
    public WebshareActivityListDto Activity { get; set; }

    /// <summary>
    /// Looked up on every render, and used only for the timestamp column header; every other label
    /// in both tables is fixed text.
    /// </summary>
    [Parameter]
    [EditorRequired]
    public IStringLocalizer<Strings> L { get; set; }

    /// <summary>
    /// Applied to each log row's Timestamp just before formatting. The component does no conversion
    /// of its own, so the parent's delegate alone decides which clock the displayed times follow.
    /// </summary>
    [Parameter]
    [EditorRequired]
    public Func<DateTime, DateTime> ToUserTime { get; set; }

    /// <summary>
    /// Each sequence number marks a fixed source position and the numbers only increase, which lets
    /// Blazor's diff match frames across renders. The log paper always starts at 47, even when the
    /// summary block is skipped, so hiding or showing the summary does not renumber the log table
    /// and force it to rebuild.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // ===== 1. RESUMO DE ERROS =====
        if (Status?.WebshareErrorReasons?.Any() == true)
        {
            builder.OpenComponent<MudPaper>(0);
            builder.AddComponentParameter(1, "Class", "pa-4 mb-4 mt-4");
            builder.AddComponentParameter(2, "Elevation", 1);
            builder.AddAttribute(3, "ChildContent", (RenderFragment)(__builder2 =>
            {
                __builder2.OpenComponent<MudText>(4);
                __builder2.AddComponentParameter(5, "Typo", Typo.h6);
                __builder2.AddComponentParameter(6, "Class", "mb-4");
                __builder2.AddComponentParameter(7, "Style", "font-weight: 600;");
                __builder2.AddAttribute(8, "ChildContent", (RenderFragment)(__builder3 =>
                {
                    __builder3.AddContent(9, "Resumo de Motivos de Falha (Ciclo de Faturamento)");
                }));
                __builder2.CloseComponent();

                __builder2.AddMarkupContent(10, "\n        ");
                // Builds the summary table over the reason list, which the guard above proves
                // non-null and non-empty at this point. A header fragment with two sortable
                // columns and a row template that receives each WebshareErrorReasonDto as context
                // follow the list.
                __Blazor.SendMessageManagerFrontend.Components.ProxyAdmin.ErrorLogsPanel.TypeInference.CreateMudTable_0<SendMessageManagerFrontend.Services.WebshareErrorReasonDto>(__builder2, 11, 12, Status.WebshareErrorReasons, 13, true, 14, 0, 15, true, 16, (RenderFragment)((__builder3) =>
                {
                    __builder3.OpenComponent<MudTh>(17);
                    __builder3.AddAttribute(18, "ChildContent", (RenderFragment)((__builder4) =>
                    {
                        // The sort label orders rows by the key this selector returns, here the
                        // reason text.
                        __Blazor.SendMessageManagerFrontend.Components.ProxyAdmin.ErrorLogsPanel.TypeInference.CreateMudTableSortLabel_1<SendMessageManagerFrontend.Services.WebshareErrorReasonDto>(__builder4, 19, 20, (SendMessageManagerFrontend.Services.WebshareErrorReasonDto x) => x.Reason, 21, (RenderFragment)((__builder5) =>
                        {
                            __builder5.AddContent(22, "Motivo");
                        }));
                    }));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(23, "\n                ");

                    __builder3.OpenComponent<MudTh>(24);
                    __builder3.AddAttribute(25, "ChildContent", (RenderFragment)((__builder4) =>
                    {
                        // Sorting on Count compares the numeric value rather than its formatted
                        // text, so a count of 9 sorts below a count of 10.
                        __Blazor.SendMessageManagerFrontend.Components.ProxyAdmin.ErrorLogsPanel.TypeInference.CreateMudTableSortLabel_2<SendMessageManagerFrontend.Services.WebshareErrorReasonDto>(__builder4, 26, 27, (SendMessageManagerFrontend.Services.WebshareErrorReasonDto x) => x.Count, 28, (RenderFragment)((__builder5) =>
                        {
                            __builder5.AddMarkupContent(29, "Ocorrências");
                        }));
                    }));
                    __builder3.CloseComponent();
                }), 30, (RenderFragment<SendMessageManagerFrontend.Services.WebshareErrorReasonDto>)((context) => (__builder3) =>
                {
                    __builder3.OpenComponent<MudTd>(31);
                    __builder3.AddAttribute(32, "ChildContent", (RenderFragment)((__builder4) =>
                    {
                        // Each reason is shown as a small error-coloured chip in the text variant.
                        // The log table uses the chip's default variant, so the two tables look
                        // slightly different.
                        __builder4.OpenComponent<MudChip<string>>(33);
                        __builder4.AddComponentParameter(34, "Color", Color.Error);
                        __builder4.AddComponentParameter(35, "Variant", Variant.Text);
                        __builder4.AddComponentParameter(36, "Size", Size.Small);
                        __builder4.AddAttribute(37, "ChildContent", (RenderFragment)((__builder5) =>
                        {
                            __builder5.AddContent(38, context.Reason);
                        }));
                        __builder4.CloseComponent();
                    }));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(39, "\n                ");

                    __builder3.OpenComponent<MudTd>(40);
                    __builder3.AddAttribute(41, "ChildContent", (RenderFragment)((__builder4) =>
                    {
                        __builder4.OpenComponent<MudText>(42);
                        __builder4.AddComponentParameter(43, "Typo", Typo.body2);
                        __builder4.AddComponentParameter(44, "Style", "font-weight: 700;");
                        __builder4.AddAttribute(45, "ChildContent", (RenderFragment)((__builder5) =>
                        {
                            // N0 inserts the current culture's group separator and drops decimals;
                            // 12345 renders as "12,345" under an English culture and "12.345"
                            // under a Portuguese one.
                            __builder5.AddContent(46, context.Count.ToString("N0"));
                        }));
                        __builder4.CloseComponent();
                    }));
                    __builder3.CloseComponent();
                }));
            }));
            builder.CloseComponent();
        }

        // ===== 2. TABELA DE LOGS DE ERROS =====
        builder.OpenComponent<MudPaper>(47);
        builder.AddComponentParameter(48, "Class", "pa-4 mb-4 mt-4");
        builder.AddComponentParameter(49, "Elevation", 1);
        builder.AddAttribute(50, "ChildContent", (RenderFragment)(__builder2 =>
        {
            __builder2.OpenComponent<MudText>(51);
            __builder2.AddComponentParameter(52, "Typo", Typo.h6);
            __builder2.AddComponentParameter(53, "Class", "mb-4");
            __builder2.AddComponentParameter(54, "Style", "font-weight: 600;");
            __builder2.AddAttribute(55, "ChildContent", (RenderFragment)(__builder3 =>
            {
                __builder3.AddMarkupContent(56, "Logs de Erros Recentes (Últimas Amostras)");
            }));
            __builder2.CloseComponent();

            __builder2.AddMarkupContent(57, "\n\n    ");
            // The filter keeps only rows whose ErrorReason is neither null nor empty; a
            // whitespace-only reason still passes. Where is lazy, so the table applies it to the
            // current Results each time it enumerates them.
            __Blazor.SendMessageManagerFrontend.Components.ProxyAdmin.ErrorLogsPanel.TypeInference.CreateMudTable_3<SendMessageManagerFrontend.Services.WebshareActivityDto>(__builder2, 58, 59,
                Activity?.Results?.Where(r => !string.IsNullOrEmpty(r.ErrorReason)) ?? new List<SendMessageManagerFrontend.Services.WebshareActivityDto>(), 60, true, 61, 0, 62, true, 63, (RenderFragment)((__builder3) =>
                {
                    __builder3.OpenComponent<MudTh>(64);
                    __builder3.AddAttribute(65, "ChildContent", (RenderFragment)((__builder4) =>
                    {
                        __Blazor.SendMessageManagerFrontend.Components.ProxyAdmin.ErrorLogsPanel.TypeInference.CreateMudTableSortLabel_4<SendMessageManagerFrontend.Services.WebshareActivityDto>(__builder4, 66, 67, (SendMessageManagerFrontend.Services.WebshareActivityDto x) => x.Timestamp, 68, (RenderFragment)((__builder5) =>
                        {
                            // The only header read from the localizer; if the "Timestamp" key has
                            // no resource entry, IStringLocalizer returns the key itself.
                            __builder5.AddContent(69, L["Timestamp"]);
                        }));
                    }));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(70, "\n            ");

                    __builder3.OpenComponent<MudTh>(71);
                    __builder3.AddAttribute(72, "ChildContent", (RenderFragment)((__builder4) =>
                    {
                        // The coalesce gives the sort a non-null string key. Rows reaching the
                        // table already have a non-empty reason because of the filter above.
                        __Blazor.SendMessageManagerFrontend.Components.ProxyAdmin.ErrorLogsPanel.TypeInference.CreateMudTableSortLabel_5<SendMessageManagerFrontend.Services.WebshareActivityDto>(__builder4, 73, 74, (SendMessageManagerFrontend.Services.WebshareActivityDto x) => x.ErrorReason ?? string.Empty, 75, (RenderFragment)((__builder5) =>
                        {
                            __builder5.AddContent(76, "Motivo do Erro");
                        }));
                    }));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(77, "\n            ");

                    __builder3.OpenComponent<MudTh>(78);
                    __builder3.AddAttribute(79, "ChildContent", (RenderFragment)((__builder4) =>
                    {
                        __Blazor.SendMessageManagerFrontend.Components.ProxyAdmin.ErrorLogsPanel.TypeInference.CreateMudTableSortLabel_6<SendMessageManagerFrontend.Services.WebshareActivityDto>(__builder4, 80, 81, (SendMessageManagerFrontend.Services.WebshareActivityDto x) => x.Hostname, 82, (RenderFragment)((__builder5) =>
                        {
                            __builder5.AddContent(83, "Hostname");
                        }));
                    }));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(84, "\n            ");

                    __builder3.OpenComponent<MudTh>(85);
                    __builder3.AddAttribute(86, "ChildContent", (RenderFragment)((__builder4) =>
                    {
                        __Blazor.SendMessageManagerFrontend.Components.ProxyAdmin.ErrorLogsPanel.TypeInference.CreateMudTableSortLabel_7<SendMessageManagerFrontend.Services.WebshareActivityDto>(__builder4, 87, 88, (SendMessageManagerFrontend.Services.WebshareActivityDto x) => x.ProxyAddress, 89, (RenderFragment)((__builder5) =>
                        {
                            __builder5.AddContent(90, "Proxy");
                        }));
                    }));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(91, "\n            ");

                    __builder3.OpenComponent<MudTh>(92);
                    __builder3.AddAttribute(93, "ChildContent", (RenderFragment)((__builder4) =>
                    {
                        __Blazor.SendMessageManagerFrontend.Components.ProxyAdmin.ErrorLogsPanel.TypeInference.CreateMudTableSortLabel_8<SendMessageManagerFrontend.Services.WebshareActivityDto>(__builder4, 94, 95, (SendMessageManagerFrontend.Services.WebshareActivityDto x) => x.Port, 96, (RenderFragment)((__builder5) =>
                        {
                            __builder5.AddContent(97, "Porta");
                        }));
                    }));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(98, "\n            ");

                    __builder3.OpenComponent<MudTh>(99);
                    __builder3.AddAttribute(100, "ChildContent", (RenderFragment)((__builder4) =>
                    {
                        __Blazor.SendMessageManagerFrontend.Components.ProxyAdmin.ErrorLogsPanel.TypeInference.CreateMudTableSortLabel_9<SendMessageManagerFrontend.Services.WebshareActivityDto>(__builder4, 101, 102, (SendMessageManagerFrontend.Services.WebshareActivityDto x) => x.Protocol, 103, (RenderFragment)((__builder5) =>
                        {
                            __builder5.AddContent(104, "Protocolo");
                        }));
                    }));
                    __builder3.CloseComponent();
                }), 105, (RenderFragment<SendMessageManagerFrontend.Services.WebshareActivityDto>)((context) => (__builder3) =>
                {
                    // Row template: context is the current filtered WebshareActivityDto, and each
                    // of the six cells below lines up with one header above in the same order.
                    __builder3.OpenComponent<MudTd>(106);
                    __builder3.AddAttribute(107, "ChildContent", (RenderFragment)((__builder4) =>
                    {
                        // The converted time is formatted day-first on a 24-hour clock. In a
                        // custom .NET format the "/" and ":" characters take the current culture's
                        // date and time separators, so the separators can vary by culture.
                        __builder4.AddContent(108, ToUserTime(context.Timestamp).ToString("dd/MM/yyyy HH:mm:ss"));
                    }));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(109, "\n            ");

                    __builder3.OpenComponent<MudTd>(110);
                    __builder3.AddAttribute(111, "ChildContent", (RenderFragment)((__builder4) =>
                    {
                        // Every reason here is by definition an error, so each one is drawn as a
                        // small error-coloured chip.
                        __builder4.OpenComponent<MudChip<string>>(112);
                        __builder4.AddComponentParameter(113, "Color", Color.Error);
                        __builder4.AddComponentParameter(114, "Size", Size.Small);
                        __builder4.AddAttribute(115, "ChildContent", (RenderFragment)((__builder5) =>
                        {
                            __builder5.AddContent(116, context.ErrorReason);
                        }));
                        __builder4.CloseComponent();
                    }));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(117, "\n            ");

                    __builder3.OpenComponent<MudTd>(118);
                    __builder3.AddAttribute(119, "ChildContent", (RenderFragment)((__builder4) =>
                    {
                        __builder4.AddContent(120, context.Hostname);
                    }));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(121, "\n            ");

                    __builder3.OpenComponent<MudTd>(122);
                    __builder3.AddAttribute(123, "ChildContent", (RenderFragment)((__builder4) =>
                    {
                        __builder4.AddContent(124, context.ProxyAddress);
                    }));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(125, "\n            ");

                    __builder3.OpenComponent<MudTd>(126);
                    __builder3.AddAttribute(127, "ChildContent", (RenderFragment)((__builder4) =>
                    {
                        __builder4.AddContent(128, context.Port);
                    }));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(129, "\n            ");

                    __builder3.OpenComponent<MudTd>(130);
                    __builder3.AddAttribute(131, "ChildContent", (RenderFragment)((__builder4) =>
                    {
                        // Upper-casing with the invariant culture gives the same result under any
                        // UI culture. The call expects Protocol to be non-null; a null value
                        // throws when the row renders.
                        __builder4.AddContent(132, context.Protocol.ToUpperInvariant());
                    }));
                    __builder3.CloseComponent();
                }), 133, (RenderFragment)((__builder3 =>
                {
                    // Extra fragment passed after the row template, holding the fixed message
                    // shown when no rows match. With a null Activity it pairs with the empty
                    // fallback list built above.
                    __builder3.OpenComponent<MudText>(134);
                    __builder3.AddComponentParameter(135, "Typo", Typo.body2);
                    __builder3.AddComponentParameter(136, "Class", "pa-4");
                    __builder3.AddAttribute(137, "ChildContent", (RenderFragment)((__builder4) =>
                    {
                        __builder4.AddMarkupContent(138, "Nenhum erro registrado no período.");
                    }));
                    __builder3.CloseComponent();
                })));
        }));
        builder.CloseComponent();
    }


#pragma warning restore CA1051
#pragma warning restore CS8618
}
