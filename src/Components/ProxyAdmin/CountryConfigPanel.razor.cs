/*
 * Renders an admin card that lists per-country proxy settings in a sortable MudTable and offers a
 * small form for adding a country. It builds the tree by hand with RenderTreeBuilder rather than
 * Razor markup. BuildRenderTree places the title texts, the table, a divider and the form inside
 * one MudPaper, and each private helper emits one fixed slice of that tree. The component keeps no
 * data of its own: rows come from CountryConfigs, and every button only raises one of the parent's
 * EventCallbacks, passing the row's DTO where there is one. The two text fields copy each edit
 * into their parameter and report it upward, so the parent owns the draft values and sends them
 * back on its next render.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using MudBlazor;
using SendMessageManagerFrontend.Services;
using SendMessageManagerFrontend.Resources;

namespace SendMessageManagerFrontend.Components.ProxyAdmin;

public class CountryConfigPanel : ComponentBase
{
    /// <summary>
    /// Every visible label is looked up through this localizer at render time, so it must be
    /// supplied before the first render; the null-forgiving default only silences the compiler, and
    /// EditorRequired only produces a warning.
    /// </summary>
    [Parameter, EditorRequired] public IStringLocalizer<Strings> L { get; set; } = null!;
    [Parameter, EditorRequired] public EventCallback OnAddCountry { get; set; }
    [Parameter, EditorRequired] public EventCallback<ProxyCountryConfigDto> OnRemoveCountry { get; set; }
    [Parameter, EditorRequired] public EventCallback<ProxyCountryConfigDto> OnStartEditCountry { get; set; }
    [Parameter, EditorRequired] public EventCallback OnAllocateOpen { get; set; }

    [Parameter] public EventCallback<string> NewCountryCodeChanged { get; set; }
    [Parameter] public EventCallback<string> NewCountryMaxStrChanged { get; set; }

    /// <summary>
    /// Defaults to an empty list, so the table renders with no rows rather than failing when no
    /// list is passed.
    /// </summary>
    [Parameter, EditorRequired] public IReadOnlyList<ProxyCountryConfigDto> CountryConfigs { get; set; } = new List<ProxyCountryConfigDto>();
    [Parameter] public string NewCountryCode { get; set; } = "";
    /// <summary>
    /// Held as text so the field can show partial or empty input; nothing in this component parses
    /// it into a number.
    /// </summary>
    [Parameter] public string NewCountryMaxStr { get; set; } = "10";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudPaper>(0);
        builder.AddComponentParameter(1, "Class", "pa-4 mb-4");
        builder.AddComponentParameter(2, "Elevation", 2);
        builder.AddComponentParameter(3, "ChildContent", (RenderFragment)(paper =>
        {
            RenderTitle(paper);
            RenderTable(paper);

            // Sequence numbers in this fragment stay ascending across the helpers: the title uses
            // 10–21, the table 30–36, this divider 40–41 and the form 50–51.
            paper.OpenComponent<MudDivider>(40);
            paper.AddComponentParameter(41, "Class", "my-4");
            paper.CloseComponent();

            RenderAddForm(paper);
        }));
        builder.CloseComponent();
    }

    private void RenderTitle(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudText>(10);
        builder.AddComponentParameter(11, "Typo", Typo.h6);
        builder.AddComponentParameter(12, "Class", "mb-4");
        builder.AddComponentParameter(13, "Style", "font-weight: 600;");
        builder.AddComponentParameter(14, "ChildContent", (RenderFragment)(text => text.AddContent(15, L["CountryConfig"].Value)));
        builder.CloseComponent();

        builder.OpenComponent<MudText>(16);
        builder.AddComponentParameter(17, "Typo", Typo.body2);
        builder.AddComponentParameter(18, "Color", Color.Secondary);
        builder.AddComponentParameter(19, "Class", "mb-4");
        builder.AddComponentParameter(20, "ChildContent", (RenderFragment)(text => text.AddContent(21, L["ProxyDashboardDesc"].Value)));
        builder.CloseComponent();
    }

    private void RenderTable(RenderTreeBuilder builder)
    {
        // Items is handed over as is, so any sorting the user chooses happens inside MudTable and
        // leaves CountryConfigs untouched.
        builder.OpenComponent<MudTable<ProxyCountryConfigDto>>(30);
        builder.AddComponentParameter(31, "Items", CountryConfigs);
        builder.AddComponentParameter(32, "Hover", true);
        builder.AddComponentParameter(33, "Elevation", 0);
        builder.AddComponentParameter(34, "Dense", true);
        builder.AddComponentParameter(35, "HeaderContent", (RenderFragment)RenderTableHeader);
        // RowTemplate is a RenderFragment<T>, so MudTable calls this once per item and gets back a
        // fragment that draws that item's row.
        builder.AddComponentParameter(36, "RowTemplate", (RenderFragment<ProxyCountryConfigDto>)(item => row => RenderTableRow(row, item)));
        builder.CloseComponent();
    }

    private void RenderTableHeader(RenderTreeBuilder builder)
    {
        // Each lambda is boxed to object and becomes the sort key for its column; the string is
        // both the localizer key and the column label.
        RenderSortableHeader(builder, x => x.CountryCode, "Country");
        RenderSortableHeader(builder, x => x.MaxProxies, "MaxProxies");
        RenderSortableHeader(builder, x => x.AllocatedCount, "Allocated");
        RenderSortableHeader(builder, x => x.AvailableToAllocate, "AvailableToAllocate");
        RenderSortableHeader(builder, x => x.WebshareAvailableCount, "AvailableInWebshare");

        // Empty header that lines up with the last row cell, which holds the delete button.
        builder.OpenComponent<MudTh>(10);
        builder.CloseComponent();
    }

    private void RenderSortableHeader(RenderTreeBuilder builder, Func<ProxyCountryConfigDto, object> sortBy, string labelKey)
    {
        builder.OpenComponent<MudTh>(0);
        builder.AddComponentParameter(1, "ChildContent", (RenderFragment)(th =>
        {
            th.OpenComponent<MudTableSortLabel<ProxyCountryConfigDto>>(2);
            th.AddComponentParameter(3, "SortBy", sortBy);
            th.AddComponentParameter(4, "ChildContent", (RenderFragment)(label => label.AddContent(5, L[labelKey].Value)));
            th.CloseComponent();
        }));
        builder.CloseComponent();
    }

    private void RenderTableRow(RenderTreeBuilder builder, ProxyCountryConfigDto item)
    {
        builder.OpenComponent<MudTd>(0);
        builder.AddComponentParameter(1, "DataLabel", L["Country"].Value);
        builder.AddComponentParameter(2, "ChildContent", (RenderFragment)(cell =>
        {
            cell.OpenElement(3, "span");
            cell.AddAttribute(4, "style", "font-size: 1.2em;");
            cell.AddContent(5, ProxyAdminHelpers.GetCountryFlag(item.CountryCode));
            cell.CloseElement();

            cell.OpenElement(6, "span");
            cell.AddAttribute(7, "class", "ml-2");
            cell.AddAttribute(8, "style", "font-weight: 600;");
            cell.AddContent(9, item.CountryCode);
            cell.CloseElement();

            // The same IsDefault flag hides the delete button in the last cell, so a default row
            // shows this chip and can never be removed from this panel.
            if (item.IsDefault)
            {
                cell.OpenComponent<MudChip<string>>(10);
                cell.AddComponentParameter(11, "Size", Size.Small);
                cell.AddComponentParameter(12, "Color", Color.Primary);
                cell.AddComponentParameter(13, "Class", "ml-2");
                cell.AddComponentParameter(14, "ChildContent", (RenderFragment)(chip => chip.AddContent(15, L["Default"].Value)));
                cell.CloseComponent();
            }
        }));
        builder.CloseComponent();

        builder.OpenComponent<MudTd>(20);
        builder.AddComponentParameter(21, "DataLabel", L["MaxProxies"].Value);
        builder.AddComponentParameter(22, "ChildContent", (RenderFragment)(cell =>
        {
            cell.AddContent(23, item.MaxProxies);

            cell.OpenComponent<MudIconButton>(24);
            cell.AddComponentParameter(25, "Icon", Icons.Material.Filled.Edit);
            cell.AddComponentParameter(26, "Size", Size.Small);
            // The lambda captures this row's item, so the parent's edit handler receives the exact
            // DTO whose button was clicked.
            cell.AddComponentParameter(27, "OnClick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => OnStartEditCountry.InvokeAsync(item)));
            cell.CloseComponent();
        }));
        builder.CloseComponent();

        // Count cells use sequence bases 30, 40 and 50, and each takes base to base+2, which keeps
        // them between the MaxProxies cell (20–27) and the action cell (60–61). "N0" formats with
        // the current culture and no decimals, so 1234 shows as "1,234" under en-US.
        RenderCountCell(builder, 30, "Allocated", item.AllocatedCount.ToString("N0"), Color.Info, null);
        // Colour marks exhaustion: 12 shows in Success, while 0 or any negative value shows in
        // Error.
        RenderCountCell(builder, 40, "AvailableToAllocate", item.AvailableToAllocate.ToString("N0"),
            item.AvailableToAllocate > 0 ? Color.Success : Color.Error, "do máximo");
        RenderCountCell(builder, 50, "AvailableInWebshare", item.WebshareAvailableCount.ToString("N0"),
            item.WebshareAvailableCount > 0 ? Color.Default : Color.Error, "na Webshare");

        builder.OpenComponent<MudTd>(60);
        builder.AddComponentParameter(61, "ChildContent", (RenderFragment)(cell =>
        {
            // Non-default rows get a delete button that passes this row's DTO; removal itself is
            // up to the parent's handler.
            if (!item.IsDefault)
            {
                cell.OpenComponent<MudIconButton>(62);
                cell.AddComponentParameter(63, "Icon", Icons.Material.Filled.Delete);
                cell.AddComponentParameter(64, "Color", Color.Error);
                cell.AddComponentParameter(65, "Size", Size.Small);
                cell.AddComponentParameter(66, "OnClick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => OnRemoveCountry.InvokeAsync(item)));
                cell.CloseComponent();
            }
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Draws a bold coloured value with an optional secondary caption below it; a null caption
    /// produces only the value.
    /// </summary>
    private void RenderCountCell(RenderTreeBuilder builder, int sequence, string labelKey, string value, Color color, string? caption)
    {
        builder.OpenComponent<MudTd>(sequence);
        builder.AddComponentParameter(sequence + 1, "DataLabel", L[labelKey].Value);
        builder.AddComponentParameter(sequence + 2, "ChildContent", (RenderFragment)(cell =>
        {
            cell.OpenComponent<MudText>(0);
            cell.AddComponentParameter(1, "Typo", Typo.body2);
            cell.AddComponentParameter(2, "Style", "font-weight: 600;");
            cell.AddComponentParameter(3, "Color", color);
            cell.AddComponentParameter(4, "ChildContent", (RenderFragment)(text => text.AddContent(5, value)));
            cell.CloseComponent();

            if (caption != null)
            {
                cell.OpenComponent<MudText>(6);
                cell.AddComponentParameter(7, "Typo", Typo.caption);
                cell.AddComponentParameter(8, "Color", Color.Secondary);
                cell.AddComponentParameter(9, "ChildContent", (RenderFragment)(text => text.AddContent(10, caption)));
                cell.CloseComponent();
            }
        }));
        builder.CloseComponent();
    }

    private void RenderAddForm(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudGrid>(50);
        builder.AddComponentParameter(51, "ChildContent", (RenderFragment)(grid =>
        {
            // The arguments after the builder are the sequence base and then the sm and md column
            // widths; xs is fixed at full width inside RenderGridItem.
            RenderGridItem(grid, 0, 8, 6, null, item =>
            {
                item.OpenComponent<MudTextField<string>>(0);
                item.AddComponentParameter(1, "Label", L["Country"].Value);
                item.AddComponentParameter(2, "Placeholder", "Ex: US, AR, PT");
                item.AddComponentParameter(3, "Variant", Variant.Outlined);
                item.AddComponentParameter(4, "Margin", Margin.Dense);
                // Limits input to two characters to fit a two-letter code; no case or format check
                // is done here.
                item.AddComponentParameter(5, "MaxLength", 2);
                item.AddComponentParameter(6, "Value", NewCountryCode);
                // Assigning the parameter locally keeps the typed text visible even when the
                // parent does not bind it. The parent is notified afterwards: typing "US" sets
                // NewCountryCode to "US" and then invokes NewCountryCodeChanged with "US".
                item.AddComponentParameter(7, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) =>
                {
                    NewCountryCode = value;
                    return NewCountryCodeChanged.InvokeAsync(value);
                }));
                item.CloseComponent();
            });

            RenderGridItem(grid, 10, 4, 3, null, item =>
            {
                item.OpenComponent<MudTextField<string>>(0);
                item.AddComponentParameter(1, "Label", L["MaxProxies"].Value);
                item.AddComponentParameter(2, "Variant", Variant.Outlined);
                item.AddComponentParameter(3, "Margin", Margin.Dense);
                // Number input type only changes the browser control; the bound value stays a
                // string.
                item.AddComponentParameter(4, "InputType", InputType.Number);
                item.AddComponentParameter(5, "Value", NewCountryMaxStr);
                item.AddComponentParameter(6, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) =>
                {
                    // Same two-step update as the country field: store locally first, then report
                    // the raw text upward.
                    NewCountryMaxStr = value;
                    return NewCountryMaxStrChanged.InvokeAsync(value);
                }));
                item.CloseComponent();
            });

            RenderGridItem(grid, 20, 4, 3, "d-flex align-center", item =>
            {
                item.OpenComponent<MudButton>(0);
                item.AddComponentParameter(1, "Variant", Variant.Filled);
                item.AddComponentParameter(2, "Color", Color.Primary);
                item.AddComponentParameter(3, "StartIcon", Icons.Material.Filled.Add);
                // Wrapping the parent's callback lets a click go straight to its handler, and the
                // MouseEventArgs are not passed on to it.
                item.AddComponentParameter(4, "OnClick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, OnAddCountry));
                item.AddComponentParameter(5, "ChildContent", (RenderFragment)(button => button.AddContent(6, L["AddCountry"].Value)));
                item.CloseComponent();
            });

            RenderGridItem(grid, 30, 4, 3, "d-flex align-center", item =>
            {
                item.OpenComponent<MudButton>(0);
                item.AddComponentParameter(1, "Variant", Variant.Filled);
                item.AddComponentParameter(2, "Color", Color.Secondary);
                item.AddComponentParameter(3, "StartIcon", Icons.Material.Filled.LocationOn);
                // Opens the allocation flow only through the parent's callback; this component
                // shows no dialog itself.
                item.AddComponentParameter(4, "OnClick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, OnAllocateOpen));
                item.AddComponentParameter(5, "ChildContent", (RenderFragment)(button => button.AddContent(6, "Alocar Proxies")));
                item.CloseComponent();
            });
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Each item takes sequence numbers from base to base+5. Bases 0, 10, 20 and 30 leave gaps, so
    /// the items' ranges never overlap inside the grid fragment. With xs set to 12, every item
    /// fills the row on the smallest screens.
    /// </summary>
    private static void RenderGridItem(RenderTreeBuilder builder, int sequence, int sm, int md, string? cssClass, RenderFragment content)
    {
        builder.OpenComponent<MudItem>(sequence);
        builder.AddComponentParameter(sequence + 1, "xs", 12);
        builder.AddComponentParameter(sequence + 2, "sm", sm);
        builder.AddComponentParameter(sequence + 3, "md", md);
        // Without a class, base+4 is skipped rather than reused, so ChildContent keeps the same
        // sequence number whether or not a class is given.
        if (cssClass != null)
        {
            builder.AddComponentParameter(sequence + 4, "Class", cssClass);
        }
        builder.AddComponentParameter(sequence + 5, "ChildContent", content);
        builder.CloseComponent();
    }
}
