/*
 * Builds the profile card's phone row by hand through a RenderTreeBuilder. It shows either a
 * read-only phone line or an inline edit form, depending on ShowPhoneForm. BuildRenderTree lays
 * out the paper, the phone icon, the details column and the edit button. RenderDetails then picks
 * RenderPhoneForm or RenderPhoneDisplay, and the form fills its country select from
 * CountryHelper.Countries. Every user action leaves through an EventCallback parameter: edit, send
 * code, cancel, and the value-changed callbacks for the country select and the number field.
 */
using SendMessageManagerFrontend.Resources;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using MudBlazor;
using SendMessageManagerFrontend.Services;

namespace SendMessageManagerFrontend.Components.Profile;

/// <summary>
/// Renders the phone row of the profile card. The parent owns the display/edit switch
/// (ShowPhoneForm) and the loading state; this component only raises its callbacks and never
/// changes those flags itself.
/// </summary>
public class PhoneFormCard : ComponentBase
{
    /// <summary>
    /// Looked up on every render with the keys "Phone", "SendCode", "Cancel" and "NotProvided", and
    /// only the resolved Value string is written into the tree.
    /// </summary>
    [Inject] private IStringLocalizer<Strings> L { get; set; } = null!;

    [Parameter] public string? PhoneNumber { get; set; }
    [Parameter] public string? DialCode { get; set; }
    [Parameter] public bool PhoneVerified { get; set; }
    [Parameter] public bool ShowPhoneForm { get; set; }
    /// <summary>
    /// Falls back to "BR" when the parent supplies nothing. It is the value the select compares
    /// against each item's country.Code.
    /// </summary>
    [Parameter] public string SelectedCountryCode { get; set; } = "BR";
    [Parameter] public EventCallback<string> SelectedCountryCodeChanged { get; set; }
    /// <summary>Reports the number typed in the form; PhoneNumber itself is the stored number.</summary>
    [Parameter] public EventCallback<string> PhoneNumberChanged { get; set; }
    [Parameter] public bool IsLoading { get; set; }
    /// <summary>
    /// Being a MarkupString, this is written into the display span as raw HTML rather than escaped
    /// text. This component never formats PhoneNumber itself; whatever the parent built is shown as
    /// is.
    /// </summary>
    [Parameter] public MarkupString FormattedPhone { get; set; }
    [Parameter] public EventCallback ShowPhoneFormEditCallback { get; set; }
    [Parameter] public EventCallback SendCodeCallback { get; set; }
    [Parameter] public EventCallback CancelPhoneFormCallback { get; set; }

    /// <summary>
    /// These wrappers only forward to the parent's callbacks. Binding them with
    /// EventCallback.Factory.Create(this, ...) makes this component the event receiver, so
    /// ComponentBase re-renders it after the handler completes.
    /// </summary>
    private Task ShowPhoneFormEdit() => ShowPhoneFormEditCallback.InvokeAsync();
    private Task SendCode() => SendCodeCallback.InvokeAsync();
    private Task CancelPhoneForm() => CancelPhoneFormCallback.InvokeAsync();

    /// <summary>
    /// Sequence numbers are hard-coded literals used by the diff. They are grouped per method
    /// (0–20, 21–25, 30–75, 80–98), and each nested RenderFragment gets its own builder frame
    /// range.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudPaper>(0);
        builder.AddComponentParameter(1, "Class", "pa-6");
        builder.AddComponentParameter(2, "Elevation", 4);
        builder.AddComponentParameter(3, "ChildContent", (RenderFragment)(paper =>
        {
            paper.OpenComponent<MudStack>(4);
            paper.AddComponentParameter(5, "Row", true);
            paper.AddComponentParameter(6, "Spacing", 2);
            paper.AddComponentParameter(7, "AlignItems", (AlignItems?)AlignItems.Center);
            paper.AddComponentParameter(8, "ChildContent", (RenderFragment)(row =>
            {
                row.OpenComponent<MudIcon>(9);
                row.AddComponentParameter(10, "Icon", Icons.Material.Filled.Phone);
                row.AddComponentParameter(11, "Color", Color.Secondary);
                row.CloseComponent();

                row.OpenComponent<MudStack>(12);
                row.AddComponentParameter(13, "Spacing", 0);
                row.AddComponentParameter(14, "ChildContent", (RenderFragment)RenderDetails);
                row.CloseComponent();

                // The edit button exists only in display mode. The ml-auto class pushes it to the
                // far end of the row.
                if (!ShowPhoneForm)
                {
                    row.OpenComponent<MudIconButton>(15);
                    row.AddComponentParameter(16, "Icon", Icons.Material.Filled.Edit);
                    row.AddComponentParameter(17, "Color", Color.Primary);
                    row.AddComponentParameter(18, "Size", Size.Small);
                    // Clicking it only raises ShowPhoneFormEditCallback. The form appears once the
                    // parent re-renders this component with ShowPhoneForm set to true.
                    row.AddComponentParameter(19, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ShowPhoneFormEdit));
                    row.AddComponentParameter(20, "Class", "ml-auto");
                    row.CloseComponent();
                }
            }));
            paper.CloseComponent();
        }));
        builder.CloseComponent();
    }

    private void RenderDetails(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudText>(21);
        builder.AddComponentParameter(22, "Typo", Typo.button);
        builder.AddComponentParameter(23, "Color", Color.Secondary);
        // The "Phone" caption is emitted before the branch, so it heads both the form and the
        // display.
        builder.AddComponentParameter(24, "ChildContent", (RenderFragment)(text => text.AddContent(25, L["Phone"].Value)));
        builder.CloseComponent();

        if (ShowPhoneForm)
        {
            RenderPhoneForm(builder);
        }
        else
        {
            RenderPhoneDisplay(builder);
        }
    }

    private void RenderPhoneForm(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudStack>(30);
        builder.AddComponentParameter(31, "Row", true);
        builder.AddComponentParameter(32, "Spacing", 2);
        builder.AddComponentParameter(33, "AlignItems", (AlignItems?)AlignItems.Center);
        builder.AddComponentParameter(34, "Class", "mt-1");
        builder.AddComponentParameter(35, "ChildContent", (RenderFragment)(inputs =>
        {
            inputs.OpenComponent<MudSelect<string>>(36);
            inputs.AddComponentParameter(37, "Variant", Variant.Outlined);
            inputs.AddComponentParameter(38, "Margin", Margin.Dense);
            // IsLoading disables both inputs here and both buttons below, so nothing in the form
            // can change while a send is in flight.
            inputs.AddComponentParameter(39, "Disabled", IsLoading);
            // A fixed 140px width keeps the flag-plus-dial-code select from resizing as the
            // selection changes. The number field next to it takes the remaining space with
            // flex:1.
            inputs.AddComponentParameter(40, "Style", "min-width: 140px; max-width: 140px;");
            inputs.AddComponentParameter(41, "Value", SelectedCountryCode);
            // The chosen code is not stored here. It goes straight to the parent through
            // SelectedCountryCodeChanged and comes back on the next render as SelectedCountryCode.
            inputs.AddComponentParameter(42, "ValueChanged", SelectedCountryCodeChanged);
            inputs.AddComponentParameter(43, "ChildContent", (RenderFragment)RenderCountryOptions);
            inputs.CloseComponent();

            inputs.OpenComponent<MudTextField<string>>(44);
            inputs.AddComponentParameter(45, "Variant", Variant.Outlined);
            inputs.AddComponentParameter(46, "Margin", Margin.Dense);
            inputs.AddComponentParameter(47, "Disabled", IsLoading);
            inputs.AddComponentParameter(48, "Style", "flex:1; min-width: 150px;");
            // The field opens prefilled with the stored PhoneNumber. Typed text is reported
            // through PhoneNumberChanged rather than written back to that parameter.
            inputs.AddComponentParameter(49, "Value", PhoneNumber);
            inputs.AddComponentParameter(50, "ValueChanged", PhoneNumberChanged);
            inputs.CloseComponent();
        }));
        builder.CloseComponent();

        builder.OpenComponent<MudStack>(51);
        builder.AddComponentParameter(52, "Row", true);
        builder.AddComponentParameter(53, "Spacing", 1);
        builder.AddComponentParameter(54, "Class", "mt-2");
        builder.AddComponentParameter(55, "ChildContent", (RenderFragment)(buttons =>
        {
            buttons.OpenComponent<MudButton>(56);
            buttons.AddComponentParameter(57, "Variant", Variant.Filled);
            buttons.AddComponentParameter(58, "Color", Color.Primary);
            buttons.AddComponentParameter(59, "Size", Size.Small);
            buttons.AddComponentParameter(60, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, SendCode));
            buttons.AddComponentParameter(61, "Disabled", IsLoading);
            buttons.AddComponentParameter(62, "ChildContent", (RenderFragment)(content =>
            {
                // While loading, a small spinner precedes the label. Because the button is
                // disabled at the same time, repeated clicks cannot raise SendCodeCallback again.
                if (IsLoading)
                {
                    content.OpenComponent<MudProgressCircular>(63);
                    content.AddComponentParameter(64, "Size", Size.Small);
                    content.AddComponentParameter(65, "Indeterminate", true);
                    content.AddComponentParameter(66, "Class", "mr-2");
                    content.CloseComponent();
                }
                content.AddContent(67, L["SendCode"].Value);
            }));
            buttons.CloseComponent();

            buttons.OpenComponent<MudButton>(68);
            buttons.AddComponentParameter(69, "Variant", Variant.Text);
            buttons.AddComponentParameter(70, "Color", Color.Primary);
            buttons.AddComponentParameter(71, "Size", Size.Small);
            buttons.AddComponentParameter(72, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, CancelPhoneForm));
            buttons.AddComponentParameter(73, "Disabled", IsLoading);
            buttons.AddComponentParameter(74, "ChildContent", (RenderFragment)(content => content.AddContent(75, L["Cancel"].Value)));
            buttons.CloseComponent();
        }));
        builder.CloseComponent();
    }

    private void RenderCountryOptions(RenderTreeBuilder builder)
    {
        // Emits one MudSelectItem per country, with country.Code as its value. Each option shows
        // only the flag SVG at size 18 and the dial code, not a country name. The loop reuses
        // sequence numbers 0–12 for every item and sets no key, so items are matched by position
        // when the list is diffed.
        foreach (var country in CountryHelper.Countries)
        {
            builder.OpenComponent<MudSelectItem<string>>(0);
            builder.AddComponentParameter(1, "Value", country.Code);
            // The lambda captures the foreach variable. C# gives each iteration a fresh variable,
            // so each item's fragment, though run later, renders its own country.
            builder.AddComponentParameter(2, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<MudStack>(3);
                item.AddComponentParameter(4, "Row", true);
                item.AddComponentParameter(5, "Spacing", 1);
                item.AddComponentParameter(6, "AlignItems", (AlignItems?)AlignItems.Center);
                item.AddComponentParameter(7, "ChildContent", (RenderFragment)(option =>
                {
                    option.AddContent(8, CountryHelper.GetCountryFlagSvg(country.Flag, 18));
                    option.OpenComponent<MudText>(9);
                    option.AddComponentParameter(10, "Typo", Typo.body2);
                    option.AddComponentParameter(11, "ChildContent", (RenderFragment)(text => text.AddContent(12, country.DialCode)));
                    option.CloseComponent();
                }));
                item.CloseComponent();
            }));
            builder.CloseComponent();
        }
    }

    private void RenderPhoneDisplay(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudStack>(80);
        builder.AddComponentParameter(81, "Row", true);
        builder.AddComponentParameter(82, "Spacing", 1);
        builder.AddComponentParameter(83, "AlignItems", (AlignItems?)AlignItems.Center);
        builder.AddComponentParameter(84, "ChildContent", (RenderFragment)(display =>
        {
            // A null or empty PhoneNumber shows the NotProvided text and returns from the fragment
            // early. In that case neither the formatted number nor any verification icon is
            // rendered.
            if (string.IsNullOrEmpty(PhoneNumber))
            {
                display.OpenComponent<MudText>(85);
                display.AddComponentParameter(86, "Typo", Typo.body1);
                display.AddComponentParameter(87, "ChildContent", (RenderFragment)(text => text.AddContent(88, L["NotProvided"].Value)));
                display.CloseComponent();
                return;
            }

            // The span holds FormattedPhone, not PhoneNumber. The visible text therefore depends
            // on the parent keeping the two in step.
            display.OpenElement(89, "span");
            display.AddContent(90, FormattedPhone);
            display.CloseElement();

            // Once a number is present, PhoneVerified chooses a green check icon or, when false, a
            // red warning icon shown right after the number.
            if (PhoneVerified)
            {
                display.OpenComponent<MudIcon>(91);
                display.AddComponentParameter(92, "Icon", Icons.Material.Filled.CheckCircle);
                display.AddComponentParameter(93, "Color", Color.Success);
                display.AddComponentParameter(94, "Size", Size.Small);
                display.CloseComponent();
            }
            else
            {
                display.OpenComponent<MudIcon>(95);
                display.AddComponentParameter(96, "Icon", Icons.Material.Filled.Warning);
                display.AddComponentParameter(97, "Color", Color.Error);
                display.AddComponentParameter(98, "Size", Size.Small);
                display.CloseComponent();
            }
        }));
        builder.CloseComponent();
    }
}
