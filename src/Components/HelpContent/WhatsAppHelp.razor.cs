/*
 * Renders a fixed help panel that explains how to link a WhatsApp number and what can be done once
 * linked, in Brazilian Portuguese or in English. The language is read once at the start of each
 * render into a local flag, and every nested child fragment captures that same flag, so a single
 * render never mixes the two languages. The output is built top to bottom: a title and intro, a
 * warning alert, three numbered step cards, two action cards with icons, and a closing info alert,
 * separated by dividers. The component takes no parameters, keeps no fields besides the injected
 * service, and handles no events, so its output depends only on the current language.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace SendMessageManagerFrontend.Components.HelpContent
{
    /// <summary>
    /// A stateless component whose entire output is produced in BuildRenderTree. It registers no
    /// handler for language changes, so a language switch appears only when something else causes
    /// this component to render again.
    /// </summary>
    public class WhatsAppHelp : ComponentBase
    {
        /// <summary>
        /// Filled by Blazor's dependency injection before the first render, which is why the
        /// null-forgiving initializer is acceptable. If LanguageService is not registered in the
        /// container, component creation fails before any of the markup below is built.
        /// </summary>
        [Inject] private Services.LanguageService LanguageService { get; set; } = null!;

        /// <summary>
        /// Emits render frames in strict document order. Each sequence number is a fixed constant
        /// tied to its position in this method, and Blazor's diff uses these constants to match
        /// frames between renders. Renumbering one, or reusing one for a different element, can
        /// make the diff update the wrong node. New elements therefore need fresh numbers that do
        /// not collide with existing ones.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            // An ordinal, case-sensitive string comparison, so only the exact value "pt-BR"
            // selects Portuguese. "pt-br", "pt", null or any other culture all fall through to
            // English. For example, a CurrentLanguage of "en-US" makes isPtBR false, and every
            // ternary below then picks its second string.
            bool isPtBR = LanguageService.CurrentLanguage == "pt-BR";
            // Page title. Component parameters and attributes must be added directly after
            // OpenComponent and before any child frames, and the builder rejects them if they come
            // later.
            __builder.OpenComponent<MudBlazor.MudText>(0);
            __builder.AddComponentParameter(1, "Typo", MudBlazor.Typo.h5);
            __builder.AddComponentParameter(2, "Class", "mb-2");
            __builder.AddComponentParameter(3, "Style", "font-weight:700");
            // The lambda does not run here. MudText invokes it later, when it renders its own
            // child content. Because it closes over isPtBR, it uses the language value chosen at
            // the top of this render.
            __builder.AddAttribute(4, "ChildContent", (RenderFragment)(__builder2 =>
            {
                // AddContent writes a text frame, so the string is HTML-encoded and any angle
                // brackets or quotes appear literally rather than being parsed as markup.
                __builder2.AddContent(5, isPtBR ? "Conexão do WhatsApp" : "WhatsApp Connection");
            }
            ));
            // Every OpenComponent must be paired with exactly one CloseComponent. A missing or
            // extra close shifts all later frames under the wrong parent.
            __builder.CloseComponent();
            // Whitespace-only markup between sibling elements. It keeps the spacing of the
            // rendered HTML and has no visual effect beyond normal whitespace collapsing.
            __builder.AddMarkupContent(6, "\n");
            __builder.OpenComponent<MudBlazor.MudText>(7);
            __builder.AddComponentParameter(8, "Color", MudBlazor.Color.Secondary);
            __builder.AddComponentParameter(9, "Class", "mb-4");
            __builder.AddAttribute(10, "ChildContent", (RenderFragment)(__builder2 =>
            {
                // The intro sentence is the same in meaning for both languages. Only the literal
                // strings differ, and they share sequence number 11 because a ternary yields a
                // single frame.
                __builder2.AddContent(11, isPtBR ? "Conecte o número de WhatsApp registrado no seu perfil ao SendMessageManager para enviar mensagens automáticas, gerenciar contatos e grupos." : "Connect the WhatsApp number registered in your profile to SendMessageManager to send automatic messages, manage contacts, and groups.");
            }
            ));
            __builder.CloseComponent();
            __builder.AddMarkupContent(12, "\n\n");
            // Outlined warning alert that holds the rule about which phone number may connect. The
            // rule is stated here as text only, and nothing in this component checks a number.
            __builder.OpenComponent<MudBlazor.MudAlert>(13);
            __builder.AddComponentParameter(14, "Severity", MudBlazor.Severity.Warning);
            __builder.AddComponentParameter(15, "Variant", MudBlazor.Variant.Outlined);
            __builder.AddComponentParameter(16, "Class", "mb-4");
            __builder.AddAttribute(17, "ChildContent", (RenderFragment)(__builder2 =>
            {
                // The two branches use different sequence numbers, 18 and 19 against 20 and 21.
                // When the language changes between renders, the diff therefore sees different
                // frames and replaces the content instead of patching it in place.
                if (isPtBR)
                {
                    // AddMarkupContent inserts the string as raw HTML, so the bold tag is rendered
                    // as markup. These strings must stay well-formed, because the browser parses
                    // them as they are written.
                    __builder2.AddMarkupContent(18, "<b>Importante:</b>\n        ");
                    __builder2.AddMarkupContent(19, "<span> somente o número de telefone registrado no seu perfil pode se conectar a esta sessão do WhatsApp. Escaneie o QR Code usando esse número; outro número será recusado por segurança.</span>");
                }
                else
                {
                    __builder2.AddMarkupContent(20, "<b>Important:</b>\n        ");
                    __builder2.AddMarkupContent(21, "<span> only the phone number registered in your profile can connect to this WhatsApp session. Scan the QR Code using that number; another number will be rejected for security.</span>");
                }
            }
            ));
            __builder.CloseComponent();
            __builder.AddMarkupContent(22, "\n\n\n");
            // Horizontal divider with vertical margin. The same divider pattern separates each of
            // the major sections further down.
            __builder.OpenComponent<MudBlazor.MudDivider>(23);
            __builder.AddComponentParameter(24, "Class", "my-4");
            __builder.CloseComponent();
            __builder.AddMarkupContent(25, "\n");
            __builder.OpenComponent<MudBlazor.MudText>(26);
            __builder.AddComponentParameter(27, "Typo", MudBlazor.Typo.h6);
            __builder.AddComponentParameter(28, "Style", "font-weight:600");
            __builder.AddAttribute(29, "ChildContent", (RenderFragment)(__builder2 =>
            {
                __builder2.AddContent(30, isPtBR ? "Como Conectar" : "How to Connect");
            }
            ));
            __builder.CloseComponent();
            __builder.AddMarkupContent(31, "\n\n");
            // Vertical stack of three step cards. Each card repeats the same shape: a paper
            // container, a row with a numbered avatar and a bold title, then an indented
            // description.
            __builder.OpenComponent<MudBlazor.MudStack>(32);
            __builder.AddComponentParameter(33, "Spacing", 3);
            __builder.AddComponentParameter(34, "Class", "mt-3");
            __builder.AddAttribute(35, "ChildContent", (RenderFragment)(__builder2 =>
            {
                // Card for step one. It uses padding class pa-3 and elevation 1, the same as its
                // two siblings, so the cards look identical except for their content.
                __builder2.OpenComponent<MudBlazor.MudPaper>(36);
                __builder2.AddComponentParameter(37, "Class", "pa-3");
                __builder2.AddComponentParameter(38, "Elevation", 1);
                __builder2.AddAttribute(39, "ChildContent", (RenderFragment)(__builder3 =>
                {
                    // Horizontal row with centered items. It keeps the number badge and the step
                    // title on one line and vertically aligned.
                    __builder3.OpenComponent<MudBlazor.MudStack>(40);
                    __builder3.AddComponentParameter(41, "Row", true);
                    __builder3.AddComponentParameter(42, "Spacing", 2);
                    __builder3.AddComponentParameter(43, "AlignItems", (MudBlazor.AlignItems?)MudBlazor.AlignItems.Center);
                    __builder3.AddAttribute(44, "ChildContent", (RenderFragment)(__builder4 =>
                    {
                        // Small filled avatar used as a numbered badge. The digit is a hard-coded
                        // literal, so reordering the cards also means changing each digit by hand.
                        __builder4.OpenComponent<MudBlazor.MudAvatar>(45);
                        __builder4.AddComponentParameter(46, "Color", MudBlazor.Color.Primary);
                        __builder4.AddComponentParameter(47, "Variant", MudBlazor.Variant.Filled);
                        __builder4.AddComponentParameter(48, "Size", MudBlazor.Size.Small);
                        __builder4.AddAttribute(49, "ChildContent", (RenderFragment)(__builder5 =>
                        {
                            // The step number is not localized and is the same in both languages.
                            __builder5.AddContent(50, "1");
                        }
                        ));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(51, "\n            ");
                        __builder4.OpenComponent<MudBlazor.MudText>(52);
                        __builder4.AddComponentParameter(53, "Style", "font-weight:600");
                        __builder4.AddAttribute(54, "ChildContent", (RenderFragment)(__builder5 =>
                        {
                            // The escaped quotes are part of the displayed text. Because
                            // AddContent encodes text, they appear as literal quotation marks
                            // around the button name.
                            __builder5.AddContent(55, isPtBR ? "Clique no botão \"Conectar\"" : "Click the \"Connect\" button");
                        }
                        ));
                        __builder4.CloseComponent();
                    }
                    ));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(56, "\n        ");
                    __builder3.OpenComponent<MudBlazor.MudText>(57);
                    // The left padding offsets the description so it lines up under the title, to
                    // the right of the avatar badge, rather than under the badge.
                    __builder3.AddComponentParameter(58, "Class", "mt-1 pl-10");
                    __builder3.AddComponentParameter(59, "Typo", MudBlazor.Typo.body2);
                    __builder3.AddAttribute(60, "ChildContent", (RenderFragment)(__builder4 =>
                    {
                        // Describes what happens after the Connect button is pressed. This
                        // component only displays the sentence and starts no session itself.
                        __builder4.AddContent(61, isPtBR ? "O sistema iniciará uma nova sessão do WhatsApp e aguardará o QR Code." : "The system will start a new WhatsApp session and wait for the QR Code.");
                    }
                    ));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(62, "\n\n    ");
                // Step two card. It has the same layout as step one, but uses sequence numbers 63
                // to 93.
                __builder2.OpenComponent<MudBlazor.MudPaper>(63);
                __builder2.AddComponentParameter(64, "Class", "pa-3");
                __builder2.AddComponentParameter(65, "Elevation", 1);
                __builder2.AddAttribute(66, "ChildContent", (RenderFragment)(__builder3 =>
                {
                    __builder3.OpenComponent<MudBlazor.MudStack>(67);
                    __builder3.AddComponentParameter(68, "Row", true);
                    __builder3.AddComponentParameter(69, "Spacing", 2);
                    __builder3.AddComponentParameter(70, "AlignItems", (MudBlazor.AlignItems?)MudBlazor.AlignItems.Center);
                    __builder3.AddAttribute(71, "ChildContent", (RenderFragment)(__builder4 =>
                    {
                        __builder4.OpenComponent<MudBlazor.MudAvatar>(72);
                        __builder4.AddComponentParameter(73, "Color", MudBlazor.Color.Primary);
                        __builder4.AddComponentParameter(74, "Variant", MudBlazor.Variant.Filled);
                        __builder4.AddComponentParameter(75, "Size", MudBlazor.Size.Small);
                        __builder4.AddAttribute(76, "ChildContent", (RenderFragment)(__builder5 =>
                        {
                            // Second badge digit, kept in step with the card's position in the
                            // stack.
                            __builder5.AddContent(77, "2");
                        }
                        ));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(78, "\n            ");
                        __builder4.OpenComponent<MudBlazor.MudText>(79);
                        __builder4.AddComponentParameter(80, "Style", "font-weight:600");
                        __builder4.AddAttribute(81, "ChildContent", (RenderFragment)(__builder5 =>
                        {
                            __builder5.AddContent(82, isPtBR ? "Escaneie o QR Code" : "Scan the QR Code");
                        }
                        ));
                        __builder4.CloseComponent();
                    }
                    ));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(83, "\n        ");
                    __builder3.OpenComponent<MudBlazor.MudText>(84);
                    __builder3.AddComponentParameter(85, "Class", "mt-1 pl-10");
                    __builder3.AddComponentParameter(86, "Typo", MudBlazor.Typo.body2);
                    __builder3.AddAttribute(87, "ChildContent", (RenderFragment)(__builder4 =>
                    {
                        // Language branch for step two. Each branch has its own three sequence
                        // numbers, 88 to 90 and 91 to 93, for the same reason as the warning alert
                        // above.
                        if (isPtBR)
                        {
                            // Raw HTML paragraph that repeats the registered-number rule inside
                            // the step where scanning happens.
                            __builder4.AddMarkupContent(88, "<p><b>Use exclusivamente o número de telefone registrado no seu perfil.</b> A conexão com outro número será recusada.</p>\n                ");
                            __builder4.AddMarkupContent(89, "<p>Abra o WhatsApp no seu celular:</p>\n                ");
                            // Ordered list of phone menu steps written as a single markup string.
                            // The numbering comes from the browser's ol element, not from this
                            // code.
                            __builder4.AddMarkupContent(90, "<ol><li>Vá em <b>Configurações</b> (iPhone) ou menu de 3 pontos (Android)</li>\n                    <li>Toque em <b>Aparelhos Conectados</b></li>\n                    <li>Toque em <b>Conectar um Aparelho</b></li>\n                    <li>Aponte a câmera para o QR Code na tela</li></ol>");
                        }
                        else
                        {
                            __builder4.AddMarkupContent(91, "<p><b>Use only the phone number registered in your profile.</b> A connection from another number will be rejected.</p>\n                ");
                            __builder4.AddMarkupContent(92, "<p>Open WhatsApp on your phone:</p>\n                ");
                            // English counterpart of the list above. It must keep the same number
                            // and order of items, because both branches describe the same
                            // procedure.
                            __builder4.AddMarkupContent(93, "<ol><li>Go to <b>Settings</b> (iPhone) or 3-dot menu (Android)</li>\n                    <li>Tap <b>Linked Devices</b></li>\n                    <li>Tap <b>Link a Device</b></li>\n                    <li>Point the camera at the QR Code on screen</li></ol>");
                        }
                    }
                    ));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(94, "\n\n    ");
                // Step three card. It has the same layout again, using sequence numbers 95 to 120.
                __builder2.OpenComponent<MudBlazor.MudPaper>(95);
                __builder2.AddComponentParameter(96, "Class", "pa-3");
                __builder2.AddComponentParameter(97, "Elevation", 1);
                __builder2.AddAttribute(98, "ChildContent", (RenderFragment)(__builder3 =>
                {
                    __builder3.OpenComponent<MudBlazor.MudStack>(99);
                    __builder3.AddComponentParameter(100, "Row", true);
                    __builder3.AddComponentParameter(101, "Spacing", 2);
                    __builder3.AddComponentParameter(102, "AlignItems", (MudBlazor.AlignItems?)MudBlazor.AlignItems.Center);
                    __builder3.AddAttribute(103, "ChildContent", (RenderFragment)(__builder4 =>
                    {
                        __builder4.OpenComponent<MudBlazor.MudAvatar>(104);
                        __builder4.AddComponentParameter(105, "Color", MudBlazor.Color.Primary);
                        __builder4.AddComponentParameter(106, "Variant", MudBlazor.Variant.Filled);
                        __builder4.AddComponentParameter(107, "Size", MudBlazor.Size.Small);
                        __builder4.AddAttribute(108, "ChildContent", (RenderFragment)(__builder5 =>
                        {
                            __builder5.AddContent(109, "3");
                        }
                        ));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(110, "\n            ");
                        __builder4.OpenComponent<MudBlazor.MudText>(111);
                        __builder4.AddComponentParameter(112, "Style", "font-weight:600");
                        __builder4.AddAttribute(113, "ChildContent", (RenderFragment)(__builder5 =>
                        {
                            __builder5.AddContent(114, isPtBR ? "Aguarde a conexão" : "Wait for connection");
                        }
                        ));
                        __builder4.CloseComponent();
                    }
                    ));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(115, "\n        ");
                    __builder3.OpenComponent<MudBlazor.MudText>(116);
                    __builder3.AddComponentParameter(117, "Class", "mt-1 pl-10");
                    __builder3.AddComponentParameter(118, "Typo", MudBlazor.Typo.body2);
                    __builder3.AddAttribute(119, "ChildContent", (RenderFragment)(__builder4 =>
                    {
                        // The 20-second expiry and automatic regeneration are stated here as text
                        // only. This component runs no timer and does not refresh any code, so the
                        // sentence has to be kept in line with whatever behavior the rest of the
                        // application has.
                        __builder4.AddContent(120, isPtBR ? "Após escanear, o status mudará para \"Conectado\". O QR Code expira em 20 segundos — se isso acontecer, um novo código será gerado automaticamente." : "After scanning, the status will change to \"Connected\". The QR Code expires in 20 seconds — if that happens, a new code will be generated automatically.");
                    }
                    ));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
            }
            ));
            __builder.CloseComponent();
            __builder.AddMarkupContent(121, "\n\n");
            __builder.OpenComponent<MudBlazor.MudDivider>(122);
            __builder.AddComponentParameter(123, "Class", "my-4");
            __builder.CloseComponent();
            __builder.AddMarkupContent(124, "\n");
            __builder.OpenComponent<MudBlazor.MudText>(125);
            __builder.AddComponentParameter(126, "Typo", MudBlazor.Typo.h6);
            __builder.AddComponentParameter(127, "Style", "font-weight:600");
            __builder.AddAttribute(128, "ChildContent", (RenderFragment)(__builder2 =>
            {
                __builder2.AddContent(129, isPtBR ? "Ações Disponíveis Após Conectar" : "Available Actions After Connecting");
            }
            ));
            __builder.CloseComponent();
            __builder.AddMarkupContent(130, "\n\n");
            // Second stack, this time for post-connection actions. These cards use icons instead
            // of numbered avatars, because the actions are not ordered steps.
            __builder.OpenComponent<MudBlazor.MudStack>(131);
            __builder.AddComponentParameter(132, "Spacing", 3);
            __builder.AddComponentParameter(133, "Class", "mt-3");
            __builder.AddAttribute(134, "ChildContent", (RenderFragment)(__builder2 =>
            {
                __builder2.OpenComponent<MudBlazor.MudPaper>(135);
                __builder2.AddComponentParameter(136, "Class", "pa-3");
                __builder2.AddComponentParameter(137, "Elevation", 1);
                __builder2.AddAttribute(138, "ChildContent", (RenderFragment)(__builder3 =>
                {
                    __builder3.OpenComponent<MudBlazor.MudStack>(139);
                    __builder3.AddComponentParameter(140, "Row", true);
                    __builder3.AddComponentParameter(141, "Spacing", 2);
                    __builder3.AddComponentParameter(142, "AlignItems", (MudBlazor.AlignItems?)MudBlazor.AlignItems.Center);
                    __builder3.AddAttribute(143, "ChildContent", (RenderFragment)(__builder4 =>
                    {
                        // MudIcon accepts its Icon parameter as an SVG inner markup string, which
                        // is rendered inside an svg element.
                        __builder4.OpenComponent<MudBlazor.MudIcon>(144);
                        // The Replace call runs on the literal every time this render executes.
                        // The value passed to Icon is the edited string, not the literal exactly
                        // as written.
                        __builder4.AddComponentParameter(145, "Icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M12 4V1L8 5l4 4V6c3.31 0 6 2.69 6 6 0 1.01-.25 1.97-.7 2.8l1.46 1.46C19.54 15.03 20 13.57 20 12c0-4.42-3.58-8-8-8zm0 14c-3.31 0-6-2.69-6-6 0-1.01.25-1.97.7-2.8L5.24 7.74C4.46 8.97 4 10.43 4 12c0 4.420 3.58 8 8 8v3l4-4-4-4v3z\"/>".Replace("4.420", "4.42"));
                        // The Primary color matches the color of the step badges above.
                        __builder4.AddComponentParameter(146, "Color", MudBlazor.Color.Primary);
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(147, "\n            ");
                        __builder4.OpenComponent<MudBlazor.MudText>(148);
                        __builder4.AddComponentParameter(149, "Style", "font-weight:600");
                        __builder4.AddAttribute(150, "ChildContent", (RenderFragment)(__builder5 =>
                        {
                            __builder5.AddContent(151, isPtBR ? "Importar Contatos" : "Import Contacts");
                        }
                        ));
                        __builder4.CloseComponent();
                    }
                    ));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(152, "\n        ");
                    __builder3.OpenComponent<MudBlazor.MudText>(153);
                    // The left padding here is smaller than the pl-10 used on the step cards, so
                    // the description lines up beside an icon rather than beside an avatar.
                    __builder3.AddComponentParameter(154, "Class", "mt-1 pl-8");
                    __builder3.AddComponentParameter(155, "Typo", MudBlazor.Typo.body2);
                    __builder3.AddAttribute(156, "ChildContent", (RenderFragment)(__builder4 =>
                    {
                        // Explains how contacts are imported when no phone number is visible. It
                        // is descriptive text only, and no import logic runs in this component.
                        __builder4.AddContent(157, isPtBR ? "Importa os contatos do WhatsApp para o SendMessageManager. Quando houver telefone visível, ele será armazenado normalmente. Quando o WhatsApp fornecer apenas um identificador privado (LID), o contato também será importado sem inventar telefone ou DDI; os envios usarão essa identidade quando o provedor suportar destinatários LID." : "Imports WhatsApp contacts into SendMessageManager. When a visible phone is available, it is stored normally. When WhatsApp provides only a private identifier (LID), the contact is still imported without inventing a phone number or country code; sends use that identity when the provider supports LID recipients.");
                    }
                    ));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(158, "\n\n    ");
                __builder2.OpenComponent<MudBlazor.MudPaper>(159);
                __builder2.AddComponentParameter(160, "Class", "pa-3");
                __builder2.AddComponentParameter(161, "Elevation", 1);
                __builder2.AddAttribute(162, "ChildContent", (RenderFragment)(__builder3 =>
                {
                    __builder3.OpenComponent<MudBlazor.MudStack>(163);
                    __builder3.AddComponentParameter(164, "Row", true);
                    __builder3.AddComponentParameter(165, "Spacing", 2);
                    __builder3.AddComponentParameter(166, "AlignItems", (MudBlazor.AlignItems?)MudBlazor.AlignItems.Center);
                    __builder3.AddAttribute(167, "ChildContent", (RenderFragment)(__builder4 =>
                    {
                        __builder4.OpenComponent<MudBlazor.MudIcon>(168);
                        // A second inline SVG icon, passed unchanged. The Error color on the next
                        // line sets it apart from the import action.
                        __builder4.AddComponentParameter(169, "Icon", "<rect fill=\"none\" height=\"24\" width=\"24\"/><path d=\"M3,3v18h18V3H3z M17,15.59L15.59,17L12,13.41L8.41,17L7,15.59L10.59,12L7,8.41L8.41,7L12,10.59L15.59,7L17,8.41L13.41,12 L17,15.59z\"/>");
                        __builder4.AddComponentParameter(170, "Color", MudBlazor.Color.Error);
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(171, "\n            ");
                        __builder4.OpenComponent<MudBlazor.MudText>(172);
                        __builder4.AddComponentParameter(173, "Style", "font-weight:600");
                        __builder4.AddAttribute(174, "ChildContent", (RenderFragment)(__builder5 =>
                        {
                            // Action title. Only the label is shown, and no click handler is
                            // attached to it here.
                            __builder5.AddContent(175, isPtBR ? "Desconectar" : "Disconnect");
                        }
                        ));
                        __builder4.CloseComponent();
                    }
                    ));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(176, "\n        ");
                    __builder3.OpenComponent<MudBlazor.MudText>(177);
                    __builder3.AddComponentParameter(178, "Class", "mt-1 pl-8");
                    __builder3.AddComponentParameter(179, "Typo", MudBlazor.Typo.body2);
                    __builder3.AddAttribute(180, "ChildContent", (RenderFragment)(__builder4 =>
                    {
                        // States the consequence of disconnecting, which is that a new QR Code
                        // scan is required to reconnect.
                        __builder4.AddContent(181, isPtBR ? "Remove a sessão do WhatsApp do servidor. Você precisará escanear um novo QR Code para reconectar." : "Removes the WhatsApp session from the server. You will need to scan a new QR Code to reconnect.");
                    }
                    ));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
            }
            ));
            __builder.CloseComponent();
            __builder.AddMarkupContent(182, "\n\n");
            __builder.OpenComponent<MudBlazor.MudDivider>(183);
            __builder.AddComponentParameter(184, "Class", "my-4");
            __builder.CloseComponent();
            __builder.AddMarkupContent(185, "\n");
            // Closing alert in the Info severity. It uses the Filled variant rather than the
            // Outlined variant of the warning at the top, which gives it a different visual
            // weight.
            __builder.OpenComponent<MudBlazor.MudAlert>(186);
            __builder.AddComponentParameter(187, "Severity", MudBlazor.Severity.Info);
            __builder.AddComponentParameter(188, "Variant", MudBlazor.Variant.Filled);
            // mb-0 removes the bottom margin, because this alert is the last element the component
            // renders.
            __builder.AddComponentParameter(189, "Class", "mb-0");
            __builder.AddAttribute(190, "ChildContent", (RenderFragment)(__builder2 =>
            {
                // Plain text content, so the exclamation mark and apostrophe are encoded and
                // displayed literally.
                __builder2.AddContent(191, isPtBR ? "A sessão é persistente! Você não precisa reconectar toda vez que acessar o sistema." : "The session is persistent! You don't need to reconnect every time you access the system.");
            }
            ));
            // Closes the final top-level component. With this close, every OpenComponent in the
            // method has been matched, and the render tree is complete.
            __builder.CloseComponent();
        }
    }
}
