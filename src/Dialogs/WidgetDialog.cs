/*
 * Builds a MudBlazor dialog for creating or editing a dashboard widget entirely in C# through a
 * RenderTreeBuilder rather than Razor markup. OnInitializedAsync copies the IsEditing parameter,
 * loads the tag and orientation lists used as filter values, and, when ExistingWidget is given,
 * copies its fields into private state. RenderDialogContent reads that state to decide which rows
 * appear, and every input writes back through a ValueChanged callback, so the next render reflects
 * the change. Submit packs the state into a CreateWidgetRequest and closes the cascaded dialog
 * with it as the result, while Cancel closes it with no result.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using MudBlazor;
using SendMessageManagerFrontend.DTOs;
using SendMessageManagerFrontend.Resources;
using SendMessageManagerFrontend.Services;

namespace SendMessageManagerFrontend.Dialogs;

public class WidgetDialog : ComponentBase
{
    /// <summary>
    /// Fixed choices for the AgeRange filter value. GetFilterValues copies them into a new list on
    /// each call instead of handing out this shared array.
    /// </summary>
    private static readonly string[] AgeRangeValues =
        ["0-17", "18-24", "25-34", "35-44", "45-54", "55+"];

    /// <summary>
    /// Group-by choices for widgets other than Table and List, keyed by metric. A metric absent
    /// from this map, such as TotalContacts, yields no options, which hides the group-by row unless
    /// the type is Table or List.
    /// </summary>
    private static readonly Dictionary<WidgetMetric, List<Option>> GroupByOptions = new()
    {
        [WidgetMetric.SubscribersByKeyword] = [new("Keyword", "Palavra-chave")],
        [WidgetMetric.ContactsByOrientation] = [new("SexualOrientation", "Orientacao Sexual")],
        [WidgetMetric.ContactsByAge] = [new("AgeRange", "Faixa Etaria")],
        [WidgetMetric.ContactsByTag] = [new("Tags", "Tags")],
        [WidgetMetric.EngagementByGroup] = [new("ContactGroup", "Grupo de Contato")],
        [WidgetMetric.MessagesOverTime] = [new("CreatedAt", "Data")],
    };

    /// <summary>
    /// Returned whole for Table and List widgets; it is the only set that offers "Schedule".
    /// </summary>
    private static readonly Option[] AllGroupByOptions =
    [
        new("Keyword", "Palavra-chave"),
        new("SexualOrientation", "Orientação Sexual"),
        new("AgeRange", "Faixa Etária"),
        new("Tags", "Tags"),
        new("ContactGroup", "Grupo de Contato"),
        new("CreatedAt", "Data"),
        new("Schedule", "Agendamento"),
    ];

    /// <summary>
    /// Cascaded from the enclosing MudBlazor dialog. Submit and Cancel dereference it with the
    /// null-forgiving operator, so the component is meant to be shown through the dialog service.
    /// </summary>
    [CascadingParameter] private MudBlazor.IMudDialogInstance? MudDialog { get; set; }
    [Inject] private IContactService ContactService { get; set; } = null!;
    [Inject] private IStringLocalizer<Strings> L { get; set; } = null!;

    /// <summary>
    /// Read once into _isEditing during initialization, so later changes to this parameter do not
    /// change the heading or the button text.
    /// </summary>
    [Parameter] public bool IsEditing { get; set; }
    /// <summary>
    /// When non-null, its values seed the form state in OnInitializedAsync; otherwise the field
    /// defaults below apply.
    /// </summary>
    [Parameter] public WidgetDto? ExistingWidget { get; set; }

    /// <summary>
    /// Starts empty, which keeps the submit button disabled until a title with non-whitespace text
    /// is entered.
    /// </summary>
    private string _title = "";
    /// <summary>
    /// For a new widget, _type, _chartType and _metric start at their enum's default value.
    /// </summary>
    private WidgetType _type;
    private WidgetChartType _chartType;
    private WidgetMetric _metric;
    private string? _period;
    private string? _groupBy;
    /// <summary>
    /// Default grid size is 3 by 2; the numeric fields bound width to 1..12 and height to 1..6.
    /// </summary>
    private int _gridW = 3, _gridH = 2;
    private bool _isEditing;
    /// <summary>
    /// Editable filter rows. Render lambdas index into this list by position, so removing a row
    /// shifts the index of every later row.
    /// </summary>
    private List<FilterEntry> _filters = new();
    /// <summary>
    /// _tags and _orientations hold the values offered for Tags and SexualOrientation filters and
    /// are filled once in OnInitializedAsync.
    /// </summary>
    private List<string> _tags = new();
    private List<string> _orientations = new();

    /// <summary>
    /// Top-level layout: one MudDialog with title, content and action slots, each a RenderFragment.
    /// Sequence numbers are constants per call site, which Blazor's diffing uses to match nodes
    /// across renders.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudDialog>(0);
        // The heading switches between the edit and add labels according to _isEditing.
        builder.AddComponentParameter(1, "TitleContent", (RenderFragment)(title =>
        {
            title.OpenComponent<MudText>(0);
            title.AddComponentParameter(1, "Typo", Typo.h6);
            title.AddComponentParameter(2, "ChildContent", (RenderFragment)(text =>
                text.AddContent(0, _isEditing ? (string)L["EditWidget"] : (string)L["AddWidget"])));
            title.CloseComponent();
        }));
        builder.AddComponentParameter(2, "DialogContent", (RenderFragment)(content =>
        {
            content.OpenComponent<MudStack>(0);
            content.AddComponentParameter(1, "Spacing", 3);
            // The body is delegated to RenderDialogContent inside a MudStack with spacing 3.
            content.AddComponentParameter(2, "ChildContent", (RenderFragment)RenderDialogContent);
            content.CloseComponent();
        }));
        builder.AddComponentParameter(3, "DialogActions", (RenderFragment)(actions =>
        {
            actions.OpenComponent<MudButton>(0);
            actions.AddComponentParameter(1, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Cancel));
            actions.AddComponentParameter(2, "ChildContent", (RenderFragment)(text => text.AddContent(0, (string)L["Cancel"])));
            actions.CloseComponent();

            actions.OpenComponent<MudButton>(3);
            actions.AddComponentParameter(4, "Variant", Variant.Filled);
            actions.AddComponentParameter(5, "Color", Color.Primary);
            actions.AddComponentParameter(6, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Submit));
            // Submit sends _title trimmed and does no check of its own, so this flag is what keeps
            // a blank title from being submitted.
            actions.AddComponentParameter(7, "Disabled", string.IsNullOrWhiteSpace(_title));
            actions.AddComponentParameter(8, "ChildContent", (RenderFragment)(text =>
                text.AddContent(0, _isEditing ? (string)L["Save"] : (string)L["Add"])));
            actions.CloseComponent();
        }));
        builder.CloseComponent();
    }

    protected override async Task OnInitializedAsync()
    {
        _isEditing = IsEditing;

        // Load filter values from the contact service
        var tagsTask = ContactService.GetTagsAsync();
        var orientationsTask = ContactService.GetSexualOrientationsAsync();
        // Both service calls were started before this first await, so they overlap. Because await
        // binds tighter than ??, a null list from the service becomes an empty list.
        _tags = await tagsTask ?? new List<string>();
        var rawOrientations = await orientationsTask;
        // Only the NamePt text of each orientation is kept, so SexualOrientation filter values are
        // these strings.
        _orientations = rawOrientations?.Select(o => o.NamePt).ToList() ?? new List<string>();

        if (ExistingWidget is not null)
        {
            _title = ExistingWidget.Title;
            _type = ExistingWidget.Type;
            // A missing chart type becomes the enum's default value.
            _chartType = ExistingWidget.ChartType.GetValueOrDefault();
            _metric = ExistingWidget.Metric;
            _period = ExistingWidget.Period;
            _groupBy = ExistingWidget.GroupBy;
            _gridW = ExistingWidget.GridW;
            _gridH = ExistingWidget.GridH;
            // Filters are copied into new mutable FilterEntry objects, so edits in the dialog
            // change these copies and not ExistingWidget.Filters.
            _filters = ExistingWidget.Filters.Select(f => new FilterEntry
            {
                Field = f.Field, Operator = f.Operator, Value = f.Value
            }).ToList();
        }
    }

    private IEnumerable<Option> GetGroupByOptions()
    {
        // Table and List get the full option set, including "Schedule"; other types use the
        // per-metric table below.
        if (_type is WidgetType.Table or WidgetType.List)
            return AllGroupByOptions;

        // Other types look up the per-metric table. For example, ContactsByAge gives a single
        // AgeRange option, while MessagesBySchedule is not in the map and gives an empty array.
        return GroupByOptions.TryGetValue(_metric, out var options)
            ? options
            : Array.Empty<Option>();
    }

    /// <summary>
    /// Maps each metric to its localized label, with the LocalizedString converted implicitly to
    /// string. Any value not listed falls back to the enum name.
    /// </summary>
    private string GetMetricLabel(WidgetMetric metric) => metric switch
    {
        WidgetMetric.TotalContacts => L["MetricTotalContacts"],
        WidgetMetric.ActiveContacts => L["MetricActiveContacts"],
        WidgetMetric.OptOutRate => L["MetricOptOutRate"],
        WidgetMetric.MessagesSent => L["MetricMessagesSent"],
        WidgetMetric.MessagesDelivered => L["MetricMessagesDelivered"],
        WidgetMetric.MessagesRead => L["MetricMessagesRead"],
        WidgetMetric.ReadRate => L["MetricReadRate"],
        WidgetMetric.NewSubscribers => L["MetricNewSubscribers"],
        WidgetMetric.SubscribersByKeyword => L["MetricSubscribersByKeyword"],
        WidgetMetric.ContactsByOrientation => L["MetricContactsByOrientation"],
        WidgetMetric.ContactsByAge => L["MetricContactsByAge"],
        WidgetMetric.ContactsByTag => L["MetricContactsByTag"],
        WidgetMetric.EngagementByGroup => L["MetricEngagementByGroup"],
        WidgetMetric.MessagesOverTime => L["MetricMessagesOverTime"],
        WidgetMetric.MessagesBySchedule => L["MetricMessagesBySchedule"],
        _ => metric.ToString()
    };

    /// <summary>
    /// Localized label for each widget type, falling back to the enum name.
    /// </summary>
    private string GetWidgetTypeLabel(WidgetType type) => type switch
    {
        WidgetType.Counter => L["Counter"],
        WidgetType.Chart => L["Chart"],
        WidgetType.Table => L["Table"],
        WidgetType.List => L["List"],
        _ => type.ToString()
    };

    /// <summary>
    /// Localized label for each chart type, falling back to the enum name.
    /// </summary>
    private string GetChartTypeLabel(WidgetChartType chartType) => chartType switch
    {
        WidgetChartType.Bar => L["Bar"],
        WidgetChartType.Pie => L["Pie"],
        WidgetChartType.Line => L["Line"],
        WidgetChartType.Donut => L["Donut"],
        _ => chartType.ToString()
    };

    /// <summary>
    /// Tags and SexualOrientation return the loaded lists themselves and AgeRange returns a fresh
    /// copy. Any other field, including an empty one, gives an empty list, so the value select
    /// shows no items.
    /// </summary>
    private List<string> GetFilterValues(string field) => field switch
    {
        "Tags" => _tags,
        "SexualOrientation" => _orientations,
        "AgeRange" => new List<string>(AgeRangeValues),
        _ => new List<string>()
    };

    /// <summary>
    /// New rows start as SexualOrientation with Equals. The operator select is enabled only when
    /// the field is Tags.
    /// </summary>
    private void AddFilter() => _filters.Add(new FilterEntry { Field = "SexualOrientation", Operator = DTOs.FilterOperator.Equals });
    /// <summary>
    /// idx is the row index captured at render time. The removal triggers a re-render, which
    /// rebuilds every row with fresh indices.
    /// </summary>
    private void RemoveFilter(int idx) => _filters.RemoveAt(idx);

    /// <summary>
    /// ChartType is sent only for Chart widgets, and a whitespace-only group-by becomes null.
    /// Filters with a blank Field are dropped, and SortOrder is always 0.
    /// </summary>
    private void Submit()
    {
        var request = new CreateWidgetRequest
        {
            Title = _title.Trim(),
            Type = _type,
            ChartType = _type == WidgetType.Chart ? _chartType : null,
            Metric = _metric,
            Period = _period,
            GroupBy = string.IsNullOrWhiteSpace(_groupBy) ? null : _groupBy.Trim(),
            Filters = _filters.Where(f => !string.IsNullOrWhiteSpace(f.Field))
                .Select(f => f.ToDto()).ToList(),
            GridW = _gridW,
            GridH = _gridH,
            SortOrder = 0,
        };
        // The request becomes the dialog's OK result for whoever awaited the dialog.
        MudDialog!.Close(DialogResult.Ok(request));
    }

    /// <summary>
    /// Closes the dialog as cancelled, with no request.
    /// </summary>
    private void Cancel() => MudDialog!.Cancel();

    /// <summary>
    /// Builds the dialog body from the current state. Each optional block keeps fixed sequence
    /// numbers, so skipping a branch does not renumber the blocks after it.
    /// </summary>
    private void RenderDialogContent(RenderTreeBuilder stack)
    {
        RenderRow(stack, 0, row =>
        {
            row.OpenComponent<MudTextField<string>>(0);
            row.AddComponentParameter(1, "AutoFocus", true);
            row.AddComponentParameter(2, "Label", (string)L["WidgetTitle"]);
            row.AddComponentParameter(3, "Required", true);
            row.AddComponentParameter(4, "RequiredError", (string)L["RequiredField"]);
            row.AddComponentParameter(5, "Style", "flex:1");
            row.AddComponentParameter(6, "Value", _title);
            row.AddComponentParameter(7, "ValueChanged", EventCallback.Factory.Create<string>(this, value => _title = value));
            row.CloseComponent();
            RenderHelp(row, 8, L["HelpWidgetTitle"]);
        });

        RenderRow(stack, 1, row =>
        {
            RenderSelect(row, 0, L["Metric"], _metric, value => _metric = value, items =>
            {
                foreach (var metric in Enum.GetValues<WidgetMetric>())
                    RenderSelectItem(items, 0, metric, GetMetricLabel(metric));
            }, "flex:1");
            RenderHelp(row, 1, L["HelpMetric"]);
        });

        RenderRow(stack, 2, row =>
        {
            RenderSelect(row, 0, L["WidgetType"], _type, value => _type = value, items =>
            {
                foreach (var type in Enum.GetValues<WidgetType>())
                    RenderSelectItem(items, 0, type, GetWidgetTypeLabel(type));
            }, "flex:1");
            RenderHelp(row, 1, L["HelpWidgetType"]);
        });

        // The chart-type row appears only for Chart widgets. _chartType keeps its value when the
        // type changes, but Submit sends it only for Chart.
        if (_type == WidgetType.Chart)
        {
            RenderRow(stack, 3, row =>
            {
                RenderSelect(row, 0, L["ChartType"], _chartType, value => _chartType = value, items =>
                {
                    foreach (var chartType in Enum.GetValues<WidgetChartType>())
                        RenderSelectItem(items, 0, chartType, GetChartTypeLabel(chartType));
                }, "flex:1", "Dense", true);
                RenderHelp(row, 1, L["HelpChartType"]);
            });
        }

        // Width and height sit side by side in one MudGrid, each in an xs=6 half.
        stack.OpenComponent<MudGrid>(4);
        stack.AddComponentParameter(5, "ChildContent", (RenderFragment)(grid =>
        {
            RenderSizeField(grid, 0, L["Width"], 12, _gridW, value => _gridW = value);
            RenderSizeField(grid, 1, L["Height"], 6, _gridH, value => _gridH = value);
        }));
        stack.CloseComponent();

        // The null item stands for all time, and Clearable lets the user reset the choice back to
        // null.
        RenderRow(stack, 6, row =>
        {
            RenderSelect(row, 0, L["Period"], _period, value => _period = value, items =>
            {
                RenderSelectItem<string?>(items, 0, null, L["AllTime"]);
                RenderSelectItem<string?>(items, 1, "Last7Days", L["Last7Days"]);
                RenderSelectItem<string?>(items, 2, "Last30Days", L["Last30Days"]);
                RenderSelectItem<string?>(items, 3, "Last90Days", L["Last90Days"]);
                RenderSelectItem<string?>(items, 4, "ThisMonth", L["ThisMonth"]);
                RenderSelectItem<string?>(items, 5, "ThisYear", L["ThisYear"]);
            }, "flex:1", "Clearable", true);
            RenderHelp(row, 1, L["HelpPeriod"]);
        });

        if (_type is WidgetType.Counter or WidgetType.Chart or WidgetType.Table or WidgetType.List)
        {
            stack.OpenComponent<MudAlert>(7);
            stack.AddComponentParameter(8, "Severity", Severity.Info);
            stack.AddComponentParameter(9, "Class", "mb-2");
            stack.AddComponentParameter(10, "Dense", true);
            stack.AddComponentParameter(11, "ChildContent", (RenderFragment)(alert => alert.AddContent(0, (string)L["TableListHint"])));
            stack.CloseComponent();
        }

        // Shown for Table and List, or when the metric has per-metric options. For example, a
        // Chart with TotalContacts has no options, so the row is hidden.
        if (_type is WidgetType.Table or WidgetType.List || GetGroupByOptions().Any())
        {
            RenderRow(stack, 12, row =>
            {
                RenderSelect(row, 0, L["GroupBy"], _groupBy, value => _groupBy = value, items =>
                {
                    // A null "None" entry comes first, and the options for the current type and
                    // metric follow it.
                    RenderSelectItem<string?>(items, 0, null, L["None"]);
                    foreach (var option in GetGroupByOptions())
                        RenderSelectItem<string?>(items, 1, option.Value, option.Label);
                }, "flex:1", "Clearable", true);
                RenderHelp(row, 1, L["HelpGroupBy"]);
            });
        }

        // The filter editor appears only for the NewSubscribers metric. It has a hint line, one
        // grid per filter row and an add button.
        if (_metric == WidgetMetric.NewSubscribers)
        {
            stack.OpenElement(13, "div");
            stack.AddAttribute(14, "class", "mb-1");
            stack.AddAttribute(15, "style", "display:flex; align-items:center;");
            stack.OpenComponent<MudText>(16);
            stack.AddComponentParameter(17, "Typo", Typo.caption);
            stack.AddComponentParameter(18, "Color", Color.Secondary);
            stack.AddComponentParameter(19, "Style", "flex:1");
            stack.AddComponentParameter(20, "ChildContent", (RenderFragment)(text => text.AddContent(0, (string)L["FilterHint"])));
            stack.CloseComponent();
            RenderHelp(stack, 21, L["HelpFilters"]);
            stack.CloseElement();

            for (var i = 0; i < _filters.Count; i++)
            {
                // The index is copied because a for-loop variable is shared across iterations.
                // Without the copy, every lambda would see the final count and index past the end.
                var idx = i;
                stack.OpenComponent<MudGrid>(22);
                stack.AddComponentParameter(23, "Class", "mb-2");
                stack.AddComponentParameter(24, "ChildContent", (RenderFragment)(grid => RenderFilterRow(grid, idx)));
                stack.CloseComponent();
            }

            stack.OpenComponent<MudButton>(25);
            stack.AddComponentParameter(26, "Variant", Variant.Text);
            stack.AddComponentParameter(27, "Color", Color.Primary);
            stack.AddComponentParameter(28, "StartIcon", Icons.Material.Filled.Add);
            stack.AddComponentParameter(29, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, AddFilter));
            stack.AddComponentParameter(30, "ChildContent", (RenderFragment)(text => text.AddContent(0, (string)L["AddFilter"])));
            stack.CloseComponent();
        }
    }

    /// <summary>
    /// One filter row: field, operator, value and delete button, with widths 4+3+3+2 that fill the
    /// grid's 12 columns.
    /// </summary>
    private void RenderFilterRow(RenderTreeBuilder grid, int idx)
    {
        RenderItem(grid, 0, 4, item =>
            RenderSelect(item, 0, L["Field"], _filters[idx].Field, value => _filters[idx].Field = value, items =>
            {
                RenderSelectItem(items, 0, "SexualOrientation", L["SexualOrientation"]);
                RenderSelectItem(items, 1, "Tags", L["Tags"]);
                RenderSelectItem(items, 2, "AgeRange", L["AgeRange"]);
            }));

        RenderItem(grid, 1, 3, item =>
            RenderSelect(item, 0, L["Operator"], _filters[idx].Operator, value => _filters[idx].Operator = value, items =>
            {
                RenderSelectItem(items, 0, DTOs.FilterOperator.Equals, L["Equals"]);
                RenderSelectItem(items, 1, DTOs.FilterOperator.Contains, L["Contains"]);
            }, null, "Disabled", _filters[idx].Field != "Tags"));

        RenderItem(grid, 2, 3, item =>
            RenderSelect(item, 0, L["Value"], _filters[idx].Value, value => _filters[idx].Value = value, items =>
            {
                // Choices are rebuilt from the row's current field on each render. Changing the
                // field changes the list but does not clear a Value chosen earlier.
                foreach (var val in GetFilterValues(_filters[idx].Field))
                    RenderSelectItem(items, 0, val, val);
            }));

        RenderItem(grid, 3, 2, item =>
        {
            item.OpenComponent<MudIconButton>(0);
            item.AddComponentParameter(1, "Icon", Icons.Material.Filled.Delete);
            item.AddComponentParameter(2, "Color", Color.Error);
            // Deletes the row at the captured index.
            item.AddComponentParameter(3, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => RemoveFilter(idx)));
            item.CloseComponent();
        });
    }

    /// <summary>
    /// Numeric input limited to the range 1 to max, placed in a half-width grid item. The caller's
    /// setter updates the field, and the next render passes the new value back in.
    /// </summary>
    private void RenderSizeField(RenderTreeBuilder builder, int sequence, string label, int max, int value, Action<int> setValue)
    {
        RenderItem(builder, sequence, 6, item =>
        {
            item.OpenComponent<MudNumericField<int>>(0);
            item.AddComponentParameter(1, "Label", label);
            item.AddComponentParameter(2, "Min", 1);
            item.AddComponentParameter(3, "Max", max);
            item.AddComponentParameter(4, "Value", value);
            item.AddComponentParameter(5, "ValueChanged", EventCallback.Factory.Create<int>(this, setValue));
            item.CloseComponent();
        });
    }

    /// <summary>
    /// Wraps a MudItem of the given xs width in a region. The region gives the inner sequence
    /// numbers their own scope, so every caller can start from 0.
    /// </summary>
    private static void RenderItem(RenderTreeBuilder builder, int sequence, int xs, RenderFragment content)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudItem>(0);
        builder.AddComponentParameter(1, "xs", xs);
        builder.AddComponentParameter(2, "ChildContent", content);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Flex row with vertically centered children, used to set an input beside its help icon.
    /// </summary>
    private static void RenderRow(RenderTreeBuilder builder, int sequence, RenderFragment content)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "style", "display:flex; align-items:center;");
        builder.AddContent(2, content);
        builder.CloseElement();
        builder.CloseRegion();
    }

    /// <summary>
    /// Generic MudSelect wrapper. An optional boolean parameter named by the caller, such as
    /// Clearable, Dense or Disabled, goes at sequence 3, and an optional style at 4. Either is
    /// omitted when its argument is null, so the component keeps its own default.
    /// </summary>
    private void RenderSelect<T>(RenderTreeBuilder builder, int sequence, string label, T value, Action<T> setValue,
        RenderFragment items, string? style = null, string? flagName = null, bool flagValue = false)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudSelect<T>>(0);
        builder.AddComponentParameter(1, "Label", label);
        builder.AddComponentParameter(2, "AnchorOrigin", Origin.BottomCenter);
        if (flagName is not null)
            builder.AddComponentParameter(3, flagName, flagValue);
        if (style is not null)
            builder.AddComponentParameter(4, "Style", style);
        builder.AddComponentParameter(5, "Value", value);
        builder.AddComponentParameter(6, "ValueChanged", EventCallback.Factory.Create<T>(this, setValue));
        builder.AddComponentParameter(7, "ChildContent", items);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// One select entry, with its value and display text, wrapped in a region so loops can reuse
    /// the same sequence number.
    /// </summary>
    private static void RenderSelectItem<T>(RenderTreeBuilder builder, int sequence, T value, string text)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudSelectItem<T>>(0);
        builder.AddComponentParameter(1, "Value", value);
        builder.AddComponentParameter(2, "ChildContent", (RenderFragment)(content => content.AddContent(0, text)));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Small help icon that shows the given text in a tooltip with an arrow, placed at the start
    /// side.
    /// </summary>
    private static void RenderHelp(RenderTreeBuilder builder, int sequence, string text)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudTooltip>(0);
        builder.AddComponentParameter(1, "Text", text);
        builder.AddComponentParameter(2, "Arrow", true);
        builder.AddComponentParameter(3, "Placement", Placement.Start);
        builder.AddComponentParameter(4, "ChildContent", (RenderFragment)(icon =>
        {
            icon.OpenComponent<MudIcon>(0);
            icon.AddComponentParameter(1, "Icon", Icons.Material.Filled.HelpOutline);
            icon.AddComponentParameter(2, "Size", Size.Small);
            icon.AddComponentParameter(3, "Color", Color.Default);
            icon.AddComponentParameter(4, "Style", "margin-left:8px; cursor:help;");
            icon.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Value is what is stored and sent as GroupBy, and Label is the text shown in the select.
    /// </summary>
    private sealed record Option(string Value, string Label);

    /// <summary>
    /// Mutable form state for one filter row, bound through the selects. ToDto turns it into the
    /// WidgetFilterDto sent in the request.
    /// </summary>
    private sealed class FilterEntry
    {
        public string Field { get; set; } = "";
        public DTOs.FilterOperator Operator { get; set; }
        public string Value { get; set; } = "";

        public WidgetFilterDto ToDto() => new(Field, Operator, Value);
    }
}
