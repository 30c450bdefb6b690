/*
 * Shows a dialog listing one group's participants, loaded once from the group API when the
 * component initializes, with a live filter over names and formatted phone numbers.
 * OnInitializedAsync fills _participants and then clears _isLoading in every outcome, and the
 * render tree shows a progress bar until that happens. The search field writes _search, and
 * _filteredParticipants is computed again on each render from _participants and _search.
 * FormatPhone is used both to display numbers and as the text the search matches, so users search
 * the formatted form.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using MudBlazor;
using SendMessageManagerFrontend.Resources;
using SendMessageManagerFrontend.Services;

namespace SendMessageManagerFrontend.Dialogs;

/// <summary>
/// Markup is produced in code by BuildRenderTree rather than a Razor template; the dialog instance,
/// parameters and services must all be supplied by the framework before rendering.
/// </summary>
public class ParticipantsDialog : ComponentBase
{
    /// <summary>
    /// Supplied by the enclosing MudBlazor dialog; the null! initializer means nothing checks it,
    /// and Close calls Cancel on it.
    /// </summary>
    [CascadingParameter]
    private IMudDialogInstance MudDialog { get; set; } = null!;

    /// <summary>
    /// Read only in OnInitializedAsync, so setting a different GroupId on an already initialized
    /// instance does not reload the list.
    /// </summary>
    [Parameter]
    public Guid GroupId { get; set; }

    [Parameter]
    public string GroupName { get; set; } = "";

    [Inject]
    private IStringLocalizer<Strings> L { get; set; } = null!;

    [Inject]
    private ISnackbar Snackbar { get; set; } = null!;

    [Inject]
    private IGroupApi GroupApi { get; set; } = null!;

    /// <summary>
    /// Starts true because the first render happens before the awaited API call finishes, so the
    /// progress bar shows during loading.
    /// </summary>
    private bool _isLoading = true;
    /// <summary>
    /// Starts empty so the participant count and the filter never see null; it is replaced as a
    /// whole only on a successful response.
    /// </summary>
    private List<GroupParticipantDto> _participants = new();
    private string _search = "";

    /// <summary>
    /// Deferred LINQ, evaluated on each enumeration. A blank or whitespace search returns the full
    /// list; otherwise a case-insensitive substring match on Name (null counts as empty) or on the
    /// formatted phone. For example, raw 123456789012 is shown as +12 (34) 5678-9012, so "(34)" or
    /// "5678" match but "345678" does not.
    /// </summary>
    private IEnumerable<GroupParticipantDto> _filteredParticipants =>
        string.IsNullOrWhiteSpace(_search)
            ? _participants
            : _participants.Where(p =>
                (p.Name ?? "").Contains(_search, StringComparison.OrdinalIgnoreCase) ||
                FormatPhone(p.PhoneNumber).Contains(_search, StringComparison.OrdinalIgnoreCase));

    /// <summary>
    /// On a non-success status or empty body only a generic localized error is shown; on an
    /// exception its message is formatted into ErrorWithDetail. In either case _participants stays
    /// empty and the dialog shows an empty list.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        try
        {
            var response = await GroupApi.GetParticipantsAsync(GroupId);
            // Both checks are needed: a success with a null body would otherwise assign null and
            // break the Count and the filter.
            if (response.IsSuccessStatusCode && response.Content != null)
            {
                _participants = response.Content;
            }
            else
            {
                Snackbar.Add(L["ErrorLoadingParticipants"], Severity.Error);
            }
        }
        catch (Exception ex)
        {
            // The localized string converts to a format string; the message appears only if that
            // resource contains a {0} placeholder.
            Snackbar.Add(string.Format(L["ErrorWithDetail"], ex.Message), Severity.Error);
        }
        finally
        {
            // In finally so the spinner is cleared on success, failure and exception alike.
            _isLoading = false;
        }
    }

    /// <summary>
    /// Keeps the text before the first '@' (the whole string when there is none); phone must not be
    /// null. Numbers of 12 or more characters become +CC (AA) rest with a hyphen before the last
    /// four; e.g. 1234567890123 gives +12 (34) 56789-0123. Shorter numbers are returned unchanged.
    /// </summary>
    private static string FormatPhone(string phone)
    {
        var number = phone.Split('@')[0];
        if (number.Length >= 12)
        {
            var country = number[..2];
            var area = number[2..4];
            var rest = number[4..];
            if (rest.Length > 5)
                rest = rest[..^4] + "-" + rest[^4..];
            return $"+{country} ({area}) {rest}";
        }
        return number;
    }

    /// <summary>
    /// Cancels the dialog, so the caller receives a canceled result with no data.
    /// </summary>
    private void Close() => MudDialog.Cancel();

    /// <summary>
    /// Sequence numbers are fixed literals tied to their source position so the diff can match
    /// frames between renders; when editing, keep each number constant and unique rather than
    /// computed.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudDialog>(0);
        builder.AddAttribute(1, "DialogContent", (RenderFragment)(content =>
        {
            content.OpenComponent<MudText>(2);
            content.AddComponentParameter(3, "Typo", Typo.h6);
            content.AddAttribute(4, "ChildContent", (RenderFragment)(title =>
            {
                title.AddContent(5, (string)L["Participants"]);
                title.AddContent(6, " - ");
                title.AddContent(7, GroupName);
            }));
            content.CloseComponent();
            content.AddMarkupContent(8, "\n        ");
            content.OpenComponent<MudText>(9);
            content.AddComponentParameter(10, "Typo", Typo.body2);
            content.AddComponentParameter(11, "Color", Color.Secondary);
            content.AddComponentParameter(12, "Class", "mb-3");
            content.AddAttribute(13, "ChildContent", (RenderFragment)(count =>
            {
                // Shows the total count, not the filtered count, and reads 0 while loading or
                // after a failed load.
                count.AddContent(14, _participants.Count);
                count.AddContent(15, " ");
                count.AddContent(16, (string)L["Participant"]);
            }));
            content.CloseComponent();

            // The return leaves only the DialogContent fragment, so search and list are skipped
            // while DialogActions below is still added.
            if (_isLoading)
            {
                content.OpenComponent<MudProgressLinear>(17);
                content.AddComponentParameter(18, "Color", Color.Primary);
                content.AddComponentParameter(19, "Indeterminate", true);
                content.AddComponentParameter(20, "Class", "mb-4");
                content.CloseComponent();
                return;
            }

            content.OpenComponent<MudTextField<string>>(21);
            content.AddComponentParameter(22, "Placeholder", (string)L["SearchParticipant"]);
            content.AddComponentParameter(23, "Adornment", Adornment.Start);
            content.AddComponentParameter(24, "AdornmentIcon", Icons.Material.Filled.Search);
            // Immediate makes ValueChanged fire on each keystroke instead of on blur.
            content.AddComponentParameter(25, "Immediate", true);
            content.AddComponentParameter(26, "Class", "mb-3");
            content.AddComponentParameter(27, "Value", _search);
            // An EventCallback created with this as receiver re-renders the component after the
            // assignment, which re-evaluates _filteredParticipants.
            content.AddComponentParameter(28, "ValueChanged", EventCallback.Factory.Create<string>(this, value => _search = value));
            content.CloseComponent();

            content.OpenComponent<MudStack>(29);
            content.AddComponentParameter(30, "Spacing", 2);
            content.AddAttribute(31, "ChildContent", (RenderFragment)(list =>
            {
                // Each iteration has its own p, so the nested fragments, which run later during
                // rendering, each see their own participant.
                foreach (var p in _filteredParticipants)
                {
                    list.OpenComponent<MudPaper>(32);
                    list.AddComponentParameter(33, "Class", "pa-2");
                    list.AddComponentParameter(34, "Elevation", 1);
                    list.AddAttribute(35, "ChildContent", (RenderFragment)(paper =>
                    {
                        paper.OpenComponent<MudStack>(36);
                        paper.AddComponentParameter(37, "Row", true);
                        paper.AddComponentParameter(38, "Spacing", 3);
                        paper.AddComponentParameter(39, "AlignItems", AlignItems.Center);
                        paper.AddComponentParameter(40, "Justify", Justify.SpaceBetween);
                        paper.AddAttribute(41, "ChildContent", (RenderFragment)(row =>
                        {
                            row.OpenComponent<MudStack>(42);
                            row.AddComponentParameter(43, "Row", true);
                            row.AddComponentParameter(44, "Spacing", 2);
                            row.AddComponentParameter(45, "AlignItems", AlignItems.Center);
                            row.AddAttribute(46, "ChildContent", (RenderFragment)(person =>
                            {
                                // A non-empty ImgUrl is shown as a 32px round image; otherwise a
                                // small avatar with a person icon is used.
                                if (!string.IsNullOrEmpty(p.ImgUrl))
                                {
                                    person.OpenElement(47, "img");
                                    person.AddAttribute(48, "src", p.ImgUrl);
                                    person.AddAttribute(49, "alt");
                                    person.AddAttribute(50, "style", "width:32px;height:32px;border-radius:50%;object-fit:cover;");
                                    person.CloseElement();
                                }
                                else
                                {
                                    person.OpenComponent<MudAvatar>(51);
                                    person.AddComponentParameter(52, "Color", Color.Primary);
                                    person.AddComponentParameter(53, "Size", Size.Small);
                                    person.AddAttribute(54, "ChildContent", (RenderFragment)(avatar =>
                                    {
                                        avatar.OpenComponent<MudIcon>(55);
                                        avatar.AddComponentParameter(56, "Icon", Icons.Material.Filled.Person);
                                        avatar.AddComponentParameter(57, "Size", Size.Small);
                                        avatar.CloseComponent();
                                    }));
                                    person.CloseComponent();
                                }

                                person.OpenComponent<MudStack>(58);
                                person.AddComponentParameter(59, "Row", false);
                                person.AddComponentParameter(60, "Spacing", 0);
                                person.AddAttribute(61, "ChildContent", (RenderFragment)(details =>
                                {
                                    details.OpenComponent<MudText>(62);
                                    details.AddComponentParameter(63, "Typo", Typo.body2);
                                    details.AddAttribute(64, "ChildContent", (RenderFragment)(name =>
                                    {
                                        // A present name is bold and the return skips the
                                        // placeholder; otherwise the localized NoName text is
                                        // shown in the secondary text colour.
                                        if (!string.IsNullOrEmpty(p.Name))
                                        {
                                            name.OpenElement(65, "b");
                                            name.AddContent(66, p.Name);
                                            name.CloseElement();
                                            return;
                                        }
                                        name.OpenElement(67, "span");
                                        name.AddAttribute(68, "style", "color: var(--mud-palette-text-secondary);");
                                        name.AddContent(69, (string)L["NoName"]);
                                        name.CloseElement();
                                    }));
                                    details.CloseComponent();
                                    details.AddMarkupContent(70, "\n                                    ");
                                    details.OpenComponent<MudText>(71);
                                    details.AddComponentParameter(72, "Typo", Typo.button);
                                    details.AddComponentParameter(73, "Color", Color.Secondary);
                                    details.AddComponentParameter(74, "Style", "font-family:monospace;");
                                    details.AddAttribute(75, "ChildContent", (RenderFragment)(phone =>
                                    {
                                        // Same formatting the search matches against, so what the
                                        // user sees is what the filter compares.
                                        phone.AddContent(76, FormatPhone(p.PhoneNumber));
                                    }));
                                    details.CloseComponent();
                                }));
                                person.CloseComponent();
                            }));
                            row.CloseComponent();

                            // Exact, case-sensitive comparison: "admin" gets a warning chip,
                            // "superadmin" an error chip, and any other value, null included, gets
                            // no chip. SpaceBetween on the enclosing row pushes the chip to the
                            // far end.
                            if (p.Admin == "admin")
                            {
                                row.OpenComponent<MudChip<string>>(77);
                                row.AddComponentParameter(78, "Size", Size.Small);
                                row.AddComponentParameter(79, "Color", Color.Warning);
                                row.AddComponentParameter(80, "Variant", Variant.Outlined);
                                row.AddAttribute(81, "ChildContent", (RenderFragment)(chip =>
                                {
                                    chip.AddContent(82, (string)L["RoleAdmin"]);
                                }));
                                row.CloseComponent();
                            }
                            else if (p.Admin == "superadmin")
                            {
                                row.OpenComponent<MudChip<string>>(83);
                                row.AddComponentParameter(84, "Size", Size.Small);
                                row.AddComponentParameter(85, "Color", Color.Error);
                                row.AddComponentParameter(86, "Variant", Variant.Outlined);
                                row.AddAttribute(87, "ChildContent", (RenderFragment)(chip =>
                                {
                                    chip.AddContent(88, (string)L["RoleSuperAdmin"]);
                                }));
                                row.CloseComponent();
                            }
                        }));
                        paper.CloseComponent();
                    }));
                    list.CloseComponent();
                }
            }));
            content.CloseComponent();
        }));
        // Rendered regardless of _isLoading, so the dialog can be closed while the request is
        // still running.
        builder.AddAttribute(89, "DialogActions", (RenderFragment)(actions =>
        {
            actions.OpenComponent<MudButton>(90);
            actions.AddComponentParameter(91, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Close));
            actions.AddAttribute(92, "ChildContent", (RenderFragment)(label =>
            {
                label.AddContent(93, (string)L["Close"]);
            }));
            actions.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
