/*
 * Shows a dialog that sends the user to an external payment page in a new browser tab, then lets
 * them return and ask for their subscription status to be refreshed. The caller passes the
 * checkout address and the provider's display name as parameters, and the cascaded dialog instance
 * is used for closing. One private flag, set when the launch button is clicked, drives the next
 * render: it shows a success notice and enables the status button. Both footer buttons close the
 * dialog with the same Ok(true) result, so the caller cannot tell which one was used.
 */
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace SendMessageManagerFrontend.Dialogs;

public class HostedCheckoutDialog : ComponentBase
{
    /// <summary>
    /// Becomes the launch button's Href and opens with target _blank, so this page stays loaded.
    /// Nothing checks the value before it is rendered.
    /// </summary>
    [Parameter, EditorRequired] public string CheckoutUrl { get; set; } = string.Empty;
    /// <summary>
    /// Rendered right after the fixed "Pagamento via " heading text, so an empty value leaves that
    /// text with nothing after it.
    /// </summary>
    [Parameter, EditorRequired] public string ProviderName { get; set; } = string.Empty;

    /// <summary>
    /// Supplied by the enclosing MudBlazor dialog host. If no instance cascades in, the property
    /// stays null and Close throws a NullReferenceException, so this component has to be shown as a
    /// dialog.
    /// </summary>
    [CascadingParameter] private IMudDialogInstance MudDialog { get; set; } = default!;
    /// <summary>
    /// Starts false and is never reset. Once set, the success notice and the enabled status button
    /// remain for the life of this dialog instance. It records only that the launch button was
    /// clicked, not whether the payment finished.
    /// </summary>
    private bool _checkoutOpened;

    /// <summary>
    /// Builds the dialog body and footer. The first integer in each call is a Blazor sequence
    /// number that the diffing uses to match frames between renders, so each call site keeps a
    /// fixed number. The conditional alert has its own range (56 to 62), so showing or hiding it
    /// does not shift the numbers of the frames around it.
    /// </summary>
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<MudBlazor.MudDialog>(0);
        __builder.AddAttribute(1, nameof(MudBlazor.MudDialog.Class), "hosted-checkout-dialog");
        __builder.AddAttribute(2, nameof(MudBlazor.MudDialog.DialogContent), (RenderFragment)((__builder2) =>
        {
            // The body stacks the info alert, the launch card and, after the click, the success
            // alert, using spacing 3.
            __builder2.OpenComponent<MudStack>(3);
            __builder2.AddAttribute(4, nameof(MudStack.Spacing), 3);
            __builder2.AddAttribute(5, nameof(MudStack.Class), "hosted-checkout-content");
            __builder2.AddAttribute(6, nameof(MudStack.ChildContent), (RenderFragment)((__builder3) =>
            {
                __builder3.OpenComponent<MudAlert>(7);
                __builder3.AddAttribute(8, nameof(MudAlert.Severity), Severity.Info);
                __builder3.AddAttribute(9, nameof(MudAlert.Variant), Variant.Outlined);
                __builder3.AddAttribute(10, nameof(MudAlert.Dense), true);
                __builder3.AddAttribute(11, nameof(MudAlert.Icon), "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 19H5V5h7V3H5c-1.11 0-2 .9-2 2v14c0 1.1.89 2 2 2h14c1.1 0 2-.9 2-2v-7h-2v7zM14 3v2h3.59l-9.83 9.83 1.41 1.41L19 6.41V10h2V3h-7z\"/>");
                __builder3.AddAttribute(12, nameof(MudAlert.ChildContent), (RenderFragment)((__builder4) =>
                {
                    __builder4.AddMarkupContent(13, "\n                Você continua no SendMessageManager. O checkout será aberto em uma nova aba segura do provedor.\n            ");
                }));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(14, "\n\n            ");
                __builder3.OpenComponent<MudPaper>(15);
                __builder3.AddAttribute(16, nameof(MudPaper.Class), "hosted-checkout-launch pa-5");
                __builder3.AddAttribute(17, nameof(MudPaper.Elevation), 0);
                __builder3.AddAttribute(18, nameof(MudPaper.ChildContent), (RenderFragment)((__builder4) =>
                {
                    __builder4.OpenComponent<MudStack>(19);
                    __builder4.AddAttribute(20, nameof(MudStack.Spacing), 2);
                    __builder4.AddAttribute(21, nameof(MudStack.AlignItems), AlignItems.Center);
                    __builder4.AddAttribute(22, nameof(MudStack.ChildContent), (RenderFragment)((__builder5) =>
                    {
                        __builder5.OpenComponent<MudAvatar>(23);
                        __builder5.AddAttribute(24, nameof(MudAvatar.Color), Color.Primary);
                        __builder5.AddAttribute(25, nameof(MudAvatar.Variant), Variant.Outlined);
                        __builder5.AddAttribute(26, nameof(MudAvatar.Size), Size.Large);
                        __builder5.AddAttribute(27, nameof(MudAvatar.ChildContent), (RenderFragment)((__builder6) =>
                        {
                            __builder6.OpenComponent<MudIcon>(28);
                            __builder6.AddAttribute(29, nameof(MudIcon.Icon), "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M18 8h-1V6c0-2.76-2.24-5-5-5S7 3.24 7 6v2H6c-1.1 0-2 .9-2 2v10c0 1.1.9 2 2 2h12c1.1 0 2-.9 2-2V10c0-1.1-.9-2-2-2zm-6 9c-1.1 0-2-.9-2-2s.9-2 2-2 2 .9 2 2-.9 2-2 2zm3.1-9H8.9V6c0-1.71 1.39-3.1 3.1-3.1 1.71 0 3.1 1.39 3.1 3.1v2z\"/>");
                            __builder6.CloseComponent();
                        }));
                        __builder5.CloseComponent();
                        __builder5.AddMarkupContent(30, "\n                    ");
                        __builder5.OpenComponent<MudText>(31);
                        __builder5.AddAttribute(32, nameof(MudText.Typo), Typo.h6);
                        __builder5.AddAttribute(33, nameof(MudText.Align), Align.Center);
                        __builder5.AddAttribute(34, nameof(MudText.Style), "font-weight: 750;");
                        __builder5.AddAttribute(35, nameof(MudText.ChildContent), (RenderFragment)((__builder6) =>
                        {
                            __builder6.AddMarkupContent(36, "\n                        Pagamento via ");
                            __builder6.AddContent(37, ProviderName);
                        }));
                        __builder5.CloseComponent();
                        __builder5.AddMarkupContent(38, "\n                    ");
                        __builder5.OpenComponent<MudText>(39);
                        __builder5.AddAttribute(40, nameof(MudText.Typo), Typo.body2);
                        __builder5.AddAttribute(41, nameof(MudText.Color), Color.Secondary);
                        __builder5.AddAttribute(42, nameof(MudText.Align), Align.Center);
                        __builder5.AddAttribute(43, nameof(MudText.ChildContent), (RenderFragment)((__builder6) =>
                        {
                            __builder6.AddMarkupContent(44, "\n                        A autenticação e os dados do cartão são processados diretamente pelo provedor. Isso mantém o SMM aberto e evita bloqueios de segurança do navegador.\n                    ");
                        }));
                        __builder5.CloseComponent();
                        __builder5.AddMarkupContent(45, "\n                    ");
                        __builder5.OpenComponent<MudButton>(46);
                        __builder5.AddAttribute(47, nameof(MudButton.Variant), Variant.Filled);
                        __builder5.AddAttribute(48, nameof(MudButton.Color), Color.Primary);
                        __builder5.AddAttribute(49, nameof(MudButton.Size), Size.Large);
                        // A single click does two things: the browser follows this Href in a new
                        // tab, and OnClick runs MarkCheckoutOpened.
                        __builder5.AddAttribute(50, nameof(MudButton.Href), CheckoutUrl);
                        __builder5.AddAttribute(51, nameof(MudButton.Target), "_blank");
                        // The callback is created with this component as its receiver, so Blazor
                        // re-renders this component after the handler returns. That re-render is
                        // what makes the flag change visible without an explicit StateHasChanged.
                        __builder5.AddAttribute(52, nameof(MudButton.OnClick), EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, MarkCheckoutOpened));
                        __builder5.AddAttribute(53, nameof(MudButton.StartIcon), "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 19H5V5h7V3H5c-1.11 0-2 .9-2 2v14c0 1.1.89 2 2 2h14c1.1 0 2-.9 2-2v-7h-2v7zM14 3v2h3.59l-9.83 9.83 1.41 1.41L19 6.41V10h2V3h-7z\"/>");
                        __builder5.AddAttribute(54, nameof(MudButton.ChildContent), (RenderFragment)((__builder6) =>
                        {
                            __builder6.AddMarkupContent(55, "\n                        Abrir checkout seguro\n                    ");
                        }));
                        __builder5.CloseComponent();
                    }));
                    __builder4.CloseComponent();
                }));
                __builder3.CloseComponent();
                // Appears only after the launch click. It asks the user to finish paying in the
                // other tab and then return to refresh the status.
                if (_checkoutOpened)
                {
                    __builder3.OpenComponent<MudAlert>(56);
                    __builder3.AddAttribute(57, nameof(MudAlert.Severity), Severity.Success);
                    __builder3.AddAttribute(58, nameof(MudAlert.Variant), Variant.Outlined);
                    __builder3.AddAttribute(59, nameof(MudAlert.Dense), true);
                    __builder3.AddAttribute(60, nameof(MudAlert.Icon), "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M12 2C6.48 2 2 6.48 2 12s4.48 10 10 10 10-4.48 10-10S17.52 2 12 2zm-2 15-5-5 1.41-1.41L10 14.17l7.59-7.59L19 8l-9 9z\"/>");
                    __builder3.AddAttribute(61, nameof(MudAlert.ChildContent), (RenderFragment)((__builder4) =>
                    {
                        __builder4.AddMarkupContent(62, "\n                    Conclua o pagamento na nova aba. Quando terminar, volte aqui para atualizar o status da assinatura.\n                ");
                    }));
                    __builder3.CloseComponent();
                }
            }));
            __builder2.CloseComponent();
        }));
        // The footer holds two buttons, and both call Close. Only the second one depends on the
        // flag.
        __builder.AddAttribute(63, nameof(MudBlazor.MudDialog.DialogActions), (RenderFragment)((__builder2) =>
        {
            __builder2.OpenComponent<MudButton>(64);
            __builder2.AddAttribute(65, nameof(MudButton.Variant), Variant.Text);
            // Plain close, which ends the dialog with the same result as the status button.
            __builder2.AddAttribute(66, nameof(MudButton.OnClick), EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, Close));
            __builder2.AddAttribute(67, nameof(MudButton.ChildContent), (RenderFragment)((__builder3) =>
            {
                __builder3.AddMarkupContent(68, "\n            Fechar\n        ");
            }));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(69, "\n        ");
            __builder2.OpenComponent<MudButton>(70);
            __builder2.AddAttribute(71, nameof(MudButton.Variant), Variant.Filled);
            __builder2.AddAttribute(72, nameof(MudButton.Color), Color.Primary);
            __builder2.AddAttribute(73, nameof(MudButton.OnClick), EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, Close));
            // Disabled until the launch click, so a status refresh cannot be requested before the
            // checkout has at least been opened.
            __builder2.AddAttribute(74, nameof(MudButton.Disabled), !_checkoutOpened);
            __builder2.AddAttribute(75, nameof(MudButton.StartIcon), "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M12 4V1L8 5l4 4V6c3.31 0 6 2.69 6 6 0 1.01-.25 1.97-.7 2.8l1.46 1.46C19.54 15.03 20 13.57 20 12c0-4.42-3.58-8-8-8zm0 14c-3.31 0-6-2.69-6-6 0-1.01.25-1.97.7-2.8L5.24 7.74C4.46 8.97 4 10.43 4 12c0 4.42 3.58 8 8 8v3l4-4-4-4v3z\"/>");
            __builder2.AddAttribute(76, nameof(MudButton.ChildContent), (RenderFragment)((__builder3) =>
            {
                __builder3.AddMarkupContent(77, "\n            Atualizar status\n        ");
            }));
            __builder2.CloseComponent();
        }));
        __builder.CloseComponent();
        __builder.AddMarkupContent(78, "\n\n");
        // Styles for the classes set above. The content's minimum width is min(580px, 100vw -
        // 96px); on a 1000px-wide viewport that is min(580, 904) = 580px. At 700px wide or less,
        // the media rule replaces it with 100vw - 48px, for example 600 - 48 = 552px, so the
        // dialog fills most of a narrow screen.
        __builder.AddMarkupContent(79, "<style>\n    .hosted-checkout-content {\n        min-width: min(580px, calc(100vw - 96px));\n    }\n\n    .hosted-checkout-launch {\n        width: 100%;\n        border: 1px solid var(--mud-palette-divider);\n        border-radius: 16px;\n        background: var(--mud-palette-background);\n    }\n\n    @media (max-width: 700px) {\n        .hosted-checkout-content {\n            min-width: calc(100vw - 48px);\n        }\n    }\n</style>");
    }

    /// <summary>
    /// Only sets the flag. The re-render that follows comes from the EventCallback that invokes
    /// this method.
    /// </summary>
    private void MarkCheckoutOpened()
    {
        _checkoutOpened = true;
    }

    /// <summary>
    /// Closes with DialogResult.Ok(true) whichever button called it, so an awaiting caller gets a
    /// non-canceled result in both cases. Closing the dialog by any other means does not pass
    /// through this method.
    /// </summary>
    private void Close()
    {
        MudDialog.Close(DialogResult.Ok(true));
    }
}
