/*
 * Renders a profile-picture card with a title, the current picture and buttons for changing it.
 * The picture is the image at AvatarUrl, clipped to a 120px circle, or a lettered avatar built
 * from Name when that URL is null or empty. Below it are buttons to choose a photo and to use the
 * WhatsApp photo, and a hidden file input. Buttons to download or remove the picture appear only
 * when an image URL exists. The card keeps no state of its own: everything shown comes from
 * parameters set by the parent, and each button only relays to one of the parent's EventCallback
 * parameters, so the parent must change AvatarUrl and IsAvatarLoading for the card to change.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Extensions.Localization;
using MudBlazor;
using SendMessageManagerFrontend.Resources;
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
namespace SendMessageManagerFrontend.Components.Profile;

/// <summary>
/// Holds nothing but its parameters and the injected localizer L, so every render is a pure
/// function of what the parent last passed in.
/// </summary>
public class ProfilePictureCard : ComponentBase
{
	/// <summary>
	/// Builds the whole tree on every render. The integer passed with each frame is its sequence
	/// number, which the renderer uses to match frames against the previous render when diffing.
	/// Each number must stay tied to its place in this method and keep rising in source order, so a
	/// new element needs a number that fits that order rather than one already used elsewhere.
	/// </summary>
	protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
	{
		// Outer panel with padding class pa-6 and elevation 4; all content is nested in its
		// ChildContent fragment.
		__builder.OpenComponent<MudBlazor.MudPaper>(0);
		__builder.AddComponentParameter(1, "Class", (
#nullable restore
#line 10 "/app/src/SendMessageManagerFrontend/Components/Profile/ProfilePictureCard.razor"
         "pa-6"

#line default
#line hidden
#nullable disable
		));
		__builder.AddComponentParameter(2, "Elevation", (
#nullable restore
#line 10 "/app/src/SendMessageManagerFrontend/Components/Profile/ProfilePictureCard.razor"
                             4

#line default
#line hidden
#nullable disable
		));
		// Header row: a horizontal stack, centred vertically, holding the account icon and the
		// localized title.
		__builder.AddComponentParameter(3, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
			__builder2.OpenComponent<MudBlazor.MudStack>(4);
			__builder2.AddComponentParameter(5, "Row", (
#nullable restore
#line 11 "/app/src/SendMessageManagerFrontend/Components/Profile/ProfilePictureCard.razor"
               true

#line default
#line hidden
#nullable disable
			));
			__builder2.AddComponentParameter(6, "Spacing", (
#nullable restore
#line 11 "/app/src/SendMessageManagerFrontend/Components/Profile/ProfilePictureCard.razor"
                               2

#line default
#line hidden
#nullable disable
			));
			__builder2.AddComponentParameter(7, "AlignItems", (
#nullable restore
#line 11 "/app/src/SendMessageManagerFrontend/Components/Profile/ProfilePictureCard.razor"
                                                  AlignItems.Center

#line default
#line hidden
#nullable disable
			));
			__builder2.AddComponentParameter(8, "Class", (
#nullable restore
#line 11 "/app/src/SendMessageManagerFrontend/Components/Profile/ProfilePictureCard.razor"
                                                                    "mb-4"

#line default
#line hidden
#nullable disable
			));
			__builder2.AddComponentParameter(9, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
				__builder3.OpenComponent<MudBlazor.MudIcon>(10);
				__builder3.AddComponentParameter(11, "Icon", (
#nullable restore
#line 12 "/app/src/SendMessageManagerFrontend/Components/Profile/ProfilePictureCard.razor"
                 Icons.Material.Filled.AccountCircle

#line default
#line hidden
#nullable disable
				));
				__builder3.AddComponentParameter(12, "Color", (
#nullable restore
#line 12 "/app/src/SendMessageManagerFrontend/Components/Profile/ProfilePictureCard.razor"
                                                     Color.Primary

#line default
#line hidden
#nullable disable
				));
				__builder3.CloseComponent();
				__builder3.AddMarkupContent(13, "\n        ");
				__builder3.OpenComponent<MudBlazor.MudText>(14);
				__builder3.AddComponentParameter(15, "Typo", (
#nullable restore
#line 13 "/app/src/SendMessageManagerFrontend/Components/Profile/ProfilePictureCard.razor"
                    Typo.h6

#line default
#line hidden
#nullable disable
				));
				__builder3.AddComponentParameter(16, "Style", (
#nullable restore
#line 13 "/app/src/SendMessageManagerFrontend/Components/Profile/ProfilePictureCard.razor"
                                      "font-weight: 700;"

#line default
#line hidden
#nullable disable
				));
				__builder3.AddComponentParameter(17, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
					// L["ProfilePicture"] looks the key up in the Strings resources for the
					// current UI culture.
					__builder4.AddContent(18, 
#nullable restore
#line 13 "/app/src/SendMessageManagerFrontend/Components/Profile/ProfilePictureCard.razor"
                                                                  L["ProfilePicture"]

#line default
#line hidden
#nullable disable
					);
				}
				));
				__builder3.CloseComponent();
			}
			));
			__builder2.CloseComponent();
			__builder2.AddMarkupContent(19, "\n\n    ");
			// Second stack, without Row, so the picture and the buttons are laid out as a centred
			// column with spacing 3.
			__builder2.OpenComponent<MudBlazor.MudStack>(20);
			__builder2.AddComponentParameter(21, "Spacing", (
#nullable restore
#line 16 "/app/src/SendMessageManagerFrontend/Components/Profile/ProfilePictureCard.razor"
               3

#line default
#line hidden
#nullable disable
			));
			__builder2.AddComponentParameter(22, "AlignItems", (
#nullable restore
#line 16 "/app/src/SendMessageManagerFrontend/Components/Profile/ProfilePictureCard.razor"
                                  AlignItems.Center

#line default
#line hidden
#nullable disable
			));
			__builder2.AddComponentParameter(23, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
#nullable restore
#line 17 "/app/src/SendMessageManagerFrontend/Components/Profile/ProfilePictureCard.razor"
  
    // The same null-or-empty test also decides whether the download/remove row appears further
    // down, so the picture and those buttons always agree; an empty string counts as no picture.
    if (!string.IsNullOrEmpty(AvatarUrl))
    {

#line default
#line hidden
#nullable disable
				// Round frame: a 120px square with 50% radius and hidden overflow clips the image
				// to a circle, bordered in the theme's primary colour.
				__builder3.OpenElement(24, "div");
				__builder3.AddAttribute(25, "style", "width:120px;height:120px;border-radius:50%;overflow:hidden;border:3px solid var(--mud-palette-primary);display:flex;align-items:center;justify-content:center;");
				__builder3.OpenElement(26, "img");
				__builder3.AddAttribute(27, "src", 
#nullable restore
#line 19 "/app/src/SendMessageManagerFrontend/Components/Profile/ProfilePictureCard.razor"
                                  AvatarUrl

#line default
#line hidden
#nullable disable
				);
				__builder3.AddAttribute(28, "alt", "Avatar");
				// object-fit cover fills the circle without stretching by cropping around the
				// centre; for example, a 300x200 image is scaled by 0.6 to 180x120 and 30px is cut
				// from each side.
				__builder3.AddAttribute(29, "style", "width:100%;height:100%;object-fit:cover;object-position:center;");
				__builder3.CloseElement();
				__builder3.CloseElement();
#nullable restore
#line 20 "/app/src/SendMessageManagerFrontend/Components/Profile/ProfilePictureCard.razor"
    }
    else
    {

#line default
#line hidden
#nullable disable
				// Fallback avatar shown when there is no URL, given the same 120px size as the
				// image frame so the layout does not jump between the two cases.
				__builder3.OpenComponent<MudBlazor.MudAvatar>(30);
				__builder3.AddComponentParameter(31, "Color", (
#nullable restore
#line 21 "/app/src/SendMessageManagerFrontend/Components/Profile/ProfilePictureCard.razor"
                     Color.Primary

#line default
#line hidden
#nullable disable
				));
				__builder3.AddComponentParameter(32, "Variant", (
#nullable restore
#line 21 "/app/src/SendMessageManagerFrontend/Components/Profile/ProfilePictureCard.razor"
                                                  Variant.Filled

#line default
#line hidden
#nullable disable
				));
				__builder3.AddComponentParameter(33, "Size", (
#nullable restore
#line 21 "/app/src/SendMessageManagerFrontend/Components/Profile/ProfilePictureCard.razor"
                                                                              Size.Large

#line default
#line hidden
#nullable disable
				));
				__builder3.AddComponentParameter(34, "Style", (
#nullable restore
#line 21 "/app/src/SendMessageManagerFrontend/Components/Profile/ProfilePictureCard.razor"
                                                                                                          "width:120px;height:120px;font-size:3rem;"

#line default
#line hidden
#nullable disable
				));
				__builder3.AddComponentParameter(35, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
					// Name?.FirstOrDefault() gives null when Name is null and '\0' when Name is
					// empty, and both fall through to "U". Otherwise the first character is
					// upper-cased with the current culture, so "maria" shows "M"; any other first
					// character, a space included, is used as it is.
					__builder4.AddContent(36, 
#nullable restore
#line 25 "/app/src/SendMessageManagerFrontend/Components/Profile/ProfilePictureCard.razor"
                 (Name?.FirstOrDefault() is char first && first != '\0' ? first.ToString().ToUpper() : "U")

#line default
#line hidden
#nullable disable
					);
				}
				));
				__builder3.CloseComponent();
#nullable restore
#line 26 "/app/src/SendMessageManagerFrontend/Components/Profile/ProfilePictureCard.razor"
    }

#line default
#line hidden
#nullable disable
				// Choose-photo button; its click runs TriggerUpload, which only invokes
				// TriggerUploadCallback, so whatever opening the picker involves is done by the
				// parent.
				__builder3.OpenComponent<MudBlazor.MudButton>(37);
				__builder3.AddComponentParameter(38, "Variant", (
#nullable restore
#line 28 "/app/src/SendMessageManagerFrontend/Components/Profile/ProfilePictureCard.razor"
         Variant.Filled

#line default
#line hidden
#nullable disable
				));
				__builder3.AddComponentParameter(39, "Color", (
#nullable restore
#line 29 "/app/src/SendMessageManagerFrontend/Components/Profile/ProfilePictureCard.razor"
         Color.Primary

#line default
#line hidden
#nullable disable
				));
				// Creating the callback with this as receiver makes the card render again once the
				// handler's task has finished.
				__builder3.AddComponentParameter(40, "OnClick", (Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, 
#nullable restore
#line 30 "/app/src/SendMessageManagerFrontend/Components/Profile/ProfilePictureCard.razor"
          TriggerUpload

#line default
#line hidden
#nullable disable
				)));
				// Disabled while IsAvatarLoading is true, so a second upload cannot be started
				// from this card during a running avatar operation.
				__builder3.AddComponentParameter(41, "Disabled", (
#nullable restore
#line 31 "/app/src/SendMessageManagerFrontend/Components/Profile/ProfilePictureCard.razor"
            IsAvatarLoading

#line default
#line hidden
#nullable disable
				));
				__builder3.AddComponentParameter(42, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
#nullable restore
#line 33 "/app/src/SendMessageManagerFrontend/Components/Profile/ProfilePictureCard.razor"
  
            // While loading, a small spinner is drawn before the upload icon; the button is
            // disabled at the same time, so the spinner is the visible sign that work is in
            // progress.
            if (IsAvatarLoading)
            {

#line default
#line hidden
#nullable disable
					__builder4.OpenComponent<MudBlazor.MudProgressCircular>(43);
					__builder4.AddComponentParameter(44, "Size", (
#nullable restore
#line 36 "/app/src/SendMessageManagerFrontend/Components/Profile/ProfilePictureCard.razor"
                      Size.Small

#line default
#line hidden
#nullable disable
					));
					__builder4.AddComponentParameter(45, "Indeterminate", (
#nullable restore
#line 36 "/app/src/SendMessageManagerFrontend/Components/Profile/ProfilePictureCard.razor"
                                             true

#line default
#line hidden
#nullable disable
					));
					__builder4.AddComponentParameter(46, "Class", (
#nullable restore
#line 36 "/app/src/SendMessageManagerFrontend/Components/Profile/ProfilePictureCard.razor"
                                                 "mr-2" 

#line default
#line hidden
#nullable disable
					));
					__builder4.CloseComponent();
#nullable restore
#line 37 "/app/src/SendMessageManagerFrontend/Components/Profile/ProfilePictureCard.razor"
            }

#line default
#line hidden
#nullable disable
					// The upload icon and the ChoosePhoto label are drawn in both states; only the
					// spinner depends on IsAvatarLoading.
					__builder4.OpenComponent<MudBlazor.MudIcon>(47);
					__builder4.AddComponentParameter(48, "Icon", (
#nullable restore
#line 39 "/app/src/SendMessageManagerFrontend/Components/Profile/ProfilePictureCard.razor"
                 Icons.Material.Filled.Upload

#line default
#line hidden
#nullable disable
					));
					__builder4.AddComponentParameter(49, "Size", (
#nullable restore
#line 39 "/app/src/SendMessageManagerFrontend/Components/Profile/ProfilePictureCard.razor"
                                                     Size.Small

#line default
#line hidden
#nullable disable
					));
					__builder4.AddComponentParameter(50, "Class", (
#nullable restore
#line 39 "/app/src/SendMessageManagerFrontend/Components/Profile/ProfilePictureCard.razor"
                                                                  "mr-1" 

#line default
#line hidden
#nullable disable
					));
					__builder4.CloseComponent();
					__builder4.AddMarkupContent(51, "\n            ");
					__builder4.AddContent(52, 
#nullable restore
#line 40 "/app/src/SendMessageManagerFrontend/Components/Profile/ProfilePictureCard.razor"
             L["ChoosePhoto"]

#line default
#line hidden
#nullable disable
					);
				}
				));
				__builder3.CloseComponent();
				__builder3.AddMarkupContent(53, "\n        ");
				// WhatsApp-photo button, outlined in the success colour with the WhatsApp brand
				// icon at its start.
				__builder3.OpenComponent<MudBlazor.MudButton>(54);
				__builder3.AddComponentParameter(55, "Variant", (
#nullable restore
#line 43 "/app/src/SendMessageManagerFrontend/Components/Profile/ProfilePictureCard.razor"
         Variant.Outlined

#line default
#line hidden
#nullable disable
				));
				__builder3.AddComponentParameter(56, "Color", (
#nullable restore
#line 43 "/app/src/SendMessageManagerFrontend/Components/Profile/ProfilePictureCard.razor"
                                    Color.Success

#line default
#line hidden
#nullable disable
				));
				__builder3.AddComponentParameter(57, "OnClick", (Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, 
#nullable restore
#line 44 "/app/src/SendMessageManagerFrontend/Components/Profile/ProfilePictureCard.razor"
          UseWhatsAppPhoto

#line default
#line hidden
#nullable disable
				)));
				// Enabled only when no avatar operation is running and IsWhatsAppConnected is
				// true; either failing condition disables it.
				__builder3.AddComponentParameter(58, "Disabled", (
#nullable restore
#line 45 "/app/src/SendMessageManagerFrontend/Components/Profile/ProfilePictureCard.razor"
            IsAvatarLoading || !IsWhatsAppConnected

#line default
#line hidden
#nullable disable
				));
				__builder3.AddComponentParameter(59, "StartIcon", 
#nullable restore
#line 46 "/app/src/SendMessageManagerFrontend/Components/Profile/ProfilePictureCard.razor"
            Icons.Custom.Brands.WhatsApp

#line default
#line hidden
#nullable disable
				);
				__builder3.AddComponentParameter(60, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
					__builder4.AddContent(61, 
#nullable restore
#line 47 "/app/src/SendMessageManagerFrontend/Components/Profile/ProfilePictureCard.razor"
             L["UseWhatsAppPhoto"]

#line default
#line hidden
#nullable disable
					);
				}
				));
				__builder3.CloseComponent();
				__builder3.AddMarkupContent(62, "\n        ");
				// Hidden file input with no visible control of its own; its fixed id
				// "avatar-file-input" is what identifies it in the page. Its OnChange hands the
				// InputFileChangeEventArgs unchanged to the parent, so the parent reads and checks
				// the chosen file.
				__builder3.OpenComponent<Microsoft.AspNetCore.Components.Forms.InputFile>(63);
				__builder3.AddComponentParameter(64, "id", (
#nullable restore
#line 49 "/app/src/SendMessageManagerFrontend/Components/Profile/ProfilePictureCard.razor"
       "avatar-file-input"

#line default
#line hidden
#nullable disable
				));
				// Unlike the buttons, this binds the parent's callback directly instead of going
				// through a wrapper method, so the event arguments pass through as they are.
				__builder3.AddComponentParameter(65, "OnChange", (Microsoft.AspNetCore.Components.EventCallback.Factory.Create<InputFileChangeEventArgs>(this, 
#nullable restore
#line 50 "/app/src/SendMessageManagerFrontend/Components/Profile/ProfilePictureCard.razor"
             FileSelectedCallback

#line default
#line hidden
#nullable disable
				)));
				// The extension list is passed to the browser as the file picker's accept filter.
				__builder3.AddComponentParameter(66, "Accept", (
#nullable restore
#line 51 "/app/src/SendMessageManagerFrontend/Components/Profile/ProfilePictureCard.razor"
    ".jpg,.jpeg,.png,.gif"

#line default
#line hidden
#nullable disable
				));
				__builder3.AddComponentParameter(67, "style", (
#nullable restore
#line 52 "/app/src/SendMessageManagerFrontend/Components/Profile/ProfilePictureCard.razor"
          "display:none"

#line default
#line hidden
#nullable disable
				));
				__builder3.CloseComponent();
#nullable restore
#line 54 "/app/src/SendMessageManagerFrontend/Components/Profile/ProfilePictureCard.razor"

    // Download and remove are offered only when a picture URL exists, by the same test that chose
    // the image branch above.
    if (!string.IsNullOrEmpty(AvatarUrl))
    {

#line default
#line hidden
#nullable disable
				// Horizontal row holding two small text buttons.
				__builder3.OpenComponent<MudBlazor.MudStack>(68);
				__builder3.AddComponentParameter(69, "Row", (
#nullable restore
#line 56 "/app/src/SendMessageManagerFrontend/Components/Profile/ProfilePictureCard.razor"
                   true

#line default
#line hidden
#nullable disable
				));
				__builder3.AddComponentParameter(70, "Spacing", (
#nullable restore
#line 56 "/app/src/SendMessageManagerFrontend/Components/Profile/ProfilePictureCard.razor"
                                     2

#line default
#line hidden
#nullable disable
				));
				__builder3.AddComponentParameter(71, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
					__builder4.OpenComponent<MudBlazor.MudButton>(72);
					__builder4.AddComponentParameter(73, "Variant", (
#nullable restore
#line 58 "/app/src/SendMessageManagerFrontend/Components/Profile/ProfilePictureCard.razor"
                         Variant.Text

#line default
#line hidden
#nullable disable
					));
					__builder4.AddComponentParameter(74, "Color", (
#nullable restore
#line 58 "/app/src/SendMessageManagerFrontend/Components/Profile/ProfilePictureCard.razor"
                                                              Color.Primary

#line default
#line hidden
#nullable disable
					));
					__builder4.AddComponentParameter(75, "Size", (
#nullable restore
#line 58 "/app/src/SendMessageManagerFrontend/Components/Profile/ProfilePictureCard.razor"
                                                                                          Size.Small

#line default
#line hidden
#nullable disable
					));
					__builder4.AddComponentParameter(76, "OnClick", (Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, 
#nullable restore
#line 59 "/app/src/SendMessageManagerFrontend/Components/Profile/ProfilePictureCard.razor"
                          DownloadAvatar

#line default
#line hidden
#nullable disable
					)));
					// Disabled during any avatar operation, like every other button on the card.
					__builder4.AddComponentParameter(77, "Disabled", (
#nullable restore
#line 60 "/app/src/SendMessageManagerFrontend/Components/Profile/ProfilePictureCard.razor"
                        IsAvatarLoading

#line default
#line hidden
#nullable disable
					));
					__builder4.AddComponentParameter(78, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
						__builder5.OpenComponent<MudBlazor.MudIcon>(79);
						__builder5.AddComponentParameter(80, "Icon", (
#nullable restore
#line 62 "/app/src/SendMessageManagerFrontend/Components/Profile/ProfilePictureCard.razor"
                     Icons.Material.Filled.Download

#line default
#line hidden
#nullable disable
						));
						__builder5.AddComponentParameter(81, "Size", (
#nullable restore
#line 62 "/app/src/SendMessageManagerFrontend/Components/Profile/ProfilePictureCard.razor"
                                                         Size.Small

#line default
#line hidden
#nullable disable
						));
						__builder5.AddComponentParameter(82, "Class", (
#nullable restore
#line 62 "/app/src/SendMessageManagerFrontend/Components/Profile/ProfilePictureCard.razor"
                                                                      "mr-1" 

#line default
#line hidden
#nullable disable
						));
						__builder5.CloseComponent();
						__builder5.AddMarkupContent(83, "\n                    ");
						__builder5.AddContent(84, 
#nullable restore
#line 63 "/app/src/SendMessageManagerFrontend/Components/Profile/ProfilePictureCard.razor"
                 L["Download"]

#line default
#line hidden
#nullable disable
						);
					}
					));
					__builder4.CloseComponent();
					__builder4.AddMarkupContent(85, "\n                ");
					// Remove button in the error colour. Its click only raises
					// RemoveAvatarCallback; the card never clears AvatarUrl itself, so the picture
					// stays until the parent passes a new value.
					__builder4.OpenComponent<MudBlazor.MudButton>(86);
					__builder4.AddComponentParameter(87, "Variant", (
#nullable restore
#line 66 "/app/src/SendMessageManagerFrontend/Components/Profile/ProfilePictureCard.razor"
                         Variant.Text

#line default
#line hidden
#nullable disable
					));
					__builder4.AddComponentParameter(88, "Color", (
#nullable restore
#line 66 "/app/src/SendMessageManagerFrontend/Components/Profile/ProfilePictureCard.razor"
                                                              Color.Error

#line default
#line hidden
#nullable disable
					));
					__builder4.AddComponentParameter(89, "Size", (
#nullable restore
#line 66 "/app/src/SendMessageManagerFrontend/Components/Profile/ProfilePictureCard.razor"
                                                                                        Size.Small

#line default
#line hidden
#nullable disable
					));
					__builder4.AddComponentParameter(90, "OnClick", (Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, 
#nullable restore
#line 67 "/app/src/SendMessageManagerFrontend/Components/Profile/ProfilePictureCard.razor"
                          RemoveAvatar

#line default
#line hidden
#nullable disable
					)));
					__builder4.AddComponentParameter(91, "Disabled", (
#nullable restore
#line 68 "/app/src/SendMessageManagerFrontend/Components/Profile/ProfilePictureCard.razor"
                        IsAvatarLoading

#line default
#line hidden
#nullable disable
					));
					__builder4.AddComponentParameter(92, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
						__builder5.AddContent(93, 
#nullable restore
#line 69 "/app/src/SendMessageManagerFrontend/Components/Profile/ProfilePictureCard.razor"
                 L["RemovePhoto"]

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
#nullable restore
#line 72 "/app/src/SendMessageManagerFrontend/Components/Profile/ProfilePictureCard.razor"
    }


#line default
#line hidden
#nullable disable
			}
			));
			__builder2.CloseComponent();
		}
		));
		__builder.CloseComponent();
	}
	#pragma warning restore 1998
#nullable restore
#line 78 "/app/src/SendMessageManagerFrontend/Components/Profile/ProfilePictureCard.razor"
       
    /// <summary>
    /// Image source placed straight into the img src; null or empty switches the card to the
    /// lettered avatar and hides download and remove.
    /// </summary>
    [Parameter] public string? AvatarUrl { get; set; }
    /// <summary>
    /// Only the first character is used, for the fallback avatar letter.
    /// </summary>
    [Parameter] public string? Name { get; set; }
    /// <summary>
    /// Set by the parent while an avatar operation runs; it disables all four buttons and shows the
    /// spinner, but does not disable the hidden file input.
    /// </summary>
    [Parameter] public bool IsAvatarLoading { get; set; }
    /// <summary>
    /// Gates only the WhatsApp-photo button.
    /// </summary>
    [Parameter] public bool IsWhatsAppConnected { get; set; }
    /// <summary>
    /// A callback the parent leaves unbound stays a default EventCallback, whose InvokeAsync
    /// completes without doing anything, so the matching button then has no effect.
    /// </summary>
    [Parameter] public EventCallback TriggerUploadCallback { get; set; }
    [Parameter] public EventCallback UseWhatsAppPhotoCallback { get; set; }
    /// <summary>
    /// Receives the hidden input's change event arguments unchanged.
    /// </summary>
    [Parameter] public EventCallback<InputFileChangeEventArgs> FileSelectedCallback { get; set; }
    [Parameter] public EventCallback DownloadAvatarCallback { get; set; }
    [Parameter] public EventCallback RemoveAvatarCallback { get; set; }

    /// <summary>
    /// The four wrappers give the buttons handlers that take no arguments. Each returns the
    /// parent's task, so the card's render after a click waits for the parent's work.
    /// </summary>
    private Task TriggerUpload() => TriggerUploadCallback.InvokeAsync();
    private Task UseWhatsAppPhoto() => UseWhatsAppPhotoCallback.InvokeAsync();
    private Task DownloadAvatar() => DownloadAvatarCallback.InvokeAsync();
    private Task RemoveAvatar() => RemoveAvatarCallback.InvokeAsync();

#line default
#line hidden
#nullable disable
	/// <summary>
	/// Set by dependency injection before the first render; default! only silences the nullable
	/// warning until then.
	/// </summary>
	[global::Microsoft.AspNetCore.Components.InjectAttribute] private IStringLocalizer<Strings> L { get; set; } = default!;
}
