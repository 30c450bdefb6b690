/*
 * Renders an authorized page at /whatsapp that shows the WhatsApp session state reported by
 * IWhatsAppService and lets the user connect, request a new QR code, cancel, refresh or
 * disconnect. Every handler writes the shared fields _status, _activeStep, _isLoading,
 * _isConnecting and the QR timestamp, and BuildRenderTree reads them to pick which branch to draw.
 * After the first status fetch, a 5 s background loop keeps polling. While a connect or reconnect
 * attempt runs, that loop skips its ticks and a separate 2 s poller of at most 30 attempts takes
 * over until the session is ready, shows a QR code, reports an error or times out. Both loops stop
 * through cancellation tokens that Dispose cancels.
 */
#pragma warning disable 1591

namespace SendMessageManagerFrontend.Pages
{
    using System;
    using System.Diagnostics;
    using System.Threading;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Authorization;
    using Microsoft.AspNetCore.Components;
    using Microsoft.Extensions.Localization;
    using MudBlazor;
    using SendMessageManagerFrontend.Components;
    using SendMessageManagerFrontend.Resources;
    using SendMessageManagerFrontend.Services;

    /// <summary>
    /// Requires an authenticated user and maps the component to the /whatsapp route. The class
    /// implements IDisposable, so the framework calls Dispose when the component is removed, and
    /// that stops both polling loops.
    /// </summary>
    [global::Microsoft.AspNetCore.Authorization.AuthorizeAttribute]
    [global::Microsoft.AspNetCore.Components.RouteAttribute("/whatsapp")]
    public class WhatsApp : global::Microsoft.AspNetCore.Components.ComponentBase, global::System.IDisposable
    {
        #pragma warning disable 1998
        /// <summary>
        /// Builds the page from the current field values on each render. It draws a title block,
        /// then either an indeterminate progress bar while _isLoading is set or a two-column grid
        /// with the status card and a context card plus an information row, and it draws the help
        /// button in both cases. The integer passed with each element is a fixed sequence number
        /// for that source position. The renderer uses it to diff one render against the next, so
        /// each position keeps its own number, even inside branches.
        /// </summary>
        protected override void BuildRenderTree(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<global::MudBlazor.MudText>(0);
            __builder.AddComponentParameter(1, "Typo", global::MudBlazor.Typo.h3);
            __builder.AddAttribute(2, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.AddContent(3, L["WhatsAppConnectionTitle"]);
            }
            ));
            __builder.CloseComponent();
            __builder.AddMarkupContent(4, "\n");
            __builder.OpenComponent<global::MudBlazor.MudText>(5);
            __builder.AddComponentParameter(6, "Class", "mb-4");
            __builder.AddComponentParameter(7, "Color", global::MudBlazor.Color.Secondary);
            __builder.AddAttribute(8, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.AddContent(9, L["ManageConnections"]);
            }
            ));
            __builder.CloseComponent();
            // While a status, connect or disconnect call is in flight, everything between the
            // header and the help button is replaced by one progress bar. None of the action
            // buttons can be clicked until the flag is cleared.
            if (_isLoading)
            {
                __builder.OpenComponent<global::MudBlazor.MudProgressLinear>(10);
                __builder.AddComponentParameter(11, "Color", global::MudBlazor.Color.Primary);
                __builder.AddComponentParameter(12, "Indeterminate", true);
                __builder.CloseComponent();
            }
            else
            {
                // The grid has two columns of 6 of 12 units from the md breakpoint up and stacks
                // them at full width below it.
                __builder.OpenComponent<global::MudBlazor.MudGrid>(13);
                __builder.AddAttribute(14, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                    __builder2.OpenComponent<global::MudBlazor.MudItem>(15);
                    __builder2.AddComponentParameter(16, "xs", 12);
                    __builder2.AddComponentParameter(17, "md", 6);
                    __builder2.AddAttribute(18, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                        __builder3.OpenComponent<global::MudBlazor.MudPaper>(19);
                        __builder3.AddComponentParameter(20, "Class", "pa-4");
                        __builder3.AddComponentParameter(21, "Elevation", 2);
                        __builder3.AddAttribute(22, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                            __builder4.OpenComponent<global::MudBlazor.MudStack>(23);
                            __builder4.AddComponentParameter(24, "Spacing", 3);
                            __builder4.AddAttribute(25, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                __builder5.OpenComponent<global::MudBlazor.MudText>(26);
                                __builder5.AddComponentParameter(27, "Typo", global::MudBlazor.Typo.h6);
                                __builder5.AddAttribute(28, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                    __builder6.AddContent(29, L["ConnectionStatus"]);
                                }
                                ));
                                __builder5.CloseComponent();
                                __builder5.AddMarkupContent(30, "\n                    \n                    ");
                                __builder5.OpenComponent<global::MudBlazor.MudStack>(31);
                                __builder5.AddComponentParameter(32, "Row", true);
                                __builder5.AddComponentParameter(33, "Spacing", 2);
                                __builder5.AddComponentParameter(34, "AlignItems", global::MudBlazor.AlignItems.Center);
                                __builder5.AddAttribute(35, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                    // Picks one header state in a fixed order: ready, then any of
                                    // five in-progress status strings, then QR data present, else
                                    // disconnected. In-progress wins over QR here. So a "pairing"
                                    // status that already carries a QR code shows the connecting
                                    // text in the header, while the buttons and the right-hand
                                    // card below still treat it as a QR state.
                                    if (_status?.Ready == true)
                                    {
                                        __builder6.OpenComponent<global::MudBlazor.MudIcon>(36);
                                        __builder6.AddComponentParameter(37, "Icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M12 2C6.48 2 2 6.48 2 12s4.48 10 10 10 10-4.48 10-10S17.52 2 12 2zm-2 15-5-5 1.41-1.41L10 14.17l7.59-7.59L19 8l-9 9z\"/>");
                                        __builder6.AddComponentParameter(38, "Color", global::MudBlazor.Color.Success);
                                        __builder6.AddComponentParameter(39, "Size", global::MudBlazor.Size.Large);
                                        __builder6.CloseComponent();
                                        __builder6.AddMarkupContent(40, "\n                            ");
                                        __builder6.OpenComponent<global::MudBlazor.MudStack>(41);
                                        __builder6.AddComponentParameter(42, "Spacing", 0);
                                        __builder6.AddAttribute(43, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder7) => {
                                            __builder7.OpenComponent<global::MudBlazor.MudText>(44);
                                            __builder7.AddAttribute(45, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder8) => {
                                                __builder8.OpenElement(46, "b");
                                                __builder8.AddContent(47, L["Connected"]);
                                                __builder8.CloseElement();
                                            }
                                            ));
                                            __builder7.CloseComponent();
                                            __builder7.AddMarkupContent(48, "\n                                ");
                                            __builder7.OpenComponent<global::MudBlazor.MudText>(49);
                                            __builder7.AddComponentParameter(50, "Typo", global::MudBlazor.Typo.body2);
                                            __builder7.AddAttribute(51, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder8) => {
                                                __builder8.AddContent(52, L["WhatsAppReady"]);
                                            }
                                            ));
                                            __builder7.CloseComponent();
                                        }
                                        ));
                                        __builder6.CloseComponent();
                                    }
                                    else if (_status?.Status is "connecting" or "initializing" or "created" or "pairing" or "recovering")
                                    {
                                        __builder6.OpenComponent<global::MudBlazor.MudProgressCircular>(53);
                                        __builder6.AddComponentParameter(54, "Size", global::MudBlazor.Size.Small);
                                        __builder6.AddComponentParameter(55, "Indeterminate", true);
                                        __builder6.AddComponentParameter(56, "Color", global::MudBlazor.Color.Warning);
                                        __builder6.CloseComponent();
                                        __builder6.AddMarkupContent(57, "\n                            ");
                                        __builder6.OpenComponent<global::MudBlazor.MudStack>(58);
                                        __builder6.AddComponentParameter(59, "Spacing", 0);
                                        __builder6.AddAttribute(60, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder7) => {
                                            __builder7.OpenComponent<global::MudBlazor.MudText>(61);
                                            __builder7.AddAttribute(62, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder8) => {
                                                __builder8.OpenElement(63, "b");
                                                __builder8.AddContent(64, L["Connecting"]);
                                                __builder8.CloseElement();
                                            }
                                            ));
                                            __builder7.CloseComponent();
                                            __builder7.AddMarkupContent(65, "\n                                ");
                                            __builder7.OpenComponent<global::MudBlazor.MudText>(66);
                                            __builder7.AddComponentParameter(67, "Typo", global::MudBlazor.Typo.body2);
                                            __builder7.AddAttribute(68, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder8) => {
                                                __builder8.AddContent(69, L["WaitingConnection"]);
                                            }
                                            ));
                                            __builder7.CloseComponent();
                                        }
                                        ));
                                        __builder6.CloseComponent();
                                    }
                                    else if (_status?.QrCode != null || _status?.QrCodeImage != null)
                                    {
                                        __builder6.OpenComponent<global::MudBlazor.MudIcon>(70);
                                        __builder6.AddComponentParameter(71, "Icon", "<g><rect fill=\"none\" height=\"24\" width=\"24\"/></g><g><g><path d=\"M3,11h8V3H3V11z M5,5h4v4H5V5z\"/><path d=\"M3,21h8v-8H3V21z M5,15h4v4H5V15z\"/><path d=\"M13,3v8h8V3H13z M19,9h-4V5h4V9z\"/><rect height=\"2\" width=\"2\" x=\"19\" y=\"19\"/><rect height=\"2\" width=\"2\" x=\"13\" y=\"13\"/><rect height=\"2\" width=\"2\" x=\"15\" y=\"15\"/><rect height=\"2\" width=\"2\" x=\"13\" y=\"17\"/><rect height=\"2\" width=\"2\" x=\"15\" y=\"19\"/><rect height=\"2\" width=\"2\" x=\"17\" y=\"17\"/><rect height=\"2\" width=\"2\" x=\"17\" y=\"13\"/><rect height=\"2\" width=\"2\" x=\"19\" y=\"15\"/></g></g>");
                                        __builder6.AddComponentParameter(72, "Color", global::MudBlazor.Color.Info);
                                        __builder6.AddComponentParameter(73, "Size", global::MudBlazor.Size.Large);
                                        __builder6.CloseComponent();
                                        __builder6.AddMarkupContent(74, "\n                            ");
                                        __builder6.OpenComponent<global::MudBlazor.MudStack>(75);
                                        __builder6.AddComponentParameter(76, "Spacing", 0);
                                        __builder6.AddAttribute(77, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder7) => {
                                            __builder7.OpenComponent<global::MudBlazor.MudText>(78);
                                            __builder7.AddAttribute(79, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder8) => {
                                                __builder8.OpenElement(80, "b");
                                                __builder8.AddContent(81, L["WaitingQRCode"]);
                                                __builder8.CloseElement();
                                            }
                                            ));
                                            __builder7.CloseComponent();
                                            __builder7.AddMarkupContent(82, "\n                                ");
                                            __builder7.OpenComponent<global::MudBlazor.MudText>(83);
                                            __builder7.AddComponentParameter(84, "Typo", global::MudBlazor.Typo.body2);
                                            __builder7.AddAttribute(85, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder8) => {
                                                __builder8.AddContent(86, L["ScanCode"]);
                                            }
                                            ));
                                            __builder7.CloseComponent();
                                        }
                                        ));
                                        __builder6.CloseComponent();
                                    }
                                    else
                                    {
                                        __builder6.OpenComponent<global::MudBlazor.MudIcon>(87);
                                        __builder6.AddComponentParameter(88, "Icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M12 2C6.47 2 2 6.47 2 12s4.47 10 10 10 10-4.47 10-10S17.53 2 12 2zm5 13.59L15.59 17 12 13.41 8.41 17 7 15.59 10.59 12 7 8.41 8.41 7 12 10.59 15.59 7 17 8.41 13.41 12 17 15.59z\"/>");
                                        __builder6.AddComponentParameter(89, "Color", global::MudBlazor.Color.Error);
                                        __builder6.AddComponentParameter(90, "Size", global::MudBlazor.Size.Large);
                                        __builder6.CloseComponent();
                                        __builder6.AddMarkupContent(91, "\n                            ");
                                        __builder6.OpenComponent<global::MudBlazor.MudStack>(92);
                                        __builder6.AddComponentParameter(93, "Spacing", 0);
                                        __builder6.AddAttribute(94, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder7) => {
                                            __builder7.OpenComponent<global::MudBlazor.MudText>(95);
                                            __builder7.AddAttribute(96, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder8) => {
                                                __builder8.OpenElement(97, "b");
                                                __builder8.AddContent(98, L["Disconnected"]);
                                                __builder8.CloseElement();
                                            }
                                            ));
                                            __builder7.CloseComponent();
                                            __builder7.AddMarkupContent(99, "\n                                ");
                                            __builder7.OpenComponent<global::MudBlazor.MudText>(100);
                                            __builder7.AddComponentParameter(101, "Typo", global::MudBlazor.Typo.body2);
                                            __builder7.AddAttribute(102, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder8) => {
                                                __builder8.AddContent(103, L["NoActiveSession"]);
                                            }
                                            ));
                                            __builder7.CloseComponent();
                                        }
                                        ));
                                        __builder6.CloseComponent();
                                    }
                                }
                                ));
                                __builder5.CloseComponent();
                                __builder5.AddMarkupContent(104, "\n                    \n                    ");
                                __builder5.OpenComponent<global::MudBlazor.MudDivider>(105);
                                __builder5.CloseComponent();
                                // The error alert is drawn on top of whichever header state was
                                // chosen above. SetConnectionError stores a not-ready record
                                // without QR data, so a failed connect shows the disconnected
                                // header together with this alert text. The null-forgiving read of
                                // _status inside is reached only when the check found non-blank
                                // error text, so _status is not null there.
                                if (!string.IsNullOrWhiteSpace(_status?.Error))
                                {
                                    __builder5.OpenComponent<global::MudBlazor.MudAlert>(106);
                                    __builder5.AddComponentParameter(107, "Severity", global::MudBlazor.Severity.Error);
                                    __builder5.AddComponentParameter(108, "Dense", true);
                                    __builder5.AddComponentParameter(109, "Class", "mb-2");
                                    __builder5.AddAttribute(110, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                        __builder6.AddContent(111, _status.Error);
                                    }
                                    ));
                                    __builder5.CloseComponent();
                                }
                                __builder5.OpenComponent<global::MudBlazor.MudStack>(112);
                                __builder5.AddComponentParameter(113, "Row", true);
                                __builder5.AddComponentParameter(114, "Spacing", 2);
                                __builder5.AddAttribute(115, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                    // The buttons follow the same ready, then QR, then otherwise
                                    // order as the header but without the in-progress check. A
                                    // connecting status with no QR code therefore offers the
                                    // Connect button again, and ConnectAsync ignores that click
                                    // while _isConnecting is set.
                                    if (_status?.Ready == true)
                                    {
                                        __builder6.OpenComponent<global::MudBlazor.MudButton>(116);
                                        __builder6.AddComponentParameter(117, "Variant", global::MudBlazor.Variant.Filled);
                                        __builder6.AddComponentParameter(118, "Color", global::MudBlazor.Color.Error);
                                        __builder6.AddComponentParameter(119, "StartIcon", "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M17 7h-4v1.9h4c1.71 0 3.1 1.39 3.1 3.1 0 1.43-.98 2.63-2.31 2.98l1.46 1.46C20.88 15.61 22 13.95 22 12c0-2.76-2.24-5-5-5zm-1 4h-2.19l2 2H16zM2 4.27l3.11 3.11C3.29 8.12 2 9.91 2 12c0 2.76 2.24 5 5 5h4v-1.9H7c-1.71 0-3.1-1.39-3.1-3.1 0-1.59 1.21-2.9 2.76-3.07L8.73 11H8v2h2.73L13 15.27V17h1.73l4.01 4L20 19.74 3.27 3 2 4.27z\"/><path d=\"M0 24V0\" fill=\"none\"/>");
                                        // Disconnect goes through a confirmation dialog in
                                        // DisconnectAsync, unlike the Cancel button of the QR
                                        // state, which disconnects at once.
                                        __builder6.AddComponentParameter(120, "OnClick", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, DisconnectAsync));
                                        __builder6.AddAttribute(121, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder7) => {
                                            __builder7.AddContent(122, L["Disconnect"]);
                                        }
                                        ));
                                        __builder6.CloseComponent();
                                        __builder6.AddMarkupContent(123, "\n                            ");
                                        __builder6.OpenComponent<global::MudBlazor.MudButton>(124);
                                        __builder6.AddComponentParameter(125, "Variant", global::MudBlazor.Variant.Outlined);
                                        __builder6.AddComponentParameter(126, "Color", global::MudBlazor.Color.Secondary);
                                        __builder6.AddComponentParameter(127, "StartIcon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M17.65 6.35C16.2 4.9 14.21 4 12 4c-4.42 0-7.99 3.58-7.99 8s3.57 8 7.99 8c3.73 0 6.84-2.55 7.73-6h-2.08c-.82 2.33-3.04 4-5.65 4-3.31 0-6-2.69-6-6s2.69-6 6-6c1.66 0 3.14.69 4.22 1.78L13 11h7V4l-2.35 2.35z\"/>");
                                        // Refresh re-reads the status through RefreshStatusAsync
                                        // and shows the full loading bar during the call, unlike
                                        // the silent background polls.
                                        __builder6.AddComponentParameter(128, "OnClick", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, RefreshStatusAsync));
                                        __builder6.AddAttribute(129, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder7) => {
                                            __builder7.AddContent(130, L["Refresh"]);
                                        }
                                        ));
                                        __builder6.CloseComponent();
                                    }
                                    else if (_status?.QrCode != null || _status?.QrCodeImage != null)
                                    {
                                        __builder6.OpenComponent<global::MudBlazor.MudButton>(131);
                                        __builder6.AddComponentParameter(132, "Variant", global::MudBlazor.Variant.Outlined);
                                        __builder6.AddComponentParameter(133, "Color", global::MudBlazor.Color.Error);
                                        // Cancel discards the pending QR session through the same
                                        // ExecuteDisconnectAsync used by Disconnect, without
                                        // asking first.
                                        __builder6.AddComponentParameter(134, "OnClick", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, CancelPendingConnectionAsync));
                                        __builder6.AddAttribute(135, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder7) => {
                                            __builder7.AddContent(136, L["Cancel"]);
                                        }
                                        ));
                                        __builder6.CloseComponent();
                                        __builder6.AddMarkupContent(137, "\n                            ");
                                        __builder6.OpenComponent<global::MudBlazor.MudButton>(138);
                                        __builder6.AddComponentParameter(139, "Variant", global::MudBlazor.Variant.Filled);
                                        __builder6.AddComponentParameter(140, "Color", global::MudBlazor.Color.Warning);
                                        __builder6.AddComponentParameter(141, "StartIcon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M17.65 6.35C16.2 4.9 14.21 4 12 4c-4.42 0-7.99 3.58-7.99 8s3.57 8 7.99 8c3.73 0 6.84-2.55 7.73-6h-2.08c-.82 2.33-3.04 4-5.65 4-3.31 0-6-2.69-6-6s2.69-6 6-6c1.66 0 3.14.69 4.22 1.78L13 11h7V4l-2.35 2.35z\"/>");
                                        // This button calls ReconnectAsync. When the reconnect
                                        // reply carries a code, the QR expiry clock restarts from
                                        // the moment that reply arrives.
                                        __builder6.AddComponentParameter(142, "OnClick", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, ReconnectAsync));
                                        __builder6.AddAttribute(143, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder7) => {
                                            __builder7.AddContent(144, L["NewQRCode"]);
                                        }
                                        ));
                                        __builder6.CloseComponent();
                                    }
                                    else
                                    {
                                        __builder6.OpenComponent<global::MudBlazor.MudButton>(145);
                                        __builder6.AddComponentParameter(146, "Variant", global::MudBlazor.Variant.Filled);
                                        __builder6.AddComponentParameter(147, "Color", global::MudBlazor.Color.Primary);
                                        __builder6.AddComponentParameter(148, "StartIcon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M3.9 12c0-1.71 1.39-3.1 3.1-3.1h4V7H7c-2.76 0-5 2.24-5 5s2.24 5 5 5h4v-1.9H7c-1.71 0-3.1-1.39-3.1-3.1zM8 13h8v-2H8v2zm9-6h-4v1.9h4c1.71 0 3.1 1.39 3.1 3.1s-1.39 3.1-3.1 3.1h-4V17h4c2.76 0 5-2.24 5-5s-2.24-5-5-5z\"/>");
                                        __builder6.AddComponentParameter(149, "OnClick", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, ConnectAsync));
                                        __builder6.AddAttribute(150, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder7) => {
                                            __builder7.AddContent(151, L["ConnectWhatsApp"]);
                                        }
                                        ));
                                        __builder6.CloseComponent();
                                    }
                                }
                                ));
                                __builder5.CloseComponent();
                                // The footer under the buttons shows a success notice when ready
                                // and the four scan steps when QR data is present. When neither
                                // holds, no footer is drawn.
                                if (_status?.Ready == true)
                                {
                                    __builder5.OpenComponent<global::MudBlazor.MudAlert>(152);
                                    __builder5.AddComponentParameter(153, "Severity", global::MudBlazor.Severity.Success);
                                    __builder5.AddComponentParameter(154, "Dense", true);
                                    __builder5.AddComponentParameter(155, "Icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M9 16.17L4.83 12l-1.42 1.41L9 19 21 7l-1.41-1.41z\"/>");
                                    __builder5.AddAttribute(156, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                        __builder6.AddContent(157, L["WhatsAppReadyMessage"]);
                                    }
                                    ));
                                    __builder5.CloseComponent();
                                }
                                else if (_status?.QrCode != null || _status?.QrCodeImage != null)
                                {
                                    __builder5.OpenComponent<global::MudBlazor.MudAlert>(158);
                                    __builder5.AddComponentParameter(159, "Severity", global::MudBlazor.Severity.Info);
                                    __builder5.AddComponentParameter(160, "Dense", true);
                                    __builder5.AddAttribute(161, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                        __builder6.OpenComponent<global::MudBlazor.MudText>(162);
                                        __builder6.AddAttribute(163, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder7) => {
                                            __builder7.AddContent(164, L["ScanInstructions"]);
                                        }
                                        ));
                                        __builder6.CloseComponent();
                                        __builder6.AddMarkupContent(165, "\n                            ");
                                        // The four scan steps are string-typed list items that
                                        // carry only localized text. Each is created through a
                                        // TypeInference helper so that MudListItem gets its type
                                        // argument.
                                        __builder6.OpenComponent<global::MudBlazor.MudList<string>>(166);
                                        __builder6.AddComponentParameter(167, "Dense", true);
                                        __builder6.AddAttribute(168, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder7) => {
                                            global::__Blazor.SendMessageManagerFrontend.Pages.WhatsApp.TypeInference.CreateMudListItem_0<string>(__builder7, 169, 170, (__builder8) => {
                                                __builder8.AddContent(171, L["Step1"]);
                                            }
                                            );
                                            __builder7.AddMarkupContent(172, "\n                                ");
                                            global::__Blazor.SendMessageManagerFrontend.Pages.WhatsApp.TypeInference.CreateMudListItem_1<string>(__builder7, 173, 174, (__builder8) => {
                                                __builder8.AddContent(175, L["Step2"]);
                                            }
                                            );
                                            __builder7.AddMarkupContent(176, "\n                                ");
                                            global::__Blazor.SendMessageManagerFrontend.Pages.WhatsApp.TypeInference.CreateMudListItem_2<string>(__builder7, 177, 178, (__builder8) => {
                                                __builder8.AddContent(179, L["Step3"]);
                                            }
                                            );
                                            __builder7.AddMarkupContent(180, "\n                                ");
                                            global::__Blazor.SendMessageManagerFrontend.Pages.WhatsApp.TypeInference.CreateMudListItem_3<string>(__builder7, 181, 182, (__builder8) => {
                                                __builder8.AddContent(183, L["Step4"]);
                                            }
                                            );
                                        }
                                        ));
                                        __builder6.CloseComponent();
                                    }
                                    ));
                                    __builder5.CloseComponent();
                                }
                            }
                            ));
                            __builder4.CloseComponent();
                        }
                        ));
                        __builder3.CloseComponent();
                    }
                    ));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(184, "\n        \n        ");
                    __builder2.OpenComponent<global::MudBlazor.MudItem>(185);
                    __builder2.AddComponentParameter(186, "xs", 12);
                    __builder2.AddComponentParameter(187, "md", 6);
                    __builder2.AddAttribute(188, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                        // The right-hand card shows the QR code only while the session is not
                        // ready. Reading _status.Ready without ?. is sound here: the first operand
                        // is false whenever _status is null, and && then skips the second.
                        if ((_status?.QrCode != null || _status?.QrCodeImage != null) && _status.Ready != true)
                        {
                            __builder3.OpenComponent<global::MudBlazor.MudPaper>(189);
                            __builder3.AddComponentParameter(190, "Class", "pa-4 text-center");
                            __builder3.AddComponentParameter(191, "Elevation", 4);
                            __builder3.AddAttribute(192, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                                __builder4.OpenComponent<global::MudBlazor.MudText>(193);
                                __builder4.AddComponentParameter(194, "Typo", global::MudBlazor.Typo.h6);
                                __builder4.AddComponentParameter(195, "Class", "mb-3");
                                __builder4.AddAttribute(196, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                    __builder5.AddContent(197, L["QRCode"]);
                                }
                                ));
                                __builder4.CloseComponent();
                                __builder4.AddMarkupContent(198, "\n                    ");
                                __builder4.OpenComponent<global::MudBlazor.MudPaper>(199);
                                __builder4.AddComponentParameter(200, "Class", "pa-4 d-inline-block");
                                __builder4.AddComponentParameter(201, "Elevation", 0);
                                __builder4.AddAttribute(202, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                    // An image, when present, takes precedence over the raw QR
                                    // text. With only text, the card shows a waiting notice
                                    // instead of rendering anything from that text.
                                    if (!string.IsNullOrEmpty(_status?.QrCodeImage))
                                    {
                                        // Accepts either a complete data URI or bare base64. A
                                        // value that starts with "data:" is used unchanged, while
                                        // a value such as "ABC123" becomes
                                        // "data:image/png;base64,ABC123" before it is set as the
                                        // image source.
                                        var imgSrc = _status.QrCodeImage.StartsWith("data:") ? _status.QrCodeImage : $"data:image/png;base64,{_status.QrCodeImage}";
                                        __builder5.OpenElement(203, "img");
                                        __builder5.AddAttribute(204, "src", imgSrc);
                                        // The alt attribute takes the localized text, cast so the
                                        // attribute receives a plain string rather than the
                                        // LocalizedString object.
                                        __builder5.AddAttribute(205, "alt", (string) (L["QRCodeWhatsApp"]));
                                        __builder5.AddAttribute(206, "style", "max-width: 250px; display: block; margin: auto;");
                                        __builder5.CloseElement();
                                    }
                                    else if (!string.IsNullOrEmpty(_status?.QrCode))
                                    {
                                        __builder5.OpenComponent<global::MudBlazor.MudAlert>(207);
                                        __builder5.AddComponentParameter(208, "Severity", global::MudBlazor.Severity.Warning);
                                        __builder5.AddComponentParameter(209, "Dense", true);
                                        __builder5.AddAttribute(210, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                            __builder6.AddContent(211, L["WaitingForQRCodeImage"]);
                                        }
                                        ));
                                        __builder5.CloseComponent();
                                    }
                                }
                                ));
                                __builder4.CloseComponent();
                                __builder4.AddMarkupContent(212, "\n                    ");
                                __builder4.OpenComponent<global::MudBlazor.MudText>(213);
                                __builder4.AddComponentParameter(214, "Typo", global::MudBlazor.Typo.body2);
                                __builder4.AddComponentParameter(215, "Class", "mt-2 d-block");
                                __builder4.AddAttribute(216, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                    __builder5.OpenComponent<global::MudBlazor.MudProgressCircular>(217);
                                    __builder5.AddComponentParameter(218, "Size", global::MudBlazor.Size.Small);
                                    __builder5.AddComponentParameter(219, "Indeterminate", true);
                                    __builder5.AddComponentParameter(220, "Class", "mr-1");
                                    __builder5.CloseComponent();
                                    __builder5.AddMarkupContent(221, "\n                        ");
                                    // The spinner and caption sit under the code. The refreshing
                                    // itself is done by the 5 s AutoRefreshLoopAsync, which also
                                    // replaces the code with an expiry error once it is older than
                                    // QrCodeExpiry.
                                    __builder5.AddContent(222, L["AutoRefreshingQR"]);
                                }
                                ));
                                __builder4.CloseComponent();
                            }
                            ));
                            __builder3.CloseComponent();
                        }
                        else if (_status?.Ready == true)
                        {
                            // When ready, the right-hand card holds three full-width outlined
                            // buttons. They navigate by Href to /contacts, /schedules and
                            // /messages and have no click handlers of their own.
                            __builder3.OpenComponent<global::MudBlazor.MudPaper>(223);
                            __builder3.AddComponentParameter(224, "Class", "pa-4");
                            __builder3.AddComponentParameter(225, "Elevation", 2);
                            __builder3.AddAttribute(226, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                                __builder4.OpenComponent<global::MudBlazor.MudText>(227);
                                __builder4.AddComponentParameter(228, "Typo", global::MudBlazor.Typo.h6);
                                __builder4.AddComponentParameter(229, "Class", "mb-3");
                                __builder4.AddAttribute(230, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                    __builder5.AddContent(231, L["AvailableActions"]);
                                }
                                ));
                                __builder4.CloseComponent();
                                __builder4.AddMarkupContent(232, "\n                    \n                    ");
                                __builder4.OpenComponent<global::MudBlazor.MudStack>(233);
                                __builder4.AddComponentParameter(234, "Spacing", 2);
                                __builder4.AddAttribute(235, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                    __builder5.OpenComponent<global::MudBlazor.MudButton>(236);
                                    __builder5.AddComponentParameter(237, "FullWidth", true);
                                    __builder5.AddComponentParameter(238, "Variant", global::MudBlazor.Variant.Outlined);
                                    __builder5.AddComponentParameter(239, "Color", global::MudBlazor.Color.Primary);
                                    __builder5.AddComponentParameter(240, "StartIcon", "<g><rect fill=\"none\" height=\"24\" width=\"24\"/></g><g><g><g><path d=\"M17.5,4.5c-1.95,0-4.05,0.4-5.5,1.5c-1.45-1.1-3.55-1.5-5.5-1.5S2.45,4.9,1,6v14.65c0,0.65,0.73,0.45,0.75,0.45 C3.1,20.45,5.05,20,6.5,20c1.95,0,4.05,0.4,5.5,1.5c1.35-0.85,3.8-1.5,5.5-1.5c1.65,0,3.35,0.3,4.75,1.05 C22.66,21.26,23,20.86,23,20.6V6C21.51,4.88,19.37,4.5,17.5,4.5z M21,18.5c-1.1-0.35-2.3-0.5-3.5-0.5c-1.7,0-4.15,0.65-5.5,1.5V8 c1.35-0.85,3.8-1.5,5.5-1.5c1.2,0,2.4,0.15,3.5,0.5V18.5z\"/></g></g></g>");
                                    __builder5.AddComponentParameter(241, "Href", "/contacts");
                                    __builder5.AddAttribute(242, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                        __builder6.AddContent(243, L["ImportWhatsAppContacts"]);
                                    }
                                    ));
                                    __builder5.CloseComponent();
                                    __builder5.AddMarkupContent(244, "\n                        \n                        ");
                                    __builder5.OpenComponent<global::MudBlazor.MudButton>(245);
                                    __builder5.AddComponentParameter(246, "FullWidth", true);
                                    __builder5.AddComponentParameter(247, "Variant", global::MudBlazor.Variant.Outlined);
                                    __builder5.AddComponentParameter(248, "Color", global::MudBlazor.Color.Secondary);
                                    __builder5.AddComponentParameter(249, "StartIcon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M2.01 21L23 12 2.01 3 2 10l15 2-15 2z\"/>");
                                    __builder5.AddComponentParameter(250, "Href", "/schedules");
                                    __builder5.AddAttribute(251, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                        __builder6.AddContent(252, L["CreateSchedule"]);
                                    }
                                    ));
                                    __builder5.CloseComponent();
                                    __builder5.AddMarkupContent(253, "\n                        \n                        ");
                                    __builder5.OpenComponent<global::MudBlazor.MudButton>(254);
                                    __builder5.AddComponentParameter(255, "FullWidth", true);
                                    __builder5.AddComponentParameter(256, "Variant", global::MudBlazor.Variant.Outlined);
                                    __builder5.AddComponentParameter(257, "Color", global::MudBlazor.Color.Tertiary);
                                    __builder5.AddComponentParameter(258, "StartIcon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M20 2H4c-1.1 0-1.99.9-1.99 2L2 22l4-4h14c1.1 0 2-.9 2-2V4c0-1.1-.9-2-2-2zm-2 12H6v-2h12v2zm0-3H6V9h12v2zm0-3H6V6h12v2z\"/>");
                                    __builder5.AddComponentParameter(259, "Href", "/messages");
                                    __builder5.AddAttribute(260, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                        __builder6.AddContent(261, L["ViewHistory"]);
                                    }
                                    ));
                                    __builder5.CloseComponent();
                                }
                                ));
                                __builder4.CloseComponent();
                            }
                            ));
                            __builder3.CloseComponent();
                        }
                        else
                        {
                            // Covers every non-ready state without QR data: disconnected, failed
                            // and in-progress. The card shows three numbered steps whose avatar
                            // colours come from _activeStep.
                            __builder3.OpenComponent<global::MudBlazor.MudPaper>(262);
                            __builder3.AddComponentParameter(263, "Class", "pa-4");
                            __builder3.AddComponentParameter(264, "Elevation", 2);
                            __builder3.AddAttribute(265, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                                __builder4.OpenComponent<global::MudBlazor.MudText>(266);
                                __builder4.AddComponentParameter(267, "Typo", global::MudBlazor.Typo.h6);
                                __builder4.AddComponentParameter(268, "Class", "mb-3");
                                __builder4.AddAttribute(269, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                    __builder5.AddContent(270, L["HowToConnect"]);
                                }
                                ));
                                __builder4.CloseComponent();
                                __builder4.AddMarkupContent(271, "\n                    \n                    ");
                                __builder4.OpenComponent<global::MudBlazor.MudStack>(272);
                                __builder4.AddComponentParameter(273, "Spacing", 3);
                                __builder4.AddAttribute(274, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                    __builder5.OpenComponent<global::MudBlazor.MudStack>(275);
                                    __builder5.AddComponentParameter(276, "Row", true);
                                    __builder5.AddComponentParameter(277, "Spacing", 2);
                                    __builder5.AddComponentParameter(278, "AlignItems", global::MudBlazor.AlignItems.Center);
                                    __builder5.AddAttribute(279, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                        __builder6.OpenComponent<global::MudBlazor.MudAvatar>(280);
                                        // Step 1 avatar is Success once _activeStep is above 0 and
                                        // Primary otherwise, so at step 0 it is the highlighted
                                        // current step.
                                        __builder6.AddComponentParameter(281, "Color", _activeStep > 0 ? Color.Success : Color.Primary);
                                        __builder6.AddComponentParameter(282, "Size", global::MudBlazor.Size.Medium);
                                        __builder6.AddAttribute(283, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder7) => {
                                            __builder7.AddContent(284, "1");
                                        }
                                        ));
                                        __builder6.CloseComponent();
                                        __builder6.AddMarkupContent(285, "\n                            ");
                                        __builder6.OpenElement(286, "div");
                                        __builder6.OpenComponent<global::MudBlazor.MudText>(287);
                                        __builder6.AddAttribute(288, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder7) => {
                                            __builder7.OpenElement(289, "b");
                                            __builder7.AddContent(290, L["HowToStep1Title"]);
                                            __builder7.CloseElement();
                                        }
                                        ));
                                        __builder6.CloseComponent();
                                        __builder6.AddMarkupContent(291, "\n                                ");
                                        __builder6.OpenComponent<global::MudBlazor.MudText>(292);
                                        __builder6.AddComponentParameter(293, "Typo", global::MudBlazor.Typo.body2);
                                        __builder6.AddAttribute(294, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder7) => {
                                            __builder7.AddContent(295, L["HowToStep1Desc"]);
                                        }
                                        ));
                                        __builder6.CloseComponent();
                                        __builder6.CloseElement();
                                    }
                                    ));
                                    __builder5.CloseComponent();
                                    __builder5.AddMarkupContent(296, "\n                        ");
                                    __builder5.OpenComponent<global::MudBlazor.MudStack>(297);
                                    __builder5.AddComponentParameter(298, "Row", true);
                                    __builder5.AddComponentParameter(299, "Spacing", 2);
                                    __builder5.AddComponentParameter(300, "AlignItems", global::MudBlazor.AlignItems.Center);
                                    __builder5.AddAttribute(301, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                        __builder6.OpenComponent<global::MudBlazor.MudAvatar>(302);
                                        // Step 2 avatar is Success above 1, Primary at exactly 1
                                        // and Default below. In this branch UpdateStep leaves
                                        // _activeStep at 0 or 1. For a connecting status without a
                                        // QR code (step 1), step 1 shows Success and step 2 shows
                                        // Primary.
                                        __builder6.AddComponentParameter(303, "Color", _activeStep > 1 ? Color.Success :
                                              _activeStep == 1 ? Color.Primary : Color.Default);
                                        __builder6.AddComponentParameter(304, "Size", global::MudBlazor.Size.Medium);
                                        __builder6.AddAttribute(305, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder7) => {
                                            __builder7.AddContent(306, "2");
                                        }
                                        ));
                                        __builder6.CloseComponent();
                                        __builder6.AddMarkupContent(307, "\n                            ");
                                        __builder6.OpenElement(308, "div");
                                        __builder6.OpenComponent<global::MudBlazor.MudText>(309);
                                        __builder6.AddAttribute(310, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder7) => {
                                            __builder7.OpenElement(311, "b");
                                            __builder7.AddContent(312, L["HowToStep2Title"]);
                                            __builder7.CloseElement();
                                        }
                                        ));
                                        __builder6.CloseComponent();
                                        __builder6.AddMarkupContent(313, "\n                                ");
                                        __builder6.OpenComponent<global::MudBlazor.MudText>(314);
                                        __builder6.AddComponentParameter(315, "Typo", global::MudBlazor.Typo.body2);
                                        __builder6.AddAttribute(316, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder7) => {
                                            __builder7.AddContent(317, L["HowToStep2Desc"]);
                                        }
                                        ));
                                        __builder6.CloseComponent();
                                        __builder6.CloseElement();
                                    }
                                    ));
                                    __builder5.CloseComponent();
                                    __builder5.AddMarkupContent(318, "\n                        ");
                                    __builder5.OpenComponent<global::MudBlazor.MudStack>(319);
                                    __builder5.AddComponentParameter(320, "Row", true);
                                    __builder5.AddComponentParameter(321, "Spacing", 2);
                                    __builder5.AddComponentParameter(322, "AlignItems", global::MudBlazor.AlignItems.Center);
                                    __builder5.AddAttribute(323, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                        __builder6.OpenComponent<global::MudBlazor.MudAvatar>(324);
                                        // Step 3 uses the same rule one step later, so at the
                                        // values 0 and 1 reachable in this branch it stays
                                        // Default.
                                        __builder6.AddComponentParameter(325, "Color", _activeStep > 2 ? Color.Success :
                                              _activeStep == 2 ? Color.Primary : Color.Default);
                                        __builder6.AddComponentParameter(326, "Size", global::MudBlazor.Size.Medium);
                                        __builder6.AddAttribute(327, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder7) => {
                                            __builder7.AddContent(328, "3");
                                        }
                                        ));
                                        __builder6.CloseComponent();
                                        __builder6.AddMarkupContent(329, "\n                            ");
                                        __builder6.OpenElement(330, "div");
                                        __builder6.OpenComponent<global::MudBlazor.MudText>(331);
                                        __builder6.AddAttribute(332, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder7) => {
                                            __builder7.OpenElement(333, "b");
                                            __builder7.AddContent(334, L["HowToStep3Title"]);
                                            __builder7.CloseElement();
                                        }
                                        ));
                                        __builder6.CloseComponent();
                                        __builder6.AddMarkupContent(335, "\n                                ");
                                        __builder6.OpenComponent<global::MudBlazor.MudText>(336);
                                        __builder6.AddComponentParameter(337, "Typo", global::MudBlazor.Typo.body2);
                                        __builder6.AddAttribute(338, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder7) => {
                                            __builder7.AddContent(339, L["HowToStep3Desc"]);
                                        }
                                        ));
                                        __builder6.CloseComponent();
                                        __builder6.CloseElement();
                                    }
                                    ));
                                    __builder5.CloseComponent();
                                }
                                ));
                                __builder4.CloseComponent();
                                __builder4.AddMarkupContent(340, "\n                    \n                    ");
                                __builder4.OpenComponent<global::MudBlazor.MudAlert>(341);
                                __builder4.AddComponentParameter(342, "Severity", global::MudBlazor.Severity.Warning);
                                __builder4.AddComponentParameter(343, "Dense", true);
                                __builder4.AddComponentParameter(344, "Class", "mt-3");
                                __builder4.AddAttribute(345, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                    __builder5.OpenComponent<global::MudBlazor.MudText>(346);
                                    __builder5.AddAttribute(347, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                        __builder6.OpenElement(348, "b");
                                        __builder6.AddContent(349, L["Important"]);
                                        __builder6.CloseElement();
                                    }
                                    ));
                                    __builder5.CloseComponent();
                                    __builder5.AddMarkupContent(350, "\n                        ");
                                    __builder5.OpenComponent<global::MudBlazor.MudText>(351);
                                    __builder5.AddComponentParameter(352, "Typo", global::MudBlazor.Typo.body2);
                                    __builder5.AddAttribute(353, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                        __builder6.AddContent(354, L["ImportantWarning"]);
                                    }
                                    ));
                                    __builder5.CloseComponent();
                                }
                                ));
                                __builder4.CloseComponent();
                            }
                            ));
                            __builder3.CloseComponent();
                        }
                    }
                    ));
                    __builder2.CloseComponent();
                }
                ));
                __builder.CloseComponent();
                // The information row below this divider is static localized text and appears in
                // every non-loading state.
                __builder.OpenComponent<global::MudBlazor.MudDivider>(355);
                __builder.AddComponentParameter(356, "Class", "my-6");
                __builder.CloseComponent();
                __builder.OpenComponent<global::MudBlazor.MudText>(357);
                __builder.AddComponentParameter(358, "Typo", global::MudBlazor.Typo.h5);
                __builder.AddAttribute(359, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                    __builder2.AddContent(360, L["Information"]);
                }
                ));
                __builder.CloseComponent();
                __builder.OpenComponent<global::MudBlazor.MudGrid>(361);
                __builder.AddComponentParameter(362, "Class", "mt-2");
                __builder.AddAttribute(363, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                    // Three equal columns of 4 of 12 units each from md up, stacked at full width
                    // on narrower screens.
                    __builder2.OpenComponent<global::MudBlazor.MudItem>(364);
                    __builder2.AddComponentParameter(365, "xs", 12);
                    __builder2.AddComponentParameter(366, "md", 4);
                    __builder2.AddAttribute(367, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                        __builder3.OpenComponent<global::MudBlazor.MudAlert>(368);
                        __builder3.AddComponentParameter(369, "Severity", global::MudBlazor.Severity.Info);
                        __builder3.AddComponentParameter(370, "Dense", true);
                        __builder3.AddAttribute(371, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                            __builder4.OpenComponent<global::MudBlazor.MudText>(372);
                            __builder4.AddAttribute(373, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                __builder5.OpenElement(374, "b");
                                __builder5.AddContent(375, L["PersistentSession"]);
                                __builder5.CloseElement();
                            }
                            ));
                            __builder4.CloseComponent();
                            __builder4.AddMarkupContent(376, "\n                ");
                            __builder4.OpenComponent<global::MudBlazor.MudText>(377);
                            __builder4.AddComponentParameter(378, "Typo", global::MudBlazor.Typo.body2);
                            __builder4.AddAttribute(379, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                __builder5.AddContent(380, L["PersistentSessionDesc"]);
                            }
                            ));
                            __builder4.CloseComponent();
                        }
                        ));
                        __builder3.CloseComponent();
                    }
                    ));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(381, "\n        \n        ");
                    __builder2.OpenComponent<global::MudBlazor.MudItem>(382);
                    __builder2.AddComponentParameter(383, "xs", 12);
                    __builder2.AddComponentParameter(384, "md", 4);
                    __builder2.AddAttribute(385, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                        __builder3.OpenComponent<global::MudBlazor.MudAlert>(386);
                        __builder3.AddComponentParameter(387, "Severity", global::MudBlazor.Severity.Info);
                        __builder3.AddComponentParameter(388, "Dense", true);
                        __builder3.AddAttribute(389, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                            __builder4.OpenComponent<global::MudBlazor.MudText>(390);
                            __builder4.AddAttribute(391, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                __builder5.OpenElement(392, "b");
                                __builder5.AddContent(393, L["MessageLimit"]);
                                __builder5.CloseElement();
                            }
                            ));
                            __builder4.CloseComponent();
                            __builder4.AddMarkupContent(394, "\n                ");
                            __builder4.OpenComponent<global::MudBlazor.MudText>(395);
                            __builder4.AddComponentParameter(396, "Typo", global::MudBlazor.Typo.body2);
                            __builder4.AddAttribute(397, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                __builder5.AddContent(398, L["MessageLimitDesc"]);
                            }
                            ));
                            __builder4.CloseComponent();
                        }
                        ));
                        __builder3.CloseComponent();
                    }
                    ));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(399, "\n        \n        ");
                    __builder2.OpenComponent<global::MudBlazor.MudItem>(400);
                    __builder2.AddComponentParameter(401, "xs", 12);
                    __builder2.AddComponentParameter(402, "md", 4);
                    __builder2.AddAttribute(403, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                        __builder3.OpenComponent<global::MudBlazor.MudAlert>(404);
                        __builder3.AddComponentParameter(405, "Severity", global::MudBlazor.Severity.Info);
                        __builder3.AddComponentParameter(406, "Dense", true);
                        __builder3.AddAttribute(407, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                            __builder4.OpenComponent<global::MudBlazor.MudText>(408);
                            __builder4.AddAttribute(409, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                __builder5.OpenElement(410, "b");
                                __builder5.AddContent(411, L["Security"]);
                                __builder5.CloseElement();
                            }
                            ));
                            __builder4.CloseComponent();
                            __builder4.AddMarkupContent(412, "\n                ");
                            __builder4.OpenComponent<global::MudBlazor.MudText>(413);
                            __builder4.AddComponentParameter(414, "Typo", global::MudBlazor.Typo.body2);
                            __builder4.AddAttribute(415, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                __builder5.AddContent(416, L["SecurityDesc"]);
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
            }
            // This is placed outside the loading check, so the help button stays available while
            // the progress bar replaces the rest of the page.
            __builder.OpenComponent<SendMessageManagerFrontend.Components.PageHelpButton>(417);
            __builder.AddComponentParameter(418, "PageKey", "WhatsApp");
            __builder.CloseComponent();
        }
        #pragma warning restore 1998
#nullable restore
#line 342 "WhatsApp.razor"
       
    /// <summary>
    /// Localizer for every visible text and message. Where a message must be stored as a plain
    /// string in a status record or passed to SetConnectionError, .Value takes the resolved text
    /// out of the LocalizedString.
    /// </summary>
    [Inject] private IStringLocalizer<Strings> L { get; set; } = null!;
    /// <summary>
    /// Used only by DisconnectAsync for its confirmation box. Snackbar below shows transient
    /// notices for disconnects, errors and lost sessions.
    /// </summary>
    [Inject] private IDialogService DialogService { get; set; } = null!;
    [Inject] private ISnackbar Snackbar { get; set; } = null!;
    /// <summary>
    /// Backend for the four operations this page performs: status, connect, reconnect and
    /// disconnect. The status, connect and reconnect calls return a (status, error) pair in which
    /// either part may be null, while disconnect returns only a success flag.
    /// </summary>
    [Inject] private IWhatsAppService WhatsAppService { get; set; } = null!;

    /// <summary>
    /// Starts true so the first render, which happens while OnInitializedAsync awaits the first
    /// status call, shows the progress bar instead of a null status.
    /// </summary>
    private bool _isLoading = true;
    /// <summary>
    /// Last known session state. It is null only until the first fetch completes, because every
    /// later write stores either a service reply or a record built by CreateErrorStatus.
    /// </summary>
    private WhatsAppStatusResponse? _status;
    /// <summary>
    /// Set for the whole connect or reconnect attempt, including its background poller. It turns a
    /// second attempt into a no-op and makes the 5 s loop skip its ticks, so the two pollers do not
    /// both write _status during an attempt.
    /// </summary>
    private bool _isConnecting;
    /// <summary>
    /// A QR code counts as expired once more than 20 s have passed since it was first seen. The
    /// check runs only on the 5 s loop's ticks, so expiry is noticed at the first tick after 20 s,
    /// typically 20 to 25 s after that moment.
    /// </summary>
    private static readonly TimeSpan QrCodeExpiry = TimeSpan.FromSeconds(20);
    /// <summary>
    /// Progress through the three how-to steps. UpdateStep sets it to 0, 1 or 3 from _status, and
    /// ExecuteDisconnectAsync resets it to 0.
    /// </summary>
    private int _activeStep = 0;
    /// <summary>
    /// Cancels the 2 s connection poller. Each connect or reconnect installs a new one, and it is
    /// cancelled by disconnect and by Dispose.
    /// </summary>
    private CancellationTokenSource? _pollingCts;
    /// <summary>
    /// Cancels the 5 s background loop started by StartAutoRefresh.
    /// </summary>
    private CancellationTokenSource? _refreshCts;
    /// <summary>
    /// Stopwatch timestamp of when the current QR code was first seen, or null when no code is
    /// tracked. Stopwatch.GetElapsedTime reads it against a monotonic clock, so wall-clock changes
    /// do not shift the expiry.
    /// </summary>
    private long? _qrCodeGeneratedAt;

    /// <summary>
    /// Loads the status once with the loading bar, then starts the background loop. The loop begins
    /// only after that first fetch has finished, and PeriodicTimer's first tick comes one full
    /// period later, so the first background poll follows about 5 s after the initial load.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        await RefreshStatusAsync();
        StartAutoRefresh();
    }

    /// <summary>
    /// Cancels and disposes any earlier loop's token before creating a new one, so an older loop is
    /// told to stop before a new one starts. The loop task is discarded rather than awaited and
    /// reports nothing back to the caller.
    /// </summary>
    private void StartAutoRefresh()
    {
        _refreshCts?.Cancel();
        _refreshCts?.Dispose();
        _refreshCts = new CancellationTokenSource();
        _ = AutoRefreshLoopAsync(_refreshCts.Token);
    }

    private async Task AutoRefreshLoopAsync(CancellationToken cancellationToken)
    {
        // Both catch clauses swallow their exception. Cancelling this loop's own token ends it
        // quietly, and any other exception also ends it without a message. StartAutoRefresh,
        // called only from OnInitializedAsync, is what starts the loop.
        try
        {
            // The timer ticks every 5 s, and WaitForNextTickAsync throws
            // OperationCanceledException once the token is cancelled, which is how Dispose ends
            // this loop. The using declaration disposes the timer on every exit.
            using var timer = new PeriodicTimer(TimeSpan.FromSeconds(5));

            while (await timer.WaitForNextTickAsync(cancellationToken))
            {
                // While a connect or reconnect attempt is running, PollConnectionAsync does the
                // polling, so this tick is simply skipped and not queued for later.
                if (_isConnecting)
                {
                    continue;
                }

                // The body runs through InvokeAsync so the field writes, snackbar calls and
                // StateHasChanged happen on the renderer's context rather than on the timer's
                // continuation.
                await InvokeAsync(async () =>
                {
                    // Readiness is captured before polling so the warning fires only on a change
                    // from ready to not ready. A status that stays not ready over several ticks
                    // does not repeat it.
                    var wasReady = _status?.Ready == true;
                    await PollStatusAsync();

                    if (wasReady && _status?.Ready != true)
                    {
                        Snackbar.Add(L["WhatsAppDisconnected"], Severity.Warning);
                    }

                    // Expiry needs three things: a tracked timestamp, more than QrCodeExpiry
                    // elapsed, and a status that is present and explicitly not ready. For example,
                    // a code first seen 22 s ago is replaced by an error record carrying the
                    // expiry message, and the timestamp is cleared. On the next tick the poll runs
                    // first and overwrites this record with the service reply. If that reply still
                    // has a code, the clock restarts from that tick.
                    if (_qrCodeGeneratedAt.HasValue &&
                        Stopwatch.GetElapsedTime(_qrCodeGeneratedAt.Value) > QrCodeExpiry &&
                        _status?.Ready == false)
                    {
                        _status = CreateErrorStatus(L["WhatsAppQrCodeExpired"].Value);
                        _qrCodeGeneratedAt = null;
                        UpdateStep();
                    }

                    // Renders after every non-skipped tick, whether or not anything changed.
                    StateHasChanged();
                });
            }
        }
        catch (OperationCanceledException) when (cancellationToken.IsCancellationRequested)
        {
        }
        catch
        {
        }
    }
    
    /// <summary>
    /// Maps _status to a step index. Ready gives 3. Any non-null QR field, or one of the five
    /// in-progress status strings, gives 1. Everything else gives 0, including a null status and
    /// records from CreateErrorStatus. The QR test is a plain null check, so an empty string counts
    /// here, unlike in HasQrCode.
    /// </summary>
    private void UpdateStep()
    {
        if (_status?.Ready == true)
        {
            _activeStep = 3;
        }
        else if (_status?.QrCode != null || _status?.QrCodeImage != null)
        {
            _activeStep = 1;
        }
        else if (_status?.Status is "connecting" or "initializing" or "created" or "pairing" or "recovering")
        {
            _activeStep = 1;
        }
        else
        {
            _activeStep = 0;
        }
    }

    /// <summary>
    /// Fetches the status with the loading bar up. A null status becomes an error record carrying
    /// the service's error text, or the localized WhatsAppStatusError text when that is null too.
    /// Unlike PollStatusAsync, it leaves _qrCodeGeneratedAt untouched and does not carry over an
    /// earlier error. As the Refresh button's handler, it gets one framework render when it first
    /// awaits and another when it finishes, which is what shows and then hides the bar.
    /// </summary>
    private async Task RefreshStatusAsync()
    {
        _isLoading = true;

        var (status, error) = await WhatsAppService.GetStatusWithErrorAsync();
        // For example, a null status with error "timeout" yields an error record with "timeout",
        // and a null status with a null error yields one with the localized fallback.
        _status = status ?? CreateErrorStatus(error ?? L["WhatsAppStatusError"].Value);
        UpdateStep();

        _isLoading = false;
    }

    /// <summary>
    /// Quiet refresh used by both pollers. It does not touch _isLoading, and its callers render
    /// afterwards themselves.
    /// </summary>
    private async Task PollStatusAsync()
    {
        var (status, error) = await WhatsAppService.GetStatusWithErrorAsync();

        // An error string wins. The returned status is kept when present, otherwise an error
        // record is built, and in both cases Error is overwritten with the message through a
        // record with-expression. The QR timestamp is left as it was, so an error reply during a
        // QR session does not reset the expiry clock.
        if (!string.IsNullOrWhiteSpace(error))
        {
            _status = status ?? CreateErrorStatus(error);
            _status = _status with { Error = error };
            UpdateStep();
            return;
        }

        // A null status with no error changes nothing, so the previous state stays on screen.
        if (status is not null)
        {
            // Ready and "disconnected" both stop the QR clock. For "disconnected",
            // PreserveConnectionError keeps an earlier error message visible when the new reply
            // has none.
            if (status.Ready)
            {
                _status = status;
                _qrCodeGeneratedAt = null;
            }
            else if (status.Status == "disconnected")
            {
                _status = PreserveConnectionError(status);
                _qrCodeGeneratedAt = null;
            }
            else
            {
                _status = status;
                // ??= starts the clock only for the first code seen. Later polls that return a
                // different code keep the original start time, so the expiry counts from the first
                // code. A reply without any code clears the clock.
                if (HasQrCode(status))
                {
                    _qrCodeGeneratedAt ??= Stopwatch.GetTimestamp();
                }
                else
                {
                    _qrCodeGeneratedAt = null;
                }
            }

            UpdateStep();
        }
    }

    /// <summary>
    /// Starts a connection attempt. The guard and flag turn a repeated click into a no-op until the
    /// attempt ends, and the loading bar is raised for the service call. Any earlier poller is
    /// cancelled first. When a poller is launched below, _isConnecting stays set after this method
    /// returns and is cleared by that poller.
    /// </summary>
    private async Task ConnectAsync()
    {
        if (_isConnecting) return;
        _isConnecting = true;
        _isLoading = true;

        if (_pollingCts != null)
        {
            await _pollingCts.CancelAsync();
        }
        _pollingCts = new CancellationTokenSource();
        // Kept in a local so the poller launched below holds this attempt's token even after a
        // later attempt replaces _pollingCts.
        var cts = _pollingCts;

        // The reply is handled in three ways. No status means an immediate error using the service
        // message or a localized fallback. A status of "disconnected" or "close" is treated as a
        // final failure. Anything else hands over to PollConnectionAsync.
        var (status, error) = await WhatsAppService.ConnectAsync();

        if (status is not null)
        {
            _status = status;
            // Unlike PollStatusAsync, this resets the clock from the reply instead of keeping an
            // earlier start, so a code returned by this call gets the full QrCodeExpiry.
            _qrCodeGeneratedAt = HasQrCode(status) ? Stopwatch.GetTimestamp() : null;
            UpdateStep();
            _isLoading = false;
            StateHasChanged();
            // A reply that already reports "disconnected" or "close" is replaced by the localized
            // failure message, and no poller starts for this attempt.
            if (IsTerminalConnectionFailure(status))
            {
                SetConnectionError(L["WhatsAppConnectionFailed"].Value);
                _isConnecting = false;
                return;
            }

            // Fire-and-forget: the poller is not awaited, so this handler returns while polling
            // continues.
            _ = PollConnectionAsync(cts);
        }
        else
        {
            // No status means the call failed outright. The service's own message is preferred
            // over the localized ConnectionError text, and both flags are cleared so the page is
            // usable again.
            SetConnectionError(error ?? L["ConnectionError"].Value);
            _isConnecting = false;
            _isLoading = false;
        }
    }

    /// <summary>
    /// Same flow as ConnectAsync, but it calls the service's reconnect operation and falls back to
    /// the ReconnectError text. It is the handler behind the new-QR-code button.
    /// </summary>
    private async Task ReconnectAsync()
    {
        if (_isConnecting) return;
        _isConnecting = true;
        _isLoading = true;

        if (_pollingCts != null)
        {
            await _pollingCts.CancelAsync();
        }
        _pollingCts = new CancellationTokenSource();
        var cts = _pollingCts;

        var (status, error) = await WhatsAppService.ReconnectAsync();

        if (status is not null)
        {
            _status = status;
            _qrCodeGeneratedAt = HasQrCode(status) ? Stopwatch.GetTimestamp() : null;
            UpdateStep();
            _isLoading = false;
            StateHasChanged();
            if (IsTerminalConnectionFailure(status))
            {
                SetConnectionError(L["WhatsAppConnectionFailed"].Value);
                _isConnecting = false;
                return;
            }

            _ = PollConnectionAsync(cts);
        }
        else
        {
            SetConnectionError(error ?? L["ReconnectError"].Value);
            _isConnecting = false;
            _isLoading = false;
        }
    }

    /// <summary>
    /// After a connect or reconnect reply that was neither ready nor a final failure, polls every 2
    /// s for at most 30 attempts, about 60 s plus call time. Each poll and render runs through
    /// InvokeAsync on the renderer's context. It stops as soon as the session is ready, has a QR
    /// code or shows a connection error, and the 5 s loop then resumes because the finally block
    /// clears _isConnecting.
    /// </summary>
    private async Task PollConnectionAsync(CancellationTokenSource connectionCts)
    {
        // Cancellation of this attempt's token, whether by a newer attempt, a disconnect or
        // Dispose, ends the method quietly. Any other exception is reported as a connection error.
        try
        {
            for (var attempt = 0; attempt < 30; attempt++)
            {
                // Waiting first gives the backend 2 s after the connect reply before the first
                // poll. Cancelling connectionCts ends the wait with OperationCanceledException,
                // which is the only point where the loop observes the token.
                await Task.Delay(TimeSpan.FromSeconds(2), connectionCts.Token);
                await InvokeAsync(PollStatusAsync);
                await InvokeAsync(StateHasChanged);

                // This check runs before the terminal test. A "disconnected" reply that kept an
                // earlier error through PreserveConnectionError ends the poll here without the
                // failure message. Only a "disconnected" or "close" status with no error text
                // reaches the branch below.
                if (_status?.Ready == true ||
                    HasQrCode(_status) ||
                    HasConnectionError(_status))
                {
                    return;
                }

                // A bare "disconnected" or "close" status is replaced by the failure message, and
                // both flags are cleared within one InvokeAsync call before rendering.
                if (IsTerminalConnectionFailure(_status))
                {
                    await InvokeAsync(() =>
                    {
                        SetConnectionError(L["WhatsAppConnectionFailed"].Value);
                        _isConnecting = false;
                        _isLoading = false;
                        StateHasChanged();
                    });
                    return;
                }
            }

            // Reached after 30 attempts without a decision. The timeout message is set only when
            // the status is present, not ready, and has no QR code and no error. Both flags are
            // cleared in any case.
            await InvokeAsync(() =>
            {
                if (_status?.Ready == false &&
                    !HasQrCode(_status) &&
                    !HasConnectionError(_status))
                {
                    SetConnectionError(L["WhatsAppConnectionTimeout"].Value);
                }

                _isConnecting = false;
                _isLoading = false;
                StateHasChanged();
            });
        }
        catch (OperationCanceledException) when (connectionCts.IsCancellationRequested)
        {
        }
        catch (Exception)
        {
            // Any exception other than this attempt's own cancellation ends the attempt with the
            // generic localized connection error and re-enables the page.
            await InvokeAsync(() =>
            {
                SetConnectionError(L["ConnectionError"].Value);
                _isConnecting = false;
                _isLoading = false;
                StateHasChanged();
            });
        }
        finally
        {
            // Runs on every exit path, including cancellation and early returns, so the 5 s loop
            // resumes polling afterwards.
            await InvokeAsync(() => _isConnecting = false);
        }
    }

    /// <summary>
    /// True when either QR field holds non-whitespace text. A null status gives false.
    /// </summary>
    private static bool HasQrCode(WhatsAppStatusResponse? status) =>
        !string.IsNullOrWhiteSpace(status?.QrCode) || !string.IsNullOrWhiteSpace(status?.QrCodeImage);

    /// <summary>
    /// True when the status carries non-blank error text or has one of the statuses "failed",
    /// "revoked" or "unavailable". A null status gives false.
    /// </summary>
    private static bool HasConnectionError(WhatsAppStatusResponse? status) =>
        !string.IsNullOrWhiteSpace(status?.Error) || status?.Status is "failed" or "revoked" or "unavailable";

    /// <summary>
    /// Only "disconnected" and "close" count as final. ConnectAsync, ReconnectAsync and
    /// PollConnectionAsync use this to stop waiting and show the failure message.
    /// </summary>
    private static bool IsTerminalConnectionFailure(WhatsAppStatusResponse? status) =>
        status?.Status is "disconnected" or "close";

    /// <summary>
    /// Carries the previous error into a new status when the new one has none. For example, if
    /// _status.Error is "Timeout" and the reply has no error, the result is the reply with Error
    /// "Timeout". If the reply has its own error, or the old status had none, the reply is returned
    /// unchanged.
    /// </summary>
    private WhatsAppStatusResponse PreserveConnectionError(WhatsAppStatusResponse newStatus)
    {
        if (!string.IsNullOrWhiteSpace(newStatus.Error) || string.IsNullOrWhiteSpace(_status?.Error))
        {
            return newStatus;
        }

        return newStatus with { Error = _status.Error };
    }

    /// <summary>
    /// Builds a record from the literal arguments "failed", false, null, null and the message. It
    /// is used wherever the page needs a not-ready state that displays a message.
    /// </summary>
    private static WhatsAppStatusResponse CreateErrorStatus(string error) =>
        new("failed", false, null, null, error);

    /// <summary>
    /// Replaces the whole status, so any QR data on screen is dropped. It also stops the loading
    /// bar, shows the message as an error snackbar and recomputes the step. It leaves _isConnecting
    /// alone, and each caller clears that flag itself.
    /// </summary>
    private void SetConnectionError(string error)
    {
        _status = CreateErrorStatus(error);
        _isLoading = false;
        Snackbar.Add(error, Severity.Error);
        UpdateStep();
    }
    
    /// <summary>
    /// Asks for confirmation first. The message box result is a nullable bool, so comparing it with
    /// true treats both a dismissed box and a negative answer as no.
    /// </summary>
    private async Task DisconnectAsync()
    {
        var confirmed = await DialogService.ShowMessageBoxAsync(
            L["DisconnectWhatsApp"],
            L["DisconnectConfirm"],
            L["Disconnect"],
            cancelText: L["Cancel"]);

        if (confirmed == true)
        {
            await ExecuteDisconnectAsync();
        }
    }

    /// <summary>
    /// Used while a QR code is pending. It skips the dialog and goes straight to the shared
    /// disconnect.
    /// </summary>
    private async Task CancelPendingConnectionAsync()
    {
        await ExecuteDisconnectAsync();
    }

    /// <summary>
    /// Cancels any connection poller first, which ends it at its next 2 s wait. It then clears
    /// _isConnecting so the 5 s loop can resume and raises the loading bar for the service call.
    /// </summary>
    private async Task ExecuteDisconnectAsync()
    {
        if (_pollingCts != null)
        {
            await _pollingCts.CancelAsync();
        }
        _isConnecting = false;
        _isLoading = true;

        var success = await WhatsAppService.DisconnectAsync();

        // On success, the step is reset and the status is re-read from the service, and
        // RefreshStatusAsync clears the loading bar itself. The final assignment covers the
        // failure path, where only an error snackbar is shown.
        if (success)
        {
            Snackbar.Add(L["WhatsAppDisconnected"], Severity.Success);
            _activeStep = 0;
            await RefreshStatusAsync();
        }
        else
        {
            Snackbar.Add(L["DisconnectError"], Severity.Error);
        }

        _isLoading = false;
    }

    /// <summary>
    /// Cancels and disposes both token sources so the 5 s loop and any connection poller end
    /// through their cancellation handlers.
    /// </summary>
    public void Dispose()
    {
        _pollingCts?.Cancel();
        _pollingCts?.Dispose();
        _refreshCts?.Cancel();
        _refreshCts?.Dispose();
    }

#line default
#line hidden
#nullable disable
    }
}
namespace __Blazor.SendMessageManagerFrontend.Pages.WhatsApp
{
    #line hidden
    /// <summary>
    /// Each helper opens a MudListItem&lt;T&gt; at sequence seq, attaches the fragment as its
    /// ChildContent at __seq0 and closes it. This lets the page create list items whose type
    /// argument comes from the call. The four bodies are identical, and each serves one of the four
    /// scan steps.
    /// </summary>
    internal static class TypeInference
    {
        public static void CreateMudListItem_0<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::Microsoft.AspNetCore.Components.RenderFragment __arg0)
        {
        // T comes from the caller; the page passes string to match the enclosing MudList<string>.
        __builder.OpenComponent<global::MudBlazor.MudListItem<T>>(seq);
        __builder.AddAttribute(__seq0, "ChildContent", __arg0);
        __builder.CloseComponent();
        }
        public static void CreateMudListItem_1<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::Microsoft.AspNetCore.Components.RenderFragment __arg0)
        {
        __builder.OpenComponent<global::MudBlazor.MudListItem<T>>(seq);
        __builder.AddAttribute(__seq0, "ChildContent", __arg0);
        __builder.CloseComponent();
        }
        public static void CreateMudListItem_2<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::Microsoft.AspNetCore.Components.RenderFragment __arg0)
        {
        __builder.OpenComponent<global::MudBlazor.MudListItem<T>>(seq);
        __builder.AddAttribute(__seq0, "ChildContent", __arg0);
        __builder.CloseComponent();
        }
        public static void CreateMudListItem_3<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::Microsoft.AspNetCore.Components.RenderFragment __arg0)
        {
        __builder.OpenComponent<global::MudBlazor.MudListItem<T>>(seq);
        __builder.AddAttribute(__seq0, "ChildContent", __arg0);
        __builder.CloseComponent();
        }
    }
}
#pragma warning restore 1591
