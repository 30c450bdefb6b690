/*
 * Resolves MudBlazor component text through the app's Strings resources. The indexer first
 * translates a MudBlazor key via KeyMap, then tries the raw key, and finally returns the key
 * itself marked as not found. Every returned LocalizedString carries the key MudBlazor asked for,
 * whatever key was used for the lookup.
 */
using Microsoft.Extensions.Localization;
using MudBlazor;

namespace SendMessageManagerFrontend.Services;

/// <summary>
/// Maps MudBlazor built-in localization keys to app-specific keys in Resources.Strings.
/// Falls back to the raw key if no mapping is found.
/// </summary>
public class MudBlazorLocalizer : MudLocalizer
{
    private readonly IStringLocalizer<Resources.Strings> _localizer;

    public MudBlazorLocalizer(IStringLocalizer<Resources.Strings> localizer)
    {
        _localizer = localizer;
    }

    /// <summary>
    /// Several MudBlazor keys share one resource key. The symbolic and word operators
    /// ("MudDataGrid.=" and "MudDataGrid.equals") both use Equals, and the dotted and underscored
    /// MudTable spellings point to the same entries. The default comparer is ordinal and
    /// case-sensitive, and "MudDataGrid.Sort" maps to SortAscending, not Sort.
    /// </summary>
    private static readonly Dictionary<string, string> KeyMap = new()
    {
        ["MudDataGrid.!="] = "NotEquals",
        ["MudDataGrid.<"] = "LessThan",
        ["MudDataGrid.<="] = "LessThanOrEqual",
        ["MudDataGrid.="] = "Equals",
        ["MudDataGrid.>"] = "GreaterThan",
        ["MudDataGrid.>="] = "GreaterThanOrEqual",
        ["MudDataGrid.AddFilter"] = "AddFilter",
        ["MudDataGrid.Apply"] = "Apply",
        ["MudDataGrid.Cancel"] = "Cancel",
        ["MudDataGrid.Clear"] = "Clear",
        ["MudDataGrid.CollapseAllGroups"] = "CollapseAllGroups",
        ["MudDataGrid.Column"] = "Column",
        ["MudDataGrid.Columns"] = "Columns",
        ["MudDataGrid.contains"] = "Contains",
        ["MudDataGrid.ends with"] = "EndsWith",
        ["MudDataGrid.equals"] = "Equals",
        ["MudDataGrid.ExpandAllGroups"] = "ExpandAllGroups",
        ["MudDataGrid.False"] = "False",
        ["MudDataGrid.Filter"] = "Filter",
        ["MudDataGrid.FilterValue"] = "FilterValue",
        ["MudDataGrid.Group"] = "Group",
        ["MudDataGrid.Hide"] = "Hide",
        ["MudDataGrid.HideAll"] = "HideAll",
        ["MudDataGrid.is"] = "Is",
        ["MudDataGrid.is after"] = "IsAfter",
        ["MudDataGrid.is before"] = "IsBefore",
        ["MudDataGrid.is empty"] = "IsEmpty",
        ["MudDataGrid.is not"] = "IsNot",
        ["MudDataGrid.is not empty"] = "IsNotEmpty",
        ["MudDataGrid.is on or after"] = "IsOnOrAfter",
        ["MudDataGrid.is on or before"] = "IsOnOrBefore",
        ["MudDataGrid.MoveDown"] = "MoveDown",
        ["MudDataGrid.MoveUp"] = "MoveUp",
        ["MudDataGrid.not contains"] = "NotContains",
        ["MudDataGrid.not equals"] = "NotEquals",
        ["MudDataGrid.Operator"] = "Operator",
        ["MudDataGrid.RefreshData"] = "RefreshData",
        ["MudDataGrid.RowsPerPage"] = "RowsPerPage",
        ["MudDataGrid.Save"] = "Save",
        ["MudDataGrid.Search"] = "Search",
        ["MudDataGrid.ShowAll"] = "ShowAll",
        ["MudDataGrid.Sort"] = "SortAscending",
        ["MudDataGrid.starts with"] = "StartsWith",
        ["MudDataGrid.True"] = "True",
        ["MudDataGrid.Ungroup"] = "Ungroup",
        ["MudDataGrid.Unsort"] = "Unsort",
        ["MudDataGrid.Value"] = "Value",
        ["MudTable.RowsPerPage"] = "RowsPerPage",
        ["MudTable_RowsPerPageString"] = "RowsPerPage",
        ["MudTable.FirstPage"] = "FirstPage",
        ["MudTable_FirstPage"] = "FirstPage",
        ["MudTable.LastPage"] = "LastPage",
        ["MudTable_LastPage"] = "LastPage",
        ["MudTable.NextPage"] = "NextPage",
        ["MudTable_NextPage"] = "NextPage",
        ["MudTable.PreviousPage"] = "PreviousPage",
        ["MudTable_PreviousPage"] = "PreviousPage",
        ["MudTable.AllItems"] = "AllItems",
        ["MudTable_AllItemsString"] = "AllItems",
        ["MudStepper_Previous"] = "StepperPrevious",
        ["MudStepper_Next"] = "StepperNext",
        ["MudStepper_Skip"] = "StepperSkip",
        ["MudStepper_Complete"] = "StepperFinish",
    };

    public override LocalizedString this[string key]
    {
        get
        {
            // Example: "MudDataGrid.Sort" looks up SortAscending. If that resource is missing, the
            // code falls through and tries "MudDataGrid.Sort" itself in Strings.
            if (KeyMap.TryGetValue(key, out var mappedKey))
            {
                var result = _localizer[mappedKey];
                if (!result.ResourceNotFound)
                {
                    // The name is the original key, not mappedKey, so MudBlazor gets back the same
                    // key it requested.
                    return new LocalizedString(key, result.Value);
                }
            }

            // Both unmapped keys and mapped keys whose target resource is missing reach this
            // lookup of the raw key.
            var fallback = _localizer[key];
            if (!fallback.ResourceNotFound)
            {
                return new LocalizedString(key, fallback.Value);
            }

            // Last resort: the key text is shown as it is, with ResourceNotFound set. For example,
            // an unmapped "Foo" yields the value "Foo".
            return new LocalizedString(key, key, true);
        }
    }
}
