/*
 * Renders a proxy-admin panel where the user picks a date and sees per-user traffic for it. The
 * render tree is built by hand: a card with a date picker comes first, followed either by an info
 * alert when the traffic list is null or empty, or by a second card holding a sortable MudTable.
 * The component keeps no state of its own and fetches nothing. The parent supplies the date and
 * the rows as parameters and receives date changes and row clicks through OnDateChanged and
 * OnOpenUserStatsDialog. Every column header goes through BuildSortLabel, which binds the column's
 * sort key and its localized label.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using MudBlazor;
using SendMessageManagerFrontend.Resources;
using SendMessageManagerFrontend.Services;

namespace SendMessageManagerFrontend.Components.ProxyAdmin;

public class UserTrafficPanel : ComponentBase
{
    /// <summary>
    /// SVG inner markup passed as the Icon of each row's stats button; MudBlazor takes icons as SVG
    /// path markup strings.
    /// </summary>
    private const string TrendingUpIcon =
        "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M16 6l2.29 2.29-4.88 4.88-4-4L2 16.59 3.41 18l6-6 4 4 6.3-6.29L22 12V6z\"/>";

    /// <summary>
    /// Nullable so the picker can show no date. The value goes straight to the picker and is never
    /// written here, so it changes only when the parent passes a new one.
    /// </summary>
    [Parameter, EditorRequired] public DateTime? SelectedDate { get; set; }
    /// <summary>
    /// Passed to the picker's MaxDate, so no later day can be chosen.
    /// </summary>
    [Parameter, EditorRequired] public DateTime MaxDate { get; set; }
    /// <summary>
    /// Source of the table rows. When it is null or has a count of zero, the alert is shown and the
    /// table is not built.
    /// </summary>
    [Parameter, EditorRequired] public IReadOnlyList<UserTrafficDto> UserTraffic { get; set; } = new List<UserTrafficDto>();
    /// <summary>
    /// Every header, label and aria text is looked up through this localizer at render time.
    /// </summary>
    [Parameter, EditorRequired] public IStringLocalizer<Strings> L { get; set; } = default!;
    [Parameter, EditorRequired] public EventCallback<DateTime?> OnDateChanged { get; set; }
    /// <summary>
    /// Raised with the UserId of the row whose button was clicked.
    /// </summary>
    [Parameter, EditorRequired] public EventCallback<Guid> OnOpenUserStatsDialog { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Sequence numbers count separately inside each nested RenderFragment, because each lambda
        // writes through its own builder, so the inner numbering restarts at 0.
        builder.OpenComponent<MudPaper>(0);
        builder.AddComponentParameter(1, "Class", "pa-4 mb-4");
        builder.AddComponentParameter(2, "Elevation", 1);
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(grid =>
        {
            grid.OpenComponent<MudGrid>(0);
            grid.AddAttribute(1, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<MudItem>(0);
                item.AddComponentParameter(1, "xs", 12);
                item.AddComponentParameter(2, "sm", 4);
                item.AddAttribute(3, "ChildContent", (RenderFragment)(picker =>
                {
                    picker.OpenComponent<MudDatePicker>(0);
                    picker.AddComponentParameter(1, "PickerVariant", PickerVariant.Dialog);
                    picker.AddComponentParameter(2, "Label", (string)L["Date"]);
                    picker.AddComponentParameter(3, "Date", SelectedDate);
                    // The parent's callback is handed to the picker directly, so a chosen date
                    // goes to the parent without passing through this component.
                    picker.AddComponentParameter(4, "DateChanged", OnDateChanged);
                    picker.AddComponentParameter(5, "MaxDate", MaxDate);
                    picker.CloseComponent();
                }));
                item.CloseComponent();
            }));
            grid.CloseComponent();
        }));
        builder.CloseComponent();

        // Both branches render after the picker card. The alert uses sequences 4–6 and the table
        // card uses 7 and up, so the two never share sequence numbers when Blazor diffs them.
        if (UserTraffic == null || UserTraffic.Count == 0)
        {
            builder.OpenComponent<MudAlert>(4);
            builder.AddComponentParameter(5, "Severity", Severity.Info);
            builder.AddAttribute(6, "ChildContent", (RenderFragment)(alert =>
            {
                alert.AddMarkupContent(0, "Nenhum tráfego registrado nesta data.");
            }));
            builder.CloseComponent();
            // Returning here skips the table card entirely.
            return;
        }

        builder.OpenComponent<MudPaper>(7);
        builder.AddComponentParameter(8, "Class", "pa-4 mb-4");
        builder.AddComponentParameter(9, "Elevation", 1);
        builder.AddAttribute(10, "ChildContent", (RenderFragment)(paper =>
        {
            paper.OpenComponent<MudText>(0);
            paper.AddComponentParameter(1, "Typo", Typo.h6);
            paper.AddComponentParameter(2, "Class", "mb-4");
            paper.AddComponentParameter(3, "Style", "font-weight: 600;");
            paper.AddAttribute(4, "ChildContent", (RenderFragment)(title =>
            {
                title.AddContent(0, (string)L["UserTraffic"]);
            }));
            paper.CloseComponent();

            paper.OpenComponent<MudTable<UserTrafficDto>>(5);
            // The parameter list is handed over as is. MudTable applies the sort labels' ordering
            // to its own view of the items.
            paper.AddComponentParameter(6, "Items", UserTraffic);
            paper.AddComponentParameter(7, "Hover", true);
            paper.AddComponentParameter(8, "Elevation", 0);
            paper.AddComponentParameter(9, "Dense", true);
            paper.AddComponentParameter(10, "HeaderContent", (RenderFragment)(header =>
            {
                header.OpenComponent<MudTh>(0);
                // This header is empty and as wide as the icon-button cell in each row, so the
                // columns line up.
                header.AddComponentParameter(1, "Style", "width: 50px;");
                header.CloseComponent();

                header.OpenComponent<MudTh>(2);
                header.AddAttribute(3, "ChildContent", (RenderFragment)(th => BuildSortLabel(th, x => x.UserName, "Username")));
                header.CloseComponent();

                header.OpenComponent<MudTh>(4);
                header.AddAttribute(5, "ChildContent", (RenderFragment)(th => BuildSortLabel(th, x => x.MessagesSent, "MessagesLabel")));
                header.CloseComponent();

                header.OpenComponent<MudTh>(6);
                header.AddAttribute(7, "ChildContent", (RenderFragment)(th => BuildSortLabel(th, x => x.BytesSent, "DataUsage")));
                header.CloseComponent();
            }));
            // For each item, MudTable calls this template with that row's DTO as context.
            paper.AddComponentParameter(11, "RowTemplate", (RenderFragment<UserTrafficDto>)(context => row =>
            {
                row.OpenComponent<MudTd>(0);
                row.AddComponentParameter(1, "Style", "width: 50px;");
                row.AddAttribute(2, "ChildContent", (RenderFragment)(td =>
                {
                    td.OpenComponent<MudIconButton>(0);
                    td.AddComponentParameter(1, "Icon", TrendingUpIcon);
                    td.AddComponentParameter(2, "Color", Color.Primary);
                    td.AddComponentParameter(3, "Size", Size.Small);
                    td.AddComponentParameter(4, "aria-label", L["ViewUserStats"]);
                    // The lambda captures context, so each button reports its own row's UserId.
                    // Because the callback is created with this as receiver, Blazor re-renders
                    // this component after the parent's handler completes.
                    td.AddComponentParameter(5, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnOpenUserStatsDialog.InvokeAsync(context.UserId)));
                    td.CloseComponent();
                }));
                row.CloseComponent();

                row.OpenComponent<MudTd>(3);
                row.AddAttribute(4, "ChildContent", (RenderFragment)(td => td.AddContent(0, context.UserName)));
                row.CloseComponent();

                row.OpenComponent<MudTd>(5);
                row.AddAttribute(6, "ChildContent", (RenderFragment)(td => td.AddContent(0, context.MessagesSent)));
                row.CloseComponent();

                row.OpenComponent<MudTd>(7);
                // Only the display text is formatted. The header's sort key is the raw BytesSent,
                // so the rows sort by number of bytes and not by the text shown.
                row.AddAttribute(8, "ChildContent", (RenderFragment)(td => td.AddContent(0, ProxyAdminHelpers.FormatBandwidth(context.BytesSent))));
                row.CloseComponent();
            }));
            paper.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Writes a MudTableSortLabel into the header cell's builder. The sortBy function returns the
    /// value that MudTable compares, boxed as object. labelKey is resolved through L each time the
    /// header renders.
    /// </summary>
    private void BuildSortLabel(RenderTreeBuilder builder, Func<UserTrafficDto, object> sortBy, string labelKey)
    {
        builder.OpenComponent<MudTableSortLabel<UserTrafficDto>>(0);
        builder.AddComponentParameter(1, "SortBy", sortBy);
        builder.AddComponentParameter(2, "ChildContent", (RenderFragment)(label =>
        {
            label.AddContent(0, (string)L[labelKey]);
        }));
        builder.CloseComponent();
    }
}
