/*
 * Renders a MudBlazor dialog with a larger copy of a chart, passing the chart type, series, labels
 * and options unchanged to a MudChart<double>. The content is a column flex container. The first
 * row does not stretch and holds an absolutely positioned close button. The second row takes the
 * remaining height and holds the chart, which is sized to fill it. The close button closes the
 * cascaded dialog instance with an Ok(true) result.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace SendMessageManagerFrontend.Dialogs;

/// <summary>
/// Dialog component for displaying expanded chart view
/// </summary>
public class ChartZoomDialog : ComponentBase
{
    /// <summary>
    /// Cascaded by the dialog host; used only by the close button.
    /// </summary>
    [CascadingParameter] private IMudDialogInstance MudDialog { get; set; } = null!;
    
    [Parameter]
    public ChartType ChartType { get; set; }
    
    [Parameter]
    public List<ChartSeries<double>> ChartSeries { get; set; } = new();
    
    [Parameter]
    public string[] ChartLabels { get; set; } = Array.Empty<string>();
    
    [Parameter]
    public ChartOptions ChartOptions { get; set; } = new();

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudDialog>(0);
        builder.AddComponentParameter(1, "Class", "mudblazor-chart-zoom");
        builder.AddComponentParameter(2, "DialogContent", (RenderFragment)(content =>
        {
            content.OpenElement(3, "div");
            // The 800px minimum width keeps the chart wide, and the maximum height of the viewport
            // minus 80px keeps the dialog within the screen.
            content.AddAttribute(4, "style", "min-width: 800px; max-height: calc(100vh - 80px); display: flex; flex-direction: column;");

            content.OpenElement(5, "div");
            // flex 0 0 auto stops this row from growing or shrinking, and position relative makes
            // it the anchor for the absolutely placed button.
            content.AddAttribute(6, "style", "position: relative; flex: 0 0 auto;");
            content.OpenComponent<MudIconButton>(7);
            content.AddComponentParameter(8, "Icon", Icons.Material.Filled.Close);
            content.AddComponentParameter(9, "Size", Size.Small);
            content.AddComponentParameter(10, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => MudDialog.Close(DialogResult.Ok(true))));
            // The negative offsets push the button up and right past the row's corner, and z-index
            // 10 keeps it above the chart.
            content.AddComponentParameter(11, "Style", "position: absolute; top: -8px; right: -8px; z-index: 10;");
            content.CloseComponent();
            content.CloseElement();

            content.OpenElement(12, "div");
            // This row takes the remaining height, bounded between 300px and the viewport height
            // minus 160px, so the chart's 100% height resolves against that range.
            content.AddAttribute(13, "style", "flex: 1 1 auto; min-height: 300px; max-height: calc(100vh - 160px); width: 100%;");
            content.OpenComponent<MudChart<double>>(14);
            // Values are forwarded as given, so the default empty series and labels reach MudChart
            // unchanged.
            content.AddComponentParameter(15, "ChartType", ChartType);
            content.AddComponentParameter(16, "ChartSeries", ChartSeries);
            content.AddComponentParameter(17, "ChartLabels", ChartLabels);
            content.AddComponentParameter(18, "Width", "100%");
            content.AddComponentParameter(19, "Height", "100%");
            content.AddComponentParameter(20, "ChartOptions", ChartOptions);
            content.CloseComponent();
            content.CloseElement();

            content.CloseElement();
        }));
        builder.CloseComponent();
    }
}
