#pragma warning disable 1591

namespace SendMessageManagerFrontend.Pages
{
    #line default
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using global::Microsoft.AspNetCore.Components;
#nullable restore
#line 1 "C:\Norratra\Sendmessage\SendMessageManager\SendMessageManagerFrontend\_Imports.razor"
using System.Net.Http;

#line default
#line hidden
#nullable disable
    using global::Microsoft.AspNetCore.Components.Forms;
#nullable restore
#line 2 "C:\Norratra\Sendmessage\SendMessageManager\SendMessageManagerFrontend\_Imports.razor"
using Microsoft.AspNetCore.Components.Forms;

#line default
#line hidden
#nullable disable
    using global::Microsoft.AspNetCore.Components.Routing;
#nullable restore
#line 3 "C:\Norratra\Sendmessage\SendMessageManager\SendMessageManagerFrontend\_Imports.razor"
using Microsoft.AspNetCore.Components.Routing;

#line default
#line hidden
#nullable disable
    using global::Microsoft.AspNetCore.Components.Web;
#nullable restore
#line 4 "C:\Norratra\Sendmessage\SendMessageManager\SendMessageManagerFrontend\_Imports.razor"
using Microsoft.AspNetCore.Components.Web;

#line default
#line hidden
#nullable disable
    using global::Microsoft.AspNetCore.Components.Web.Virtualization;
#nullable restore
#line 5 "C:\Norratra\Sendmessage\SendMessageManager\SendMessageManagerFrontend\_Imports.razor"
using Microsoft.AspNetCore.Components.Web.Virtualization;

#line default
#line hidden
#nullable disable
    using global::Microsoft.AspNetCore.Components.WebAssembly.Http;
#nullable restore
#line 6 "C:\Norratra\Sendmessage\SendMessageManager\SendMessageManagerFrontend\_Imports.razor"
using Microsoft.AspNetCore.Components.WebAssembly.Http;

#line default
#line hidden
#nullable disable
    using global::Microsoft.JSInterop;
#nullable restore
#line 7 "C:\Norratra\Sendmessage\SendMessageManager\SendMessageManagerFrontend\_Imports.razor"
using Microsoft.JSInterop;

#line default
#line hidden
#nullable disable
    using global::MudBlazor;
#nullable restore
#line 8 "C:\Norratra\Sendmessage\SendMessageManager\SendMessageManagerFrontend\_Imports.razor"
using MudBlazor;

#line default
#line hidden
#nullable disable
    using global::SendMessageManagerFrontend;
#nullable restore
#line 9 "C:\Norratra\Sendmessage\SendMessageManager\SendMessageManagerFrontend\_Imports.razor"
using SendMessageManagerFrontend;

#line default
#line hidden
#nullable disable
    using global::SendMessageManagerFrontend.Components;
#nullable restore
#line 10 "C:\Norratra\Sendmessage\SendMessageManager\SendMessageManagerFrontend\_Imports.razor"
using SendMessageManagerFrontend.Components;

#line default
#line hidden
#nullable disable
#nullable restore
#line 1 "C:\Norratra\Sendmessage\SendMessageManager\SendMessageManagerFrontend\Pages\Batches.razor"
using SendMessageManagerFrontend.Services;

#line default
#line hidden
#nullable disable
    [Microsoft.AspNetCore.Authorization.Authorize]
    [Microsoft.AspNetCore.Components.RouteAttribute("/batches")]
    public class Batches : Microsoft.AspNetCore.Components.ComponentBase, System.IDisposable
    {
#nullable restore
#line 2 "C:\Norratra\Sendmessage\SendMessageManager\SendMessageManagerFrontend\Pages\Batches.razor"
  
    private List<BatchDto> _activeBatches = new();
    private List<BatchDto> _allBatches = new();
    private CancellationTokenSource? _refreshCts;

#line default
#line hidden
#nullable disable
        #pragma warning disable 1998
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<global::Microsoft.AspNetCore.Components.Web.PageTitle>(0);
            __builder.AddAttribute(1, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.AddContent(2, "Monitor de Batches - SendMessageManager");
            }
            ));
            __builder.CloseComponent();
            __builder.AddMarkupContent(3, "\n\n");
            __builder.OpenComponent<global::MudBlazor.MudText>(4);
            __builder.AddComponentParameter(5, "Typo", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Typo>(global::MudBlazor.Typo.h4));
            __builder.AddComponentParameter(6, "Class", "mb-4");
            __builder.AddAttribute(7, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.AddContent(8, "Monitor de Batches");
            }
            ));
            __builder.CloseComponent();
            __builder.AddMarkupContent(9, "\n\n");
            __builder.OpenComponent<global::MudBlazor.MudGrid>(10);
            __builder.AddAttribute(11, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.OpenComponent<global::MudBlazor.MudItem>(12);
                __builder2.AddComponentParameter(13, "xs", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(12));
                __builder2.AddAttribute(14, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __Blazor.SendMessageManagerFrontend.Pages.Batches.TypeInference.CreateMudTable_0(__builder3, 15, 16, 
#nullable restore
#line 86 "C:\Norratra\Sendmessage\SendMessageManager\SendMessageManagerFrontend\Pages\Batches.razor"
                    _activeBatches

#line default
#line hidden
#nullable disable
                    , 17, 
#nullable restore
#line 86 "C:\Norratra\Sendmessage\SendMessageManager\SendMessageManagerFrontend\Pages\Batches.razor"
                                          true

#line default
#line hidden
#nullable disable
                    , 18, 
#nullable restore
#line 88 "C:\Norratra\Sendmessage\SendMessageManager\SendMessageManagerFrontend\Pages\Batches.razor"
                                   true

#line default
#line hidden
#nullable disable
                    , 19, 
#nullable restore
#line 89 "C:\Norratra\Sendmessage\SendMessageManager\SendMessageManagerFrontend\Pages\Batches.razor"
               true

#line default
#line hidden
#nullable disable
                    , 20, (__builder4) => {
                        __builder4.OpenComponent<global::MudBlazor.MudTh>(21);
                        __builder4.AddAttribute(22, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            __Blazor.SendMessageManagerFrontend.Pages.Batches.TypeInference.CreateMudTableSortLabel_1<BatchDto>(__builder5, 23, 24, 
#nullable restore
#line 91 "C:\Norratra\Sendmessage\SendMessageManager\SendMessageManagerFrontend\Pages\Batches.razor"
                                              x => x.Id

#line default
#line hidden
#nullable disable
                            , 25, (__builder6) => {
                                __builder6.AddContent(26, "ID");
                            }
                            );
                        }
                        ));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(27, "\n                ");
                        __builder4.OpenComponent<global::MudBlazor.MudTh>(28);
                        __builder4.AddAttribute(29, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            __Blazor.SendMessageManagerFrontend.Pages.Batches.TypeInference.CreateMudTableSortLabel_2<BatchDto>(__builder5, 30, 31, 
#nullable restore
#line 92 "C:\Norratra\Sendmessage\SendMessageManager\SendMessageManagerFrontend\Pages\Batches.razor"
                                              x => x.BehaviorType

#line default
#line hidden
#nullable disable
                            , 32, (__builder6) => {
                                __builder6.AddContent(33, "Tipo");
                            }
                            );
                        }
                        ));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(34, "\n                ");
                        __builder4.OpenComponent<global::MudBlazor.MudTh>(35);
                        __builder4.AddAttribute(36, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            __Blazor.SendMessageManagerFrontend.Pages.Batches.TypeInference.CreateMudTableSortLabel_3<BatchDto>(__builder5, 37, 38, 
#nullable restore
#line 93 "C:\Norratra\Sendmessage\SendMessageManager\SendMessageManagerFrontend\Pages\Batches.razor"
                                              x => x.PercentComplete

#line default
#line hidden
#nullable disable
                            , 39, (__builder6) => {
                                __builder6.AddContent(40, "Progresso");
                            }
                            );
                        }
                        ));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(41, "\n                ");
                        __builder4.OpenComponent<global::MudBlazor.MudTh>(42);
                        __builder4.AddAttribute(43, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            __Blazor.SendMessageManagerFrontend.Pages.Batches.TypeInference.CreateMudTableSortLabel_4<BatchDto>(__builder5, 44, 45, 
#nullable restore
#line 94 "C:\Norratra\Sendmessage\SendMessageManager\SendMessageManagerFrontend\Pages\Batches.razor"
                                              x => x.SentCount

#line default
#line hidden
#nullable disable
                            , 46, (__builder6) => {
                                __builder6.AddContent(47, "Enviadas");
                            }
                            );
                        }
                        ));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(48, "\n                ");
                        __builder4.OpenComponent<global::MudBlazor.MudTh>(49);
                        __builder4.AddAttribute(50, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            __Blazor.SendMessageManagerFrontend.Pages.Batches.TypeInference.CreateMudTableSortLabel_5<BatchDto>(__builder5, 51, 52, 
#nullable restore
#line 95 "C:\Norratra\Sendmessage\SendMessageManager\SendMessageManagerFrontend\Pages\Batches.razor"
                                              x => x.FailedCount

#line default
#line hidden
#nullable disable
                            , 53, (__builder6) => {
                                __builder6.AddContent(54, "Falhas");
                            }
                            );
                        }
                        ));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(55, "\n                ");
                        __builder4.OpenComponent<global::MudBlazor.MudTh>(56);
                        __builder4.AddAttribute(57, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            __Blazor.SendMessageManagerFrontend.Pages.Batches.TypeInference.CreateMudTableSortLabel_6<BatchDto>(__builder5, 58, 59, 
#nullable restore
#line 96 "C:\Norratra\Sendmessage\SendMessageManager\SendMessageManagerFrontend\Pages\Batches.razor"
                                              x => x.Status

#line default
#line hidden
#nullable disable
                            , 60, (__builder6) => {
                                __builder6.AddContent(61, "Status");
                            }
                            );
                        }
                        ));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(62, "\n                ");
                        __builder4.OpenComponent<global::MudBlazor.MudTh>(63);
                        __builder4.AddAttribute(64, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            __Blazor.SendMessageManagerFrontend.Pages.Batches.TypeInference.CreateMudTableSortLabel_7<BatchDto>(__builder5, 65, 66, 
#nullable restore
#line 97 "C:\Norratra\Sendmessage\SendMessageManager\SendMessageManagerFrontend\Pages\Batches.razor"
                                              x => x.NextBatchAt ?? DateTime.MinValue

#line default
#line hidden
#nullable disable
                            , 67, (__builder6) => {
                                __builder6.AddMarkupContent(68, "Próximo Batch");
                            }
                            );
                        }
                        ));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(69, "\n                ");
                        __builder4.OpenComponent<global::MudBlazor.MudTh>(70);
                        __builder4.AddAttribute(71, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            __builder5.AddMarkupContent(72, "Ações");
                        }
                        ));
                        __builder4.CloseComponent();
                    }
                    , 73, (context) => (__builder4) => {
                        __builder4.OpenComponent<global::MudBlazor.MudTd>(74);
                        __builder4.AddComponentParameter(75, "DataLabel", "ID");
                        __builder4.AddAttribute(76, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            __builder5.OpenComponent<global::MudBlazor.MudText>(77);
                            __builder5.AddComponentParameter(78, "Typo", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Typo>(global::MudBlazor.Typo.body2));
                            __builder5.AddAttribute(79, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                __builder6.AddContent(80, 
#nullable restore
#line 103 "C:\Norratra\Sendmessage\SendMessageManager\SendMessageManagerFrontend\Pages\Batches.razor"
             context.Id.ToString().Substring(0, 8)

#line default
#line hidden
#nullable disable
                                );
                                __builder6.AddContent(81, "...");
                            }
                            ));
                            __builder5.CloseComponent();
                        }
                        ));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(82, "\n                ");
                        __builder4.OpenComponent<global::MudBlazor.MudTd>(83);
                        __builder4.AddComponentParameter(84, "DataLabel", "Tipo");
                        __builder4.AddAttribute(85, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            __builder5.AddContent(86, 
#nullable restore
#line 106 "C:\Norratra\Sendmessage\SendMessageManager\SendMessageManagerFrontend\Pages\Batches.razor"
             GetBehaviorLabel(context.BehaviorType)

#line default
#line hidden
#nullable disable
                            );
                        }
                        ));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(87, "\n                ");
                        __builder4.OpenComponent<global::MudBlazor.MudTd>(88);
                        __builder4.AddComponentParameter(89, "DataLabel", "Progresso");
                        __builder4.AddAttribute(90, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            __builder5.OpenComponent<global::MudBlazor.MudProgressLinear>(91);
                            __builder5.AddComponentParameter(92, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Double>(
#nullable restore
#line 110 "C:\Norratra\Sendmessage\SendMessageManager\SendMessageManagerFrontend\Pages\Batches.razor"
                              context.PercentComplete

#line default
#line hidden
#nullable disable
                            ));
                            __builder5.AddComponentParameter(93, "Color", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Color>(global::MudBlazor.Color.Primary));
                            __builder5.AddComponentParameter(94, "Class", "my-1");
                            __builder5.CloseComponent();
                            __builder5.AddMarkupContent(95, "\n                    ");
                            __builder5.OpenComponent<global::MudBlazor.MudText>(96);
                            __builder5.AddComponentParameter(97, "Typo", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Typo>(global::MudBlazor.Typo.caption));
                            __builder5.AddAttribute(98, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                __builder6.AddContent(99, 
#nullable restore
#line 112 "C:\Norratra\Sendmessage\SendMessageManager\SendMessageManagerFrontend\Pages\Batches.razor"
                   context.ProcessedCount

#line default
#line hidden
#nullable disable
                                );
                                __builder6.AddContent(100, " / ");
                                __builder6.AddContent(101, 
#nullable restore
#line 112 "C:\Norratra\Sendmessage\SendMessageManager\SendMessageManagerFrontend\Pages\Batches.razor"
                                               context.TotalRecipients

#line default
#line hidden
#nullable disable
                                );
                                __builder6.AddContent(102, " (");
                                __builder6.AddContent(103, 
#nullable restore
#line 112 "C:\Norratra\Sendmessage\SendMessageManager\SendMessageManagerFrontend\Pages\Batches.razor"
                                                                             context.PercentComplete.ToString("F1")

#line default
#line hidden
#nullable disable
                                );
                                __builder6.AddContent(104, "%)");
                            }
                            ));
                            __builder5.CloseComponent();
                        }
                        ));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(105, "\n                ");
                        __builder4.OpenComponent<global::MudBlazor.MudTd>(106);
                        __builder4.AddComponentParameter(107, "DataLabel", "Enviadas");
                        __builder4.AddAttribute(108, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            __builder5.OpenComponent<global::MudBlazor.MudChip<System.String>>(109);
                            __builder5.AddComponentParameter(110, "Color", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<global::MudBlazor.Color>>(global::MudBlazor.Color.Success));
                            __builder5.AddComponentParameter(111, "Size", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<global::MudBlazor.Size>>(global::MudBlazor.Size.Small));
                            __builder5.AddAttribute(112, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                __builder6.AddContent(113, 
#nullable restore
#line 119 "C:\Norratra\Sendmessage\SendMessageManager\SendMessageManagerFrontend\Pages\Batches.razor"
              context.SentCount

#line default
#line hidden
#nullable disable
                                );
                            }
                            ));
                            __builder5.CloseComponent();
                        }
                        ));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(114, "\n                ");
                        __builder4.OpenComponent<global::MudBlazor.MudTd>(115);
                        __builder4.AddComponentParameter(116, "DataLabel", "Falhas");
                        __builder4.AddAttribute(117, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
#nullable restore
#line 122 "C:\Norratra\Sendmessage\SendMessageManager\SendMessageManagerFrontend\Pages\Batches.razor"
                         if (context.FailedCount > 0)
                        {

#line default
#line hidden
#nullable disable
                            __builder5.OpenComponent<global::MudBlazor.MudChip<System.String>>(118);
                            __builder5.AddComponentParameter(119, "Color", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<global::MudBlazor.Color>>(global::MudBlazor.Color.Error));
                            __builder5.AddComponentParameter(120, "Size", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<global::MudBlazor.Size>>(global::MudBlazor.Size.Small));
                            __builder5.AddAttribute(121, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                __builder6.AddContent(122, 
#nullable restore
#line 125 "C:\Norratra\Sendmessage\SendMessageManager\SendMessageManagerFrontend\Pages\Batches.razor"
                              context.FailedCount

#line default
#line hidden
#nullable disable
                                );
                            }
                            ));
                            __builder5.CloseComponent();
#nullable restore
#line 126 "C:\Norratra\Sendmessage\SendMessageManager\SendMessageManagerFrontend\Pages\Batches.razor"
                        }
                        else
                        {

#line default
#line hidden
#nullable disable
                            __builder5.OpenComponent<global::MudBlazor.MudText>(123);
                            __builder5.AddComponentParameter(124, "Typo", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Typo>(global::MudBlazor.Typo.body2));
                            __builder5.AddComponentParameter(125, "Color", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Color>(global::MudBlazor.Color.Default));
                            __builder5.AddAttribute(126, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                __builder6.AddContent(127, "0");
                            }
                            ));
                            __builder5.CloseComponent();
#nullable restore
#line 129 "C:\Norratra\Sendmessage\SendMessageManager\SendMessageManagerFrontend\Pages\Batches.razor"
                        }

#line default
#line hidden
#nullable disable
                        }
                        ));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(128, "\n                ");
                        __builder4.OpenComponent<global::MudBlazor.MudTd>(129);
                        __builder4.AddComponentParameter(130, "DataLabel", "Status");
                        __builder4.AddAttribute(131, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            __builder5.OpenComponent<global::MudBlazor.MudChip<System.String>>(132);
                            __builder5.AddComponentParameter(133, "Color", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<global::MudBlazor.Color>>(
#nullable restore
#line 136 "C:\Norratra\Sendmessage\SendMessageManager\SendMessageManagerFrontend\Pages\Batches.razor"
                                 GetStatusColor(context.Status)

#line default
#line hidden
#nullable disable
                            ));
                            __builder5.AddComponentParameter(134, "Size", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<global::MudBlazor.Size>>(global::MudBlazor.Size.Small));
                            __builder5.AddAttribute(135, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                __builder6.AddContent(136, 
#nullable restore
#line 138 "C:\Norratra\Sendmessage\SendMessageManager\SendMessageManagerFrontend\Pages\Batches.razor"
              context.Status

#line default
#line hidden
#nullable disable
                                );
                            }
                            ));
                            __builder5.CloseComponent();
                        }
                        ));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(137, "\n                ");
                        __builder4.OpenComponent<global::MudBlazor.MudTd>(138);
                        __builder4.AddComponentParameter(139, "DataLabel", "Próximo Batch");
                        __builder4.AddAttribute(140, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
#nullable restore
#line 142 "C:\Norratra\Sendmessage\SendMessageManager\SendMessageManagerFrontend\Pages\Batches.razor"
                         if (context.NextBatchAt.HasValue)
                        {

#line default
#line hidden
#nullable disable
                            __builder5.OpenComponent<global::MudBlazor.MudText>(141);
                            __builder5.AddComponentParameter(142, "Typo", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Typo>(global::MudBlazor.Typo.caption));
                            __builder5.AddAttribute(143, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                __builder6.AddContent(144, 
#nullable restore
#line 145 "C:\Norratra\Sendmessage\SendMessageManager\SendMessageManagerFrontend\Pages\Batches.razor"
                              context.NextBatchAt.Value.ToString("HH:mm:ss")

#line default
#line hidden
#nullable disable
                                );
                            }
                            ));
                            __builder5.CloseComponent();
#nullable restore
#line 146 "C:\Norratra\Sendmessage\SendMessageManager\SendMessageManagerFrontend\Pages\Batches.razor"
                        }
                        else
                        {

#line default
#line hidden
#nullable disable
                            __builder5.OpenComponent<global::MudBlazor.MudText>(145);
                            __builder5.AddComponentParameter(146, "Typo", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Typo>(global::MudBlazor.Typo.caption));
                            __builder5.AddComponentParameter(147, "Color", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Color>(global::MudBlazor.Color.Default));
                            __builder5.AddAttribute(148, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                __builder6.AddContent(149, "-");
                            }
                            ));
                            __builder5.CloseComponent();
#nullable restore
#line 149 "C:\Norratra\Sendmessage\SendMessageManager\SendMessageManagerFrontend\Pages\Batches.razor"
                        }

#line default
#line hidden
#nullable disable
                        }
                        ));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(150, "\n                ");
                        __builder4.OpenComponent<global::MudBlazor.MudTd>(151);
                        __builder4.AddComponentParameter(152, "DataLabel", "Ações");
                        __builder4.AddAttribute(153, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            __builder5.OpenComponent<global::MudBlazor.MudStack>(154);
                            __builder5.AddComponentParameter(155, "Row", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true));
                            __builder5.AddComponentParameter(156, "Spacing", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(1));
                            __builder5.AddAttribute(157, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
#nullable restore
#line 154 "C:\Norratra\Sendmessage\SendMessageManager\SendMessageManagerFrontend\Pages\Batches.razor"
                     if (context.Status == "Running")
                    {

#line default
#line hidden
#nullable disable
                                __builder6.OpenComponent<global::MudBlazor.MudIconButton>(158);
                                __builder6.AddComponentParameter(159, "Icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M6 19h4V5H6v14zm8-14v14h4V5h-4z\"/>");
                                __builder6.AddComponentParameter(160, "Color", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Color>(global::MudBlazor.Color.Warning));
                                __builder6.AddComponentParameter(161, "Size", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Size>(global::MudBlazor.Size.Small));
                                __builder6.AddComponentParameter(162, "OnClick", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, 
#nullable restore
#line 155 "C:\Norratra\Sendmessage\SendMessageManager\SendMessageManagerFrontend\Pages\Batches.razor"
                                                                           () => PauseBatch(context.Id)

#line default
#line hidden
#nullable disable
                                )));
                                __builder6.AddComponentParameter(163, "aria-label", "Pausar");
                                __builder6.CloseComponent();
#nullable restore
#line 156 "C:\Norratra\Sendmessage\SendMessageManager\SendMessageManagerFrontend\Pages\Batches.razor"
                    }
                    else if (context.Status == "Paused")
                    {

#line default
#line hidden
#nullable disable
                                __builder6.OpenComponent<global::MudBlazor.MudIconButton>(164);
                                __builder6.AddComponentParameter(165, "Icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M8 5v14l11-7z\"/>");
                                __builder6.AddComponentParameter(166, "Color", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Color>(global::MudBlazor.Color.Success));
                                __builder6.AddComponentParameter(167, "Size", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Size>(global::MudBlazor.Size.Small));
                                __builder6.AddComponentParameter(168, "OnClick", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, 
#nullable restore
#line 157 "C:\Norratra\Sendmessage\SendMessageManager\SendMessageManagerFrontend\Pages\Batches.razor"
                                                                            () => ResumeBatch(context.Id)

#line default
#line hidden
#nullable disable
                                )));
                                __builder6.AddComponentParameter(169, "aria-label", "Continuar");
                                __builder6.CloseComponent();
#nullable restore
#line 158 "C:\Norratra\Sendmessage\SendMessageManager\SendMessageManagerFrontend\Pages\Batches.razor"
                    }

#line default
#line hidden
#nullable disable
#nullable restore
#line 159 "C:\Norratra\Sendmessage\SendMessageManager\SendMessageManagerFrontend\Pages\Batches.razor"
                     if (context.Status != "Completed" && context.Status != "Cancelled")
                    {

#line default
#line hidden
#nullable disable
                                __builder6.OpenComponent<global::MudBlazor.MudIconButton>(170);
                                __builder6.AddComponentParameter(171, "Icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M12 2C6.47 2 2 6.47 2 12s4.47 10 10 10 10-4.47 10-10S17.53 2 12 2zm5 13.59L15.59 17 12 13.41 8.41 17 7 15.59 10.59 12 7 8.41 8.41 7 12 10.59 15.59 7 17 8.41 13.41 12 17 15.59z\"/>");
                                __builder6.AddComponentParameter(172, "Color", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Color>(global::MudBlazor.Color.Error));
                                __builder6.AddComponentParameter(173, "Size", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Size>(global::MudBlazor.Size.Small));
                                __builder6.AddComponentParameter(174, "OnClick", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, 
#nullable restore
#line 160 "C:\Norratra\Sendmessage\SendMessageManager\SendMessageManagerFrontend\Pages\Batches.razor"
                                                                            () => CancelBatch(context.Id)

#line default
#line hidden
#nullable disable
                                )));
                                __builder6.AddComponentParameter(175, "aria-label", "Cancelar");
                                __builder6.CloseComponent();
#nullable restore
#line 161 "C:\Norratra\Sendmessage\SendMessageManager\SendMessageManagerFrontend\Pages\Batches.razor"
                    }

#line default
#line hidden
#nullable disable
                                __builder6.OpenComponent<global::MudBlazor.MudIconButton>(176);
                                __builder6.AddComponentParameter(177, "Icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M17.65 6.35C16.2 4.9 14.21 4 12 4c-4.42 0-7.99 3.58-7.99 8s3.57 8 7.99 8c3.73 0 6.84-2.55 7.73-6h-2.08c-.82 2.33-3.04 4-5.65 4-3.31 0-6-2.69-6-6s2.69-6 6-6c1.66 0 3.14.69 4.22 1.78L13 11h7V4l-2.35 2.35z\"/>");
                                __builder6.AddComponentParameter(178, "Color", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Color>(global::MudBlazor.Color.Info));
                                __builder6.AddComponentParameter(179, "Size", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Size>(global::MudBlazor.Size.Small));
                                __builder6.AddComponentParameter(180, "OnClick", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, 
#nullable restore
#line 163 "C:\Norratra\Sendmessage\SendMessageManager\SendMessageManagerFrontend\Pages\Batches.razor"
                                                                                            () => RefreshBatch()

#line default
#line hidden
#nullable disable
                                )));
                                __builder6.AddComponentParameter(181, "aria-label", "Atualizar");
                                __builder6.CloseComponent();
                            }
                            ));
                            __builder5.CloseComponent();
                        }
                        ));
                        __builder4.CloseComponent();
                    }
                    , 182, (__builder4) => {
                        __builder4.OpenComponent<global::MudBlazor.MudText>(183);
                        __builder4.AddAttribute(184, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            __builder5.AddContent(185, "Nenhum batch ativo no momento.");
                        }
                        ));
                        __builder4.CloseComponent();
                    }
                    , 186, (__builder4) => {
                        __builder4.OpenComponent<global::MudBlazor.MudText>(187);
                        __builder4.AddAttribute(188, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            __builder5.AddContent(189, "Carregando batches...");
                        }
                        ));
                        __builder4.CloseComponent();
                    }
                    );
                }
                ));
                __builder2.CloseComponent();
            }
            ));
            __builder.CloseComponent();
            __builder.AddMarkupContent(190, "\n\n");
            __builder.OpenComponent<global::MudBlazor.MudGrid>(191);
            __builder.AddComponentParameter(192, "Class", "mt-4");
            __builder.AddAttribute(193, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.OpenComponent<global::MudBlazor.MudItem>(194);
                __builder2.AddComponentParameter(195, "xs", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(12));
                __builder2.AddComponentParameter(196, "sm", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(6));
                __builder2.AddComponentParameter(197, "md", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(3));
                __builder2.AddAttribute(198, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.OpenComponent<global::MudBlazor.MudPaper>(199);
                    __builder3.AddComponentParameter(200, "Class", "pa-4");
                    __builder3.AddComponentParameter(201, "Elevation", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(2));
                    __builder3.AddAttribute(202, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        __builder4.OpenComponent<global::MudBlazor.MudText>(203);
                        __builder4.AddComponentParameter(204, "Typo", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Typo>(global::MudBlazor.Typo.h6));
                        __builder4.AddAttribute(205, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            __builder5.AddContent(206, "Total Batches");
                        }
                        ));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(207, "\n            ");
                        __builder4.OpenComponent<global::MudBlazor.MudText>(208);
                        __builder4.AddComponentParameter(209, "Typo", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Typo>(global::MudBlazor.Typo.h4));
                        __builder4.AddAttribute(210, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            __builder5.AddContent(211, 
#nullable restore
#line 188 "C:\Norratra\Sendmessage\SendMessageManager\SendMessageManagerFrontend\Pages\Batches.razor"
                            _allBatches.Count

#line default
#line hidden
#nullable disable
                            );
                        }
                        ));
                        __builder4.CloseComponent();
                    }
                    ));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(212, "\n    ");
                __builder2.OpenComponent<global::MudBlazor.MudItem>(213);
                __builder2.AddComponentParameter(214, "xs", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(12));
                __builder2.AddComponentParameter(215, "sm", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(6));
                __builder2.AddComponentParameter(216, "md", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(3));
                __builder2.AddAttribute(217, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.OpenComponent<global::MudBlazor.MudPaper>(218);
                    __builder3.AddComponentParameter(219, "Class", "pa-4");
                    __builder3.AddComponentParameter(220, "Elevation", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(2));
                    __builder3.AddAttribute(221, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        __builder4.OpenComponent<global::MudBlazor.MudText>(222);
                        __builder4.AddComponentParameter(223, "Typo", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Typo>(global::MudBlazor.Typo.h6));
                        __builder4.AddAttribute(224, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            __builder5.AddMarkupContent(225, "Em Execução");
                        }
                        ));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(226, "\n            ");
                        __builder4.OpenComponent<global::MudBlazor.MudText>(227);
                        __builder4.AddComponentParameter(228, "Typo", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Typo>(global::MudBlazor.Typo.h4));
                        __builder4.AddComponentParameter(229, "Color", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Color>(global::MudBlazor.Color.Success));
                        __builder4.AddAttribute(230, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            __builder5.AddContent(231, 
#nullable restore
#line 195 "C:\Norratra\Sendmessage\SendMessageManager\SendMessageManagerFrontend\Pages\Batches.razor"
                            _activeBatches.Count(b => b.Status == "Running")

#line default
#line hidden
#nullable disable
                            );
                        }
                        ));
                        __builder4.CloseComponent();
                    }
                    ));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(232, "\n    ");
                __builder2.OpenComponent<global::MudBlazor.MudItem>(233);
                __builder2.AddComponentParameter(234, "xs", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(12));
                __builder2.AddComponentParameter(235, "sm", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(6));
                __builder2.AddComponentParameter(236, "md", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(3));
                __builder2.AddAttribute(237, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.OpenComponent<global::MudBlazor.MudPaper>(238);
                    __builder3.AddComponentParameter(239, "Class", "pa-4");
                    __builder3.AddComponentParameter(240, "Elevation", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(2));
                    __builder3.AddAttribute(241, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        __builder4.OpenComponent<global::MudBlazor.MudText>(242);
                        __builder4.AddComponentParameter(243, "Typo", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Typo>(global::MudBlazor.Typo.h6));
                        __builder4.AddAttribute(244, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            __builder5.AddContent(245, "Pausados");
                        }
                        ));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(246, "\n            ");
                        __builder4.OpenComponent<global::MudBlazor.MudText>(247);
                        __builder4.AddComponentParameter(248, "Typo", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Typo>(global::MudBlazor.Typo.h4));
                        __builder4.AddComponentParameter(249, "Color", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Color>(global::MudBlazor.Color.Warning));
                        __builder4.AddAttribute(250, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            __builder5.AddContent(251, 
#nullable restore
#line 202 "C:\Norratra\Sendmessage\SendMessageManager\SendMessageManagerFrontend\Pages\Batches.razor"
                            _activeBatches.Count(b => b.Status == "Paused")

#line default
#line hidden
#nullable disable
                            );
                        }
                        ));
                        __builder4.CloseComponent();
                    }
                    ));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(252, "\n    ");
                __builder2.OpenComponent<global::MudBlazor.MudItem>(253);
                __builder2.AddComponentParameter(254, "xs", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(12));
                __builder2.AddComponentParameter(255, "sm", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(6));
                __builder2.AddComponentParameter(256, "md", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(3));
                __builder2.AddAttribute(257, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.OpenComponent<global::MudBlazor.MudPaper>(258);
                    __builder3.AddComponentParameter(259, "Class", "pa-4");
                    __builder3.AddComponentParameter(260, "Elevation", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(2));
                    __builder3.AddAttribute(261, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        __builder4.OpenComponent<global::MudBlazor.MudText>(262);
                        __builder4.AddComponentParameter(263, "Typo", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Typo>(global::MudBlazor.Typo.h6));
                        __builder4.AddAttribute(264, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            __builder5.AddContent(265, "Mensagens Enviadas");
                        }
                        ));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(266, "\n            ");
                        __builder4.OpenComponent<global::MudBlazor.MudText>(267);
                        __builder4.AddComponentParameter(268, "Typo", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Typo>(global::MudBlazor.Typo.h4));
                        __builder4.AddComponentParameter(269, "Color", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Color>(global::MudBlazor.Color.Info));
                        __builder4.AddAttribute(270, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            __builder5.AddContent(271, 
#nullable restore
#line 209 "C:\Norratra\Sendmessage\SendMessageManager\SendMessageManagerFrontend\Pages\Batches.razor"
                            _allBatches.Sum(b => b.SentCount)

#line default
#line hidden
#nullable disable
                            );
                        }
                        ));
                        __builder4.CloseComponent();
                    }
                    ));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
            }
            ));
            __builder.CloseComponent();
            __builder.AddMarkupContent(272, "\n\n");
            __builder.OpenComponent<global::SendMessageManagerFrontend.Components.PageHelpButton>(273);
            __builder.AddComponentParameter(274, "PageKey", "Batches");
            __builder.CloseComponent();
        }
        #pragma warning restore 1998
#nullable restore
#line 214 "C:\Norratra\Sendmessage\SendMessageManager\SendMessageManagerFrontend\Pages\Batches.razor"
       
    [Inject]
    private IDialogService DialogService { get; set; } = null!;

    [Inject]
    private ISnackbar Snackbar { get; set; } = null!;

    [Inject]
    private IBatchApi BatchApi { get; set; } = null!;

    protected override async Task OnInitializedAsync()
    {
        _refreshCts = new CancellationTokenSource();
        var refreshToken = _refreshCts.Token;
        await LoadBatchesAsync();

        _ = RefreshLoopAsync(refreshToken);
    }

    private async Task RefreshLoopAsync(CancellationToken cancellationToken)
    {
        try
        {
            using var timer = new PeriodicTimer(TimeSpan.FromSeconds(10));

            while (await timer.WaitForNextTickAsync(cancellationToken))
            {
                await InvokeAsync(LoadBatchesAsync);
            }
        }
        catch (OperationCanceledException) when (cancellationToken.IsCancellationRequested)
        {
            // Normal cancellation
        }
    }

    private async Task LoadBatchesAsync()
    {
        try
        {
            _allBatches = await BatchApi.GetBatches(null, 100);
            _activeBatches = _allBatches.Where(b => b.Status == "Running" || b.Status == "Paused").ToList();
            StateHasChanged();
        }
        catch (Exception ex)
        {
            Snackbar.Add($"Erro ao carregar batches: {ex.Message}", Severity.Error);
        }
    }

    private async Task RefreshBatch()
    {
        try
        {
            await LoadBatchesAsync();
            Snackbar.Add("Batch atualizado", Severity.Success);
        }
        catch (Exception ex)
        {
            Snackbar.Add($"Erro ao atualizar batch: {ex.Message}", Severity.Error);
        }
    }

    private async Task PauseBatch(Guid batchId)
    {
        try
        {
            await BatchApi.Pause(batchId);
            Snackbar.Add("Batch pausado", Severity.Warning);
            await LoadBatchesAsync();
        }
        catch (Exception ex)
        {
            Snackbar.Add($"Erro ao pausar batch: {ex.Message}", Severity.Error);
        }
    }

    private async Task ResumeBatch(Guid batchId)
    {
        try
        {
            await BatchApi.ResumeBatch(batchId);
            Snackbar.Add("Batch retomado", Severity.Success);
            await LoadBatchesAsync();
        }
        catch (Exception ex)
        {
            Snackbar.Add($"Erro ao retomar batch: {ex.Message}", Severity.Error);
        }
    }

    private async Task CancelBatch(Guid batchId)
    {
        try
        {
            await BatchApi.Cancel(batchId);
            Snackbar.Add("Batch cancelado", Severity.Warning);
            await LoadBatchesAsync();
        }
        catch (Exception ex)
        {
            Snackbar.Add($"Erro ao cancelar batch: {ex.Message}", Severity.Error);
        }
    }

    private static string GetBehaviorLabel(string behaviorType) => behaviorType switch
    {
        "Instant" => "Instantâneo",
        "HumanizedNormal" => "Humanizado Normal",
        "HumanizedSlow" => "Humanizado Lento",
        "Conservative" => "Conservador",
        "Custom" => "Personalizado",
        _ => behaviorType
    };

    private static Color GetStatusColor(string status) => status switch
    {
        "Pending" => Color.Default,
        "Running" => Color.Success,
        "Paused" => Color.Warning,
        "Completed" => Color.Info,
        "Failed" => Color.Error,
        "Cancelled" => Color.Secondary,
        _ => Color.Default
    };

    public void Dispose()
    {
        _refreshCts?.Cancel();
        _refreshCts?.Dispose();
    }

#line default
#line hidden
#nullable disable
    }
}
namespace __Blazor.SendMessageManagerFrontend.Pages.Batches
{
    #line hidden
    internal static class TypeInference
    {
        public static void CreateMudTable_0<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.Collections.Generic.IEnumerable<T> __arg0, int __seq1, System.Object __arg1, int __seq2, System.Object __arg2, int __seq3, System.Object __arg3, int __seq4, global::Microsoft.AspNetCore.Components.RenderFragment __arg4, int __seq5, global::Microsoft.AspNetCore.Components.RenderFragment<T> __arg5, int __seq6, global::Microsoft.AspNetCore.Components.RenderFragment __arg6, int __seq7, global::Microsoft.AspNetCore.Components.RenderFragment __arg7)
        {
            __builder.OpenComponent<global::MudBlazor.MudTable<T>>(seq);
            __builder.AddComponentParameter(__seq0, "Items", __arg0);
            __builder.AddComponentParameter(__seq1, "HorizontalScrollbar", __arg1);
            __builder.AddComponentParameter(__seq2, "Hover", __arg2);
            __builder.AddComponentParameter(__seq3, "Striped", __arg3);
            __builder.AddComponentParameter(__seq4, "HeaderContent", __arg4);
            __builder.AddComponentParameter(__seq5, "RowTemplate", __arg5);
            __builder.AddComponentParameter(__seq6, "NoRecordsContent", __arg6);
            __builder.AddComponentParameter(__seq7, "LoadingContent", __arg7);
            __builder.CloseComponent();
        }
        public static void CreateMudTableSortLabel_1<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, System.Func<T, System.Object> __arg0, int __seq1, global::Microsoft.AspNetCore.Components.RenderFragment __arg1)
        {
            __builder.OpenComponent<global::MudBlazor.MudTableSortLabel<T>>(seq);
            __builder.AddComponentParameter(__seq0, "SortBy", __arg0);
            __builder.AddComponentParameter(__seq1, "ChildContent", __arg1);
            __builder.CloseComponent();
        }
        public static void CreateMudTableSortLabel_2<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, System.Func<T, System.Object> __arg0, int __seq1, global::Microsoft.AspNetCore.Components.RenderFragment __arg1)
        {
            __builder.OpenComponent<global::MudBlazor.MudTableSortLabel<T>>(seq);
            __builder.AddComponentParameter(__seq0, "SortBy", __arg0);
            __builder.AddComponentParameter(__seq1, "ChildContent", __arg1);
            __builder.CloseComponent();
        }
        public static void CreateMudTableSortLabel_3<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, System.Func<T, System.Object> __arg0, int __seq1, global::Microsoft.AspNetCore.Components.RenderFragment __arg1)
        {
            __builder.OpenComponent<global::MudBlazor.MudTableSortLabel<T>>(seq);
            __builder.AddComponentParameter(__seq0, "SortBy", __arg0);
            __builder.AddComponentParameter(__seq1, "ChildContent", __arg1);
            __builder.CloseComponent();
        }
        public static void CreateMudTableSortLabel_4<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, System.Func<T, System.Object> __arg0, int __seq1, global::Microsoft.AspNetCore.Components.RenderFragment __arg1)
        {
            __builder.OpenComponent<global::MudBlazor.MudTableSortLabel<T>>(seq);
            __builder.AddComponentParameter(__seq0, "SortBy", __arg0);
            __builder.AddComponentParameter(__seq1, "ChildContent", __arg1);
            __builder.CloseComponent();
        }
        public static void CreateMudTableSortLabel_5<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, System.Func<T, System.Object> __arg0, int __seq1, global::Microsoft.AspNetCore.Components.RenderFragment __arg1)
        {
            __builder.OpenComponent<global::MudBlazor.MudTableSortLabel<T>>(seq);
            __builder.AddComponentParameter(__seq0, "SortBy", __arg0);
            __builder.AddComponentParameter(__seq1, "ChildContent", __arg1);
            __builder.CloseComponent();
        }
        public static void CreateMudTableSortLabel_6<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, System.Func<T, System.Object> __arg0, int __seq1, global::Microsoft.AspNetCore.Components.RenderFragment __arg1)
        {
            __builder.OpenComponent<global::MudBlazor.MudTableSortLabel<T>>(seq);
            __builder.AddComponentParameter(__seq0, "SortBy", __arg0);
            __builder.AddComponentParameter(__seq1, "ChildContent", __arg1);
            __builder.CloseComponent();
        }
        public static void CreateMudTableSortLabel_7<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, System.Func<T, System.Object> __arg0, int __seq1, global::Microsoft.AspNetCore.Components.RenderFragment __arg1)
        {
            __builder.OpenComponent<global::MudBlazor.MudTableSortLabel<T>>(seq);
            __builder.AddComponentParameter(__seq0, "SortBy", __arg0);
            __builder.AddComponentParameter(__seq1, "ChildContent", __arg1);
            __builder.CloseComponent();
        }
    }
}
#pragma warning restore 1591
