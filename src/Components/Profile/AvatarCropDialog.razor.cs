/*
 * Renders a modal avatar-cropping dialog from parent-supplied state and reports user actions back
 * through event callbacks. When shown, it draws a dimmed full-screen backdrop and a centered panel
 * holding a circular crop window, zoom buttons and Cancel/Confirm buttons. The component never
 * changes crop values itself: offsets, zoom and sizes arrive as parameters, are written into the
 * markup, and the parent must update them and re-render. Cancel is raised both by the Cancel
 * button and by a click on the backdrop.
 */
using System.Globalization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using MudBlazor;
using SendMessageManagerFrontend.Resources;

namespace SendMessageManagerFrontend.Components.Profile;

/// <summary>
/// Builds its markup by hand in BuildRenderTree, so the sequence numbers there must stay fixed per
/// source position for Blazor's diffing to match elements correctly across renders.
/// </summary>
public class AvatarCropDialog : ComponentBase
{
    /// <summary>
    /// Passed unchanged as the Icon parameter of the button wired to ZoomIn; the companion constant
    /// below serves the ZoomOut button.
    /// </summary>
    private const string ZoomInIcon = "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M15.5 14h-.79l-.28-.27C15.41 12.59 16 11.11 16 9.5 16 5.91 13.09 3 9.5 3S3 5.91 3 9.5 5.91 16 9.5 16c1.61 0 3.09-.59 4.23-1.57l.27.28v.79l5 4.99L20.49 19l-4.99-5zm-6 0C7.01 14 5 11.99 5 9.5S7.01 5 9.5 5 14 7.01 14 9.5 11.99 14 9.5 14z\"/><path d=\"M12 10h-2v2H9v-2H7V9h2V7h1v2h2v1z\"/>";
    private const string ZoomOutIcon = "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M15.5 14h-.79l-.28-.27C15.41 12.59 16 11.11 16 9.5 16 5.91 13.09 3 9.5 3S3 5.91 3 9.5 5.91 16 9.5 16c1.61 0 3.09-.59 4.23-1.57l.27.28v.79l5 4.99L20.49 19l-4.99-5zm-6 0C7.01 14 5 11.99 5 9.5S7.01 5 9.5 5 14 7.01 14 9.5 11.99 14 9.5 14zM7 9h5v1H7z\"/>";

    /// <summary>
    /// Supplies the dialog's title, instructions and button labels; each LocalizedString is cast to
    /// string before it is added as content.
    /// </summary>
    [Inject] private IStringLocalizer<Strings> L { get; set; } = default!;

    /// <summary>
    /// When false, BuildRenderTree returns before emitting anything, so none of the other
    /// parameters affect output.
    /// </summary>
    [Parameter] public bool ShowDialog { get; set; }
    [Parameter] public string? ImageDataUrl { get; set; }
    /// <summary>
    /// Only written out as the data-zoom attribute; the rendered image size comes from DisplayWidth
    /// and DisplayHeight, so the parent has to keep those consistent with the zoom.
    /// </summary>
    [Parameter] public double CropZoom { get; set; }
    [Parameter] public double CropOffsetX { get; set; }
    [Parameter] public double CropOffsetY { get; set; }
    [Parameter] public double ImageNaturalWidth { get; set; }
    [Parameter] public double ImageNaturalHeight { get; set; }
    [Parameter] public double DisplayWidth { get; set; }
    [Parameter] public double DisplayHeight { get; set; }
    [Parameter] public bool IsLoading { get; set; }

    /// <summary>
    /// An unset EventCallback makes InvokeAsync complete without doing anything, so each of these
    /// four is optional.
    /// </summary>
    [Parameter] public EventCallback ZoomInCallback { get; set; }
    [Parameter] public EventCallback ZoomOutCallback { get; set; }
    [Parameter] public EventCallback CancelCallback { get; set; }
    [Parameter] public EventCallback ConfirmCallback { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (!ShowDialog)
        {
            return;
        }

        // Backdrop sits at z-index 9998, one below the panel, so clicks on the panel never reach
        // it while clicks anywhere else raise Cancel.
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "style", "position:fixed;top:0;left:0;width:100vw;height:100vh;background:rgba(0,0,0,0.5);z-index:9998;");
        builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Cancel));
        builder.CloseElement();
        builder.AddMarkupContent(3, "\n    ");

        builder.OpenComponent<MudPaper>(4);
        builder.AddComponentParameter(5, "Class", "pa-6");
        builder.AddComponentParameter(6, "Elevation", 8);
        builder.AddComponentParameter(7, "Style", "position:fixed;top:50%;left:50%;transform:translate(-50%,-50%);z-index:9999;max-width:400px;width:90vw;");
        builder.AddAttribute(8, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenComponent<MudText>(9);
            content.AddComponentParameter(10, "Typo", Typo.h6);
            content.AddComponentParameter(11, "Style", "font-weight:700;margin-bottom:16px;");
            content.AddAttribute(12, "ChildContent", (RenderFragment)(text => text.AddContent(13, (string)L["AdjustPhoto"])));
            content.CloseComponent();
            content.AddMarkupContent(14, "\n        ");

            content.OpenComponent<MudText>(15);
            content.AddComponentParameter(16, "Typo", Typo.body2);
            content.AddComponentParameter(17, "Color", Color.Secondary);
            content.AddComponentParameter(18, "Class", "mb-4");
            content.AddAttribute(19, "ChildContent", (RenderFragment)(text => text.AddContent(20, (string)L["CropInstructions"])));
            content.CloseComponent();
            content.AddMarkupContent(21, "\n\n        ");

            // Circular 280px viewport whose overflow:hidden clips the image; touch-action:none
            // keeps touch drags from scrolling the page.
            content.OpenElement(22, "div");
            content.AddAttribute(23, "id", "avatar-crop-area");
            // Invariant formatting keeps a dot as the decimal separator in every culture, for
            // example 1.5 stays "1.5" instead of "1,5" under de-DE.
            content.AddAttribute(24, "data-offset-x", CropOffsetX.ToString(CultureInfo.InvariantCulture));
            content.AddAttribute(25, "data-offset-y", CropOffsetY.ToString(CultureInfo.InvariantCulture));
            content.AddAttribute(26, "data-zoom", CropZoom.ToString(CultureInfo.InvariantCulture));
            content.AddAttribute(27, "data-nat-w", ImageNaturalWidth.ToString(CultureInfo.InvariantCulture));
            content.AddAttribute(28, "data-nat-h", ImageNaturalHeight.ToString(CultureInfo.InvariantCulture));
            content.AddAttribute(29, "style", "width:280px;height:280px;border-radius:50%;overflow:hidden;border:3px solid var(--mud-palette-primary);margin:0 auto;position:relative;cursor:grab;touch-action:none;background:#eee;");
            // With a null or empty URL, only the grey circle is drawn; sequence numbers 30 to 32
            // stay reserved for the image either way.
            if (!string.IsNullOrEmpty(ImageDataUrl))
            {
                content.OpenElement(30, "img");
                content.AddAttribute(31, "src", ImageDataUrl);
                // F1 rounds each value to one decimal, so an offset of -12.345 becomes
                // left:-12.3px. pointer-events:none lets pointer input fall through the image onto
                // the container div.
                content.AddAttribute(32, "style", string.Create(CultureInfo.InvariantCulture, $"position:absolute;left:{CropOffsetX:F1}px;top:{CropOffsetY:F1}px;width:{DisplayWidth:F1}px;height:{DisplayHeight:F1}px;pointer-events:none;user-select:none;"));
                content.CloseElement();
            }
            content.CloseElement();
            content.AddMarkupContent(33, "\n\n        ");

            content.OpenComponent<MudStack>(34);
            content.AddComponentParameter(35, "Row", true);
            content.AddComponentParameter(36, "Justify", (Justify?)Justify.Center);
            content.AddComponentParameter(37, "Spacing", 2);
            content.AddComponentParameter(38, "Class", "mt-4");
            content.AddAttribute(39, "ChildContent", (RenderFragment)(stack =>
            {
                stack.OpenComponent<MudIconButton>(40);
                stack.AddComponentParameter(41, "Icon", ZoomInIcon);
                // Each button handler forwards to the matching parent callback via the private
                // methods at the end of the class.
                stack.AddComponentParameter(42, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ZoomIn));
                stack.CloseComponent();
                stack.AddMarkupContent(43, "\n            ");
                stack.OpenComponent<MudIconButton>(44);
                stack.AddComponentParameter(45, "Icon", ZoomOutIcon);
                stack.AddComponentParameter(46, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ZoomOut));
                stack.CloseComponent();
            }));
            content.CloseComponent();
            content.AddMarkupContent(47, "\n\n        ");

            content.OpenComponent<MudStack>(48);
            content.AddComponentParameter(49, "Row", true);
            content.AddComponentParameter(50, "Justify", (Justify?)Justify.FlexEnd);
            content.AddComponentParameter(51, "Spacing", 2);
            content.AddComponentParameter(52, "Class", "mt-4");
            content.AddAttribute(53, "ChildContent", (RenderFragment)(stack =>
            {
                stack.OpenComponent<MudButton>(54);
                stack.AddComponentParameter(55, "Variant", Variant.Text);
                stack.AddComponentParameter(56, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Cancel));
                stack.AddAttribute(57, "ChildContent", (RenderFragment)(button => button.AddContent(58, (string)L["Cancel"])));
                stack.CloseComponent();
                stack.AddMarkupContent(59, "\n            ");

                stack.OpenComponent<MudButton>(60);
                stack.AddComponentParameter(61, "Variant", Variant.Filled);
                stack.AddComponentParameter(62, "Color", Color.Primary);
                stack.AddComponentParameter(63, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Confirm));
                // Disabling Confirm while loading stops repeated confirmations; Cancel and the
                // backdrop stay active.
                stack.AddComponentParameter(64, "Disabled", IsLoading);
                stack.AddAttribute(65, "ChildContent", (RenderFragment)(button =>
                {
                    // The spinner is placed before the label, so the button shows both while
                    // loading.
                    if (IsLoading)
                    {
                        button.OpenComponent<MudProgressCircular>(66);
                        button.AddComponentParameter(67, "Size", Size.Small);
                        button.AddComponentParameter(68, "Indeterminate", true);
                        button.AddComponentParameter(69, "Class", "mr-2");
                        button.CloseComponent();
                    }
                    button.AddContent(70, (string)L["Confirm"]);
                }));
                stack.CloseComponent();
            }));
            content.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// These wrappers let EventCallback.Factory bind MouseEventArgs handlers to parameterless
    /// callbacks; the event arguments are dropped.
    /// </summary>
    private Task ZoomIn() => ZoomInCallback.InvokeAsync();
    private Task ZoomOut() => ZoomOutCallback.InvokeAsync();
    private Task Cancel() => CancelCallback.InvokeAsync();
    private Task Confirm() => ConfirmCallback.InvokeAsync();
}
