/*
 * Dialog for importing contacts from a connected WhatsApp account or from an uploaded CSV file,
 * built with RenderTreeBuilder calls rather than markup. At start it asks the WhatsApp service for
 * its status, and that status enables or disables the WhatsApp button. A CSV file is chosen
 * through a hidden InputFile, and its first line is read to pre-set the header checkbox before the
 * file is streamed to the contact service. The field _importResult switches both content and
 * actions from the options view to a result view. A WhatsApp import closes the dialog on success,
 * while a CSV import waits for the user to close the result view.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using MudBlazor;
using SendMessageManagerFrontend.Resources;
using SendMessageManagerFrontend.Services;

namespace SendMessageManagerFrontend.Dialogs;

public class ImportDialog : ComponentBase
{
    /// <summary>
    /// SVG path markup strings passed as the StartIcon or Icon parameter of MudBlazor buttons and
    /// icons; they are used in both the options view and the result table.
    /// </summary>
    private const string ChatIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M20 2H4c-1.1 0-1.99.9-1.99 2L2 22l4-4h14c1.1 0 2-.9 2-2V4c0-1.1-.9-2-2-2zM6 9h12v2H6V9zm8 5H6v-2h8v2zm4-6H6V6h12v2z\"/>";
    private const string UploadFileIcon = "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M14 2H6c-1.1 0-1.99.9-1.99 2L4 20c0 1.1.89 2 1.99 2H18c1.1 0 2-.9 2-2V8l-6-6zm4 18H6V4h7v5h5v11zM8 15.01l1.41 1.41L11 14.84V19h2v-4.16l1.59 1.59L16 15.01 12.01 11z\"/>";
    private const string CheckCircleIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M12 2C6.48 2 2 6.48 2 12s4.48 10 10 10 10-4.48 10-10S17.52 2 12 2zm-2 15-5-5 1.41-1.41L10 14.17l7.59-7.59L19 8l-9 9z\"/>";
    private const string WarningIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M1 21h22L12 2 1 21zm12-3h-2v-2h2v2zm0-4h-2v-4h2v4z\"/>";
    private const string CancelIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M12 2C6.47 2 2 6.47 2 12s4.47 10 10 10 10-4.47 10-10S17.53 2 12 2zm5 13.59L15.59 17 12 13.41 8.41 17 7 15.59 10.59 12 7 8.41 8.41 7 12 10.59 15.59 7 17 8.41 13.41 12 17 15.59z\"/>";
    private const string HelpIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M12 2C6.48 2 2 6.48 2 12s4.48 10 10 10 10-4.48 10-10S17.52 2 12 2zm1 17h-2v-2h2v2zm2.07-7.75l-.9.92C13.45 12.9 13 13.5 13 15h-2v-.5c0-1.1.45-2.1 1.17-2.83l1.24-1.26c.37-.36.59-.86.59-1.41 0-1.1-.9-2-2-2s-2 .9-2 2H8c0-2.21 1.79-4 4-4s4 1.79 4 4c0 .88-.36 1.68-.93 2.25z\"/>";

    /// <summary>
    /// Supplied by the MudDialog host; Cancel, CloseWithResult and the WhatsApp import dereference
    /// it with '!', so the component only works when opened as a dialog.
    /// </summary>
    [CascadingParameter]
    private IMudDialogInstance? MudDialog { get; set; }

    [Inject] private Microsoft.JSInterop.IJSRuntime JsRuntime { get; set; } = null!;
    [Inject] private IStringLocalizer<Strings> L { get; set; } = null!;
    [Inject] private ISnackbar Snackbar { get; set; } = null!;
    [Inject] private IWhatsAppService WhatsAppService { get; set; } = null!;
    [Inject] private IContactService ContactService { get; set; } = null!;

    /// <summary>
    /// Set by OnFileSelected and read by ImportFromCsv; while it is null the CSV import button
    /// stays disabled and the file details are hidden.
    /// </summary>
    private IBrowserFile? _importFile;
    /// <summary>
    /// True while either import call is awaiting; it disables the import buttons and shows a
    /// spinner inside them.
    /// </summary>
    private bool _isImporting;
    private bool _whatsappConnected;
    /// <summary>
    /// Null means the options view is shown; once a CSV import returns a result, both content and
    /// action rendering switch to the result view.
    /// </summary>
    private CsvImportResult? _importResult;
    private bool _hasHeader = false;
    /// <summary>
    /// Null means header detection has not run or failed, so the hint text below the checkbox is
    /// hidden; true or false picks which localized hint is shown.
    /// </summary>
    private bool? _headerDetected = null;

    /// <summary>
    /// The dialog body and button row are passed to MudDialog as two RenderFragments, so every
    /// re-render runs RenderContent and RenderActions again and picks them up from the current
    /// field values.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudBlazor.MudDialog>(0);
        builder.AddComponentParameter(1, "DialogContent", (RenderFragment)RenderContent);
        builder.AddComponentParameter(2, "DialogActions", (RenderFragment)RenderActions);
        builder.CloseComponent();
    }

    /// <summary>
    /// Wraps a plain string as child content; localized strings passed here are converted to their
    /// string value implicitly.
    /// </summary>
    private static RenderFragment Text(string text) => b => b.AddContent(0, text);

    private void RenderContent(RenderTreeBuilder builder)
    {
        if (_importResult == null)
            RenderImportOptions(builder);
        else
            RenderImportResult(builder, _importResult);
    }

    private void RenderImportOptions(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudText>(0);
        builder.AddComponentParameter(1, "Typo", Typo.h6);
        builder.AddComponentParameter(2, "ChildContent", Text(L["ImportOptions"]));
        builder.CloseComponent();

        builder.OpenComponent<MudDivider>(3);
        builder.AddComponentParameter(4, "Class", "my-3");
        builder.CloseComponent();

        builder.OpenComponent<MudButton>(5);
        builder.AddComponentParameter(6, "FullWidth", true);
        builder.AddComponentParameter(7, "Variant", Variant.Filled);
        builder.AddComponentParameter(8, "Color", Color.Primary);
        builder.AddComponentParameter(9, "StartIcon", ChatIcon);
        // The callback is created with this component as receiver, so Blazor re-renders the dialog
        // after the handler's synchronous part and again after its task completes; this is how the
        // spinner and the disabled state appear and clear.
        builder.AddComponentParameter(10, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ImportFromWhatsApp));
        builder.AddComponentParameter(11, "Class", "mb-3");
        // Disabled while any import runs, or when the status check in OnInitializedAsync did not
        // report the WhatsApp client as ready.
        builder.AddComponentParameter(12, "Disabled", _isImporting || !_whatsappConnected);
        builder.AddComponentParameter(13, "ChildContent", (RenderFragment)(b =>
        {
            if (_isImporting) RenderSpinner(b, 0);
            b.AddContent(1, L["ImportFromWhatsApp"].Value);
        }));
        builder.CloseComponent();

        builder.OpenComponent<MudDivider>(14);
        builder.AddComponentParameter(15, "Class", "my-3");
        builder.CloseComponent();

        builder.OpenComponent<MudText>(16);
        builder.AddComponentParameter(17, "Class", "text-center mb-2");
        builder.AddComponentParameter(18, "ChildContent", Text(L["Or"]));
        builder.CloseComponent();

        builder.OpenComponent<MudText>(19);
        builder.AddComponentParameter(20, "Class", "mb-2");
        builder.AddComponentParameter(21, "ChildContent", Text(L["ImportFromCSV"]));
        builder.CloseComponent();

        // Hidden file input with a fixed id; OpenFilePicker clicks it by that id, so the id here
        // and in the script call must stay the same.
        builder.OpenComponent<InputFile>(22);
        builder.AddComponentParameter(23, "id", "csvFileInput");
        builder.AddComponentParameter(24, "accept", ".csv");
        builder.AddComponentParameter(25, "OnChange", EventCallback.Factory.Create<InputFileChangeEventArgs>(this, new Func<InputFileChangeEventArgs, Task>(OnFileSelected)));
        builder.AddComponentParameter(26, "style", "display:none");
        builder.CloseComponent();

        builder.OpenComponent<MudButton>(27);
        builder.AddComponentParameter(28, "Variant", Variant.Outlined);
        builder.AddComponentParameter(29, "Color", Color.Secondary);
        builder.AddComponentParameter(30, "StartIcon", UploadFileIcon);
        builder.AddComponentParameter(31, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OpenFilePicker));
        builder.AddComponentParameter(32, "Class", "mb-3");
        builder.AddComponentParameter(33, "ChildContent", Text(L["SelectCSVFile"]));
        builder.CloseComponent();

        // Copied into a local so the nested fragments below keep the same file object that was
        // tested for null.
        var file = _importFile;
        if (file != null)
        {
            builder.OpenComponent<MudAlert>(34);
            builder.AddComponentParameter(35, "Severity", Severity.Info);
            builder.AddComponentParameter(36, "Class", "mb-3");
            builder.AddComponentParameter(37, "ChildContent", (RenderFragment)(b =>
            {
                b.OpenComponent<MudText>(0);
                b.AddComponentParameter(1, "ChildContent", (RenderFragment)(t =>
                {
                    t.OpenElement(0, "b");
                    t.AddContent(1, L["File"].Value);
                    t.CloseElement();
                    t.AddContent(2, " ");
                    t.AddContent(3, file.Name);
                }));
                b.CloseComponent();

                b.OpenComponent<MudText>(2);
                b.AddComponentParameter(3, "ChildContent", (RenderFragment)(t =>
                {
                    t.OpenElement(0, "b");
                    t.AddContent(1, L["Size"].Value);
                    t.CloseElement();
                    t.AddContent(2, " ");
                    // Integer division by 1024 rounds down, so a 1500-byte file shows as 1 KB and
                    // anything under 1024 bytes shows as 0 KB.
                    t.AddContent(3, file.Size / 1024L);
                    t.AddContent(4, " KB");
                }));
                b.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<MudCheckBox<bool>>(38);
            builder.AddComponentParameter(39, "Label", L["HasHeader"].Value);
            builder.AddComponentParameter(40, "Class", "mb-2");
            builder.AddComponentParameter(41, "Value", _hasHeader);
            // Only updates the field; a manual choice overrides the value set by detection and is
            // the value passed to ImportFromCsvAsync.
            builder.AddComponentParameter(42, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => _hasHeader = value));
            builder.CloseComponent();

            if (_headerDetected.HasValue)
            {
                builder.OpenComponent<MudText>(43);
                builder.AddComponentParameter(44, "Typo", Typo.body2);
                builder.AddComponentParameter(45, "Color", Color.Secondary);
                builder.AddComponentParameter(46, "Class", "mb-2");
                builder.AddComponentParameter(47, "ChildContent", Text(_headerDetected.Value ? L["HeaderDetected"] : L["NoHeaderDetected"]));
                builder.CloseComponent();
            }
        }

        builder.OpenComponent<MudAlert>(48);
        builder.AddComponentParameter(49, "Severity", Severity.Info);
        builder.AddComponentParameter(50, "Dense", true);
        builder.AddComponentParameter(51, "ChildContent", (RenderFragment)(b =>
        {
            b.OpenComponent<MudText>(0);
            b.AddComponentParameter(1, "Typo", Typo.h6);
            b.AddComponentParameter(2, "ChildContent", Text(L["ExpectedCSVFormat"]));
            b.CloseComponent();

            b.OpenComponent<MudText>(3);
            b.AddComponentParameter(4, "Typo", Typo.body2);
            b.AddComponentParameter(5, "ChildContent", (RenderFragment)(t =>
            {
                t.AddContent(0, L["CSVHeader"].Value);
                t.AddMarkupContent(1, "<br>");
                t.AddContent(2, L["CSVExample"].Value);
            }));
            b.CloseComponent();
        }));
        builder.CloseComponent();
    }

    private void RenderImportResult(RenderTreeBuilder builder, CsvImportResult result)
    {
        builder.OpenComponent<MudText>(0);
        builder.AddComponentParameter(1, "Typo", Typo.h6);
        builder.AddComponentParameter(2, "ChildContent", Text(L["ImportResult"]));
        builder.CloseComponent();

        builder.OpenComponent<MudDivider>(3);
        builder.AddComponentParameter(4, "Class", "my-3");
        builder.CloseComponent();

        builder.OpenComponent<MudStack>(5);
        builder.AddComponentParameter(6, "Row", true);
        builder.AddComponentParameter(7, "Spacing", 4);
        builder.AddComponentParameter(8, "Class", "mb-4");
        builder.AddComponentParameter(9, "Justify", Justify.Center);
        builder.AddComponentParameter(10, "ChildContent", (RenderFragment)(b =>
        {
            RenderStat(b, 0, CheckCircleIcon, Color.Success, result.Created, L["Imported"]);
            RenderStat(b, 1, WarningIcon, Color.Warning, result.Skipped, L["Skipped"]);

            // Counts rows whose status is invalid_number or error_missing_phone; with null
            // Validations the count is 0, and the third stat is only drawn when at least one such
            // row exists.
            var invalidCount = result.Validations?.Count(v => v.Status == "invalid_number" || v.Status == "error_missing_phone") ?? 0;
            if (invalidCount > 0)
            {
                RenderStat(b, 2, CancelIcon, Color.Error, invalidCount, L["InvalidNumber"]);
            }
        }));
        builder.CloseComponent();

        // The table is shown only when the server returned at least one validation entry; a null
        // list or an empty one leaves only the summary stats.
        if (result.Validations?.Count > 0)
        {
            builder.OpenComponent<MudTable<NumberValidationResult>>(11);
            builder.AddComponentParameter(12, "Items", result.Validations);
            builder.AddComponentParameter(13, "Dense", true);
            builder.AddComponentParameter(14, "Elevation", 0);
            builder.AddComponentParameter(15, "Style", "max-height: 300px; overflow-y: auto;");
            builder.AddComponentParameter(16, "Class", "mt-2");
            builder.AddComponentParameter(17, "HeaderContent", (RenderFragment)(b =>
            {
                RenderSortHeader(b, 0, x => x.Status, L["Status"]);
                RenderSortHeader(b, 1, x => x.PhoneNumber, L["PhoneNumber"]);
                // Null names sort as empty strings, so the sort key is never null.
                RenderSortHeader(b, 2, x => x.Name ?? string.Empty, L["Name"]);
            }));
            builder.AddComponentParameter(18, "RowTemplate", (RenderFragment<NumberValidationResult>)(item => b =>
            {
                // Maps each server status to an icon and color; any status not listed here falls
                // back to the help icon with the default color.
                var (icon, color) = item.Status switch
                {
                    "imported" => (CheckCircleIcon, Color.Success),
                    "skipped_duplicate" => (WarningIcon, Color.Warning),
                    "invalid_number" or "error_missing_phone" => (CancelIcon, Color.Error),
                    _ => (HelpIcon, Color.Default)
                };

                b.OpenComponent<MudTd>(0);
                b.AddComponentParameter(1, "ChildContent", (RenderFragment)(t =>
                {
                    t.OpenComponent<MudIcon>(0);
                    t.AddComponentParameter(1, "Icon", icon);
                    t.AddComponentParameter(2, "Color", color);
                    t.AddComponentParameter(3, "Size", Size.Medium);
                    t.CloseComponent();
                }));
                b.CloseComponent();

                b.OpenComponent<MudTd>(2);
                b.AddComponentParameter(3, "ChildContent", (RenderFragment)(t => t.AddContent(0, item.PhoneNumber)));
                b.CloseComponent();

                b.OpenComponent<MudTd>(4);
                b.AddComponentParameter(5, "ChildContent", (RenderFragment)(t => t.AddContent(0, item.Name ?? "-")));
                b.CloseComponent();
            }));
            builder.CloseComponent();
        }
    }

    /// <summary>
    /// Each stat opens its own region, so the sequence numbers inside restart at 0 and the caller
    /// only has to give each call a distinct region number to keep Blazor's diffing stable.
    /// </summary>
    private static void RenderStat(RenderTreeBuilder builder, int region, string icon, Color color, object count, string label)
    {
        builder.OpenRegion(region);
        builder.OpenComponent<MudStack>(0);
        builder.AddComponentParameter(1, "Row", true);
        builder.AddComponentParameter(2, "Spacing", 1);
        builder.AddComponentParameter(3, "AlignItems", AlignItems.Center);
        builder.AddComponentParameter(4, "ChildContent", (RenderFragment)(b =>
        {
            b.OpenComponent<MudIcon>(0);
            b.AddComponentParameter(1, "Icon", icon);
            b.AddComponentParameter(2, "Color", color);
            b.CloseComponent();

            b.OpenComponent<MudText>(3);
            b.AddComponentParameter(4, "ChildContent", (RenderFragment)(t =>
            {
                t.OpenElement(0, "b");
                t.AddContent(1, count);
                t.CloseElement();
                t.AddContent(2, " ");
                t.AddContent(3, label);
            }));
            b.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Builds one sortable column header; the region keeps each header's internal sequence numbers
    /// separate from those of the other headers.
    /// </summary>
    private static void RenderSortHeader(RenderTreeBuilder builder, int region, Func<NumberValidationResult, object> sortBy, string label)
    {
        builder.OpenRegion(region);
        builder.OpenComponent<MudTh>(0);
        builder.AddComponentParameter(1, "ChildContent", (RenderFragment)(b =>
        {
            b.OpenComponent<MudTableSortLabel<NumberValidationResult>>(0);
            b.AddComponentParameter(1, "SortBy", sortBy);
            b.AddComponentParameter(2, "ChildContent", Text(label));
            b.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Shared by both import buttons; the caller places it before the label text so the spinner
    /// shows to the left of the label.
    /// </summary>
    private static void RenderSpinner(RenderTreeBuilder builder, int region)
    {
        builder.OpenRegion(region);
        builder.OpenComponent<MudProgressCircular>(0);
        builder.AddComponentParameter(1, "Size", Size.Small);
        builder.AddComponentParameter(2, "Indeterminate", true);
        builder.AddComponentParameter(3, "Class", "mr-2");
        builder.CloseComponent();
        builder.CloseRegion();
    }

    private void RenderActions(RenderTreeBuilder builder)
    {
        // In the result view only one Close button is shown, and it closes with Ok(true) so the
        // caller can tell that contacts may have changed.
        if (_importResult != null)
        {
            builder.OpenComponent<MudButton>(0);
            builder.AddComponentParameter(1, "Variant", Variant.Filled);
            builder.AddComponentParameter(2, "Color", Color.Primary);
            builder.AddComponentParameter(3, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, CloseWithResult));
            builder.AddComponentParameter(4, "ChildContent", Text(L["Close"]));
            builder.CloseComponent();
            return;
        }

        // In the options view Close cancels the dialog, while the primary button runs the CSV
        // import once a file is chosen and no import is running.
        builder.OpenComponent<MudButton>(5);
        builder.AddComponentParameter(6, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Cancel));
        builder.AddComponentParameter(7, "ChildContent", Text(L["Close"]));
        builder.CloseComponent();

        builder.OpenComponent<MudButton>(8);
        builder.AddComponentParameter(9, "Variant", Variant.Filled);
        builder.AddComponentParameter(10, "Color", Color.Primary);
        builder.AddComponentParameter(11, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ImportFromCsv));
        builder.AddComponentParameter(12, "Disabled", _importFile == null || _isImporting);
        builder.AddComponentParameter(13, "ChildContent", (RenderFragment)(b =>
        {
            if (_isImporting) RenderSpinner(b, 0);
            b.AddContent(1, L["ImportCSV"].Value);
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// A null status, or a Ready value that is false or null, leaves _whatsappConnected false,
    /// which keeps the WhatsApp import button disabled.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        var status = await WhatsAppService.GetStatusAsync();
        _whatsappConnected = status?.Ready == true;
    }

    private void Cancel() => MudDialog!.Cancel();
    /// <summary>
    /// Closes with a positive result, unlike Cancel, so the opener can distinguish a finished
    /// import from a dismissed dialog.
    /// </summary>
    private void CloseWithResult() => MudDialog!.Close(DialogResult.Ok(true));

    private async Task ImportFromWhatsApp()
    {
        // Checked again in the handler even though the button is disabled in that state; it shows
        // a warning instead of calling the service.
        if (!_whatsappConnected)
        {
            Snackbar.Add(L["WhatsAppNotConnected"], Severity.Warning);
            return;
        }

        // Set before the await so the render after the handler's synchronous part shows the
        // spinner and disables both import buttons.
        _isImporting = true;
        var result = await ContactService.ImportFromWhatsAppAsync();
        _isImporting = false;

        if (result != null)
        {
            // When some contacts came in without a visible phone number, a longer message with
            // three counts is shown at Info level; for example Created 5, Updated 2 and 3 without
            // a phone picks WhatsAppContactsWithLid. Otherwise the two-count summary is shown at
            // Success level.
            Snackbar.Add(
                result.ImportedWithoutVisiblePhone > 0
                    ? L["WhatsAppContactsWithLid", result.Created, result.Updated, result.ImportedWithoutVisiblePhone]
                    : L["WhatsAppImportSummary", result.Created, result.Updated],
                result.ImportedWithoutVisiblePhone > 0 ? Severity.Info : Severity.Success);
            // A successful WhatsApp import closes the dialog immediately; only the CSV path shows
            // the in-dialog result view.
            MudDialog!.Close(DialogResult.Ok(true));
        }
        else
        {
            // A null result leaves the dialog open on the options view so the user can try again
            // or pick a CSV instead.
            Snackbar.Add(L["WhatsAppImportError"], Severity.Error);
        }
    }

    private async Task OpenFilePicker()
    {
        // Clicks the hidden InputFile through a script call in the browser, which opens the
        // browser's own file chooser; the selection then arrives in OnFileSelected.
        await JsRuntime.InvokeVoidAsync("eval", "document.getElementById('csvFileInput').click()");
    }

    private async Task OnFileSelected(InputFileChangeEventArgs e)
    {
        _importFile = e.File;
        // Clears the hint from any earlier file before the new file's first line is read.
        _headerDetected = null;

        try
        {
            // Only the first line is read here, only to guess whether the file has a header row;
            // the full content is read again later by ImportFromCsv.
            await using var stream = _importFile.OpenReadStream(Math.Max(_importFile.Size, 10240));
            using var reader = new StreamReader(stream);
            var firstLine = await reader.ReadLineAsync() ?? "";
            
            // Semicolon is used only when the line has a semicolon and no comma: "Name;Phone"
            // splits on ';', while "a;b,c" and "Name,Phone" split on ','.
            var delimiter = firstLine.Contains(';') && !firstLine.Contains(',') ? ";" : ",";
            var columns = firstLine.Split(delimiter).Select(c => c.Trim().Trim('"')).ToList();
            
            if (columns.Count > 0)
            {
                // A column counts as non-numeric unless it is all digits or starts with '+', and
                // an empty column counts as numeric. For "Name,Phone" both columns count, so 2 > 1
                // and a header is assumed; for "+4915,Anna" only one counts, and 1 > 1 is false.
                var nonNumeric = columns.Count(c => !c.All(char.IsDigit) && !c.StartsWith('+'));
                _headerDetected = nonNumeric > columns.Count / 2;
                // The detection result pre-sets the checkbox, and the user can still change it
                // before importing.
                _hasHeader = _headerDetected.Value;
            }
        }
        catch 
        { 
            // Any read or parse failure hides the hint and assumes no header; the file stays
            // selected, so the import can still be tried.
            _headerDetected = null;
            _hasHeader = false;
        }

        // Forces a render so the file details, the checkbox and the detection hint appear for the
        // newly chosen file.
        StateHasChanged();
    }

    private async Task ImportFromCsv()
    {
        if (_importFile == null) return;
        
        _isImporting = true;
        try
        {
            // The stream is limited to 512000 bytes; a larger file makes the read fail, and the
            // catch below reports that error's message in a snackbar.
            await using var stream = _importFile.OpenReadStream(maxAllowedSize: 512000);
            // Passes the checkbox value as it stands, so a header row is treated as data or
            // skipped according to the user's final choice.
            var result = await ContactService.ImportFromCsvAsync(stream, _importFile.Name, _hasHeader);
            
            if (result != null)
            {
                // Setting this switches the dialog to the result view on the next render, and the
                // options view is no longer shown.
                _importResult = result;
            }
            else
            {
                Snackbar.Add(L["CSVImportError"], Severity.Error);
            }
        }
        catch (Exception ex)
        {
            // The localized ErrorWithDetail text is used as a format string with the exception
            // message as its only argument.
            Snackbar.Add(string.Format(L["ErrorWithDetail"], ex.Message), Severity.Error);
        }
        finally
        {
            // Cleared in finally so the buttons become usable again even when the service call or
            // the stream throws.
            _isImporting = false;
        }
    }
}
