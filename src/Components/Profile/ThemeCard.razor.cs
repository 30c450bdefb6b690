/*
 * Renders a theme card: a titled panel holding a label that reads Dark or Light and a MudSwitch,
 * both taken from IsDarkMode. Toggling the switch does not change IsDarkMode in the card.
 * OnThemeChanged passes the new bool up through ThemeChanged, and the label and switch follow only
 * when the parent sends an updated IsDarkMode back. The TypeInference helper at the end builds the
 * switch so that its type argument is taken from the value passed in, here bool.
 */
using __Blazor.SendMessageManagerFrontend.Components.Profile.ThemeCard;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using MudBlazor;
using SendMessageManagerFrontend.Resources;
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
namespace SendMessageManagerFrontend.Components.Profile
{
/// <summary>
/// Has no state beyond its two parameters and the injected localizer L.
/// </summary>
public class ThemeCard : ComponentBase
{
	/// <summary>
	/// Builds the panel on each render. Each frame's integer is its sequence number, which must
	/// stay fixed to its position so the renderer's diff can match frames between renders.
	/// </summary>
	protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
	{
		__builder.OpenComponent<MudBlazor.MudPaper>(0);
		__builder.AddComponentParameter(1, "Class", (
#nullable restore
#line 10 "/app/src/SendMessageManagerFrontend/Components/Profile/ThemeCard.razor"
         "pa-6"

#line default
#line hidden
#nullable disable
		));
		__builder.AddComponentParameter(2, "Elevation", (
#nullable restore
#line 10 "/app/src/SendMessageManagerFrontend/Components/Profile/ThemeCard.razor"
                             4

#line default
#line hidden
#nullable disable
		));
		// Header row: the dark-mode icon and the localized "Theme" title, centred vertically with
		// a bottom margin.
		__builder.AddComponentParameter(3, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
			__builder2.OpenComponent<MudBlazor.MudStack>(4);
			__builder2.AddComponentParameter(5, "Row", (
#nullable restore
#line 11 "/app/src/SendMessageManagerFrontend/Components/Profile/ThemeCard.razor"
               true

#line default
#line hidden
#nullable disable
			));
			__builder2.AddComponentParameter(6, "Spacing", (
#nullable restore
#line 11 "/app/src/SendMessageManagerFrontend/Components/Profile/ThemeCard.razor"
                               2

#line default
#line hidden
#nullable disable
			));
			__builder2.AddComponentParameter(7, "AlignItems", (
#nullable restore
#line 11 "/app/src/SendMessageManagerFrontend/Components/Profile/ThemeCard.razor"
                                                  AlignItems.Center

#line default
#line hidden
#nullable disable
			));
			__builder2.AddComponentParameter(8, "Class", (
#nullable restore
#line 11 "/app/src/SendMessageManagerFrontend/Components/Profile/ThemeCard.razor"
                                                                    "mb-4"

#line default
#line hidden
#nullable disable
			));
			__builder2.AddComponentParameter(9, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
				__builder3.OpenComponent<MudBlazor.MudIcon>(10);
				__builder3.AddComponentParameter(11, "Icon", (
#nullable restore
#line 12 "/app/src/SendMessageManagerFrontend/Components/Profile/ThemeCard.razor"
                 Icons.Material.Filled.DarkMode

#line default
#line hidden
#nullable disable
				));
				__builder3.AddComponentParameter(12, "Color", (
#nullable restore
#line 12 "/app/src/SendMessageManagerFrontend/Components/Profile/ThemeCard.razor"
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
#line 13 "/app/src/SendMessageManagerFrontend/Components/Profile/ThemeCard.razor"
                    Typo.h6

#line default
#line hidden
#nullable disable
				));
				__builder3.AddComponentParameter(16, "Style", (
#nullable restore
#line 13 "/app/src/SendMessageManagerFrontend/Components/Profile/ThemeCard.razor"
                                      "font-weight: 700;"

#line default
#line hidden
#nullable disable
				));
				__builder3.AddComponentParameter(17, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
					__builder4.AddContent(18, 
#nullable restore
#line 13 "/app/src/SendMessageManagerFrontend/Components/Profile/ThemeCard.razor"
                                                                  L["Theme"]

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
			__builder2.AddMarkupContent(19, "\n    ");
			// Body row: the current-mode label followed by the switch, centred vertically.
			__builder2.OpenComponent<MudBlazor.MudStack>(20);
			__builder2.AddComponentParameter(21, "Row", (
#nullable restore
#line 16 "/app/src/SendMessageManagerFrontend/Components/Profile/ThemeCard.razor"
               true

#line default
#line hidden
#nullable disable
			));
			__builder2.AddComponentParameter(22, "Spacing", (
#nullable restore
#line 16 "/app/src/SendMessageManagerFrontend/Components/Profile/ThemeCard.razor"
                               2

#line default
#line hidden
#nullable disable
			));
			__builder2.AddComponentParameter(23, "AlignItems", (
#nullable restore
#line 16 "/app/src/SendMessageManagerFrontend/Components/Profile/ThemeCard.razor"
                                                  AlignItems.Center

#line default
#line hidden
#nullable disable
			));
			__builder2.AddComponentParameter(24, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
				__builder3.OpenComponent<MudBlazor.MudText>(25);
				__builder3.AddComponentParameter(26, "Typo", (
#nullable restore
#line 17 "/app/src/SendMessageManagerFrontend/Components/Profile/ThemeCard.razor"
                    Typo.body1

#line default
#line hidden
#nullable disable
				));
				__builder3.AddComponentParameter(27, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
					// The label is chosen from the parameter, not from the switch, so it shows
					// what the parent last passed: true gives L["Dark"] and false gives
					// L["Light"].
					__builder4.AddContent(28, 
#nullable restore
#line 17 "/app/src/SendMessageManagerFrontend/Components/Profile/ThemeCard.razor"
                                                      
                            IsDarkMode ? L["Dark"] : L["Light"]

#line default
#line hidden
#nullable disable
					);
				}
				));
				__builder3.CloseComponent();
				__builder3.AddMarkupContent(29, "\n        ");
				// Passing Value and ValueChanged separately makes the switch controlled: it
				// displays IsDarkMode and reports each click to OnThemeChanged. Because IsDarkMode
				// is a bool, the switch's type argument is bool, which must match the callback's
				// bool. The numbers 30 to 33 are the sequence numbers of the switch and its three
				// parameters.
				__Blazor.SendMessageManagerFrontend.Components.Profile.ThemeCard.TypeInference.CreateMudSwitch_0(__builder3, 30, 31, 
#nullable restore
#line 18 "/app/src/SendMessageManagerFrontend/Components/Profile/ThemeCard.razor"
                         IsDarkMode

#line default
#line hidden
#nullable disable
				, 32, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, 
#nullable restore
#line 19 "/app/src/SendMessageManagerFrontend/Components/Profile/ThemeCard.razor"
                               OnThemeChanged

#line default
#line hidden
#nullable disable
				), 33, 
#nullable restore
#line 21 "/app/src/SendMessageManagerFrontend/Components/Profile/ThemeCard.razor"
                                         Color.Primary

#line default
#line hidden
#nullable disable
				);
			}
			));
			__builder2.CloseComponent();
		}
		));
		__builder.CloseComponent();
	}
	#pragma warning restore 1998
#nullable restore
#line 26 "/app/src/SendMessageManagerFrontend/Components/Profile/ThemeCard.razor"
       
    /// <summary>
    /// Current theme state, owned and updated by the parent.
    /// </summary>
    [Parameter] public bool IsDarkMode { get; set; }
    /// <summary>
    /// Receives the switch's new value; if left unbound, its InvokeAsync completes without doing
    /// anything.
    /// </summary>
    [Parameter] public EventCallback<bool> ThemeChanged { get; set; }

    /// <summary>
    /// Forwards the switch's value unchanged; awaiting the parent's task means this card renders
    /// again only after the parent has handled the change.
    /// </summary>
    private async Task OnThemeChanged(bool isDark)
    {
        await ThemeChanged.InvokeAsync(isDark);
    }

#line default
#line hidden
#nullable disable
	/// <summary>
	/// Set by dependency injection before the first render; default! only silences the nullable
	/// warning until then.
	/// </summary>
	[global::Microsoft.AspNetCore.Components.InjectAttribute] private IStringLocalizer<Strings> L { get; set; } = default!;
}
}
namespace __Blazor.SendMessageManagerFrontend.Components.Profile.ThemeCard
{
    /// <summary>
    /// Static helper restricted to this source file by the file modifier. It lets C# infer the type
    /// argument of MudSwitch from the arguments' types instead of having it written out.
    /// </summary>
    file static class TypeInference
    {
        // CreateMudSwitch_0
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.AspNetCore.Components.Razor.RazorHotReloadCodeGen-HotReloadableFragments", "10.0.9.0")]
        [global::System.Diagnostics.DebuggerStepThroughAttribute]
        public static void CreateMudSwitch_0<__T0>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, __T0 __arg0, int __seq1, global::Microsoft.AspNetCore.Components.EventCallback<__T0> __arg1, int __seq2, global::MudBlazor.Color __arg2)
        {
        // Opens MudSwitch with the caller's sequence number, then sets Value, ValueChanged and
        // Color, each under its own sequence number, in that fixed order before closing it.
        __builder.OpenComponent<global::MudBlazor.MudSwitch<__T0>>(seq);
        // ValueChanged has type EventCallback<__T0>, so it must carry the same type as this value
        // or the call does not compile.
        __builder.AddComponentParameter(__seq0, "Value", __arg0);
        __builder.AddComponentParameter(__seq1, "ValueChanged", __arg1);
        __builder.AddComponentParameter(__seq2, "Color", __arg2);
        __builder.CloseComponent();
        }
    }
}
#pragma warning restore 1591
