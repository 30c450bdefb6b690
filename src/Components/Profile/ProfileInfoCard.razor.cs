/*
 * Renders a profile card as a MudBlazor paper holding one stack of rows: name, email and, when a
 * terms timestamp is supplied, the time the terms were accepted. It builds the tree by hand with
 * RenderTreeBuilder rather than Razor markup. The component keeps no edit state of its own. The
 * parent decides through ShowNameEdit and IsNameLoading whether the name row shows plain text or
 * an edit field with Save and Cancel buttons, and it receives every click and keystroke through
 * EventCallback parameters. BuildRenderTree calls the row builders in order into the same stack;
 * each labels its value through the injected localizer, and the terms row formats its value
 * through ParseTermsDate.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using MudBlazor;
using SendMessageManagerFrontend.Resources;

namespace SendMessageManagerFrontend.Components.Profile
{
    public class ProfileInfoCard : ComponentBase
    {
        /// <summary>
        /// The icon constants are raw SVG child markup, not names of built-in icons, and are handed
        /// unchanged to MudIcon and MudIconButton as their Icon parameter.
        /// </summary>
        private const string PersonIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M12 12c2.21 0 4-1.79 4-4s-1.79-4-4-4-4 1.79-4 4 1.79 4 4 4zm0 2c-2.67 0-8 1.34-8 4v2h16v-2c0-2.66-5.33-4-8-4z\"/>";
        private const string EditIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M3 17.25V21h3.75L17.81 9.94l-3.75-3.75L3 17.25zM20.71 7.04c.39-.39.39-1.02 0-1.41l-2.34-2.34c-.39-.39-1.02-.39-1.41 0l-1.83 1.83 3.75 3.75 1.83-1.83z\"/>";
        private const string EmailIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M20 4H4c-1.1 0-1.99.9-1.99 2L2 18c0 1.1.9 2 2 2h16c1.1 0 2-.9 2-2V6c0-1.1-.9-2-2-2zm0 4l-8 5-8-5V6l8 5 8-5v2z\"/>";
        private const string TermsIcon = "<g><rect fill=\"none\" height=\"24\" width=\"24\" x=\"0\"/></g><g><g><rect height=\"20\" transform=\"matrix(0.7075 -0.7067 0.7067 0.7075 -5.6854 13.7194)\" width=\"4\" x=\"11.73\" y=\"3.73\"/><rect height=\"8\" transform=\"matrix(0.707 -0.7072 0.7072 0.707 0.3157 11.246)\" width=\"4\" x=\"11.73\" y=\"1.24\"/><rect height=\"8\" transform=\"matrix(0.7071 -0.7071 0.7071 0.7071 -8.1722 7.7256)\" width=\"4\" x=\"3.24\" y=\"9.73\"/><rect height=\"2\" width=\"12\" x=\"1\" y=\"21\"/></g></g>";

        /// <summary>
        /// Filled by dependency injection before the first render, so the default! initializer only
        /// silences nullable warnings and is never read as null during rendering.
        /// </summary>
        [Inject]
        private IStringLocalizer<Strings> L { get; set; } = default!;

        [Parameter]
        public string Name { get; set; } = default!;

        [Parameter]
        public string Email { get; set; } = default!;

        [Parameter]
        public bool TermsAccepted { get; set; }

        /// <summary>
        /// A timestamp kept as text rather than a DateTime; null or empty hides the terms row
        /// entirely, anything else is formatted by ParseTermsDate on each render.
        /// </summary>
        [Parameter]
        public string TermsAcceptedAt { get; set; } = default!;

        /// <summary>
        /// The parent owns this flag and the component never changes it: true swaps the name text
        /// and pencil button for a text field plus Save and Cancel buttons.
        /// </summary>
        [Parameter]
        public bool ShowNameEdit { get; set; }

        /// <summary>
        /// Set by the parent as the starting text for the edit field; typed text goes back through
        /// EditedNameChanged.
        /// </summary>
        [Parameter]
        public string EditedName { get; set; } = "";

        /// <summary>
        /// Raised by the text field with the new text on each change; the field only shows that
        /// text after the parent passes it back in as EditedName and re-renders.
        /// </summary>
        [Parameter]
        public EventCallback<string> EditedNameChanged { get; set; }

        /// <summary>
        /// While true, the text field and both buttons are disabled and Save shows a spinner, so a
        /// second save or a cancel cannot be clicked while the parent's save is running.
        /// </summary>
        [Parameter]
        public bool IsNameLoading { get; set; }

        [Parameter]
        public EventCallback SaveNameCallback { get; set; }

        [Parameter]
        public EventCallback CancelNameEditCallback { get; set; }

        [Parameter]
        public EventCallback ShowNameEditCallback { get; set; }

        /// <summary>
        /// Email has no inline editing here; the pencil on the email row only raises this callback
        /// and leaves the rest to the parent.
        /// </summary>
        [Parameter]
        public EventCallback EmailEditRequested { get; set; }

        /// <summary>
        /// Recomputed on every access, which happens once per render of the terms row.
        /// </summary>
        private string ParsedTermsDate => ParseTermsDate(TermsAcceptedAt);

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Each frame gets a fixed literal sequence number that Blazor's diff uses to match
            // frames between renders, so numbers must stay literal rather than computed, and a
            // newly added frame needs a number not used by another frame.
            builder.OpenComponent<MudPaper>(0);
            builder.AddComponentParameter(1, "Class", "pa-6");
            builder.AddComponentParameter(2, "Elevation", 4);
            // Child content is a RenderFragment lambda that receives a nested builder; the lambda
            // parameter names (paper, stack, row, content) only mark the nesting level.
            builder.AddAttribute(3, "ChildContent", (RenderFragment)(paper =>
            {
                paper.OpenComponent<MudStack>(4);
                paper.AddComponentParameter(5, "Spacing", 3);
                paper.AddAttribute(6, "ChildContent", (RenderFragment)(stack =>
                {
                    RenderNameRow(stack);
                    RenderEmailRow(stack);
                    // Because the row is skipped for null or empty input, the "-" branch of
                    // ParseTermsDate is never what appears on screen from this call.
                    if (!string.IsNullOrEmpty(TermsAcceptedAt))
                    {
                        RenderTermsRow(stack);
                    }
                }));
                paper.CloseComponent();
            }));
            builder.CloseComponent();
        }

        private void RenderNameRow(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudStack>(7);
            builder.AddComponentParameter(8, "Row", true);
            builder.AddComponentParameter(9, "Spacing", 2);
            builder.AddComponentParameter(10, "AlignItems", (AlignItems?)AlignItems.Center);
            builder.AddAttribute(11, "ChildContent", (RenderFragment)(row =>
            {
                row.OpenComponent<MudIcon>(12);
                row.AddComponentParameter(13, "Icon", PersonIcon);
                row.AddComponentParameter(14, "Color", Color.Secondary);
                row.CloseComponent();

                row.OpenComponent<MudStack>(16);
                row.AddComponentParameter(17, "Spacing", 0);
                row.AddAttribute(18, "ChildContent", (RenderFragment)(content =>
                {
                    content.OpenComponent<MudText>(19);
                    content.AddComponentParameter(20, "Typo", Typo.caption);
                    content.AddComponentParameter(21, "Color", Color.Secondary);
                    content.AddAttribute(22, "ChildContent", (RenderFragment)(text => text.AddContent(23, L["Name"].Value)));
                    content.CloseComponent();

                    // The two branches use distinct sequence numbers (24 for the field, 33 for the
                    // text), so when ShowNameEdit flips the diff replaces one frame with the other
                    // instead of trying to reuse it.
                    if (ShowNameEdit)
                    {
                        content.OpenComponent<MudTextField<string>>(24);
                        content.AddComponentParameter(25, "Label", L["Name"].Value);
                        content.AddComponentParameter(26, "Variant", Variant.Outlined);
                        content.AddComponentParameter(27, "Margin", Margin.Dense);
                        content.AddComponentParameter(28, "Disabled", IsNameLoading);
                        content.AddComponentParameter(29, "Class", "mt-1");
                        content.AddComponentParameter(30, "Style", "max-width: 300px;");
                        // Value goes in and ValueChanged goes out as separate parameters, so this
                        // component never stores the typed text; EditedName from the parent is the
                        // only source of what the field shows.
                        content.AddComponentParameter(31, "Value", EditedName);
                        content.AddComponentParameter(32, "ValueChanged", EditedNameChanged);
                        content.CloseComponent();
                    }
                    else
                    {
                        content.OpenComponent<MudText>(33);
                        content.AddComponentParameter(34, "Typo", Typo.body1);
                        content.AddAttribute(35, "ChildContent", (RenderFragment)(text => text.AddContent(36, Name)));
                        content.CloseComponent();
                    }
                }));
                row.CloseComponent();

                if (ShowNameEdit)
                {
                    row.OpenComponent<MudStack>(37);
                    row.AddComponentParameter(38, "Row", true);
                    row.AddComponentParameter(39, "Spacing", 1);
                    row.AddComponentParameter(40, "Class", "ml-2");
                    row.AddAttribute(41, "ChildContent", (RenderFragment)(buttons =>
                    {
                        buttons.OpenComponent<MudButton>(42);
                        buttons.AddComponentParameter(43, "Variant", Variant.Filled);
                        buttons.AddComponentParameter(44, "Color", Color.Primary);
                        buttons.AddComponentParameter(45, "Size", Size.Small);
                        // Using this component as the receiver means it re-renders after the
                        // handler completes. InvokeSaveName returns the parent's task, so that
                        // re-render waits for the save to finish.
                        buttons.AddComponentParameter(46, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, InvokeSaveName));
                        buttons.AddComponentParameter(47, "Disabled", IsNameLoading);
                        buttons.AddAttribute(48, "ChildContent", (RenderFragment)(label =>
                        {
                            // The spinner is added before the label text inside the same button,
                            // so the localized "Save" text stays visible while loading.
                            if (IsNameLoading)
                            {
                                label.OpenComponent<MudProgressCircular>(49);
                                label.AddComponentParameter(50, "Size", Size.Small);
                                label.AddComponentParameter(51, "Indeterminate", true);
                                label.AddComponentParameter(52, "Class", "mr-2");
                                label.CloseComponent();
                            }
                            label.AddContent(53, L["Save"].Value);
                        }));
                        buttons.CloseComponent();

                        buttons.OpenComponent<MudButton>(55);
                        buttons.AddComponentParameter(56, "Variant", Variant.Text);
                        buttons.AddComponentParameter(57, "Color", Color.Primary);
                        buttons.AddComponentParameter(58, "Size", Size.Small);
                        buttons.AddComponentParameter(59, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, InvokeCancelNameEdit));
                        buttons.AddComponentParameter(60, "Disabled", IsNameLoading);
                        buttons.AddAttribute(61, "ChildContent", (RenderFragment)(label => label.AddContent(62, L["Cancel"].Value)));
                        buttons.CloseComponent();
                    }));
                    row.CloseComponent();
                }
                else
                {
                    // Clicking the pencil only raises ShowNameEditCallback; the row changes to
                    // edit mode once the parent sets ShowNameEdit and renders this component
                    // again.
                    row.OpenComponent<MudIconButton>(63);
                    row.AddComponentParameter(64, "Icon", EditIcon);
                    row.AddComponentParameter(65, "Color", Color.Primary);
                    row.AddComponentParameter(66, "Size", Size.Small);
                    row.AddComponentParameter(67, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, InvokeShowNameEdit));
                    row.AddComponentParameter(68, "Class", "ml-auto");
                    row.CloseComponent();
                }
            }));
            builder.CloseComponent();
        }

        private void RenderEmailRow(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudStack>(70);
            builder.AddComponentParameter(71, "Row", true);
            builder.AddComponentParameter(72, "Spacing", 2);
            builder.AddComponentParameter(73, "AlignItems", (AlignItems?)AlignItems.Center);
            builder.AddAttribute(74, "ChildContent", (RenderFragment)(row =>
            {
                row.OpenComponent<MudIcon>(75);
                row.AddComponentParameter(76, "Icon", EmailIcon);
                row.AddComponentParameter(77, "Color", Color.Secondary);
                row.CloseComponent();

                row.OpenComponent<MudStack>(79);
                row.AddComponentParameter(80, "Spacing", 0);
                row.AddAttribute(81, "ChildContent", (RenderFragment)(content =>
                {
                    content.OpenComponent<MudText>(82);
                    content.AddComponentParameter(83, "Typo", Typo.caption);
                    content.AddComponentParameter(84, "Color", Color.Secondary);
                    content.AddAttribute(85, "ChildContent", (RenderFragment)(text => text.AddContent(86, L["Email"].Value)));
                    content.CloseComponent();

                    content.OpenComponent<MudText>(88);
                    content.AddComponentParameter(89, "Typo", Typo.body1);
                    content.AddAttribute(90, "ChildContent", (RenderFragment)(text => text.AddContent(91, Email)));
                    content.CloseComponent();
                }));
                row.CloseComponent();

                row.OpenComponent<MudIconButton>(93);
                row.AddComponentParameter(94, "Icon", EditIcon);
                row.AddComponentParameter(95, "Color", Color.Primary);
                row.AddComponentParameter(96, "Size", Size.Small);
                // Creating from an existing EventCallback passes the parent's callback through, so
                // the click goes straight to the parent's handler with no local method in between.
                row.AddComponentParameter(97, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, EmailEditRequested));
                row.AddComponentParameter(98, "Class", "ml-auto");
                row.CloseComponent();
            }));
            builder.CloseComponent();
        }

        private void RenderTermsRow(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudStack>(99);
            builder.AddComponentParameter(100, "Row", true);
            builder.AddComponentParameter(101, "Spacing", 2);
            builder.AddComponentParameter(102, "AlignItems", (AlignItems?)AlignItems.Center);
            builder.AddAttribute(103, "ChildContent", (RenderFragment)(row =>
            {
                row.OpenComponent<MudIcon>(104);
                row.AddComponentParameter(105, "Icon", TermsIcon);
                row.AddComponentParameter(106, "Color", Color.Secondary);
                row.CloseComponent();

                row.OpenComponent<MudStack>(108);
                row.AddComponentParameter(109, "Spacing", 0);
                row.AddAttribute(110, "ChildContent", (RenderFragment)(content =>
                {
                    content.OpenComponent<MudText>(111);
                    content.AddComponentParameter(112, "Typo", Typo.caption);
                    content.AddComponentParameter(113, "Color", Color.Secondary);
                    content.AddAttribute(114, "ChildContent", (RenderFragment)(text => text.AddContent(115, L["TermsAcceptedAt"].Value)));
                    content.CloseComponent();

                    content.OpenComponent<MudText>(117);
                    content.AddComponentParameter(118, "Typo", Typo.body1);
                    content.AddAttribute(119, "ChildContent", (RenderFragment)(text => text.AddContent(120, ParsedTermsDate)));
                    content.CloseComponent();
                }));
                row.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Returns the parent's task rather than awaiting it, so the caller (the Save button's
        /// click handler) can await the whole save.
        /// </summary>
        private Task InvokeSaveName() => SaveNameCallback.InvokeAsync();

        /// <summary>
        /// Putting the name row back into plain-text mode is left to the parent, which owns
        /// ShowNameEdit and EditedName.
        /// </summary>
        private void InvokeCancelNameEdit()
        {
            CancelNameEditCallback.InvokeAsync();
        }

        /// <summary>
        /// The parent is expected to react by setting ShowNameEdit; nothing here changes the
        /// component's own state.
        /// </summary>
        private void InvokeShowNameEdit()
        {
            ShowNameEditCallback.InvokeAsync();
        }

        /// <summary>
        /// Turns a timestamp string into local display text and falls back to the input itself when
        /// it cannot be parsed.
        /// </summary>
        private static string ParseTermsDate(string isoDate)
        {
            // Null or empty yields "-" rather than an empty string.
            if (string.IsNullOrEmpty(isoDate)) return "-";
            // InvariantCulture keeps parsing independent of the user's locale. RoundtripKind keeps
            // the kind the text implies: a trailing Z gives Utc, while text with no zone gives
            // Unspecified, which ToLocalTime then treats as UTC.
            if (DateTime.TryParse(isoDate, System.Globalization.CultureInfo.InvariantCulture, 
                System.Globalization.DateTimeStyles.RoundtripKind, out var result))
            {
                // The value is converted to the local time zone of the process running the
                // component, then formatted day first with a 24-hour clock. In a custom format the
                // '/' is replaced by the current culture's date separator, so the separator shown
                // can differ by locale.
                return result.ToLocalTime().ToString("dd/MM/yyyy HH:mm");
            }
            // Text that does not parse is shown verbatim rather than replaced with a placeholder.
            return isoDate;
        }
    }
}
