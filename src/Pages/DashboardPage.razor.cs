/*
 * Shows the signed-in user's dashboards and the widgets on the chosen one, and lets the user
 * create, edit and delete both through MudBlazor dialogs. The render tree is built by hand:
 * BuildRenderTree picks a loading, empty or grid view from the shared fields, and the fragment
 * methods render each widget card by its type. Data loads in a fixed order: first the dashboard
 * list, then the widgets of the selected dashboard, then each widget's data, all fetched at once.
 * Results go into per-widget dictionaries, and each finished fetch triggers a re-render. A SignalR
 * stats event, subscribed during initialization and removed in DisposeAsync, reloads the widgets
 * whenever it fires.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using MudBlazor;
using SendMessageManagerFrontend.Components;
using SendMessageManagerFrontend.DTOs;
using SendMessageManagerFrontend.Dialogs;
using SendMessageManagerFrontend.Resources;
using SendMessageManagerFrontend.Services;

namespace SendMessageManagerFrontend.Pages;

/// <summary>
/// The page overrides BuildRenderTree directly instead of using markup. It implements
/// IAsyncDisposable so it can detach its SignalR handler when it leaves the render tree.
/// </summary>
[Authorize]
[Route("/dashboards")]
public class DashboardPage : ComponentBase, IAsyncDisposable
{
    /// <summary>
    /// SVG path markup for MudBlazor icon parameters. Each constant is passed as the Icon or
    /// StartIcon value of the buttons and icon components built below.
    /// </summary>
    private const string AddIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 13h-6v6h-2v-6H5v-2h6V5h2v6h6v2z\"/>";
    private const string EditIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M3 17.25V21h3.75L17.81 9.94l-3.75-3.75L3 17.25zM20.71 7.04c.39-.39.39-1.02 0-1.41l-2.34-2.34c-.39-.39-1.02-.39-1.41 0l-1.83 1.83 3.75 3.75 1.83-1.83z\"/>";
    private const string DeleteIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M6 19c0 1.1.9 2 2 2h8c1.1 0 2-.9 2-2V7H6v12zM19 4h-3.5l-1-1h-5l-1 1H5v2h14V4z\"/>";
    private const string AddBoxIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 3H5c-1.11 0-2 .9-2 2v14c0 1.1.89 2 2 2h14c1.1 0 2-.9 2-2V5c0-1.1-.9-2-2-2zm-2 10h-4v4h-2v-4H7v-2h4V7h2v4h4v2z\"/>";
    private const string DashboardIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M3 13h8V3H3v10zm0 8h8v-6H3v6zm10 0h8V11h-8v10zm0-18v6h8V3h-8z\"/>";
    private const string WidgetsIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M13 13v8h8v-8h-8zM3 21h8v-8H3v8zM3 3v8h8V3H3zm13.66-1.31L11 7.34 16.66 13l5.66-5.66-5.66-5.65z\"/>";
    private const string RefreshIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M17.65 6.35C16.2 4.9 14.21 4 12 4c-4.42 0-7.99 3.58-7.99 8s3.57 8 7.99 8c3.73 0 6.84-2.55 7.73-6h-2.08c-.82 2.33-3.04 4-5.65 4-3.31 0-6-2.69-6-6s2.69-6 6-6c1.66 0 3.14.69 4.22 1.78L13 11h7V4l-2.35 2.35z\"/>";
    private const string ZoomInIcon = "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M15.5 14h-.79l-.28-.27C15.41 12.59 16 11.11 16 9.5 16 5.91 13.09 3 9.5 3S3 5.91 3 9.5 5.91 16 9.5 16c1.61 0 3.09-.59 4.23-1.57l.27.28v.79l5 4.99L20.49 19l-4.99-5zm-6 0C7.01 14 5 11.99 5 9.5S7.01 5 9.5 5 14 7.01 14 9.5 11.99 14 9.5 14z\"/><path d=\"M12 10h-2v2H9v-2H7V9h2V7h1v2h2v1z\"/>";

    /// <summary>
    /// Raw string literal emitted as markup at the top of every render. The grid has 12 columns,
    /// which is why WidgetCardFragment clamps a widget's column span to 12. The title's min-width
    /// of 0 lets the flex item shrink, so long titles wrap instead of pushing the action buttons
    /// out of the card.
    /// </summary>
    private const string PageStyles = """
        <style>
            .dashboard-grid {
                display: grid;
                grid-template-columns: repeat(12, 1fr);
                gap: 16px;
                padding: 8px 0;
            }

            .widget-card {
                background: var(--mud-palette-surface);
                border-radius: 12px;
                padding: 20px;
                box-shadow: 0 1px 3px rgba(0,0,0,0.08);
                transition: box-shadow 0.2s;
                display: flex;
                flex-direction: column;
                overflow: hidden;
            }

            .widget-card:hover {
                box-shadow: 0 4px 12px rgba(0,0,0,0.12);
            }

            .widget-header {
                display: flex;
                align-items: flex-start;
                justify-content: space-between;
                gap: 8px;
                margin-bottom: 8px;
            }

            .widget-title {
                flex: 1;
                min-width: 0;
                font-size: 0.85rem;
                font-weight: 600;
                color: var(--mud-palette-text-secondary);
                margin: 0;
                text-transform: uppercase;
                letter-spacing: 0.5px;
                line-height: 1.35;
                overflow-wrap: anywhere;
            }

            .widget-actions {
                display: flex;
                align-items: center;
                gap: 4px;
                flex-shrink: 0;
                margin-right: -8px;
            }

            .counter-value {
                font-size: 2.5rem;
                font-weight: 700;
                color: var(--mud-palette-text-primary);
                line-height: 1.1;
            }

            .counter-detail {
                font-size: 0.9rem;
                color: var(--mud-palette-text-secondary);
                margin-top: 4px;
            }

            .chart-container {
                flex: 1;
                min-height: 0;
                position: relative;
            }

            .empty-state {
                display: flex;
                flex-direction: column;
                align-items: center;
                justify-content: center;
                padding: 64px 16px;
                gap: 16px;
            }
        </style>

        """;

    /// <summary>
    /// Injected services are assigned before OnInitializedAsync runs. The default! initializer only
    /// silences nullable warnings for that window.
    /// </summary>
    [Inject] private IDashboardService DashboardService { get; set; } = default!;
    /// <summary>
    /// Concrete service that raises OnUserDashboardStatsUpdated and exposes JoinUserDashboardAsync.
    /// Both are used during initialization.
    /// </summary>
    [Inject] private BroadcastSignalRService SignalRService { get; set; } = default!;
    [Inject] private IStringLocalizer<Strings> L { get; set; } = default!;
    [Inject] private IDialogService DialogService { get; set; } = default!;
    [Inject] private ISnackbar Snackbar { get; set; } = default!;
    [Inject] private IAuthService AuthService { get; set; } = default!;

    /// <summary>
    /// Summaries shown in the selector. LoadDashboards replaces the whole list on each call.
    /// </summary>
    private List<DashboardSummaryDto> _dashboards = [];
    /// <summary>
    /// Null means nothing is selected. Every action method returns early in that case, and
    /// LoadWidgets compares its Id to drop responses for a dashboard that is no longer selected.
    /// </summary>
    private DashboardSummaryDto? _selectedDashboard;
    /// <summary>
    /// Widgets of the selected dashboard. LoadWidgets replaces the list wholesale, and rendering
    /// orders it by SortOrder without reordering the list itself.
    /// </summary>
    private List<WidgetDto> _widgets = [];
    /// <summary>
    /// Per-widget results keyed by widget id. A card shows data if an entry exists here, otherwise
    /// an error from _widgetErrors, otherwise a spinner. Both dictionaries are cleared when the
    /// selected dashboard changes.
    /// </summary>
    private readonly Dictionary<Guid, WidgetDataResult> _widgetData = [];
    private readonly Dictionary<Guid, string> _widgetErrors = [];
    /// <summary>
    /// Starts true so the first render, which happens before OnInitializedAsync finishes, shows the
    /// progress bar rather than the no-dashboard empty state.
    /// </summary>
    private bool _isLoading = true;

    /// <summary>
    /// Renders the page layout
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Sequence numbers are literal constants so Blazor's diff matches each node to the same
        // source position across renders.
        builder.AddMarkupContent(0, PageStyles);

        builder.OpenComponent<MudText>(1);
        builder.AddComponentParameter(2, "Typo", Typo.h3);
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(b => b.AddContent(4, L["Dashboards"])));
        builder.CloseComponent();

        builder.OpenComponent<MudText>(5);
        builder.AddComponentParameter(6, "Class", "mb-4");
        builder.AddComponentParameter(7, "Color", Color.Secondary);
        builder.AddAttribute(8, "ChildContent", (RenderFragment)(b => b.AddContent(9, L["DashboardDescription"])));
        builder.CloseComponent();

        builder.OpenComponent<MudPaper>(10);
        builder.AddComponentParameter(11, "Class", "pa-4 mb-4");
        builder.AddComponentParameter(12, "Elevation", 2);
        builder.AddAttribute(13, "ChildContent", ToolbarFragment());
        builder.CloseComponent();

        // Four states in priority order: loading, no selection (offers create dashboard), a
        // selection with no widgets (offers add widget), and the widget grid. For example, after
        // the last dashboard is deleted the selection is null and the list is empty, so the
        // create-dashboard panel appears.
        if (_isLoading)
        {
            builder.OpenComponent<MudProgressLinear>(14);
            builder.AddComponentParameter(15, "Color", Color.Primary);
            builder.AddComponentParameter(16, "Indeterminate", true);
            builder.AddComponentParameter(17, "Class", "my-4");
            builder.CloseComponent();
        }
        else if (_selectedDashboard is null)
        {
            builder.AddContent(18, EmptyStateFragment(
                DashboardIcon, L["NoDashboardSelected"], L["SelectOrCreateDashboard"],
                AddIcon, L["CreateFirstDashboard"], OpenCreateDashboardDialog));
        }
        else if (_widgets.Count == 0)
        {
            builder.AddContent(19, EmptyStateFragment(
                WidgetsIcon, L["NoWidgets"], L["AddWidgetToStart"],
                AddBoxIcon, L["AddFirstWidget"], OpenAddWidgetDialog));
        }
        else
        {
            builder.OpenElement(20, "div");
            builder.AddAttribute(21, "class", "dashboard-grid");
            // Every card shares sequence 22. With no @key set, Blazor matches cards by their
            // position in the sorted order.
            foreach (var widget in _widgets.OrderBy(w => w.SortOrder))
            {
                builder.AddContent(22, WidgetCardFragment(widget));
            }
            builder.CloseElement();
        }

        // The help button is rendered in every state, after the main content.
        builder.OpenComponent<PageHelpButton>(23);
        builder.AddComponentParameter(24, "PageKey", "Dashboards");
        builder.CloseComponent();
    }

    /// <summary>
    /// Toolbar with dashboard selector and actions
    /// </summary>
    private RenderFragment ToolbarFragment() => builder =>
    {
        // Toolbar row that wraps on narrow screens. It holds the dashboard selector followed by
        // the action buttons.
        builder.OpenComponent<MudStack>(0);
        builder.AddComponentParameter(1, "Row", true);
        builder.AddComponentParameter(2, "Spacing", 2);
        builder.AddComponentParameter(3, "AlignItems", AlignItems.Center);
        builder.AddComponentParameter(4, "Style", "flex-wrap: wrap;");
        builder.AddAttribute(5, "ChildContent", (RenderFragment)(stack =>
        {
            // Value plus ValueChanged form a manual two-way binding. Picking an entry calls
            // OnDashboardSelected, which sets the field and reloads the widgets.
            stack.OpenComponent<MudSelect<DashboardSummaryDto>>(6);
            stack.AddComponentParameter(7, "Value", _selectedDashboard);
            stack.AddComponentParameter(8, "ValueChanged",
                EventCallback.Factory.Create<DashboardSummaryDto>(this, OnDashboardSelected));
            // Null maps to an empty string so the placeholder is shown when nothing is selected.
            stack.AddComponentParameter(9, "ToStringFunc",
                new Func<DashboardSummaryDto?, string>(dashboard => dashboard?.Name ?? ""));
            // The string Value of the localized text is passed because the Placeholder parameter
            // is a string.
            stack.AddComponentParameter(10, "Placeholder", L["SelectDashboard"].Value);
            stack.AddComponentParameter(11, "Variant", Variant.Outlined);
            stack.AddComponentParameter(12, "Class", "flex-grow-1");
            stack.AddComponentParameter(13, "Style", "max-width:500px");
            stack.AddComponentParameter(14, "AnchorOrigin", Origin.BottomCenter);
            stack.AddAttribute(15, "ChildContent", (RenderFragment)(select =>
            {
                // One item per dashboard. Each item uses the same sequence numbers 16 to 19 inside
                // the loop.
                foreach (var d in _dashboards)
                {
                    select.OpenComponent<MudSelectItem<DashboardSummaryDto>>(16);
                    select.AddComponentParameter(17, "Value", d);
                    select.AddAttribute(18, "ChildContent", (RenderFragment)(item => item.AddContent(19, d.Name)));
                    select.CloseComponent();
                }
            }));
            stack.CloseComponent();

            // Each AddButton call takes a single sequence number (20 to 23) and opens a region, so
            // the button's inner numbering does not collide with the stack's numbers.
            AddButton(stack, 20, Variant.Filled, Color.Primary, AddIcon, L["NewDashboard"], OpenCreateDashboardDialog);

            // Edit, delete and add-widget only appear when a dashboard is selected. Their handlers
            // still check for a selection themselves.
            if (_selectedDashboard is not null)
            {
                AddButton(stack, 21, Variant.Outlined, Color.Secondary, EditIcon, L["Edit"], OpenEditDashboardDialog);
                AddButton(stack, 22, Variant.Outlined, Color.Error, DeleteIcon, L["Delete"], DeleteCurrentDashboard);
                AddButton(stack, 23, Variant.Filled, Color.Tertiary, AddBoxIcon, L["AddWidget"], OpenAddWidgetDialog);
            }
        }));
        builder.CloseComponent();
    };

    /// <summary>
    /// Empty state panel with icon, texts and a call-to-action button
    /// </summary>
    private RenderFragment EmptyStateFragment(string icon, string title, string hint,
        string buttonIcon, string buttonText, Func<Task> onClick) => builder =>
    {
        // Shared by both empty states. The caller supplies the texts, the icons and the handler
        // that AddButton wires to the call-to-action button.
        builder.OpenComponent<MudPaper>(0);
        builder.AddComponentParameter(1, "Class", "pa-8");
        builder.AddComponentParameter(2, "Elevation", 2);
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(paper =>
        {
            paper.OpenElement(4, "div");
            paper.AddAttribute(5, "class", "empty-state");

            paper.OpenComponent<MudIcon>(6);
            paper.AddComponentParameter(7, "Icon", icon);
            paper.AddComponentParameter(8, "Size", Size.Large);
            paper.AddComponentParameter(9, "Color", Color.Default);
            paper.AddComponentParameter(10, "Style", "font-size: 4rem;");
            paper.CloseComponent();

            paper.OpenComponent<MudText>(11);
            paper.AddComponentParameter(12, "Typo", Typo.h5);
            paper.AddComponentParameter(13, "Color", Color.Secondary);
            paper.AddAttribute(14, "ChildContent", (RenderFragment)(t => t.AddContent(15, title)));
            paper.CloseComponent();

            paper.OpenComponent<MudText>(16);
            paper.AddComponentParameter(17, "Color", Color.Default);
            paper.AddAttribute(18, "ChildContent", (RenderFragment)(t => t.AddContent(19, hint)));
            paper.CloseComponent();

            AddButton(paper, 20, Variant.Filled, Color.Primary, buttonIcon, buttonText, onClick);

            paper.CloseElement();
        }));
        builder.CloseComponent();
    };

    /// <summary>
    /// Card for a single widget with header actions and content
    /// </summary>
    private RenderFragment WidgetCardFragment(WidgetDto widget) => builder =>
    {
        // Column span is clamped to 1..12 to fit the 12-column grid: GridW 0 gives span 1, and
        // GridW 20 gives span 12. Row span only has a floor of 1, so GridH 3 gives span 3.
        var columnSpan = Math.Max(1, Math.Min(widget.GridW, 12));
        var rowSpan = Math.Max(1, widget.GridH);

        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "widget-card");
        builder.AddAttribute(2, "style", $"grid-column: span {columnSpan}; grid-row: span {rowSpan};");

        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "widget-header");

        builder.OpenElement(5, "div");
        builder.AddAttribute(6, "class", "widget-title");
        builder.AddContent(7, widget.Title);
        builder.CloseElement();

        builder.OpenElement(8, "div");
        builder.AddAttribute(9, "class", "widget-actions");
        // Each lambda captures this card's widget. Refresh calls LoadWidgetData for this widget
        // alone rather than reloading the dashboard.
        AddIconButton(builder, 10, EditIcon, Color.Default, () => OpenEditWidgetDialog(widget));
        AddIconButton(builder, 11, RefreshIcon, Color.Default, () => LoadWidgetData(widget));
        AddIconButton(builder, 12, DeleteIcon, Color.Error, () => DeleteWidget(widget));
        // The zoom button is rendered only for chart widgets. OpenChartZoom also does nothing
        // until the widget's data has loaded.
        if (widget.Type == WidgetType.Chart)
        {
            AddIconButton(builder, 13, ZoomInIcon, Color.Default, () => OpenChartZoom(widget));
        }
        builder.CloseElement();

        builder.CloseElement();

        // Data wins over an error. LoadWidgetData removes the error before a fetch but leaves
        // earlier data in place, so a failed refresh keeps showing the previous data and its error
        // is not displayed.
        if (_widgetData.TryGetValue(widget.Id, out var data))
        {
            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "style", "flex:1; min-height:0;");
            builder.AddContent(16, WidgetContent(widget, data));
            builder.CloseElement();
        }
        else if (_widgetErrors.TryGetValue(widget.Id, out var error))
        {
            builder.OpenComponent<MudAlert>(17);
            builder.AddComponentParameter(18, "Severity", Severity.Error);
            builder.AddComponentParameter(19, "Dense", true);
            builder.AddAttribute(20, "ChildContent", (RenderFragment)(alert => alert.AddContent(21, error)));
            builder.CloseComponent();
        }
        else
        {
            // Spinner shown while a widget has neither data nor an error, that is, while its first
            // fetch is in flight.
            builder.OpenElement(22, "div");
            builder.AddAttribute(23, "style", "flex:1; display:flex; align-items:center; justify-content:center;");
            builder.OpenComponent<MudProgressCircular>(24);
            builder.AddComponentParameter(25, "Color", Color.Primary);
            builder.AddComponentParameter(26, "Indeterminate", true);
            builder.AddComponentParameter(27, "Size", Size.Small);
            builder.CloseComponent();
            builder.CloseElement();
        }

        builder.CloseElement();
    };

    /// <summary>
    /// OpenRegion gives the button its own sequence scope starting at 0, so callers pass one
    /// sequence number. Creating the EventCallback with this as receiver makes the page re-render
    /// after the handler's task completes.
    /// </summary>
    private void AddButton(RenderTreeBuilder builder, int sequence, Variant variant, Color color,
        string icon, string text, Func<Task> onClick)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudButton>(0);
        builder.AddComponentParameter(1, "Variant", variant);
        builder.AddComponentParameter(2, "Color", color);
        builder.AddComponentParameter(3, "StartIcon", icon);
        builder.AddComponentParameter(4, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
        builder.AddAttribute(5, "ChildContent", (RenderFragment)(b => b.AddContent(6, text)));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Same region pattern as AddButton, for small icon-only buttons without text.
    /// </summary>
    private void AddIconButton(RenderTreeBuilder builder, int sequence, string icon, Color color, Func<Task> onClick)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudIconButton>(0);
        builder.AddComponentParameter(1, "Icon", icon);
        builder.AddComponentParameter(2, "Size", Size.Small);
        builder.AddComponentParameter(3, "Color", color);
        builder.AddComponentParameter(4, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Called when the component is initialized
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        // The handler is attached before loading starts, so stats events that arrive during the
        // initial load already trigger widget reloads. DisposeAsync removes it.
        SignalRService.OnUserDashboardStatsUpdated += HandleStatsUpdated;
        await LoadDashboards();
        var user = await AuthService.GetCurrentUserAsync();
        // The user dashboard group is joined only when a current user is returned. Otherwise the
        // join is skipped and the page still works without it.
        if (user != null)
        {
            await SignalRService.JoinUserDashboardAsync(user.Id);
        }
    }

    /// <summary>
    /// Loads dashboards from the service
    /// </summary>
    private async Task LoadDashboards()
    {
        // The flag covers only the list fetch. Widget and widget-data loading that follows shows
        // per-card spinners instead of the page-wide bar.
        _isLoading = true;
        _dashboards = await DashboardService.GetDashboardsAsync();
        _isLoading = false;

        // The first dashboard is auto-selected only when nothing is selected yet. After a create
        // or edit the current selection stays; after a delete the selection was cleared first, so
        // the first remaining dashboard is picked.
        if (_dashboards.Count > 0 && _selectedDashboard is null)
        {
            await OnDashboardSelected(_dashboards.First());
        }
    }

    /// <summary>
    /// Handles dashboard selection
    /// </summary>
    private async Task OnDashboardSelected(DashboardSummaryDto dashboard)
    {
        // The per-widget dictionaries are cleared so results from the previous dashboard never
        // show against the new one's widgets. _widgets itself keeps the old list until LoadWidgets
        // replaces it.
        _selectedDashboard = dashboard;
        _widgetData.Clear();
        _widgetErrors.Clear();
        // A null value leaves the selection null and the caches empty, which renders the
        // no-dashboard state.
        if (dashboard is not null)
            await LoadWidgets(dashboard.Id);
    }

    /// <summary>
    /// Loads widgets for a dashboard
    /// </summary>
    private async Task LoadWidgets(Guid dashboardId)
    {
        // The full dashboard is fetched to get its widget list. A null response becomes an empty
        // list, which renders the no-widgets state.
        var full = await DashboardService.GetDashboardAsync(dashboardId);
        // A response for a dashboard that is no longer selected is discarded.
        if (_selectedDashboard?.Id != dashboardId) return;
        _widgets = full?.Widgets ?? [];

        // All widget-data requests run concurrently. Each one calls StateHasChanged when it
        // finishes, so cards fill in one by one rather than all at the end.
        await Task.WhenAll(_widgets.Select(LoadWidgetData));
    }

    /// <summary>
    /// Loads data for a single widget via the backend endpoint
    /// </summary>
    private async Task LoadWidgetData(WidgetDto widget)
    {
        // The fetch uses the dashboard selected at call time. Without a selection there is no
        // dashboard id to request, so the method returns.
        if (_selectedDashboard is null) return;

        try
        {
            // The old error is removed first so the card can show its data or spinner while the
            // request runs.
            _widgetErrors.Remove(widget.Id);

            var result = await DashboardService.GetWidgetDataAsync(
                _selectedDashboard.Id, widget.Id);

            if (result is not null)
            {
                _widgetData[widget.Id] = result;
            }
            else
            {
                // A null result and a thrown exception both store the same localized message. The
                // exception details are not kept.
                _widgetErrors[widget.Id] = L["ErrorLoadingWidgetData"];
            }
        }
        catch
        {
            _widgetErrors[widget.Id] = L["ErrorLoadingWidgetData"];
        }
        // Each finished widget re-renders the page, which is what makes the progressive fill-in
        // happen during LoadWidgets.
        StateHasChanged();
    }

    /// <summary>
    /// Gets content for a widget based on its data and type
    /// </summary>
    private RenderFragment WidgetContent(WidgetDto widget, WidgetDataResult data)
    {
        // If the result has pre-calculated series
        if (data.Series is not null && (data.Series?.Count ?? 0) > 0)
        {
            // With series present, Counter widgets render as a two-column table and unknown types
            // fall back to a chart. A counter whose data has 3 series points therefore shows a
            // 3-row Label/Value table.
            return widget.Type switch
            {
                WidgetType.Table => TableFragment(data),
                WidgetType.List => ListFragment(data),
                WidgetType.Chart => ChartFragment(widget, data),
                WidgetType.Counter => TableFragment(data),
                _ => ChartFragment(widget, data)
            };
        }

        // Without series each type uses its own fragment, and an unknown type shows the localized
        // unsupported text instead of falling back to a chart.
        return widget.Type switch
        {
            WidgetType.Counter => CounterFragment(data),
            WidgetType.Chart => ChartFragment(widget, data),
            WidgetType.Table => TableFragment(data),
            WidgetType.List => ListFragment(data),
            _ => builder => builder.AddContent(0,
                L["UnsupportedWidgetType"])
        };
    }

    /// <summary>
    /// Counter widget fragment
    /// </summary>
    private static RenderFragment CounterFragment(WidgetDataResult data) => builder =>
    {
        // Display precedence is FormattedValue, then Value in N0 format, then the sum of the
        // series, then "--". N0 rounds and adds the current culture's group separators, so 12345.6
        // shows as "12,346" under en-US.
        string? displayValue = data.FormattedValue ?? data.Value?.ToString("N0");
        
        // For list-type counters, calculate total row count
        if (displayValue is null && data.Series is { Count: > 0 })
        {
            displayValue = data.Series.Sum(s => s.Value).ToString("N0");
        }

        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "style", "display:flex; flex-direction:column; justify-content:center; height:100%;");

        // Big number
        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "counter-value");
        builder.AddContent(4, displayValue ?? "--");
        builder.CloseElement();

        // Series breakdown
        if (data.Series is { Count: > 0 })
        {
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "style", "margin-top:8px; max-height:60%; overflow-y:auto; font-size:0.75rem;");
            // At most the first 10 series points are listed. The container scrolls if they exceed
            // 60% of the card height.
            foreach (var item in data.Series.Take(10))
            {
                builder.OpenElement(7, "div");
                builder.AddAttribute(8, "style", "display:flex; justify-content:space-between; padding:2px 0; border-bottom:1px solid var(--mud-palette-divider);");
                builder.OpenElement(9, "span");
                builder.AddContent(10, item.Label);
                builder.CloseElement();
                builder.OpenElement(11, "span");
                builder.AddAttribute(12, "style", "font-weight:600;");
                builder.AddContent(13, item.Value.ToString("N0"));
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();
        }

        // Rate metrics add a line with Value to one decimal and a percent sign, so 42.37 shows as
        // "42.4%". The value is printed as-is, not multiplied by 100.
        if (data.Metric is WidgetMetric.ReadRate or WidgetMetric.OptOutRate)
        {
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "counter-detail");
            builder.AddContent(7, data.Value is not null ? $"{data.Value:F1}%" : "--");
            builder.CloseElement();
        }

        builder.CloseElement();
    };

    /// <summary>
    /// Chart widget fragment
    /// </summary>
    private RenderFragment ChartFragment(WidgetDto widget, WidgetDataResult data) => builder =>
    {
        // With neither series nor a value, the chart area shows the localized no-data text and no
        // chart is created.
        if ((data.Series is null || data.Series.Count == 0) && !data.Value.HasValue)
        {
             builder.OpenElement(0, "div");
             builder.AddAttribute(1, "style", "display:flex; align-items:center; justify-content:center; height:100%;");
             builder.AddContent(2, L["NoDataAvailable"]);
             builder.CloseElement();
             return;
        }

        // A value without series becomes one point labelled with the data title. For example,
        // Value 7 renders a single bar of height 7.
        var series = data.Series;
        if (series is null || series.Count == 0)
        {
            // Synthesize a single point for counters representing a chart
            series = [new ChartDataPoint(data.Title, data.Value ?? 0, null)];
        }

        // A null chart type becomes the enum's default value. MapChartType maps it like any other
        // member, and anything it does not list becomes a bar chart.
        var chartType = widget.ChartType ?? default;
        var labels = series.Select(s => s.Label).ToArray();

        // One unnamed series whose values line up by index with the labels array.
        var chartSeries = new List<ChartSeries<double>>
        {
            new() { Name = "", Data = series.Select(s => s.Value).ToArray() }
        };

        builder.OpenComponent<MudChart<double>>(0);
        builder.AddAttribute(1, "ChartType", MapChartType(chartType));
        builder.AddAttribute(2, "ChartSeries", chartSeries);
        builder.AddAttribute(3, "ChartLabels", labels);
        builder.AddAttribute(4, "Width", "100%");
        builder.AddAttribute(5, "Height", "100%");
        builder.CloseComponent();
    };

    /// <summary>
    /// Pie, Donut and Line map directly, and every other value maps to Bar. OpenChartZoom uses the
    /// same mapping, so the zoomed chart matches the card.
    /// </summary>
    private static MudBlazor.ChartType MapChartType(WidgetChartType ct) => ct switch
    {
        WidgetChartType.Pie => MudBlazor.ChartType.Pie,
        WidgetChartType.Donut => MudBlazor.ChartType.Donut,
        WidgetChartType.Line => MudBlazor.ChartType.Line,
        _ => MudBlazor.ChartType.Bar
    };

    /// <summary>
    /// Table widget fragment
    /// </summary>
    private RenderFragment TableFragment(WidgetDataResult data) => builder =>
    {
        // Rows from the backend are preferred. Series are turned into rows only when Rows is null,
        // so an empty Rows list together with series data still ends up in the no-data text.
        var rows = data.Rows;

        if (rows is null && data.Series is { Count: > 0 })
        {
            // Converted rows use the localized Label and Value strings as keys, which become the
            // column headers.
            rows = data.Series.Select(s =>
                new Dictionary<string, object?>
                {
                    [L["Label"]] = s.Label,
                    [L["Value"]] = s.Value
                }).ToList();
        }

        if (rows is null or { Count: 0 })
        {
            builder.AddContent(0, L["NoDataAvailable"]);
            return;
        }

        // Columns come from the first row's keys only. Keys that appear only in later rows are not
        // shown, and keys missing from a later row render as empty cells.
        var columns = rows[0].Keys.ToList();

        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "style", "overflow-x:auto; max-height:100%;");

        builder.OpenElement(2, "table");
        builder.AddAttribute(3, "style", "width:100%; border-collapse:collapse; font-size:0.85rem;");

        builder.OpenElement(4, "thead");
        builder.OpenElement(5, "tr");
        foreach (var col in columns)
        {
            builder.OpenElement(6, "th");
            builder.AddAttribute(7, "style", "text-align:left; padding:4px 8px; border-bottom:1px solid var(--mud-palette-divider); font-weight:600;");
            builder.AddContent(8, col);
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(9, "tbody");
        // Rows render in list order, each with exactly the header's columns.
        foreach (var row in rows)
        {
            builder.OpenElement(10, "tr");
            foreach (var col in columns)
            {
                RenderTableCell(builder, row, col);
            }
            builder.CloseElement();
        }
        builder.CloseElement();

        builder.CloseElement();
        builder.CloseElement();
    };

    /// <summary>
    /// List widget fragment
    /// </summary>
    private RenderFragment ListFragment(WidgetDataResult data) => builder =>
    {
        // Shows the no-data text when there are no series points and Rows is null or empty.
        if ((data.Series ?? []).Count == 0 && (data.Rows is null or { Count: 0 }))
        {
            builder.AddContent(0, L["NoDataAvailable"]);
            return;
        }

        // Series points become "label: value" items with N0 formatting. Otherwise every key/value
        // pair of every row becomes its own item, so a row {Name: A, Count: 3} yields "Name: A"
        // and "Count: 3". Interpolation turns a null value into an empty string.
        var displayItems = data.Series?.Any() == true
            ? data.Series.Select(s => (s.Label, s.Value.ToString("N0"))).ToList()
            : data.Rows?.SelectMany(r =>
                r.Select(kv => ($"{kv.Key}", $"{kv.Value}"))).ToList()
              ?? new List<(string, string)>();

        // A dense MudList with one text item per entry. Items are not selectable values, only
        // display text.
        builder.OpenComponent<MudList<string>>(0);
        builder.AddAttribute(1, "Dense", true);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(lb =>
        {
            foreach (var (label, value) in displayItems)
            {
                lb.OpenComponent<MudListItem<string>>(0);
                lb.AddAttribute(1, "Text", $"{label}: {value}");
                lb.CloseComponent();
            }
        }));
        builder.CloseComponent();
    };

    /// <summary>
    /// A key missing from the row and a null value both render an empty cell. The fixed sequences
    /// 11 to 13 repeat for each cell inside the body loop.
    /// </summary>
    private static void RenderTableCell(RenderTreeBuilder builder, Dictionary<string, object?> row, string col)
    {
        builder.OpenElement(11, "td");
        builder.AddAttribute(12, "style", "padding:4px 8px; border-bottom:1px solid var(--mud-palette-divider);");
        builder.AddContent(13, row.TryGetValue(col, out var val) ? val?.ToString() ?? "" : "");
        builder.CloseElement();
    }

    /// <summary>
    /// Opens dialog to create a new dashboard
    /// </summary>
    private async Task OpenCreateDashboardDialog()
    {
        // IsEditing false puts the shared dashboard dialog in create mode with empty fields.
        var parameters = new DialogParameters<DashboardDialog>
        {
            { d => d.IsEditing, false }
        };

        // The first await opens the dialog and returns its reference; the second waits until the
        // dialog is closed.
        var result = await (await DialogService.ShowAsync<DashboardDialog>(
            L["NewDashboard"], parameters,
            new DialogOptions { MaxWidth = MaxWidth.Small, FullWidth = true })).Result;

        if (result is not null && !result.Canceled)
        {
            // Only a CreateDashboardRequest is acted on. Any other result data is ignored without
            // a message.
            var request = result.Data as CreateDashboardRequest;
            if (request is not null)
            {
                var dashboard = await DashboardService.CreateDashboardAsync(request);
                if (dashboard is not null)
                {
                    Snackbar.Add(L["DashboardCreated"], Severity.Success);
                    // Reloading the list keeps the current selection. If nothing was selected, the
                    // first dashboard of the new list is selected.
                    await LoadDashboards();
                }
            }
        }
    }

    /// <summary>
    /// Opens dialog to edit current dashboard
    /// </summary>
    private async Task OpenEditDashboardDialog()
    {
        if (_selectedDashboard is null) return;

        // The full dashboard is fetched so the dialog is prefilled from current server data. A
        // null response aborts without opening the dialog.
        var full = await DashboardService.GetDashboardAsync(_selectedDashboard.Id);
        if (full is null) return;

        var parameters = new DialogParameters<DashboardDialog>
        {
            { d => d.IsEditing, true },
            { d => d.DashboardName, full.Name },
            { d => d.DashboardDescription, full.Description ?? "" }
        };

        var result = await (await DialogService.ShowAsync<DashboardDialog>(
            L["EditDashboard"], parameters,
            new DialogOptions { MaxWidth = MaxWidth.Small, FullWidth = true })).Result;

        if (result is not null && !result.Canceled)
        {
            var request = result.Data as CreateDashboardRequest;
            if (request is not null)
            {
                var updated = await DashboardService.UpdateDashboardAsync(
                    _selectedDashboard.Id, request);
                if (updated is not null)
                {
                    Snackbar.Add(L["DashboardUpdated"], Severity.Success);
                    await LoadDashboards();
                    // After the reload the selection is looked up again by Id so the selector's
                    // value is the entry from the fresh list. If that id is gone the selection
                    // becomes null.
                    _selectedDashboard = _dashboards.FirstOrDefault(d => d.Id == _selectedDashboard.Id);
                }
            }
        }
    }

    /// <summary>
    /// Deletes the current dashboard
    /// </summary>
    private async Task DeleteCurrentDashboard()
    {
        if (_selectedDashboard is null) return;

        // The message box returns null when dismissed without a button, so only an explicit true
        // goes on to delete.
        bool? confirm = await DialogService.ShowMessageBoxAsync(
            L["DeleteDashboard"], L["ConfirmDeleteDashboard"],
            yesText: L["Delete"], cancelText: L["Cancel"]);

        if (confirm == true)
        {
            var success = await DashboardService.DeleteDashboardAsync(_selectedDashboard.Id);
            if (success)
            {
                Snackbar.Add(L["DashboardDeleted"], Severity.Success);
                // The selection and widget state are cleared before the reload so LoadDashboards
                // picks the first remaining dashboard, or shows the empty state if none are left.
                _selectedDashboard = null;
                _widgets.Clear();
                _widgetData.Clear();
                _widgetErrors.Clear();
                await LoadDashboards();
            }
        }
    }

    /// <summary>
    /// Opens dialog to add a widget
    /// </summary>
    private async Task OpenAddWidgetDialog()
    {
        if (_selectedDashboard is null) return;

        // Empty parameters open the widget dialog in add mode.
        var parameters = new DialogParameters<WidgetDialog>();

        var result = await (await DialogService.ShowAsync<WidgetDialog>(
            L["AddWidget"], parameters,
            new DialogOptions { MaxWidth = MaxWidth.Medium, FullWidth = true })).Result;

        if (result is not null && !result.Canceled)
        {
            var request = result.Data as CreateWidgetRequest;
            if (request is not null)
            {
                var widget = await DashboardService.CreateWidgetAsync(_selectedDashboard.Id, request);
                if (widget is not null)
                {
                    Snackbar.Add(L["WidgetAdded"], Severity.Success);
                    // After a widget is created, the whole widget list is reloaded and every
                    // widget's data is fetched again.
                    await LoadWidgets(_selectedDashboard.Id);
                }
            }
        }
    }

    /// <summary>
    /// Deletes a widget
    /// </summary>
    private async Task DeleteWidget(WidgetDto widget)
    {
        if (_selectedDashboard is null) return;

        // There is no confirmation step. On success the widget is removed locally instead of
        // reloading the dashboard.
        var success = await DashboardService.DeleteWidgetAsync(
            _selectedDashboard.Id, widget.Id);
        if (success)
        {
            _widgetData.Remove(widget.Id);
            _widgetErrors.Remove(widget.Id);
            // Removal is by reference. The card captured the same object that is stored in
            // _widgets, so the match works.
            _widgets.Remove(widget);
            Snackbar.Add(L["WidgetRemoved"], Severity.Success);
            StateHasChanged();
        }
    }

    /// <summary>
    /// Opens the chart zoom dialog for a widget
    /// </summary>
    private async Task OpenChartZoom(WidgetDto widget)
    {
        // Nothing happens until the widget has data. Errors and in-flight loads give no zoom.
        if (!_widgetData.TryGetValue(widget.Id, out var data)) return;

        var series = data.Series;
        if (series is null || series.Count == 0)
        {
            // Builds the same single-point fallback as ChartFragment, so the zoomed chart matches
            // the card.
            series = [new ChartDataPoint(data.Title, data.Value ?? 0, null)];
        }

        var labels = series.Select(s => s.Label).ToArray();
        var chartSeriesData = new List<ChartSeries<double>>
        {
            new() { Name = "", Data = series.Select(s => s.Value).ToArray() }
        };

        var chartTypeEnum = MapChartType(widget.ChartType ?? default);

        // Parameters are set by property name, so the names must match ChartZoomDialog's
        // parameters.
        var parameters = new DialogParameters<ChartZoomDialog>
        {
            { nameof(ChartZoomDialog.ChartType), chartTypeEnum },
            { nameof(ChartZoomDialog.ChartSeries), chartSeriesData },
            { nameof(ChartZoomDialog.ChartLabels), labels },
            { nameof(ChartZoomDialog.ChartOptions), new ChartOptions() }
        };

        var options = new DialogOptions
        {
            MaxWidth = MaxWidth.Large,
            FullWidth = true,
            CloseButton = true
        };

        // The dialog's result is not awaited, because the zoom view returns nothing this page
        // uses.
        await DialogService.ShowAsync<ChartZoomDialog>(widget.Title, parameters, options);
    }

    /// <summary>
    /// Opens dialog to edit a widget
    /// </summary>
    private async Task OpenEditWidgetDialog(WidgetDto widget)
    {
        if (_selectedDashboard is null) return;

        // The existing widget is passed so the dialog can prefill its fields in edit mode.
        var parameters = new DialogParameters<WidgetDialog>
        {
            { nameof(WidgetDialog.IsEditing), true },
            { nameof(WidgetDialog.ExistingWidget), widget }
        };

        var result = await (await DialogService.ShowAsync<WidgetDialog>(
            L["EditWidget"], parameters,
            new DialogOptions { MaxWidth = MaxWidth.Medium, FullWidth = true })).Result;

        if (result is not null && !result.Canceled)
        {
            var request = result.Data as CreateWidgetRequest;
            if (request is not null)
            {
                var updated = await DashboardService.UpdateWidgetAsync(
                    _selectedDashboard.Id, widget.Id, request);
                if (updated is not null)
                {
                    Snackbar.Add(L["WidgetUpdated"], Severity.Success);
                    // A successful update reloads all widgets and their data, not just the edited
                    // one.
                    await LoadWidgets(_selectedDashboard.Id);
                }
            }
        }
    }

    /// <summary>
    /// Handles real-time stats updates
    /// </summary>
    private async void HandleStatsUpdated(UserDashboardStatsDto stats)
    {
        // The stats payload is not read. Any update reloads the selected dashboard's widgets and
        // data. The handler is async void because the event delegate returns void.
        if (_selectedDashboard is not null)
        {
            try
            {
                // InvokeAsync runs the reload on the component's dispatcher, because the event can
                // be raised outside the renderer's context.
                await InvokeAsync(async () =>
                {
                    // The selection is read again inside the dispatched work, since it may have
                    // changed or been cleared before the work ran.
                    var current = _selectedDashboard;
                    if (current is null) return;
                    await LoadWidgets(current.Id);
                });
            }
            catch
            {
                // A failed background reload leaves the current view as it is.
            }
        }
    }

    /// <summary>
    /// Disposes resources and unsubscribes
    /// </summary>
    public ValueTask DisposeAsync()
    {
        // Unsubscribing stops the service from keeping a reference to this page and calling it
        // after disposal. The SignalR group joined in OnInitializedAsync is not left here.
        SignalRService.OnUserDashboardStatsUpdated -= HandleStatsUpdated;
        return ValueTask.CompletedTask;
    }
}
